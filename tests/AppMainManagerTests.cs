/*
 * Exercises AppMainManager on the stub engine. Each test starts from Scene.Init, moves between
 * levels with Application.LoadLevel, and advances time with Host.Frame or Scene.Frames. The
 * results are checked through Scene.Sounds, label texts, popup instances, saved PlayerPrefs values
 * and the scene fader's alpha.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AppMainManagerTests
{
	/// <summary>
	/// The sounds that remain loaded after every level change, in the order Scene.Sounds lists
	/// them.
	/// </summary>
	static readonly string[] Resident = { "SE_ButtonNG", "SE_ButtonOK", "SE_ButtonTap" };

	[Fact]
	public void Start_FirstManagerLivesOnWithResidentSounds_SecondCopyDestroysItself()
	{
		AppMainManager First = Scene.Init();
		Assert.Equal(Resident, Scene.Sounds());
		Application.LoadLevel("LevelSelect");
		Assert.True(First != null && AppMainManager.Instance == First);

		// Renaming the first manager lets Find("AppMainManager") detect only the copy that
		// _InitScene builds; one frame later that copy is gone and Instance still points at the
		// first.
		First.gameObject.name = "First";
		Application.LoadLevel("_InitScene");
		Host.Frame();
		Assert.True(AppMainManager.Instance == First);
		Assert.True(GameObject.Find("AppMainManager") == null);
		Assert.Equal(Resident, Scene.Sounds());
	}

	[Fact]
	public void LoadAudio_StageAddsGamePlaySounds_UnknownLeavesResident_EmptyUsesLevelName()
	{
		AppMainManager App = Scene.Init();
		App.LoadAudio("Stage3");
		Assert.Equal("BGM_Stage3", App.GamePlayBGM);
		// The stage set keeps the resident sounds first and adds its BGM followed by the gameplay
		// SEs.
		Assert.Equal(new[] { "SE_ButtonNG", "SE_ButtonOK", "SE_ButtonTap", "BGM_Stage3", "SE_BubbleBom", "SE_BubbleHit", "SE_BubbleMove",
			"SE_BubbleSwap", "SE_GameClear", "SE_GameOver", "SE_GetStar", "SE_Ready_Go" }, Scene.Sounds());

		// An unknown set name removes the non-resident sounds and adds nothing.
		App.LoadAudio("NoSuchSet");
		Assert.Equal(Resident, Scene.Sounds());

		Application.LoadLevel("StageSelect");
		// With no argument the current level name is used, so StageSelect loads BGM_Map and
		// SE_GetStar.
		App.LoadAudio();
		Assert.Equal(new[] { "SE_ButtonNG", "SE_ButtonOK", "SE_ButtonTap", "BGM_Map", "SE_GetStar" }, Scene.Sounds());
	}

	[Fact]
	public void GamePlayBGMLoad_BandsOf15_201ChangesNothing()
	{
		AppMainManager App = Scene.Init();
		// The cases map 15 to Stage1, 16 to Stage2 and 47 to Stage4, while 106 and 200 both give
		// Stage8.
		foreach (var (Level, BGM) in new[] { (16, "BGM_Stage2"), (47, "BGM_Stage4"), (106, "BGM_Stage8"), (200, "BGM_Stage8"), (15, "BGM_Stage1") }) {
			App.GamePlayBGMLoad(Level);
			Assert.Equal(BGM, App.GamePlayBGM);
			Assert.Contains(BGM, Scene.Sounds());
		}
		string[] Before = Scene.Sounds();
		// Level 201 keeps the previous BGM name (Stage1 from level 15) and loads no sound.
		App.GamePlayBGMLoad(201);
		Assert.Equal("BGM_Stage1", App.GamePlayBGM);
		Assert.Equal(Before, Scene.Sounds());
	}

	[Fact]
	public void SceneLoad_FadesOutWithBGM_ThroughLoadScene_FadesBackIn()
	{
		AppMainManager App = Scene.Init();
		App.LoadAudio("Stage1");
		AudioManager.Instance._Play("BGM_Stage1");
		AudioSource BGM = GameObject.Find("BGM_Stage1").GetComponent<AudioSource>();
		Image Cover = uGUI_EffectCanvas.Instance.Alpha[1].GetComponent<Image>();

		App.SceneLoad("LevelSelect", true);
		// This request comes while the first change is still under way, so LevelSelect is still
		// the level reached.
		App.SceneLoad("GameScene", true);
		// After 16 frames the cover is half opaque and the BGM is still fading. The next 16 frames
		// finish the fade, stop the BGM and load _LoadScene.
		Scene.Frames(16);
		Assert.Equal(128, Cover.color.a);
		Assert.True(BGM.isPlaying && BGM.volume < 1f);
		Scene.Frames(16);
		Assert.Equal("_LoadScene", Application.loadedLevelName);
		Assert.False(BGM.isPlaying);
		// One more frame moves from _LoadScene to the requested level.
		Host.Frame();
		Assert.Equal("LevelSelect", Application.loadedLevelName);
		Assert.Equal("_InitScene", App.OldLoadScene);
		// Another 32 frames fade the cover back to fully clear.
		Scene.Frames(32);
		Assert.Equal(0, Cover.color.a);

		// A change under way blocks the next until SceneLoadData_Init; SaveScene loads directly.
		App.SceneLoad("GameScene", true);
		App.SceneLoad("SaveScene", false);
		Assert.Equal("LevelSelect", Application.loadedLevelName);
		App.SceneLoadData_Init();
		App.SceneLoad("SaveScene", false);
		Assert.Equal("SaveScene", Application.loadedLevelName);
	}

	[Fact]
	public void Movie_PlayCheck_CountsToThree_ThenOffersVideo_NoneWhenNotReady()
	{
		AppMainManager App = Scene.Init();
		// Bombs and the movie counter start at zero, so the counting below is exact.
		Utilities.PlayerPrefs.SetInt("BomCount", 0);
		GlobalData.PlayMoviCount = 0;
		Application.LoadLevel("LevelSelect");
		for (int i = 0; i < 3; i++)
			App.Movie_PlayCheck();
		Assert.Equal(3, GlobalData.PlayMoviCount);
		// The first three checks only raise the counter and open no popup.
		Assert.True(Popup_Movi.Instance == null);
		// After three checks the popup may take several more checks to appear, so up to 50 are
		// made. Once it opens, the counter is back at 0.
		for (int i = 0; i < 50 && Popup_Movi.Instance == null; i++)
			App.Movie_PlayCheck();
		Assert.True(Popup_Movi.Instance != null);
		Assert.Equal(0, GlobalData.PlayMoviCount);

		// In GameScene the offer is made through the win menu's gift-box flag, which the menu's
		// Update shows on the next frame.
		Application.LoadLevel("GameScene");
		Host.Frame();
		Assert.True(GameObject.Find("GiftBox") == null);
		for (int i = 0; i < 50 && !Popup_WinMenu.Instance.Ad_GiftBox_Act; i++)
			App.Movie_PlayCheck();
		Host.Frame();
		Assert.True(GameObject.Find("GiftBox") != null);

		// When the video is not ready, 50 checks open no popup.
		AdsManager.instance.VideoReady = false;
		Application.LoadLevel("LevelSelect");
		for (int i = 0; i < 50; i++)
			App.Movie_PlayCheck();
		Assert.True(Popup_Movi.Instance == null);
	}

	[Fact]
	public void Get_Item_AddsSavedBombsUpToCap_ShowsCount_MovieGetItemClosesPopup()
	{
		AppMainManager App = Scene.Init();
		Application.LoadLevel("LevelSelect");
		Utilities.PlayerPrefs.SetInt("BomCount", 5);
		App.Get_Item("Bom", 2);
		Assert.Equal("7", Scene.TextOf("BomText"));
		// Read back from the file that Flush wrote.
		typeof(Utilities.PlayerPrefs).GetField("Data", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Assert.Equal(7, Utilities.PlayerPrefs.GetInt("BomCount"));

		// At 999999999 one more bomb leaves the saved count unchanged.
		Utilities.PlayerPrefs.SetInt("BomCount", 999999999);
		App.Get_Item("Bom", 1);
		Assert.Equal(999999999, Utilities.PlayerPrefs.GetInt("BomCount"));

		Utilities.PlayerPrefs.SetInt("BomCount", 1);
		Popup_Manager.Instance.PlayPopUp("Popup_Movi");
		// Movie_GetItem adds one bomb, taking 1 to 2, and removes the open Popup_Movi.
		App.Movie_GetItem();
		Assert.Equal("2", Scene.TextOf("BomText"));
		Assert.True(Popup_Movi.Instance == null);

		Application.LoadLevel("GameScene");
		Popup_WinMenu.Instance.View_GiftBox();
		// In GameScene, 2 saved bombs plus 3 gives 5, and the gift-box flag is cleared.
		App.Get_Item("Bom", 3);
		Assert.Equal("5", Scene.TextOf("BomText"));
		Assert.False(Popup_WinMenu.Instance.Ad_GiftBox_Act);
	}
}
