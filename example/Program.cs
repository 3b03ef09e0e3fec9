/*
 * Runs the game's scripts without the engine, one frame at a time, until the adventure leads to
 * another level. BuildLevel is handed to Host and rebuilds each scene's objects. It links their
 * serialized fields by name with Host.SetField. Play loads _InitScene, runs one frame, gives
 * AppMainManager the adventure tag and loads AdvScene. It then steps frames, printing each settled
 * message with its backgrounds and tapping after each read line. The static UI fields are filled
 * by the AdvScene build and read by Play's loop.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: plays the engine's part. It builds each level as its scene would, runs the frames,
/// shows the adventure as text and taps for the player (Enter, or on by itself at the end of input).
/// </summary>
public static class Program
{
	/// <summary>
	/// Set by BuildLevel's AdvScene case, so they refer to the most recently built adventure scene.
	/// </summary>
	static GameObject	TapButton;
	static Text			MessageText;
	static Image		Background_1;
	static Image		Background_2;

	public static void Main(string[] args)
	{
		// With no argument the adventure tag defaults to "Opening".
		Console.WriteLine("Level reached: " + Play(args.Length > 0 ? args[0] : "Opening"));
	}

	static GameObject Child(GameObject Parent, string Name)
	{
		GameObject Obj = new GameObject(Name);
		Obj.transform.SetParent(Parent.transform);
		return Obj;
	}

	/// <summary>
	/// The Image is added first because uGUI_MoveAlpha sets the colour of the Image on its own
	/// object.
	/// </summary>
	static uGUI_MoveAlpha Fader(GameObject Parent, string Name)
	{
		GameObject Obj = Child(Parent, Name);
		Obj.AddComponent<Image>();
		return Obj.AddComponent<uGUI_MoveAlpha>();
	}

	/// What each level's scene holds.
	public static void BuildLevel(string Name)
	{
		switch (Name) {
		case "_InitScene":
			GameObject Main = new GameObject("AppMainManager");
			uGUI_MoveAlpha[] Alpha = { Fader(Main, "Alpha_0"), Fader(Main, "Alpha_1") };
			Main.AddComponent<AudioManager>();
			Main.AddComponent<uGUI_EffectCanvas>().Alpha = Alpha;
			Main.AddComponent<AdsManager>();
			Main.AddComponent<AppMainManager>();
			break;

		case "AdvScene":
			GameObject Adv = new GameObject("MessageBox");
			GameObject Canvas = Child(Adv, "MainCanvas");
			Background_1 = Child(Canvas, "Background_1").AddComponent<Image>();
			Background_2 = Child(Canvas, "Background_2").AddComponent<Image>();
			GameObject BoxParent = Child(Canvas, "MessageBoxParent");
			MessageText = Child(BoxParent, "MessageText").AddComponent<Text>();
			TapButton = Child(Canvas, "TapButton");
			MessageBox Box = Adv.AddComponent<MessageBox>();
			// Each private field is given the object the scene would have linked, matched by the
			// field name string.
			Host.SetField(Box, "goTapButton", TapButton);
			Host.SetField(Box, "MainCanvas", Canvas.transform);
			Host.SetField(Box, "Background_1", Background_1);
			Host.SetField(Box, "Background_2", Background_2);
			Host.SetField(Box, "goMessageBoxParent", BoxParent);
			Host.SetField(Box, "MessageText", MessageText);
			break;

		case "LevelSelect":
			GameObject Map = new GameObject("MapItem_Manager");
			Host.SetField(Map.AddComponent<MapItem_Manager>(), "BomText", Child(Map, "BomText").AddComponent<Text>());
			new GameObject("Popup_Manager").AddComponent<Popup_Manager>();
			break;

		case "GameScene":
			GameObject Game = new GameObject("GameSceneController");
			Host.SetField(Game.AddComponent<GameSceneController>(), "BomText", Child(Game, "BomText").AddComponent<Text>());
			GameObject WinMenu = new GameObject("Popup_WinMenu");
			Host.SetField(WinMenu.AddComponent<Popup_WinMenu>(), "goGiftBox", Child(WinMenu, "GiftBox"));
			new GameObject("LobiManager").AddComponent<LobiManager>();
			break;
		}
	}

	/// Plays the adventure Tag from the start and returns the level it leads to.
	public static string Play(string Tag)
	{
		Host.LevelBuilder = BuildLevel;
		Application.LoadLevel("_InitScene");
		Host.Frame();
		AppMainManager.Instance.AdvSceneTag = Tag;
		AppMainManager.Instance.SceneLoad("AdvScene", true);

		string Shown = null;
		int AdvFrames = 0;
		// Play goes on only while the level is _InitScene, _LoadScene or AdvScene, for at most
		// 100000 frames. Any other level ends it and is returned.
		for (int Frame = 0; Frame < 100000 && Array.IndexOf(new[] { "_InitScene", "_LoadScene", "AdvScene" }, Application.loadedLevelName) >= 0; Frame++) {
			Host.Frame();
			// AdvFrames counts only AdvScene frames, so just the first is skipped. After that, a
			// text counts as shown when it equals the previous frame's text.
			if (Application.loadedLevelName != "AdvScene" || ++AdvFrames < 2)
				continue;
			// A line is shown once it stands still with the tap button up.
			if (TapButton.activeSelf && MessageText.text == Shown) {
				Console.WriteLine("[" + SpriteName(Background_1) + " | " + SpriteName(Background_2) + "] " + MessageText.text);
				// At the end of input ReadLine returns at once, so the taps go on by themselves.
				Console.ReadLine();
				MessageBox.Instance.Event_Tap();
			}
			Shown = MessageText.text;
		}
		return Application.loadedLevelName;
	}

	static string SpriteName(Image Background)
	{
		// "-" marks a background that is disabled or has no sprite.
		return (Background.enabled && null != Background.sprite) ? Background.sprite.name : "-";
	}
}
