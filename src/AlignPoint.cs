/// <summary>
/// An anchor on a graphic or on the screen. A struct, so GraphicAlign can set the fields of its
/// points without creating them first.
/// </summary>
public struct AlignPoint {
	public HorizontalAlign Horizontal;
	public VerticalAlign Vertical;
}
