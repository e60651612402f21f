/// <summary>
/// What GPGSController.LoginInWithAction opens after sign-in.
/// </summary>
public static class GPGSAction {
	public const int Leaderboard = 1;
	public const int Achievement = 2;
}
