/*
 * Fills the top bar's star, mission and health texts from PlayerPrefs and StaticVariables on each
 * enable, and shows the mission highlight when any achievement is flagged.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopBarScript : MonoBehaviour
{
    public Text txt_StarCount;
    public Text txt_MissionCount;
    public Text text_AvaliableHealth;
    public GameObject obj_HighlightMission;

    private void CheckForClaim()
    {
        if (obj_HighlightMission == null)
        {
            return;
        }

        int achievedCount = 0;
        // Checks the keys str_AchievementStatus1 to str_AchievementStatus25. If only keys 3 and 7
        // hold 1, the count is 2 and the highlight is shown.
        for (int s = 1; s <= 25; s++)
        {
            if (PlayerPrefs.GetInt(StaticVariables.str_AchievementStatus + s) == 1)
            {
                achievedCount++;
            }
        }

        if (achievedCount > 0)
        {
            obj_HighlightMission.SetActive(true);
        }
        else
        {
            obj_HighlightMission.SetActive(false);
        }
    }

    private void OnEnable()
    {
        UpdateText();
    }

    public void UpdateText()
    {
        txt_StarCount.text = "" + PlayerPrefs.GetInt(StaticVariables.str_TotalStarsData);
        txt_MissionCount.text = "" + StaticVariables.iCompletedAchievements + "/25";
        text_AvaliableHealth.text = "" + StaticVariables.iHealth + "/10";
        CheckForClaim();
    }
}
