/*
 * On Awake, decides whether a daily bonus can be offered today. It keeps the last-visit date, a
 * consecutive-day count and a claimed flag in PlayerPrefs. Whenever the bonus becomes available,
 * it first clears the half-price and unlimited-life flags in StaticVariables. This class only ever
 * writes 0 to the claimed flag.
 */
using UnityEngine;

public class DailyBonusScript : MonoBehaviour {

	public static string _dailyBonusStrin = "CheckDailyBonus";
	public static string _dailyBonusDaysCount = "CheckDailyBonusDays";
	public static string _dailyBonusClaimed = "IsDailyBonusClaimed";

	public static bool isDailyBonusAvaliable;

	void Awake(){
		if(!PlayerPrefs.HasKey(_dailyBonusStrin)){
			StaticVariables.isHalfPricePurchase = false;
			StaticVariables.isHalfPriceUpgrade = false;
			StaticVariables.isUnlimitedLife = false;
			isDailyBonusAvaliable = true;
			PlayerPrefs.SetString(_dailyBonusStrin, System.DateTime.Today.ToString(System.Globalization.CultureInfo.InvariantCulture));
			PlayerPrefs.SetInt(_dailyBonusDaysCount, 1);
			PlayerPrefs.SetInt(_dailyBonusClaimed, 0);
		} else{
			System.DateTime today = System.DateTime.Today;
			// Stored and parsed back in the invariant culture's format, whatever the device's language.
			System.DateTime date = System.DateTime.Parse(PlayerPrefs.GetString(_dailyBonusStrin), System.Globalization.CultureInfo.InvariantCulture);
			System.TimeSpan diff = today - date;
			int days = PlayerPrefs.GetInt(_dailyBonusDaysCount);
			
			// The streak grows only when the stored date is exactly yesterday and that day's bonus
			// was claimed; for example, a count of 4 becomes 5. If yesterday's bonus was
			// unclaimed, control falls to the last branch and the count resets.
			if(diff.TotalDays == 1 && PlayerPrefs.GetInt(_dailyBonusClaimed) == 1){
				StaticVariables.isHalfPricePurchase = false;
				StaticVariables.isHalfPriceUpgrade = false;
				StaticVariables.isUnlimitedLife = false;
				days = days + 1;
				
				isDailyBonusAvaliable = true;
				
				PlayerPrefs.SetInt(_dailyBonusClaimed, 0);
			} else if(diff.TotalDays <= 0){
				if(PlayerPrefs.GetInt(_dailyBonusClaimed) == 0) {
					StaticVariables.isHalfPricePurchase = false;
					StaticVariables.isHalfPriceUpgrade = false;
					StaticVariables.isUnlimitedLife = false;
					
					isDailyBonusAvaliable = true;
				} else {
					isDailyBonusAvaliable = false;
				}
			} else {
				// A gap of more than one day, such as three days since the stored date, resets the
				// count to 1.
				PlayerPrefs.SetInt(_dailyBonusClaimed, 0);
				days = 1;
				
				StaticVariables.isHalfPricePurchase = false;
				StaticVariables.isHalfPriceUpgrade = false;
				StaticVariables.isUnlimitedLife = false;
				
				isDailyBonusAvaliable = true;
			}
			
			// The date is rewritten on every launch, so the next comparison is made against today.
			PlayerPrefs.SetString(_dailyBonusStrin, today.ToString(System.Globalization.CultureInfo.InvariantCulture));
			PlayerPrefs.SetInt(_dailyBonusDaysCount, days);
		}
	}
}
