/*
 * Handles a level button click during level selection: it reads the level number from the parent's
 * name after the first five characters, stores it as the selected level and opens gun selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelsButtonClick : MonoBehaviour
{

	void Awake ()
	{
		Button MyButton = gameObject.GetComponent<Button> ();
		MyButton.onClick.AddListener (TaskOnClick);
	}

	void TaskOnClick ()
	{
		if (StaticVariables.mPopUpState == ePOPUP_STATE.LevelSelection) {
			string name = transform.parent.gameObject.name;
			string newName = name.Substring (5, name.Length - 5);
			int val = int.Parse (newName);
			StaticVariables.iSelectedLevel = val;
			MenuHandler.Instance.OnButtonClick ("GunSelect");
		}
	}

}
