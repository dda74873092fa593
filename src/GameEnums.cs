/// <summary>
/// PlayerPrefs keys shared by the pages.
/// </summary>
public class GameEnums {
	public const string Totalscore = "Totalscore";
	public const string TotalUnlockedLevs = "TotalUnlockedLevs";
	public const string NoAdsDone = "NoAdsDone";
}
