using UnityEngine;

/// <summary>
/// Elastic easing from start to end. A value of 0 gives start and 1 gives end; in between the
/// result swings past end and settles on it.
/// </summary>
public class Easing {
	private const float PERIOD = 0.3f;
	
	public static float easeOutElastic(float start, float end, float value) {
		float change = end - start;
		if (value == 0) {
			return start;
		}
		if (value == 1) {
			return end;
		}
		float shift = PERIOD / 4;
		return change * Mathf.Pow(2, -10 * value) * Mathf.Sin((value - shift) * (2 * Mathf.PI) / PERIOD) + end;
	}
	
	/// <summary>
	/// Swings around start in the first half and around end in the second, with a longer period.
	/// </summary>
	public static float easeInOutElastic(float start, float end, float value) {
		float change = end - start;
		float period = PERIOD * 1.5f;
		float shift = period / 4;
		if (value == 0) {
			return start;
		}
		value *= 2;
		if (value == 2) {
			return end;
		}
		value -= 1;
		if (value < 0) {
			return -0.5f * change * Mathf.Pow(2, 10 * value) * Mathf.Sin((value - shift) * (2 * Mathf.PI) / period) + start;
		}
		return 0.5f * change * Mathf.Pow(2, -10 * value) * Mathf.Sin((value - shift) * (2 * Mathf.PI) / period) + end;
	}
}
