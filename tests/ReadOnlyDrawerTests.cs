/*
 * Checks that the drawer registered for ReadOnlyAttribute draws its property disabled, and that
 * GUI.enabled is back on afterwards.
 */
using System;
using System.Linq;
using System.Reflection;
using BrivaRo.Attributes;
using UnityEditor;
using UnityEngine;
using Xunit;

public class ReadOnlyDrawerTests : SceneTest
{
    [Fact]
    public void ReadOnlyField_IsDrawnDisabled()
    {
        // The editor finds the drawer registered for the attribute.
        Type lDrawerType = typeof(ReadOnlyAttribute).Assembly.GetTypes()
            .Single(t => t.GetCustomAttribute<CustomPropertyDrawer>()?.type == typeof(ReadOnlyAttribute));
        PropertyDrawer lDrawer = (PropertyDrawer)Activator.CreateInstance(lDrawerType);
        SerializedProperty lField = new SerializedProperty();

        lDrawer.OnGUI(new Rect(), lField, new GUIContent());
        // drawnEnabled records the GUI state at the moment the field was drawn.
        Assert.False(lField.drawnEnabled);
        // This checks the drawer restores GUI.enabled, so later controls are not left disabled.
        Assert.True(GUI.enabled);
    }
}
