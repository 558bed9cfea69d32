/// <summary>
/// Seven placements: three along the top, one in the middle, three along the bottom.
/// </summary>
public enum AlignPattern {
	TopLeft,
	TopCenter,
	TopRight,
	MiddleCenter,
	BottomLeft,
	BottomCenter,
	BottomRight
}
