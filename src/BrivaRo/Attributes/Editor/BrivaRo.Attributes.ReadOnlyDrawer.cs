namespace BrivaRo.Attributes
{
	using UnityEditor;
	using UnityEngine;

	/// <summary>
	/// Draws a [ReadOnly] field disabled, so that it shows but cannot be edited.
	/// </summary>
	[CustomPropertyDrawer(typeof(ReadOnlyAttribute))]
	public class ReadOnlyDrawer : PropertyDrawer
	{
		public override void OnGUI(Rect position, SerializedProperty property, GUIContent label)
		{
			GUI.enabled = false;
			EditorGUI.PropertyField(position, property, label, true);
			GUI.enabled = true;
		}
	}
}
