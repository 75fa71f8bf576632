/*
 * Test screen where a menu button picks an AI type, after which only that character is shown and a
 * camera is chosen one second later. From the HUD, one button reloads a scene and another sends
 * the character a trigger press. The choice lives in the static AiSpawnNo, which is read as a
 * one-based index into AiCharacters.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class UI_Dummy : MonoBehaviour {
	public MenuState eMenustate = MenuState.None;

	public GameObject _goMenuScreen;
	public GameObject _goHudScreen;
	public GameObject AttckButton;
	public static UI_Dummy instance;
	public static int AiSpawnNo;
	public  GameObject[] AiCharacters;
	public GameObject Cam1;
	public GameObject Cam2;

	void OnEnable () {
		instance = this;
		ShowMenuScreen ();

	}
	void Update () {
	
	}
		

	public void OnButtonClick(string ButtonName) {


		// Lowercasing lets button names match regardless of case, so "Drone" hits the drone
		// branch.
		ButtonName = ButtonName.ToLower ();

		if (eMenustate == MenuState.MenuScreen) {
			if (ButtonName == "soldier") {
				print ("soldier Spawn");
				AiSpawnNo = 1;
						} else if (ButtonName == "chopper") {
				print ("chopper Spawn");
				AiSpawnNo = 2;
			}else if(ButtonName == "bosschopper"){
				print ("bosschopper Spawn");
				AiSpawnNo = 3;

			}else if(ButtonName == "drone"){
				print ("drone Spawn");
				AiSpawnNo = 4;

			}else if(ButtonName == "robot"){
				print ("robot Spawn");
				AiSpawnNo = 5;

			}else if(ButtonName == "boss"){
				print ("boss Spawn");
				AiSpawnNo = 6;

			}
			// A name matching no branch still closes the menu and activates whatever AiSpawnNo
			// already holds.
			CloseMenuScreen ();

			// The one-second Invoke delays activation until after the HUD has replaced the menu.
			Invoke("AIactivation",1f);
		} else if (eMenustate == MenuState.HudScreen) {
			if (ButtonName == "back") {

				SceneManager.LoadScene("Slum city_m");
				print ("back");
				AiSpawnNo = 1;
				ShowMenuScreen ();
			} else if (ButtonName == "die") {
				TriggerEffect();
			}

		}
	}

	void ShowMenuScreen() {
		eMenustate = MenuState.MenuScreen;
		_goHudScreen .SetActive (false);
		_goMenuScreen.SetActive (true);
	}
	void CloseMenuScreen() {
		eMenustate = MenuState.HudScreen;
		_goHudScreen .SetActive (true);
		_goMenuScreen .SetActive (false);
	}
	void AIactivation()
	{
		for(int i =0;i<AiCharacters.Length;i++)
		{
			AiCharacters[i].gameObject.SetActive(false);
		}
		// AiSpawnNo 4 shows AiCharacters[3], so the array needs as many entries as the highest
		// number used.
		AiCharacters [AiSpawnNo - 1].gameObject.SetActive (true);

		// Numbers 5 and 6 (robot, boss) use Cam1; every other type uses Cam2.
		if (AiSpawnNo == 5 || AiSpawnNo == 6) 
		{
			Cam1.SetActive (true);
			Cam2.SetActive (false);
		} 
		else 
		{
			Cam1.SetActive (false);
			Cam2.SetActive (true);
		}

	}
	void TriggerEffect()
	{
		print ("pressing trigger");
		AiCharacters [AiSpawnNo - 1].gameObject.GetComponent<AI_ActionsScript> ().TriggerPress ();
	}
}

public enum MenuState
{
	None,
	MenuScreen,
	HudScreen,
}
