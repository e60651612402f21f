/// <summary>
/// Which screen is showing; BackButtonController reads it to decide what the back key does.
/// </summary>
public enum GameStatus {
	HomeMenu,
	Menu,
	EndGameMenu,
	PlayingGame,
	RateMenu,
	Waiting
}
