/*
 * Keeps a scene-wide reference to the achievement panel and fills 25 mission rows from the
 * achievement data each time the panel is enabled. Pressing an achievement's button adds its cash
 * and health reward to the shared totals, then refreshes the rows and the top bar.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AchievementUIHandler : MonoBehaviour 
{
	public AchievementDetails[] Details;
	public MissionDetails[] MissionDetailsScr;
	public GameObject obj_HighlightMission;
    public static AchievementUIHandler Instance;

	void Awake ()
	{
		Instance = this;
	}


	void OnEnable ()
	{
		SetValuesInScrollView ();
		obj_HighlightMission.SetActive (false);
		if (Instance == null)
		{
			Instance = this;
		}
	}
	void OnDisable()
    {
        if (Instance)
		{			
			Instance = null;
		}
    }

	public void OnButtonClick(int id)
	{
		if (SoundsHandler.Instance)
		{
			SoundsHandler.Instance.OnPlayEffect(eEffectSoundSource.Button);
		}
		ExternalInterfaceHandler.Instance.ShowToastMsg ("Congratulations! Achievements rewards added..");
		TopBarScript tb = UnityEngine.Object.FindObjectOfType <TopBarScript>();
		// id is one-based, so button 3 reads Details[2].
		int cashReward = Details[id-1].CashReward;
		int healthReward = Details[id-1].HealthReward;
		StaticVariables.iHealth += healthReward;
		StaticVariables.iTotalCoins += cashReward;
		// Stores 0 under the key built from the status prefix and id; the rows are then rebuilt so
		// they read the new value.
		PlayerPrefs.SetInt(StaticVariables.str_AchievementStatus+""+id,0);
		SetValuesInScrollView ();
		if(tb)
			tb.UpdateText ();
	}

	void SetValuesInScrollView ()
	{
		// The count is fixed at 25, so both arrays need at least 25 entries; row i gets entry i
		// and the one-based number i+1.
		for (int i = 0; i < 25; i++)
		{
			MissionDetailsScr[i].SetData (Details[i],i+1);
		}
	}

}
