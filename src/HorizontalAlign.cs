/// <summary>
/// The horizontal half of an AlignPoint: Left, Center or Right.
/// </summary>
public enum HorizontalAlign {
	Left,
	Center,
	Right
}
