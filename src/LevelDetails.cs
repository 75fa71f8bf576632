/*
 * Sets up one level-select button from its GameObject name and saved progress. The level number is
 * parsed from the name; compared with the unlocked level, it decides between the locked and
 * unlocked look and whether the button takes input. Unlocked buttons also get a mode icon, the
 * level number within its theme, and up to three lit stars.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LevelDetails : MonoBehaviour
{
	public Sprite _LockedImg;

	public Sprite _UnlockedImg;

	public GameObject _UnlockedObj;

	public GameObject _LockedObj;

	public Image _ButtonImg;

	public Text _txtLevelNo;

	public Image Star1;

	public Image Star2;

	public Image Star3;

	/// <summary>
	/// True when this level number is above StaticVariables.iUnlockedLevel; recomputed every time
	/// the object is enabled.
	/// </summary>
	public bool isLocked;

	/// <summary>
	/// Holds the absolute level number after parsing, but on unlocked buttons it is overwritten
	/// with the number within the theme.
	/// </summary>
	public int _iLevelNo;

	public Sprite AssaultImg;
	public Sprite SniperImg;
	public Sprite RPGImg;
	public Sprite BossImg;

	void OnEnable()
	{
		SetLevelEnabledData();
	}

	public void SetLevelEnabledData()
	{
		string name = gameObject.name;
		// Everything after the first five characters of the object name must parse as an integer,
		// or int.Parse throws.
		string value = name.Substring(5, name.Length - 5);
		_iLevelNo = int.Parse(value);
		if (_iLevelNo > StaticVariables.iUnlockedLevel)
		{
			isLocked = true;
		}
		else
		{
			isLocked = false;
		}
		int levelStars = PlayerPrefs.GetInt(StaticVariables.str_LevelStarsData + _iLevelNo);
		// Level names are indexed from zero, so level n uses entry n - 1; levels beyond the array
		// keep their existing label.
		if (_iLevelNo <= StaticVariables._StrLevelNames.Length)
		{
			_ButtonImg.transform.GetChild(0).GetComponent<Text>().text = StaticVariables._StrLevelNames[_iLevelNo - 1];
		}
		if (isLocked)
		{
			_ButtonImg.sprite = _LockedImg;
			_ButtonImg.GetComponent<Button>().interactable = false;
			_ButtonImg.GetComponent<Button>().enabled = false;
			_ButtonImg.GetComponent<Image>().raycastTarget = false;
			_LockedObj.SetActive(true);
			_UnlockedObj.SetActive(false);
		}
		else
		{
			_ButtonImg.sprite = _UnlockedImg;
			_ButtonImg.GetComponent<Button>().interactable = true;
			_ButtonImg.GetComponent<Button>().enabled = true;
			_ButtonImg.GetComponent<Image>().raycastTarget = true;
			_LockedObj.SetActive(false);
			_UnlockedObj.SetActive(true);
            // Child 4 of the unlocked object is the mode icon; a level found in none of these
            // lists keeps the icon it already had.
            if (StaticVariables._iAssualtLevels.Contains(_iLevelNo) || StaticVariables._iTrainLevels.Contains(_iLevelNo) || StaticVariables._iStealthLevels.Contains(_iLevelNo))
            {
                _UnlockedObj.transform.GetChild(4).GetComponent<Image>().sprite = AssaultImg;
            }
            else if (StaticVariables._iSniperLevels.Contains(_iLevelNo))
            {
                _UnlockedObj.transform.GetChild(4).GetComponent<Image>().sprite = SniperImg;
            }
            else if (StaticVariables._iRPGLevels.Contains(_iLevelNo))
            {
                _UnlockedObj.transform.GetChild(4).GetComponent<Image>().sprite = RPGImg;
            }
            else if (StaticVariables._iBossLevels.Contains(_iLevelNo))
            {
                _UnlockedObj.transform.GetChild(4).GetComponent<Image>().sprite = BossImg;
            }

            // Turns the absolute number into its number within the theme, using the same 15 and 35
            // boundaries as the unlock gates. Level 40 shows 5 and level 20 shows 5.
            if (_iLevelNo > 35)
			{
				_iLevelNo = _iLevelNo - 35;
			}
			else if (_iLevelNo > 15)
			{
				_iLevelNo = _iLevelNo - 15;
			}
			if (_txtLevelNo)
			{
				_txtLevelNo.text = _iLevelNo.ToString();
			}
			// Multiplying white by 0.5 halves the alpha as well, so unearned stars appear dimmed
			// and half transparent; a saved count of 1 to 3 then lights that many stars.
			Star1.color = Color.white * 0.5f;
			Star2.color = Color.white * 0.5f;
			Star3.color = Color.white * 0.5f;
			if (levelStars == 1)
			{
				Star1.color = Color.white;
			}
			else if (levelStars == 2)
			{
				Star1.color = Color.white;
				Star2.color = Color.white;
			}
			else if (levelStars == 3)
			{
				Star1.color = Color.white;
				Star2.color = Color.white;
				Star3.color = Color.white;
			}
		}
	}
}
