/// <summary>
/// The states LevelLogic tracks; setting Paused or GameOver there stops game time.
/// </summary>
public enum GameState {
	MainMenu,
	LevelSelection,
	StatsMenu,
	OptionsMenu,
	InProgress,
	Paused,
	GameOver
}
