/*
 * Serializable start/end pairs that each draw a random value between their bounds.
 */
namespace BrivaRo
{
	using System;
	using UnityEngine;

	[Serializable]
	public class MinMaxRangeFloat
	{
		public float rangeStart;
		public float rangeEnd;

		public MinMaxRangeFloat()
		{
		}

		public MinMaxRangeFloat(float min, float max)
		{
			this.rangeStart = min;
			this.rangeEnd = max;
		}

		public float GetRandomValue()
		{
			return UnityEngine.Random.Range(rangeStart, rangeEnd);
		}
	}

	[Serializable]
	public class MinMaxRangeInt
	{
		public int rangeStart;
		public int rangeEnd;

		public MinMaxRangeInt()
		{
		}

		public MinMaxRangeInt(int min, int max)
		{
			this.rangeStart = min;
			this.rangeEnd = max;
		}

		public int GetRandomValue()
		{
			// The integer Random.Range excludes rangeEnd, so 1 to 3 yields 1 or 2, while the float
			// overload can return either end.
			return UnityEngine.Random.Range(rangeStart, rangeEnd);
		}
	}
}
