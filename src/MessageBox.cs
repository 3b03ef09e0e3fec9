/*
 * Runs an adventure scene's message window. It loads paired background sprites, creates and
 * removes event prefabs under a canvas, and steps through multi-part visual events.
 * Vi_SetTextViewData reacts to C_MainControlData.EventType, often hiding the tap button and
 * message box and starting a fade on uGUI_EffectCanvas that names SwitchEvent on this object as
 * its callback. SwitchEventType holds the next step, so each SwitchEvent call can change it and
 * start another fade. When the text ends, TextEnd_Event picks the next scene from the debug flag
 * and the scene tag.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageBox :	MessageBox_Manager
{
	private static MessageBox	myInstance		= null;			//	自身のインスタンス

	[SerializeField]
	private GameObject		goTapButton		= null;
	[SerializeField]
	private Transform		MainCanvas		= null;
	private GameObject		EventObj		= null;

	[SerializeField]
	private Image			Background_1	= null;
	[SerializeField]
	private Image			Background_2	= null;

	/// <summary>
	/// Names the step SwitchEvent runs next; it is cleared at the start of every
	/// Vi_SetTextViewData, and a value no case matches makes SwitchEvent do nothing.
	/// </summary>
	private string			SwitchEventType	= string.Empty;

	/// <summary>
	/// Looks up the scene's MessageBox once and caches it; if none exists the lookup yields null
	/// and is tried again on the next access.
	/// </summary>
	public static MessageBox Instance {
		get {
			if(myInstance == null) {
				myInstance = FindObjectOfType(typeof(MessageBox)) as MessageBox;
			}
			return myInstance;
		}
	}

	protected override void Vi_Awake()
	{
		Vi_SetTextViewData();
	}

	private void Start()
	{
		// Fades alpha layer 1 from 255 to 0, then shows the current scene tag as text.
		uGUI_EffectCanvas.Instance.Alpha[1].MoveAlpha_SetData(
			255, 0, 5);
		
		///	テスト用
		TextView(AppMainManager.Instance.AdvSceneTag, true);
	}

	private void OnDestroy()
	{
		// Stops all iTween animations before the event object and unused assets are released.
		iTween.Stop();
		EventObjectDestroy();

		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// Stops any Animation, destroys the object and nulls EventObj so the null checks in the
	/// illust_03_2, Ev_01 and Ev_End cases see it is gone; assets are unloaded only when something
	/// was destroyed.
	/// </summary>
	private void EventObjectDestroy()
	{
		if(null != EventObj) {
			if(null != EventObj.GetComponent<Animation>()) {
				EventObj.GetComponent<Animation>().Stop();
			}
			Destroy(EventObj);
			EventObj	= null;

			Resources.UnloadUnusedAssets();
		}
	}

	/// <summary>
	/// Destroys any previous event object, then loads "AdventureEvent/" plus the current EventType
	/// under MainCanvas at y 80, so at most one EventObj is held.
	/// </summary>
	private void EventObjectInstance()
	{
		EventObjectDestroy();

		EventObj	= MyLibrary.MyMethod._ObjectInstanceStartRetrun(
			"AdventureEvent/" + C_MainControlData.EventType,
			MainCanvas,
			Vector3.one,						///	スケール１で指定
			new Vector3(0f, 80f, 0f));			///	Zの移置は手動で配置
	}

	/// <summary>
	/// Same as the other overload, but the prefab name is passed in rather than read from
	/// EventType.
	/// </summary>
	private void EventObjectInstance(string LoadName)
	{
		EventObjectDestroy();

		EventObj	= MyLibrary.MyMethod._ObjectInstanceStartRetrun(
			"AdventureEvent/" + LoadName,
			MainCanvas,
			Vector3.one,						///	スケール１で指定
			new Vector3(0f, 80f, 0f));			///	Zの移置は手動で配置
	}

	protected override void Vi_Setting_Background()
	{
		// An empty parameter leaves the current sprites and enabled states untouched.
		if (string.Empty == C_MainControlData.BackgroundParameter) {
			return;
		}

		string	Load	= "GamePlay_BG/";

		if(false == Background_1.enabled) {
			Background_1.enabled	= true;
		}
		if(false == Background_2.enabled) {
			Background_2.enabled	= true;
		}
		// Sprites are cleared first, so an unknown key logs an error and leaves both images
		// enabled but empty.
		Background_1.sprite			= null;
		Background_2.sprite			= null;


		switch (C_MainControlData.BackgroundParameter) {
		case "Bg01":
			// Each BgNN key loads a pair, e.g. "Bg03" loads "GamePlay_BG/3" and "GamePlay_BG/3.1".
			Background_1.sprite	 = Resources.Load(Load + "1", typeof(Sprite)) as Sprite;
			Background_2.sprite	 = Resources.Load(Load + "1.1", typeof(Sprite)) as Sprite;
			break;
			
		case "Bg02":
			Background_1.sprite	 = Resources.Load(Load + "2", typeof(Sprite)) as Sprite;
			Background_2.sprite	 = Resources.Load(Load + "2.1", typeof(Sprite)) as Sprite;
			break;
			
		case "Bg03":
			Background_1.sprite	 = Resources.Load(Load + "3", typeof(Sprite)) as Sprite;
			Background_2.sprite	 = Resources.Load(Load + "3.1", typeof(Sprite)) as Sprite;
			break;
			
		case "Bg04":
			Background_1.sprite	 = Resources.Load(Load + "4", typeof(Sprite)) as Sprite;
			Background_2.sprite	 = Resources.Load(Load + "4.1", typeof(Sprite)) as Sprite;
			break;
			
		case "Bg05":
			Background_1.sprite	 = Resources.Load(Load + "5", typeof(Sprite)) as Sprite;
			Background_2.sprite	 = Resources.Load(Load + "5.1", typeof(Sprite)) as Sprite;
			break;
			
		case "Bg06":
			Background_1.sprite	 = Resources.Load(Load + "6", typeof(Sprite)) as Sprite;
			Background_2.sprite	 = Resources.Load(Load + "6.1", typeof(Sprite)) as Sprite;
			break;
			
		case "Bg07":
			Background_1.sprite	 = Resources.Load(Load + "7", typeof(Sprite)) as Sprite;
			Background_2.sprite	 = Resources.Load(Load + "7.1", typeof(Sprite)) as Sprite;
			break;
			
		case "Bg08":
			Background_1.sprite	 = Resources.Load(Load + "8", typeof(Sprite)) as Sprite;
			Background_2.sprite	 = Resources.Load(Load + "8.1", typeof(Sprite)) as Sprite;
			break;

		// Uses image "1" alone and hides Background_2; a later BgNN key turns it back on through
		// the enabled checks above.
		case "OPED":
			Background_1.sprite	 = Resources.Load(Load + "1", typeof(Sprite)) as Sprite;
			Background_2.enabled	= false;
			break;

		default:
			Debug.LogError("Vi_Setting_Background No Background C_MainControlData.BackgroundParameter >> " + C_MainControlData.BackgroundParameter);
			break;
		}

		// Unloads after the swap so sprites no longer referenced can be freed.
		Resources.UnloadUnusedAssets();
	}

	protected override void Vi_SetTextViewData()
	{
		SwitchEventType	= string.Empty;

		switch (C_MainControlData.EventType) {
		case "illust_01":
			EventObjectInstance();
			break;
		case "illust_02":
			EventObjectInstance();
			break;
		case "illust_03":
			EventObjectInstance();
			break;
		// Acts only when an event object already exists: it hides the UI, fades layer 0 out, swaps
		// the prefab, and the fade callback then shows the UI again.
		case "illust_03_2":
			if(null != EventObj) {
				goTapButton.SetActive(false);
				goMessageBoxParent.SetActive(false);
				uGUI_EffectCanvas.Instance.Alpha[0].MoveAlpha_SetData(
						255,
						0,
						this.gameObject,
						"SwitchEvent",
						5);
				EventObjectInstance("illust_03_2");
				SwitchEventType = "illust_03_2_End";
			}
			break;

		case "illust_04":	EventObjectInstance();	break;
		case "illust_05":	EventObjectInstance();	break;
		case "illust_06":	EventObjectInstance();	break;

		// Fades layer 0 from 0 to 255; the Ev_8_End callback advances the text, then fades back so
		// that Ev_8_End2 restores the UI.
		case "Ev_8":
			goTapButton.SetActive(false);
			goMessageBoxParent.SetActive(false);
			SwitchEventType		= "Ev_8_End";
			uGUI_EffectCanvas.Instance.Alpha[0].MoveAlpha_SetData(
					0,
					255,
					this.gameObject,
					"SwitchEvent",
					2);
			break;

		// Reuses the illust_03_2_End step, so the UI returns after the fade.
		case "Ev_01":
			if(null != EventObj) {
				goTapButton.SetActive(false);
				goMessageBoxParent.SetActive(false);
				SwitchEventType = "illust_03_2_End";
				uGUI_EffectCanvas.Instance.Alpha[0].MoveAlpha_SetData(
						255,
						0,
						this.gameObject,
						"SwitchEvent",
						2);
			}
			break;
			
		case "Ev_05":	EventObjectInstance();	break;

		case "Ev_06":
			SwitchEventType				= "Ev_06";
			goTapButton.SetActive(false);
			// Relies on an earlier step having created EventObj with EndAnimeTarget and Animation
			// components.
			EventObj.GetComponent<EndAnimeTarget>().SetData(this.gameObject, "SwitchEvent");
			EventObj.GetComponent<Animation>().Play("ADVEvent@Ev6");
			break;

		case "Ev_07":	EventObjectInstance();	break;

		// The Ev_09 callback creates the prefab, switches the background to OPED and fades again;
		// Ev_09_END then restores the UI and advances the text.
		case "Ev_09":
			goTapButton.SetActive(false);
			SwitchEventType		= "Ev_09";
			uGUI_EffectCanvas.Instance.Alpha[0].MoveAlpha_SetData(
					255,
					0,
					this.gameObject,
					"SwitchEvent",
					2);
			break;

		case "Ev_End":
			if(null != EventObj) {
				Destroy(EventObj);
				EventObj	= null;
				Resources.UnloadUnusedAssets();
			}
			break;
		}
	}

	/// <summary>
	/// Public so that fade and animation helpers can reach it by the name "SwitchEvent".
	/// </summary>
	public void SwitchEvent()
	{
		switch (SwitchEventType) {
		case "illust_03_2_End":
			goTapButton.SetActive(true);
			goMessageBoxParent.SetActive(true);
			break;

		case "Ev_8_End":
			// Clears TapSoundPlay so this automatic advance runs Event_Tap with the flag off.
			TapSoundPlay	= false;
			Event_Tap();

			SwitchEventType		= "Ev_8_End2";
			uGUI_EffectCanvas.Instance.Alpha[0].MoveAlpha_SetData(
					255,
					0,
					this.gameObject,
					"SwitchEvent",
					2);

			break;

		case "Ev_8_End2":
			goMessageBoxParent.SetActive(true);
			goTapButton.SetActive(true);
			break;

		// Ev_04 fades to 255, Ev_04_1 destroys the event object while the screen is covered and
		// fades back, and Ev_04_End restores the UI and advances.
		case "Ev_04":
			SwitchEventType				= "Ev_04_1";
			uGUI_EffectCanvas.Instance.Alpha[0].MoveAlpha_SetData(
					0,
					255,
					this.gameObject,
					"SwitchEvent",
					5);
			break;

		case "Ev_04_1":
			SwitchEventType				= "Ev_04_End";
			EventObjectDestroy();
			uGUI_EffectCanvas.Instance.Alpha[0].MoveAlpha_SetData(
					255,
					0,
					this.gameObject,
					"SwitchEvent",
					5);
			break;

		case "Ev_04_End":
			goMessageBoxParent.SetActive(true);
			goTapButton.SetActive(true);
			TapSoundPlay = false;
			Event_Tap();
			break;

		case "Ev_06":
			goTapButton.SetActive(true);
			break;

		// Both cases load the prefab named by the current EventType, not by the step name.
		case "Ev_07":	EventObjectInstance();	break;
		case "Ev_08":	EventObjectInstance();	break;

		case "Ev_09":
			goMessageBoxParent.SetActive(false);
			SwitchEventType		= "Ev_09_END";
			EventObjectInstance();
			///	背景を白に
			C_MainControlData.BackgroundParameter	= "OPED" ;
			Vi_Setting_Background();
			uGUI_EffectCanvas.Instance.Alpha[0].MoveAlpha_SetData(
					255,
					0,
					this.gameObject,
					"SwitchEvent",
					2);
			break;

		case "Ev_09_END":
			goMessageBoxParent.SetActive(true);
			goTapButton.SetActive(true);
			TapSoundPlay = false;
			Event_Tap();
			break;

		case "Ev_End":
			if(null != EventObj) {
				Destroy(EventObj);
				EventObj	= null;
				Resources.UnloadUnusedAssets();
			}
			break;
		}
	}

	/// <summary>
	/// The only place goTapButton is null-checked before use.
	/// </summary>
	public void TapButtonView(bool ViewFlg)
	{
		if(null != goTapButton) {
			goTapButton.SetActive(ViewFlg);
		}
	}

	///	テキストの変更
	///	r_NameNo：メッセージエリアNo
	///	r_stringText：TAGではない生のテキスト
	public void TextViewSeting(int r_NameNo, string r_stringText, bool r_AnimationFlg)
	{
		// Forwards the text and animation flag to the inherited TextView with 0 as the third
		// argument.
		TextView(
			r_stringText, r_AnimationFlg, 0);
	}

	//	テキスト表示修了
	protected void Vi_TextViewEnd()
	{

	}

	protected override void Vi_SendMessage_Event()
	{
		// Hides the UI before the scene is chosen and loaded.
		goTapButton.SetActive(false);
		goMessageBoxParent.SetActive(false);
		TextEnd_Event();
	}

	//	シーン遷移
	private void TextEnd_Event()
	{
		Debug.Log("TextEnd_Event");

		string		NextSceneName	= string.Empty;

		///	デバッグ時
		if(GlobalData.Adv_Debug) {
			// In debug mode branch values are reset and LevelSelect always follows, before the tag
			// is examined.
			BranchPairSetup.ResetAllValue();
			NextSceneName	= "LevelSelect";
			AppMainManager.Instance.SceneLoad(
				NextSceneName, true, true, 0.5f);
			return;
		} else
		///	ADVスタート
		if (0 < AppMainManager.Instance.AdvSceneTag.IndexOf("_Start")) {
			///	ゲームモード
			GlobalData.gameMode		= GlobalData.GameMode.PUZZLE_MODE;

			// Reached when "_Start" appears at index 1 or later, e.g. "Stage1_Start" gives 6; a
			// tag starting with "_Start" gives 0 and falls through, and a tag containing both
			// markers comes here first.
			NextSceneName	= "GameScene";
			AppMainManager.Instance.SceneLoad(
				NextSceneName, true, true, 0.5f);
			return;
		///	ADVエンド
		} else
		if (0 < AppMainManager.Instance.AdvSceneTag.IndexOf("_End")) {
			// Same rule for "_End", which is checked only after "_Start" fails.
			BranchPairSetup.ResetAllValue();

			NextSceneName	= "LevelSelect";
			AppMainManager.Instance.SceneLoad(
				NextSceneName, true, true, 0.5f);
			return;
		}

		#region	ブランチ
		// Tags without either marker branch here: Opening stores LookOP as true and flushes it,
		// and any unlisted tag goes to HomeScene.
		switch (AppMainManager.Instance.AdvSceneTag) {
		///	据え付けのタイトルならリザルトからは遷移しない
		case "Opening":
			///	OPを見た
			Utilities.PlayerPrefs.SetBool("LookOP", true);
			Utilities.PlayerPrefs.Flush();

			BranchPairSetup.ResetAllValue();

			NextSceneName	= "LevelSelect";
			break;
	
		///	エンディングはページ遷移を初期化して決定される
		case "Ending":
			///	ブランチを初期化
			BranchPairSetup.ResetAllValue();
			NextSceneName	= "LevelSelect";
			break;
	
		default:
			NextSceneName	= "HomeScene";
			break;
		}
		#endregion

		// Every non-returning branch loads its scene with the same flags and 0.5f.
		AppMainManager.Instance.SceneLoad(
			NextSceneName, true, true, 0.5f);
	}
}
