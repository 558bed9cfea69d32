/// <summary>
/// Exposes a ButtonResultState as flags: Down is true for both Down and Pressed, while Pressed and
/// Released each match exactly one state.
/// </summary>
public class ButtonResult {
	
	public ButtonResultState state = ButtonResultState.Up;

	public bool Pressed
	{
		get
		{
			return state == ButtonResultState.Pressed;
		}
	}
	
	public bool Released
	{
		get
		{
			return state == ButtonResultState.Released;
		}
	}
	
	public bool Down
	{
		get
		{
			return state == ButtonResultState.Down || state == ButtonResultState.Pressed;
		}
	}
	
	public void SetState(ButtonResultState newState)
	{
		state = newState;	
	}
}
