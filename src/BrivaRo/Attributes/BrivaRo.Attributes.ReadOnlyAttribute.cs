namespace BrivaRo.Attributes
{
	using UnityEngine;

	/// <summary>
	/// usage: [ReadOnly] public string testString = "Test";
	/// </summary>
	public class ReadOnlyAttribute : PropertyAttribute
	{
	}
}
