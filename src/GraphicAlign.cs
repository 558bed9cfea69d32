/// <summary>
/// Describes how a graphic is anchored on screen. GraphicsPoint is the alignment point on the
/// graphic, ScreenPoint the matching point on the screen, and OffsetX and OffsetY shift the result.
/// The write-only Pattern property gives both points the same horizontal and vertical alignment;
/// BottomRight, for example, pairs the graphic's bottom-right with the screen's bottom-right. Seven
/// patterns have cases, and a value without one leaves both points as they were. The one-argument
/// constructor passes zero offsets to the full constructor, which applies the pattern before
/// storing the offsets.
/// </summary>
public class GraphicAlign
	{
	
	public GraphicAlign(AlignPattern pattern) : this(pattern, 0, 0)
	{
	}
	
	public GraphicAlign(AlignPattern pattern, float xOffset, float yOffset)
	{
		Pattern = pattern;
		
		OffsetX = xOffset;
		OffsetY = yOffset;
	}
		
	public AlignPattern Pattern
	{
		set
		{
			switch (value)
			{
				case AlignPattern.TopLeft:
					GraphicsPoint.Horizontal = HorizontalAlign.Left;
					GraphicsPoint.Vertical = VerticalAlign.Top;
					ScreenPoint.Horizontal = HorizontalAlign.Left;
					ScreenPoint.Vertical = VerticalAlign.Top;
					break;
				
				case AlignPattern.TopCenter:
					GraphicsPoint.Horizontal = HorizontalAlign.Center;
					GraphicsPoint.Vertical = VerticalAlign.Top;
					ScreenPoint.Horizontal = HorizontalAlign.Center;
					ScreenPoint.Vertical = VerticalAlign.Top;
					break;
				
				case AlignPattern.TopRight:
					GraphicsPoint.Horizontal = HorizontalAlign.Right;
					GraphicsPoint.Vertical = VerticalAlign.Top;
					ScreenPoint.Horizontal = HorizontalAlign.Right;
					ScreenPoint.Vertical = VerticalAlign.Top;
					break;				
				
				case AlignPattern.MiddleCenter:
					GraphicsPoint.Horizontal = HorizontalAlign.Center;
					GraphicsPoint.Vertical = VerticalAlign.Middle;
					ScreenPoint.Horizontal = HorizontalAlign.Center;
					ScreenPoint.Vertical = VerticalAlign.Middle;
					break;
				
				case AlignPattern.BottomLeft:
					GraphicsPoint.Horizontal = HorizontalAlign.Left;
					GraphicsPoint.Vertical = VerticalAlign.Bottom;
					ScreenPoint.Horizontal = HorizontalAlign.Left;
					ScreenPoint.Vertical = VerticalAlign.Bottom;
					break;
				
				case AlignPattern.BottomCenter:
					GraphicsPoint.Horizontal = HorizontalAlign.Center;
					GraphicsPoint.Vertical = VerticalAlign.Bottom;
					ScreenPoint.Horizontal = HorizontalAlign.Center;
					ScreenPoint.Vertical = VerticalAlign.Bottom;
					break;
				
				case AlignPattern.BottomRight:
					GraphicsPoint.Horizontal = HorizontalAlign.Right;
					GraphicsPoint.Vertical = VerticalAlign.Bottom;
					ScreenPoint.Horizontal = HorizontalAlign.Right;
					ScreenPoint.Vertical = VerticalAlign.Bottom;
					break;
			}
		}
	}
	
	public AlignPoint GraphicsPoint;
	public AlignPoint ScreenPoint;
	
	public float OffsetX;
	public float OffsetY;
}
