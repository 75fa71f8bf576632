using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the achievement screen: its rewards and whether it is not yet achieved, achieved
/// with the reward waiting, or claimed.
/// </summary>
public class MissionDetails : MonoBehaviour
{
	public Text txt_CashReward;
	public Text txt_HealthReward;
	public GameObject obj_NotAchieved;
	public GameObject obj_ClaimButton;
	public GameObject obj_Claimed;

	private int iAchievementId;

	void Awake()
	{
		obj_ClaimButton.GetComponent<Button>().onClick.AddListener(OnClaimButtonClick);
	}

	/// <summary>
	/// id is 1-based. The saved status key reads: missing, not achieved; 1, achieved and the claim
	/// button shown; 0, claimed.
	/// </summary>
	public void SetData(AchievementDetails details, int id)
	{
		iAchievementId = id;
		txt_CashReward.text = "" + details.CashReward;
		txt_HealthReward.text = "" + details.HealthReward;
		bool isAchieved = PlayerPrefs.HasKey(StaticVariables.str_AchievementStatus + id);
		bool isClaimed = isAchieved && PlayerPrefs.GetInt(StaticVariables.str_AchievementStatus + id) == 0;
		obj_NotAchieved.SetActive(!isAchieved);
		obj_ClaimButton.SetActive(isAchieved && !isClaimed);
		obj_Claimed.SetActive(isClaimed);
	}

	void OnClaimButtonClick()
	{
		AchievementUIHandler.Instance.OnButtonClick(iAchievementId);
	}
}
