/*
 * Compares saved progress counters in PlayerPrefs, plus the unlocked level and gun string in
 * StaticVariables, against fixed thresholds to unlock 25 tiered achievements. Each unlock happens
 * at most once: it writes the key str_AchievementStatus plus a suffix from 1 to 25, bumps
 * StaticVariables.iCompletedAchievements, and submits the achievement through
 * ExternalInterfaceHandler. Several tiers read the same counter, so one call can unlock more than
 * one of them. Awake publishes the component as a static Instance so other code can call
 * CheckForAchievements. After all checks, the top bar text is refreshed if a TopBarScript is in
 * the scene.
 */
using UnityEngine;

public class AchievmentsHandler : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake, so it is null until this component has woken; if several copies exist,
	/// the last one to wake is kept.
	/// </summary>
	public static AchievmentsHandler Instance;
	// Use this for initialization
	void Awake () {
		Instance = this;
	}
	
	
	/// <summary>
	/// Safe to call repeatedly: a tier that is already recorded is skipped, so only newly reached
	/// thresholds submit anything. PlayerPrefs.GetInt returns 0 for a missing counter, so an
	/// untouched stat never passes a threshold.
	/// </summary>
	public void CheckForAchievements()
	{
		// Looked up once before the checks; it may be null, which is tested before the final
		// refresh.
		TopBarScript st = FindObjectOfType<TopBarScript>();
		//kill AIs
		int val = PlayerPrefs.GetInt("Ach_Kill");
		// The guard checks only that the status key exists, not its value, so any stored value
		// marks the tier as done.
		if((val >= 10) && (!PlayerPrefs.HasKey(StaticVariables.str_AchievementStatus+"1")))
		{
			StaticVariables.iCompletedAchievements++;
			PlayerPrefs.SetInt(StaticVariables.str_AchievementStatus+"1",1);
			
			//Achievement Call
			ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.SubmitAchievement,0);
		}
		//Do HeadShots
		val = PlayerPrefs.GetInt("Ach_HeadShot");
		// Headshot tiers are 5, 25 and 100 on the same "Ach_HeadShot" counter. A count of 30
		// passes the first two but not the third.
		if((val >= 5) && (!PlayerPrefs.HasKey(StaticVariables.str_AchievementStatus+"2")))
		{
			StaticVariables.iCompletedAchievements++;
			PlayerPrefs.SetInt(StaticVariables.str_AchievementStatus+"2",1);
			
			//Achievement Call
			ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.SubmitAchievement,1);
		}
		//Refill 1
		val = PlayerPrefs.GetInt("Ach_RefillVideo");
		// A single refill video is enough for this first tier. Later tiers need 10 and 50.
		if((val >= 1) && (!PlayerPrefs.HasKey(StaticVariables.str_AchievementStatus+"3")))
		{
			StaticVariables.iCompletedAchievements++;
			PlayerPrefs.SetInt(StaticVariables.str_AchievementStatus+"3",1);
			
			//Achievement Call
			ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.SubmitAchievement,2);
		}
		//destroy drone
		val = PlayerPrefs.GetInt("Ach_Drone");
		// Drone tiers need 3, 30 and 90 kills, all read from "Ach_Drone".
		if((val >= 3) && (!PlayerPrefs.HasKey(StaticVariables.str_AchievementStatus+"4")))
		{
			StaticVariables.iCompletedAchievements++;
			PlayerPrefs.SetInt(StaticVariables.str_AchievementStatus+"4",1);
			
			//Achievement Call
			ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.SubmitAchievement,3);
		}
		//destroy jeep
		val = PlayerPrefs.GetInt("Ach_Jeep");
		// Jeep tiers need 1, 10 and 25, all read from "Ach_Jeep".
		if((val >= 1) && (!PlayerPrefs.HasKey(StaticVariables.str_AchievementStatus+"5")))
		{
			StaticVariables.iCompletedAchievements++;
			PlayerPrefs.SetInt(StaticVariables.str_AchievementStatus+"5",1);
			
			//Achievement Call
			ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.SubmitAchievement,4);
		}
		//Do HeadShot2
		val = PlayerPrefs.GetInt("Ach_HeadShot");
		// Same counter as the 5-headshot tier above. Both can unlock in the same call if the
		// counter jumped past 25 before the method ran.
		if((val >= 25) && (!PlayerPrefs.HasKey(StaticVariables.str_AchievementStatus+"6")))
		{
			StaticVariables.iCompletedAchievements++;
			PlayerPrefs.SetInt(StaticVariables.str_AchievementStatus+"6",1);
			
			//Achievement Call
			ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.SubmitAchievement,5);
		}
		
		//Reach Level2 achievements
		val = StaticVariables.iUnlockedLevel;
		// Level tiers use a strict > against the in-memory StaticVariables.iUnlockedLevel, not
		// PlayerPrefs. An unlocked level of 16 qualifies here, but 15 does not.
		if((val > 15) && (!PlayerPrefs.HasKey(StaticVariables.str_AchievementStatus+"7")))
		{
			StaticVariables.iCompletedAchievements++;
			// The zero-based id passed to the submit call is always one less than this key suffix
			// (key 7 sends id 6). Keep the two in step when adding or reordering tiers.
			PlayerPrefs.SetInt(StaticVariables.str_AchievementStatus+"7",1);
			
			//Achievement Call
			ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.SubmitAchievement,6);
		}
		
		//destroyChopper1
		val = PlayerPrefs.GetInt("Ach_Chopper");
		// Chopper tiers need 1, 5 and 15 on "Ach_Chopper".
		if((val >= 1) && (!PlayerPrefs.HasKey(StaticVariables.str_AchievementStatus+"8")))
		{
			StaticVariables.iCompletedAchievements++;
			PlayerPrefs.SetInt(StaticVariables.str_AchievementStatus+"8",1);
			
			//Achievement Call
			ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.SubmitAchievement,7);
		}
		
		//kill AIs2
		val = PlayerPrefs.GetInt("Ach_Kill");
		// Kill tiers need 10, 75 and 250. For example, a counter of 80 unlocks keys 1 and 9 but
		// not 18.
		if((val >= 75) && (!PlayerPrefs.HasKey(StaticVariables.str_AchievementStatus+"9")))
		{
			StaticVariables.iCompletedAchievements++;
			PlayerPrefs.SetInt(StaticVariables.str_AchievementStatus+"9",1);
			
			//Achievement Call
			ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.SubmitAchievement,8);
		}
		//Do HeadShots3
		val = PlayerPrefs.GetInt("Ach_HeadShot");
		if((val >= 100) && (!PlayerPrefs.HasKey(StaticVariables.str_AchievementStatus+"10")))
		{
			StaticVariables.iCompletedAchievements++;
			PlayerPrefs.SetInt(StaticVariables.str_AchievementStatus+"10",1);
			
			//Achievement Call
			ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.SubmitAchievement,9);
		}
		//destroy drone2
		val = PlayerPrefs.GetInt("Ach_Drone");
		if((val >= 30) && (!PlayerPrefs.HasKey(StaticVariables.str_AchievementStatus+"11")))
		{
			StaticVariables.iCompletedAchievements++;
			PlayerPrefs.SetInt(StaticVariables.str_AchievementStatus+"11",1);
			
			//Achievement Call
			ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.SubmitAchievement,10);
		}
		//destroy jeep2
		val = PlayerPrefs.GetInt("Ach_Jeep");
		if((val >= 10) && (!PlayerPrefs.HasKey(StaticVariables.str_AchievementStatus+"12")))
		{
			StaticVariables.iCompletedAchievements++;
			PlayerPrefs.SetInt(StaticVariables.str_AchievementStatus+"12",1);
			
			//Achievement Call
			ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.SubmitAchievement,11);
		}
		
		
		//3 star
		val = PlayerPrefs.GetInt("Ach_3Star");
		// Three-star tiers need 10, 30 and 50 on "Ach_3Star".
		if((val >= 10) && (!PlayerPrefs.HasKey(StaticVariables.str_AchievementStatus+"13")))
		{
			StaticVariables.iCompletedAchievements++;
			PlayerPrefs.SetInt(StaticVariables.str_AchievementStatus+"13",1);
			
			//Achievement Call
			ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.SubmitAchievement,12);
		}
		
		
		//destroyChopper2
		val = PlayerPrefs.GetInt("Ach_Chopper");
		if((val >= 5) && (!PlayerPrefs.HasKey(StaticVariables.str_AchievementStatus+"14")))
		{
			StaticVariables.iCompletedAchievements++;
			PlayerPrefs.SetInt(StaticVariables.str_AchievementStatus+"14",1);
			
			//Achievement Call
			ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.SubmitAchievement,13);
		}
		//Refill 2
		val = PlayerPrefs.GetInt("Ach_RefillVideo");
		if((val >= 10) && (!PlayerPrefs.HasKey(StaticVariables.str_AchievementStatus+"15")))
		{
			StaticVariables.iCompletedAchievements++;
			PlayerPrefs.SetInt(StaticVariables.str_AchievementStatus+"15",1);
			
			//Achievement Call
			ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.SubmitAchievement,14);
		}
		
		//Reach Level3 achievements
		val = StaticVariables.iUnlockedLevel;
		// Unlocks once the unlocked level is 36 or higher.
		if((val > 35) && (!PlayerPrefs.HasKey(StaticVariables.str_AchievementStatus+"16")))
		{
			StaticVariables.iCompletedAchievements++;
			PlayerPrefs.SetInt(StaticVariables.str_AchievementStatus+"16",1);
			
			//Achievement Call
			ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.SubmitAchievement,15);
		}
		//destroy drone3
		val = PlayerPrefs.GetInt("Ach_Drone");
		if((val >= 90) && (!PlayerPrefs.HasKey(StaticVariables.str_AchievementStatus+"17")))
		{
			StaticVariables.iCompletedAchievements++;
			PlayerPrefs.SetInt(StaticVariables.str_AchievementStatus+"17",1);
			
			//Achievement Call
			ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.SubmitAchievement,16);
		}
		//kill AIs3
		val = PlayerPrefs.GetInt("Ach_Kill");
		if((val >= 250) && (!PlayerPrefs.HasKey(StaticVariables.str_AchievementStatus+"18")))
		{
			StaticVariables.iCompletedAchievements++;
			PlayerPrefs.SetInt(StaticVariables.str_AchievementStatus+"18",1);
			
			//Achievement Call
			ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.SubmitAchievement,17);
		}
		//destroy jeep3
		val = PlayerPrefs.GetInt("Ach_Jeep");
		if((val >= 25) && (!PlayerPrefs.HasKey(StaticVariables.str_AchievementStatus+"19")))
		{
			StaticVariables.iCompletedAchievements++;
			PlayerPrefs.SetInt(StaticVariables.str_AchievementStatus+"19",1);
			
			//Achievement Call
			ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.SubmitAchievement,18);
		}
		//3 star2
		val = PlayerPrefs.GetInt("Ach_3Star");
		if((val >= 30) && (!PlayerPrefs.HasKey(StaticVariables.str_AchievementStatus+"20")))
		{
			StaticVariables.iCompletedAchievements++;
			PlayerPrefs.SetInt(StaticVariables.str_AchievementStatus+"20",1);
			
			//Achievement Call
			ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.SubmitAchievement,19);
		}
		//complete all guns
		if((StaticVariables.strUnlockedAssaultGun == "11111") && (!PlayerPrefs.HasKey(StaticVariables.str_AchievementStatus+"21")))
		{
			// The check above is an exact string match against "11111". A string of any other
			// length or content, such as "11110", does not count.
			StaticVariables.iCompletedAchievements++;
			PlayerPrefs.SetInt(StaticVariables.str_AchievementStatus+"21",1);
			
			//Achievement Call
			ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.SubmitAchievement,20);
		}
		//destroyChopper3
		val = PlayerPrefs.GetInt("Ach_Chopper");
		if((val >= 15) && (!PlayerPrefs.HasKey(StaticVariables.str_AchievementStatus+"22")))
		{
			StaticVariables.iCompletedAchievements++;
			PlayerPrefs.SetInt(StaticVariables.str_AchievementStatus+"22",1);
			
			//Achievement Call
			ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.SubmitAchievement,21);
		}
		//Refill 3
		val = PlayerPrefs.GetInt("Ach_RefillVideo");
		if((val >= 50) && (!PlayerPrefs.HasKey(StaticVariables.str_AchievementStatus+"23")))
		{
			StaticVariables.iCompletedAchievements++;
			PlayerPrefs.SetInt(StaticVariables.str_AchievementStatus+"23",1);
			
			//Achievement Call
			ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.SubmitAchievement,22);
		}
		//Reach Level4 achievements
		val = StaticVariables.iUnlockedLevel;
		// Unlocks at an unlocked level of 54 or higher.
		if(( val > 53) && (!PlayerPrefs.HasKey(StaticVariables.str_AchievementStatus+"24")))
		{
			StaticVariables.iCompletedAchievements++;
			PlayerPrefs.SetInt(StaticVariables.str_AchievementStatus+"24",1);
			
			//Achievement Call
			ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.SubmitAchievement,23);
		}
		
		//3 star3
		val = PlayerPrefs.GetInt("Ach_3Star");
		if((val >= 50) && (!PlayerPrefs.HasKey(StaticVariables.str_AchievementStatus+"25")))
		{
			StaticVariables.iCompletedAchievements++;
			PlayerPrefs.SetInt(StaticVariables.str_AchievementStatus+"25",1);
			
			//Achievement Call
			ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.SubmitAchievement,24);
		}
		
		//Update the achievement count
		if(st)
		{
			// Runs after every tier has been checked, so the displayed count includes everything
			// unlocked in this call.
			st.UpdateText();
		}
	}
}
