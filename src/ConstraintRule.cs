/// <summary>
/// Two choices, TakeMin and TakeMax, valued 0 and 1 by default.
/// </summary>
public enum ConstraintRule {
	TakeMin,
	TakeMax
}
