/// <summary>
/// Fixed display texts for the gem bonanza banner and its countdown label.
/// </summary>
public class GameText{
	public const string GemBonanza = "GEM BONANZA!";
	public const string CountDownGemBonanza = "Next Gem Bonanza:";
}
