using UnityEngine;

/// <summary>
/// Play Games ids: the leaderboard, and the achievements with the saved total score each needs.
/// </summary>
public class GSConfig {
	public const string LB_1 = "LEADERBOARD_ID";
	private static readonly string[] achievements = {"ACHIEVEMENT_ID_1", "ACHIEVEMENT_ID_2", "ACHIEVEMENT_ID_3"};
	private static readonly int[] goals = {100, 500, 1000};

	public static void checkAchievments(){
	int total = PlayerPrefs.GetInt(GameEnums.Totalscore);
	for(int i = 0; i < goals.Length; i++){
	if(total >= goals[i]){
	PlayGameServices.unlockAchievement(achievements[i]);
	}
	}
	}
}
