// A stand-in for the Unity engine, which can't run here: the editor members that the [ReadOnly]
// drawer calls. Nothing is drawn.
using System;

namespace UnityEngine
{
    public struct Rect
    {
    }

    public class GUIContent
    {
    }
}

namespace UnityEditor
{
    using UnityEngine;

    // Registers the drawer for fields that carry the given PropertyAttribute.
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CustomPropertyDrawer : Attribute
    {
        public CustomPropertyDrawer(Type type)
        {
            this.type = type;
        }

        public Type type { get; }
    }

    public abstract class PropertyDrawer
    {
        public virtual void OnGUI(Rect position, SerializedProperty property, GUIContent label)
        {
        }
    }

    public class SerializedProperty
    {
        // Whether GUI.enabled was true when the field was last drawn; null until it is drawn.
        public bool? drawnEnabled;
    }

    public static class EditorGUI
    {
        public static void PropertyField(Rect position, SerializedProperty property, GUIContent label, bool includeChildren)
        {
            property.drawnEnabled = GUI.enabled;
        }
    }
}
