/*
 * Runs adventures through Program.Play and the Scene helpers and checks several things: the level
 * each tag leads to, the printed transcript of backgrounds, lines, tap sounds and end event, and
 * the message box's typing, tap button and raw-text display.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AdventureTests
{
	/// <summary>
	/// Resets the scene, captures the console output of one whole play, and returns its non-empty
	/// lines, with the level reached given back through Level.
	/// </summary>
	static string[] Played(string Tag, out string Level)
	{
		string Reached = null;
		Scene.Reset();
		string Out = Scene.Output(() => Reached = Program.Play(Tag));
		Level = Reached;
		return Out.Split('\n', System.StringSplitOptions.RemoveEmptyEntries);
	}

	static string Play(string Tag)
	{
		string Level;
		Played(Tag, out Level);
		return Level;
	}

	[Fact]
	public void Adventures_GoOnToTheLevelTheirTagChooses()
	{
		Scene.Reset();
		// LookOP is zeroed first so the assertion below can see the Opening adventure set it to 1.
		Utilities.PlayerPrefs.SetInt("LookOP", 0);
		Assert.Equal("LevelSelect", Play("Opening"));
		Assert.Equal(1, Utilities.PlayerPrefs.GetInt("LookOP"));

		Assert.Equal("GameScene", Play("Stage1_Start"));
		Assert.Equal(GlobalData.GameMode.PUZZLE_MODE, GlobalData.gameMode);
		Assert.Equal("Stage1_Start", AppMainManager.Instance.AdvSceneTag);

		foreach (string Tag in new[] { "Stage1_End", "Ending" }) {
			Assert.Equal("LevelSelect", Play(Tag));
			Assert.Equal("", AppMainManager.Instance.AdvSceneTag);
		}

		string Level;
		// A tag with no scenario file still prints one empty message and one tap sound, then sends
		// the end event, and leads to HomeScene.
		Assert.Equal(new[] { "[- | -] ", "play SE_ButtonTap", "TextEnd_Event" }, Played("NoSuchTag", out Level));
		Assert.Equal("HomeScene", Level);

		// GlobalData is static, so the debug flag is cleared in finally to keep it from leaking
		// into later tests; while it is set, Stage1_Start leads to LevelSelect instead of
		// GameScene.
		GlobalData.Adv_Debug = true;
		try {
			Assert.Equal("LevelSelect", Play("Stage1_Start"));
		} finally {
			GlobalData.Adv_Debug = false;
		}
	}

	[Fact]
	public void Printout_EveryLineWithItsBackgrounds_EventsGiveTheBoxBack_SoundOnTapsOnly()
	{
		string Level;
		Assert.Equal(new[] {
			"[1 | 1.1] The night was quiet in the old town.", "play SE_ButtonTap",
			"[1 | 1.1] A light flickered in the tower window.", "play SE_ButtonTap",
			"[1 | 1.1] The picture began to move.", "play SE_ButtonTap",
			"[1 | 1.1] Then the light went out.", "play SE_ButtonTap",
			"[2 | 2.1] Morning came at last.", "play SE_ButtonTap",
			"[1 | -] And so the story begins.", "play SE_ButtonTap",
			"TextEnd_Event" }, Played("Opening", out Level));
		Assert.Equal(new[] {
			"[3 | 3.1] The river was calm again.", "play SE_ButtonTap",
			"[1 | -] A new path opened ahead.", "play SE_ButtonTap",
			"TextEnd_Event" }, Played("Stage1_End", out Level));
	}

	[Fact]
	public void MessageBox_TapWhileTypingShowsWholeLine_TapButtonView_TextViewSeting()
	{
		Scene.Init();
		AppMainManager.Instance.AdvSceneTag = "Opening";
		Application.LoadLevel("AdvScene");
		// Typing is on, so three frames reveal three characters.
		Scene.Frames(3);
		Text Message = GameObject.Find("MessageText").GetComponent<Text>();
		Assert.Equal("The", Message.text);
		Scene.Output(() => MessageBox.Instance.Event_Tap());
		Assert.Equal("The night was quiet in the old town.", Message.text);

		MessageBox.Instance.TapButtonView(false);
		// GameObject.Find sees only objects active in the hierarchy, so a hidden button reads as
		// null.
		Assert.True(GameObject.Find("TapButton") == null);
		MessageBox.Instance.TapButtonView(true);
		Assert.True(GameObject.Find("TapButton") != null);

		MessageBox.Instance.TextViewSeting(0, "A raw line", false);
		Assert.Equal("A raw line", Message.text);
	}
}
