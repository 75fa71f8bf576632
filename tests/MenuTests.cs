/*
 * Tests menu screens and small scene scripts by building bare components in code. Add creates each
 * component on an inactive object, lets a callback fill its fields, then activates it, and Wire
 * fills any editor references left unset with fresh objects, so start-up code runs against
 * complete references. Menu and PopUp assemble a MenuHandler with two pop-ups, and EngineHost.Step
 * and Run advance the clock for tweens and coroutines. GameServices records the achievements,
 * scores, ads and toasts sent out by the game. The constructor clears those records along with
 * PlayerPrefs, the engine and the pop-up state, so tests do not see each other's results.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : IDisposable
{
	/// <summary>
	/// Prefix of the per-achievement status keys in PlayerPrefs. The number appended is the
	/// achievement's one-based position, so achievement 0 uses the key ending in 1.
	/// </summary>
	const string S = "AchievementStatus";

	public MenuTests()
	{
		EngineHost.Clear();
		PlayerPrefs.DeleteAll();
		GameServices.UnlockedAchievements.Clear();
		GameServices.PostedScores.Clear();
		GameServices.AdsShown.Clear();
		GameServices.Toasts.Clear();
		StaticVariables.mPopUpState = ePOPUP_STATE.None;
	}

	/// <summary>
	/// Resets the engine's scene name to Game after every test, since some tests load the Menu or
	/// level scenes.
	/// </summary>
	public void Dispose()
	{
		EngineHost.SceneName = "Game";
	}

	static GameObject Go(string name = "o", Transform parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.SetParent(parent);
		return go;
	}

	/// <summary>
	/// The object stays inactive while the component is added and the callback runs. As in Unity,
	/// Awake and OnEnable then wait until SetActive(true) and see the fields the callback set.
	/// </summary>
	static T Add<T>(Action<T> set = null, string name = "o") where T : Component
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		T c = go.AddComponent<T>();
		if (set != null)
			set(c);
		go.SetActive(true);
		return c;
	}

	// Gives every unset object, text, image and sprite reference its own new object, as the editor's
	// references would.
	static void Wire(object c)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
		{
			// Private fields count only with SerializeField, as in the editor. A field that
			// already holds a value is kept, and fields of any other type stay null.
			if ((!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) || f.GetValue(c) != null)
				continue;
			if (f.FieldType == typeof(GameObject))
				f.SetValue(c, Go(f.Name));
			else if (f.FieldType == typeof(Text))
				f.SetValue(c, Go(f.Name).AddComponent<Text>());
			else if (f.FieldType == typeof(Image))
				f.SetValue(c, Go(f.Name).AddComponent<Image>());
			else if (f.FieldType == typeof(Sprite))
				f.SetValue(c, new Sprite());
		}
	}

	static TopBarScript TopBar()
	{
		return Add<TopBarScript>(Wire);
	}

	static PopUpAnimation PopUp(string name)
	{
		// Each pop-up needs a CanvasGroup on its fade object and starts with its moving part 800
		// below centre, where the exit test expects it to return. It is hidden before being
		// returned.
		PopUpAnimation p = Add<PopUpAnimation>(a =>
		{
			Wire(a);
			a.obj_FadeObj.AddComponent<CanvasGroup>();
			a.obj_MoveCenterObject.transform.localPosition = new Vector3(0f, -800f, 0f);
		}, name);
		p.gameObject.SetActive(false);
		return p;
	}

	static MenuHandler Menu()
	{
		return Add<MenuHandler>(m =>
		{
			Wire(m);
			// The two arrays pair by index: the pop-up named LevelSelect goes with LevelSelection,
			// and GunSelect with GunSelect.
			m._PopUps = new[] { PopUp("LevelSelect"), PopUp("GunSelect") };
			m._PopUpStates = new[] { ePOPUP_STATE.LevelSelection, ePOPUP_STATE.GunSelect };
		});
	}

	[Fact]
	public void TenKillsUnlockAchievementOneOnce()
	{
		Add<ExternalInterfaceHandler>();
		TopBarScript bar = TopBar();
		AchievmentsHandler ach = Add<AchievmentsHandler>();
		PlayerPrefs.SetInt("Ach_Kill", 10);

		// Checking twice with 10 kills must unlock achievement 0 only once. That means one
		// completed count, one recorded id and status 1, with the top bar showing 1/25 and its
		// highlight on.
		ach.CheckForAchievements();
		ach.CheckForAchievements();

		Assert.Equal(1, StaticVariables.iCompletedAchievements);
		Assert.Equal(new[] { 0 }, GameServices.UnlockedAchievements);
		Assert.Equal(1, PlayerPrefs.GetInt(S + "1"));
		Assert.Equal("1/25", bar.txt_MissionCount.text);
		Assert.True(bar.obj_HighlightMission.activeSelf);
	}

	[Fact]
	public void ClaimPaysRewardsAndMarksTheRowClaimed()
	{
		Add<ExternalInterfaceHandler>();
		StaticVariables.iTotalCoins = 100;
		StaticVariables.iHealth = 2;
		// Status keys: a missing key leaves a row not achieved, 0 marks it claimed, and 1 makes it
		// claimable, as rows one, two and three show.
		PlayerPrefs.SetInt(S + "2", 0);
		PlayerPrefs.SetInt(S + "3", 1);
		MissionDetails[] rows = new MissionDetails[25];
		for (int i = 0; i < 25; i++)
		{
			rows[i] = Add<MissionDetails>(m =>
			{
				Wire(m);
				m.obj_ClaimButton.AddComponent<Button>();
			});
		}
		Add<AchievementUIHandler>(ui =>
		{
			Wire(ui);
			ui.MissionDetailsScr = rows;
			// Each detail's cash reward is 100 times its one-based number, so the third row offers
			// 300, and every row offers one health.
			ui.Details = Enumerable.Range(1, 25).Select(n => new AchievementDetails { CashReward = n * 100, HealthReward = 1 }).ToArray();
		});

		Assert.True(rows[0].obj_NotAchieved.activeSelf);
		Assert.False(rows[0].obj_ClaimButton.activeSelf);
		Assert.True(rows[1].obj_Claimed.activeSelf);
		Assert.True(rows[2].obj_ClaimButton.activeSelf);
		Assert.False(rows[2].obj_Claimed.activeSelf);
		Assert.Equal("300", rows[2].txt_CashReward.text);

		// Claiming the third row adds 300 coins (100 to 400) and one health (2 to 3). It also
		// switches the row to claimed, hides the claim button and shows one toast.
		rows[2].obj_ClaimButton.GetComponent<Button>().onClick.Invoke();

		Assert.Equal(400, StaticVariables.iTotalCoins);
		Assert.Equal(3, StaticVariables.iHealth);
		Assert.True(rows[2].obj_Claimed.activeSelf);
		Assert.False(rows[2].obj_ClaimButton.activeSelf);
		Assert.Single(GameServices.Toasts);
	}

	[Fact]
	public void TopBarShowsProgressAndHighlightsAClaim()
	{
		PlayerPrefs.SetInt(StaticVariables.str_TotalStarsData, 12);
		StaticVariables.iCompletedAchievements = 4;
		StaticVariables.iHealth = 7;
		PlayerPrefs.SetInt(S + "25", 1);

		// The bar reads its values when it starts: stars from the saved total, missions as
		// completed/25, and health as current/10.
		TopBarScript bar = TopBar();

		Assert.Equal("12", bar.txt_StarCount.text);
		Assert.Equal("4/25", bar.txt_MissionCount.text);
		Assert.Equal("7/10", bar.text_AvaliableHealth.text);
		Assert.True(bar.obj_HighlightMission.activeSelf);
		// Here the highlight follows the status of achievement 25. UpdateText re-reads it, and
		// status 0 turns it off.
		PlayerPrefs.SetInt(S + "25", 0);
		bar.UpdateText();
		Assert.False(bar.obj_HighlightMission.activeSelf);
	}

	[Fact]
	public void DailyBonusStreakGrowsAfterAClaimAndResetsAfterAGap()
	{
		// Dates are saved in the invariant culture. Each Add runs a fresh DailyBonusScript, whose
		// start-up code evaluates the saved date, the claim flag and the streak count.
		string date = DailyBonusScript._dailyBonusStrin, claimed = DailyBonusScript._dailyBonusClaimed;
		Func<int> days = () => PlayerPrefs.GetInt(DailyBonusScript._dailyBonusDaysCount);

		// With no save data the bonus is available and the streak starts at 1.
		Add<DailyBonusScript>();
		Assert.True(DailyBonusScript.isDailyBonusAvaliable);
		Assert.Equal(1, days());

		PlayerPrefs.SetInt(claimed, 1);
		// A claim made yesterday keeps the bonus available, grows the streak to 2 and clears the
		// claim flag.
		PlayerPrefs.SetString(date, DateTime.Today.AddDays(-1).ToString(CultureInfo.InvariantCulture));
		Add<DailyBonusScript>();
		Assert.True(DailyBonusScript.isDailyBonusAvaliable);
		Assert.Equal(2, days());
		Assert.Equal(0, PlayerPrefs.GetInt(claimed));

		// Setting the claim flag again after that run leaves the bonus unavailable.
		PlayerPrefs.SetInt(claimed, 1);
		Add<DailyBonusScript>();
		Assert.False(DailyBonusScript.isDailyBonusAvaliable);

		// A gap of two days makes the bonus available again and resets the streak to 1.
		PlayerPrefs.SetString(date, DateTime.Today.AddDays(-2).ToString(CultureInfo.InvariantCulture));
		Add<DailyBonusScript>();
		Assert.True(DailyBonusScript.isDailyBonusAvaliable);
		Assert.Equal(1, days());

		// A date saved under one language still reads as today under another.
		CultureInfo before = CultureInfo.CurrentCulture;
		try
		{
			CultureInfo.CurrentCulture = new CultureInfo("en-US");
			Add<DailyBonusScript>();
			PlayerPrefs.SetInt(claimed, 1);
			// th-TH formats dates in the Thai Buddhist calendar by default, so reading a date
			// through the current culture would give a different year. The bonus must still count
			// as claimed today, with the streak unchanged.
			CultureInfo.CurrentCulture = new CultureInfo("th-TH");
			Add<DailyBonusScript>();
			Assert.False(DailyBonusScript.isDailyBonusAvaliable);
			Assert.Equal(1, days());
		}
		finally
		{
			CultureInfo.CurrentCulture = before;
		}
	}

	static LevelDetails LevelButton(int level)
	{
		// Builds a level button with a Button on its image, a Name text child, and five Part
		// images under the unlocked object. The test expects the fifth image to show the mode
		// icon.
		return Add<LevelDetails>(d =>
		{
			Wire(d);
			d._ButtonImg.gameObject.AddComponent<Button>();
			Go("Name", d._ButtonImg.transform).AddComponent<Text>();
			for (int i = 0; i < 5; i++)
				Go("Part", d._UnlockedObj.transform).AddComponent<Image>();
		}, "Level" + level);
	}

	[Fact]
	public void LevelButtonShowsLockOrModeNumberAndStars()
	{
		// With levels unlocked up to 38, level 39 is locked: its lock shows, its button is not
		// clickable and it uses the locked sprite. Level 38 with 2 saved stars takes its name from
		// the zero-based name list at 37, shows two white stars, and dims the third to half white.
		StaticVariables.iUnlockedLevel = 38;
		PlayerPrefs.SetInt(StaticVariables.str_LevelStarsData + 38, 2);

		LevelDetails locked = LevelButton(39);
		LevelDetails open = LevelButton(38);

		Assert.True(locked._LockedObj.activeSelf);
		Assert.False(locked._UnlockedObj.activeSelf);
		Assert.False(locked._ButtonImg.GetComponent<Button>().interactable);
		Assert.Same(locked._LockedImg, locked._ButtonImg.sprite);
		Assert.True(open._UnlockedObj.activeSelf);
		Assert.Same(open.SniperImg, open._UnlockedObj.transform.GetChild(4).GetComponent<Image>().sprite);
		Assert.Equal("3", open._txtLevelNo.text);
		Assert.Equal(StaticVariables._StrLevelNames[37], open._ButtonImg.transform.GetChild(0).GetComponent<Text>().text);
		Assert.Equal(Color.white, open.Star2.color);
		Assert.Equal(Color.white * 0.5f, open.Star3.color);
	}

	[Fact]
	public void LevelClickSelectsOnlyInLevelSelectionAndOpensTheGunPage()
	{
		MenuHandler menu = Menu();
		// The button sits under an object named Level9, and a click is expected to select level 9
		// from it.
		Button button = Go("Button", Go("Level9").transform).AddComponent<Button>();
		button.gameObject.AddComponent<LevelsButtonClick>();
		StaticVariables.iSelectedLevel = 1;
		EngineHost.Step(0.02f);

		// Outside LevelSelection the click is ignored, and the selected level stays 1.
		button.onClick.Invoke();
		Assert.Equal(1, StaticVariables.iSelectedLevel);

		menu.OnButtonClick("LevelSelect");
		EngineHost.Run(1f);
		// Once level select is open, the click selects level 9 with Sniper as its mode. Within two
		// more seconds the level pop-up closes and the gun pop-up opens.
		button.onClick.Invoke();
		Assert.Equal(9, StaticVariables.iSelectedLevel);
		Assert.Equal(eLEVEL_GUN_STATE.Sniper, StaticVariables.mGunSelectedState);
		EngineHost.Run(2f);
		Assert.Equal(ePOPUP_STATE.GunSelect, StaticVariables.mPopUpState);
		Assert.False(menu._PopUps[0].gameObject.activeSelf);
		Assert.True(menu._PopUps[1].gameObject.activeSelf);
	}

	[Fact]
	public void PopUpStateIsSetAfterItsEntryAndItsExitHidesIt()
	{
		MenuHandler menu = Menu();
		PopUpAnimation pop = menu._PopUps[0];
		EngineHost.Step(0.02f);

		menu.OnButtonClick("LevelSelect");
		// The pop-up state changes only when the entry ends. At 0.6 seconds it is still MainMenu,
		// while the ads button is hidden and the top bar has moved above y 100. By 0.8 seconds the
		// state is LevelSelection, with the pop-up centred and fully opaque.
		EngineHost.Run(0.6f);
		Assert.Equal(ePOPUP_STATE.MainMenu, StaticVariables.mPopUpState);
		Assert.False(menu.obj_VideoAdsButton.activeSelf);
		Assert.True(menu.obj_TopBar.transform.localPosition.y > 100f);
		EngineHost.Run(0.2f);
		Assert.Equal(ePOPUP_STATE.LevelSelection, StaticVariables.mPopUpState);
		Assert.Equal(0f, pop.obj_MoveCenterObject.transform.localPosition.y, 3);
		Assert.Equal(1f, pop.obj_FadeObj.GetComponent<CanvasGroup>().alpha, 3);

		// Back reverses this. After a second the pop-up is hidden with its moving part back at
		// -800, the ads button shows again, and the top bar is at y 0.
		menu.OnButtonClick("Back");
		EngineHost.Run(1f);
		Assert.False(pop.gameObject.activeSelf);
		Assert.True(menu.obj_VideoAdsButton.activeSelf);
		Assert.Equal(0f, menu.obj_TopBar.transform.localPosition.y, 3);
		Assert.Equal(-800f, pop.obj_MoveCenterObject.transform.localPosition.y, 3);
	}

	[Fact]
	public void PlayLoadsTheSelectedLevelsSceneWithItsModesGun()
	{
		// Each case pairs a selected level with the gun mode and scene Play should load, from
		// level 1 as Assault in Slum city 1 to level 54 as Assault in Dock.
		var cases = new[]
		{
			(1, eLEVEL_GUN_STATE.Assault, "Slum city 1"), (8, eLEVEL_GUN_STATE.Stealth, "Slum city 2"),
			(13, eLEVEL_GUN_STATE.RPG, "Slum city 3"), (14, eLEVEL_GUN_STATE.TrainAssault, "Train"),
			(18, eLEVEL_GUN_STATE.Sniper, "Arabic city"), (54, eLEVEL_GUN_STATE.Assault, "Dock"),
		};
		foreach (var (level, gun, scene) in cases)
		{
			// Each case uses a fresh menu, then GunSelect and Play, and one step lets the scene
			// load complete.
			MenuHandler menu = Menu();
			StaticVariables.iSelectedLevel = level;
			menu.OnButtonClick("GunSelect");
			menu.OnButtonClick("Play");
			EngineHost.Step(0.02f);
			Assert.Equal(gun, StaticVariables.mGunSelectedState);
			Assert.Equal(scene, SceneManager.GetActiveScene().name);
		}
	}

	[Fact]
	public void BridgeIsKeptAcrossScenesAndForwardsScoresAndAds()
	{
		// A second bridge is added on purpose. After a step it is destroyed, which Unity's == null
		// reports, while the first stays as Instance and stays active across the Menu load. Scores
		// and ad requests are then passed on to GameServices unchanged.
		ExternalInterfaceHandler bridge = Add<ExternalInterfaceHandler>();
		ExternalInterfaceHandler copy = Add<ExternalInterfaceHandler>();
		SceneManager.LoadScene("Menu");
		EngineHost.Step(0.02f);

		Assert.True(copy == null);
		Assert.Same(bridge, ExternalInterfaceHandler.Instance);
		Assert.True(bridge.gameObject.activeInHierarchy);
		bridge.OnPGSRelatedCalls(eBUTTON_CALL_STATE.SubmitScore, 4000);
		bridge.OnAdsRelatedCalls(eADS_STATE.LevelFailed);
		Assert.Equal(new[] { 4000 }, GameServices.PostedScores);
		Assert.Equal(new[] { "LevelFailed" }, GameServices.AdsShown);
	}

	[Fact]
	public void InstructionPagesShowTheirTextAndPicture()
	{
		InstructionsHandler ins = Add<InstructionsHandler>(h =>
		{
			Wire(h);
			h._Rotate = "Swipe to look";
			h._PinkPoint = "Pink point";
		});

		// Page 1 of 2 shows the basic panel with the rotate hand, its text and its sprite, and no
		// fade. Page 3 switches to the pick panel with the fade on, showing the pink-point text
		// and sprite.
		ins.OnSetInstructions(1, 2);
		Assert.True(ins.obj_BasicIns.activeSelf);
		Assert.False(ins.obj_Fade.activeSelf);
		Assert.True(ins.obj_RotateHand.activeSelf);
		Assert.False(ins.obj_ShootHand.activeSelf);
		Assert.Equal("Swipe to look", ins.BasicInsTex.text);
		Assert.Same(ins.spr_Rotate, ins.InsImg.sprite);

		ins.OnSetInstructions(3, 2);
		Assert.True(ins.obj_PickRepresentation.activeSelf);
		Assert.False(ins.obj_BasicIns.activeSelf);
		Assert.True(ins.obj_Fade.activeSelf);
		Assert.Equal("Pink point", ins.InsText.text);
		Assert.Same(ins.spr_PinkPoint, ins.InsImg.sprite);
	}

	[Fact]
	public void EnemyTestMenuActivatesTheChosenEnemyAndDieKillsIt()
	{
		AI_ActionsScript[] ais = Enumerable.Range(0, 5).Select(i => Go("AI" + i).AddComponent<AI_ActionsScript>()).ToArray();
		Go("PlayerLookAt");
		AI_BossScript boss = Add<AI_BossScript>(b =>
		{
			Wire(b);
			b.gameObject.AddComponent<UnityEngine.AI.NavMeshAgent>();
			b.gameObject.AddComponent<Animator>();
		});
		UI_Dummy menu = Add<UI_Dummy>(u =>
		{
			Wire(u);
			u.AiCharacters = ais.Select(a => a.gameObject).Append(boss.gameObject).ToArray();
		});

		// The Boss button switches to the HUD at once. After 1.1 seconds the boss is the active
		// enemy, the first AI is inactive, and Cam1 is chosen over Cam2.
		menu.OnButtonClick("Boss");
		Assert.True(menu._goHudScreen.activeSelf);
		Assert.False(menu._goMenuScreen.activeSelf);
		EngineHost.Run(1.1f);
		Assert.True(boss.gameObject.activeSelf);
		Assert.False(ais[0].gameObject.activeSelf);
		Assert.True(menu.Cam1.activeSelf);
		Assert.False(menu.Cam2.activeSelf);

		// The die button sets the boss Animator's IsDead flag.
		menu.OnButtonClick("die");
		Assert.True(boss.GetComponent<Animator>().GetBool("IsDead"));
	}

	[Fact]
	public void TrainMovesAndCarriesItsPlayer()
	{
		StaticVariables.mPopUpState = ePOPUP_STATE.InGame;
		GameObject player = EngineHost.CreatePrefab("Player");
		// The body's bob tween runs before the train's Update, which sets the body back in place.
		GameObject body = Go("TrainPart");
		TrainMovement_Script train = Add<TrainMovement_Script>(t =>
		{
			t.TrainPart = body;
			Wire(t);
			t.mfTrainSpeed = 10f;
			t._Player = player;
			t._ParentPlayer = t.transform;
			body.transform.SetParent(t.transform);
			// The create point sits 2 along z from the train's start.
			t._CreatePoint.transform.position = new Vector3(0f, 1f, 2f);
		});

		train.EnablePlayer();
		// At speed 10, one second moves the train and its body to z 10. The player clone is
		// parented to the train and ends at z 12: the create point's 2 plus the train's 10.
		EngineHost.Run(1f);

		Assert.Equal(10f, train.transform.position.z, 2);
		Assert.Equal(10f, train.TrainPart.transform.position.z, 2);
		GameObject onBoard = GameObject.Find("Player(Clone)");
		Assert.Same(train.transform, onBoard.transform.parent);
		Assert.Equal(12f, onBoard.transform.position.z, 2);
	}

	[Fact]
	public void ScreenEffectsAnimate()
	{
		Camera cam = Go("Camera").AddComponent<Camera>();
		cam.gameObject.tag = "MainCamera";
		cam.transform.position = new Vector3(0f, 0f, -30f);
		cam.gameObject.AddComponent<CameraRenderingScript>();
		Transform bar = Go("Bar").AddComponent<Ai_HealthBarScaling>().transform;
		Transform board = Go("Board").AddComponent<CameraLookAtUI>().transform;
		board.position = new Vector3(30f, 0f, -30f);
		Transform spin = Go("Spin").AddComponent<RotateObject>().transform;
		Go("Scroll").AddComponent<MeshRenderer>().gameObject.AddComponent<MaterialOffsetChange>().Xaxis = true;
		Transform arrow = Go("Arrow").AddComponent<ArrowAnimation>().transform;
		CanvasGroup bg = Go("BG").AddComponent<CanvasGroup>();
		Add<BGFadeScripts>(f => f._bgCanvasGroup = bg);
		BlinkEffect blink = Add<BlinkEffect>(b =>
		{
			b._blinkObj = Go("Blink").AddComponent<CanvasGroup>();
			b._blinkObj.alpha = 0f;
			b.isCallStart = true;
		});
		StoreImageFade store = Add<StoreImageFade>(s => Wire(s));
		Sprite[] sprites = { new Sprite(), new Sprite() };
		typeof(StoreImageFade).GetField("_Sprs", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(store, sprites);
		// Back is the one object expected to survive the Menu load below.
		Add<BackButtonScript>(null, "Back");

		EngineHost.Run(0.34f);
		Assert.InRange(arrow.localPosition.y, -7f, -6.5f);
		Assert.InRange(blink._blinkObj.alpha, 0.3f, 1f);
		EngineHost.Run(1.9f);

		// After about 2.24 seconds: camera layer 26 culls at 15 and the health bar is scaled to 2
		// on x. The board at (30,0,-30) faces the camera at (0,0,-30), so its forward is -x. The
		// spinner turns at -25 degrees per second and the scroll offset grows by 0.5 per second.
		// The background is about half faded, the blink is fully shown, and the store image has
		// moved on to the second sprite.
		Assert.Equal(15f, cam.layerCullDistances[26]);
		Assert.Equal(2f, bar.localScale.x, 3);
		Assert.Equal(-1f, board.forward.x, 3);
		Assert.Equal(360f - 25f * Time.time, spin.eulerAngles.y, 1);
		Assert.Equal(Time.time * 0.5f, GameObject.Find("Scroll").GetComponent<Renderer>().material.mainTextureOffset.x, 3);
		Assert.InRange(bg.alpha, 0.4f, 0.6f);
		Assert.Equal(1f, blink._blinkObj.alpha, 3);
		Image img = (Image)typeof(StoreImageFade).GetField("_ChangeImg", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(store);
		Assert.Same(sprites[1], img.sprite);

		// Loading Menu removes ordinary objects such as Arrow but keeps Back.
		SceneManager.LoadScene("Menu");
		EngineHost.Step(0.02f);
		Assert.NotNull(GameObject.Find("Back"));
		Assert.Null(GameObject.Find("Arrow"));
	}
}
