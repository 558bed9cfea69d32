/// <summary>
/// Four button states, Up, Down, Pressed and Released, valued 0 to 3 by default.
/// </summary>
public enum ButtonResultState {
	Up,
	Down,
	Pressed,
	Released
}
