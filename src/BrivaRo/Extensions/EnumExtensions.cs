/*
 * Parses a string into an enum member only when it is a defined name, and otherwise returns false
 * with the default value.
 */
namespace BrivaRo.Extensions
{
	using System;

	public static class EnumExtensions
	{
		public static bool TryParse<TEnum>(string lValue, out TEnum lResult)
			where TEnum : struct, IConvertible
		{
			if (lValue != null && Enum.IsDefined(typeof(TEnum), lValue))
			{
				lResult = (TEnum) Enum.Parse(typeof(TEnum), lValue);
				return true;
			}
			else
			{
				lResult = default(TEnum);
				return false;
			}
		}
	}
}
