/// <summary>
/// The vertical half of an AlignPoint: Top, Middle or Bottom.
/// </summary>
public enum VerticalAlign {
	Top,
	Middle,
	Bottom
}
