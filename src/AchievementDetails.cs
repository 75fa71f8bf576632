/// <summary>
/// Rewards of one achievement, paid when its reward is claimed on the achievement screen.
/// </summary>
[System.Serializable]
public class AchievementDetails
{
	public int CashReward;
	public int HealthReward;
}
