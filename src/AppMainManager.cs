/*
 * Keeps one manager object alive across scene loads to swap each scene's sound set, store the bomb
 * item count, decide when to offer reward videos or interstitial ads, and route scene changes
 * through a loading scene. A fading scene change starts a fade that is handed this object and the
 * name Ef_SceneLoad. Ef_SceneLoad then calls SceneLoad(string), which loads "_LoadScene". There,
 * OnLevelWasLoaded starts a coroutine that loads NextLoadScene. NextLoadScene also acts as a busy
 * flag: while it is non-empty the fading overload ignores new requests, and it is cleared when
 * "_InitScene" or any ordinary scene finishes loading.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class AppMainManager : MonoBehaviour {
    
	#region /*** Values ***/
    /// <summary>
    /// Set by the first Awake only; later copies destroy themselves, so Instance keeps returning
    /// that first object.
    /// </summary>
    static AppMainManager myInstance;

    [HideInInspector]
    public string AdvSceneTag;

    /// <summary>
    /// Scene that was active when SceneLoad(string) last ran; cleared by SceneLoadData_Init.
    /// </summary>
    [HideInInspector]
    public string OldLoadScene;

    /// <summary>
    /// Target of the pending scene change; while non-empty it blocks the fading SceneLoad overload.
    /// </summary>
    [HideInInspector]
    public string NextLoadScene;

    /// <summary>
    /// Only the Stage cases set this, so it keeps the last stage BGM name after other scenes load
    /// their sounds.
    /// </summary>
    [HideInInspector]
    public string GamePlayBGM = string.Empty;

    [HideInInspector]
    public bool SceneFadeFlg;

    #endregion

    #region // --- Init
    public AppMainManager()
    {
    }

    public static AppMainManager Instance
    {
        get
        {
            return myInstance;
        }
    }

    void Awake()
    {
        if (myInstance == null)
        {
            Screen.fullScreen = false;
            
            myInstance = this;
            // Without this the singleton and its scene-change state would be lost on the next
            // scene load.
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }

    }

    void Start () {
		// Registers the button sounds once at startup, before any scene-specific set is loaded.
		LoadAudio ("InitAudioData");
	}
	#endregion
	
   
	#region // --- Audio データ
    /// <summary>
    /// An empty name means the current scene's name, so LoadAudio() in "StageSelect" registers
    /// BGM_Map and SE_GetStar; names matching no case register nothing after the _Destroy call.
    /// </summary>
    public void LoadAudio(string TypeName = "") {
        string loadTypeName = (TypeName != string.Empty) ? TypeName : Application.loadedLevelName;
		string loadTypeName2 = string.Empty;

		AudioManager.Instance._Destroy (false);

        switch (loadTypeName)
        {
			case "InitAudioData":
				AudioManager.Instance._SetData("SE_ButtonNG", enumSoundType.SE, true, 1.0f);
				AudioManager.Instance._SetData("SE_ButtonOK", enumSoundType.SE, true, 1.0f);
				AudioManager.Instance._SetData("SE_ButtonTap", enumSoundType.SE, true, 0.8f);
				break;
			case "StageSelect":
				AudioManager.Instance._SetData("BGM_Map", enumSoundType.BGM, false, 1.0f, true);
				AudioManager.Instance._SetData("SE_GetStar", enumSoundType.SE, false, 1.0f, false);
				break;
			case "GameMain":
				AudioManager.Instance._SetData("BGM_Main", enumSoundType.BGM, false, 1.0f, true);
				break;
			case "Stage1":
				// Marks a stage so the second switch adds the gameplay effects that Stage1 to
				// Stage8 share.
				loadTypeName2 = "GamePlay";
				GamePlayBGM = "BGM_Stage1";
				AudioManager.Instance._SetData(GamePlayBGM, enumSoundType.BGM, false, 1.0f, true);
				break;
			case "Stage2":
				loadTypeName2 = "GamePlay";
				GamePlayBGM = "BGM_Stage2";
				AudioManager.Instance._SetData(GamePlayBGM, enumSoundType.BGM, false, 1.0f, true);
				break;
			case "Stage3":
				loadTypeName2 = "GamePlay";
				GamePlayBGM = "BGM_Stage3";
				AudioManager.Instance._SetData(GamePlayBGM, enumSoundType.BGM, false, 1.0f, true);
				break;
			case "Stage4":
				loadTypeName2 = "GamePlay";
				GamePlayBGM = "BGM_Stage4";
				AudioManager.Instance._SetData(GamePlayBGM, enumSoundType.BGM, false, 1.0f, true);
				break;
			case "Stage5":
				loadTypeName2 = "GamePlay";
				GamePlayBGM = "BGM_Stage5";
				AudioManager.Instance._SetData(GamePlayBGM, enumSoundType.BGM, false, 1.0f, true);
				break;
			case "Stage6":
				loadTypeName2 = "GamePlay";
				GamePlayBGM = "BGM_Stage6";
				AudioManager.Instance._SetData(GamePlayBGM, enumSoundType.BGM, false, 1.0f, true);
				break;
			case "Stage7":
				loadTypeName2 = "GamePlay";
				GamePlayBGM = "BGM_Stage7";
				AudioManager.Instance._SetData(GamePlayBGM, enumSoundType.BGM, false, 1.0f, true);
				break;
			case "Stage8":
				loadTypeName2 = "GamePlay";
				GamePlayBGM = "BGM_Stage8";
				AudioManager.Instance._SetData(GamePlayBGM, enumSoundType.BGM, false, 1.0f, true);
				break;
			case "AdvSet":
				AudioManager.Instance._SetData("BGM_Adv_bukimi", enumSoundType.BGM, false, 1.0f, true);
				AudioManager.Instance._SetData("BGM_Adv_kangaeru", enumSoundType.BGM, false, 1.0f, true);
				AudioManager.Instance._SetData("BGM_Adv_kurai", enumSoundType.BGM, false, 1.0f, true);
				AudioManager.Instance._SetData("BGM_Adv_tuzyo", enumSoundType.BGM, false, 1.0f, true);
				break;
			default:
				break;
        }
		
		switch(loadTypeName2)
		{
			case "GamePlay":
				AudioManager.Instance._SetData("SE_BubbleBom", enumSoundType.SE, false, 1.0f);
				AudioManager.Instance._SetData("SE_BubbleHit", enumSoundType.SE, false, 0.5f);
				AudioManager.Instance._SetData("SE_BubbleMove", enumSoundType.SE, false, 1.0f);
				AudioManager.Instance._SetData("SE_BubbleSwap", enumSoundType.SE, false, 1.0f);
				// These two are registered with the BGM type, not SE, despite their names.
				AudioManager.Instance._SetData("SE_GameClear", enumSoundType.BGM, false, 1.0f, true);
				AudioManager.Instance._SetData("SE_GameOver", enumSoundType.BGM, false, 1.0f, true);
				AudioManager.Instance._SetData("SE_GetStar", enumSoundType.SE, false, 1.0f);
				AudioManager.Instance._SetData("SE_Ready_Go", enumSoundType.SE, false, 1.0f);
				break;
		}

    }
	
	public void GamePlayBGMLoad(int CurrentLevel)
	{
		// Levels fall in bands of 15, for example level 47 gives Stage4. Levels 106 to 200 all use
		// Stage8, zero or negative uses Stage1, and 201 or more calls nothing, so the current
		// sound set stays loaded.
		if(CurrentLevel < 16)
		{
			LoadAudio("Stage1");
		}
		else if(CurrentLevel < 31)
		{
			LoadAudio("Stage2");
		}
		else if(CurrentLevel < 46)
		{
			LoadAudio("Stage3");
		}
		else if(CurrentLevel < 61)
		{
			LoadAudio("Stage4");
		}
		else if(CurrentLevel < 76)
		{
			LoadAudio("Stage5");
		}
		else if(CurrentLevel < 91)
		{
			LoadAudio("Stage6");
		}
		else if(CurrentLevel < 106)
		{
			LoadAudio("Stage7");
		}
		else if(CurrentLevel < 201)
		{
			LoadAudio("Stage8");
		}

	}
	#endregion
	

	#region  // --- ムービー、アイテム
	public void Movie_PlayCheck()
	{
		// Falls back to GlobalData.BomCount when no stored value exists.
		int TotalBom = Utilities.PlayerPrefs.GetInt ("BomCount", GlobalData.BomCount);

		// Below 3 plays, or with bombs at the cap, the counter rises, stopping at 100. At 3 or
		// more, each call has a 1-in-3 chance (Range(0,3) yields 0, 1 or 2) to reset it. A failed
		// roll leaves the counter unchanged.
		if (GlobalData.PlayMoviCount >= 3 && TotalBom < 999999999) 
		{
			if(UnityEngine.Random.Range(0,3) == 1)
			{
				GlobalData.PlayMoviCount = 0;

				try{
					switch(Application.loadedLevelName)
					{
						case "LevelSelect":
							try{
								if(AdsManager.instance.CheckShowVideo()){
									Popup_Manager.Instance.PlayPopUp("Popup_Movi");
								}
							}catch(System.NullReferenceException){
								Debug.Log("NullReferenceException >> MapItem_Manager ");
							}
							// Returning here skips the interstitial check below; in any other
							// scene a winning roll falls through to it.
							return;
							
						case "GameScene":
							try{
								if(AdsManager.instance.CheckShowVideo()){
									Popup_WinMenu.Instance.View_GiftBox ();
								}
							}catch(System.NullReferenceException){
								Debug.Log("NullReferenceException >> Popup_WinMenu ");
							}
							return;
							
					}
				}catch(System.NullReferenceException){
					Debug.Log("NullReferenceException >> Popup_Movi");
				}
			}
		}
		else
		{
			if(GlobalData.PlayMoviCount < 100)
				GlobalData.PlayMoviCount += 1;
		}
		
	// Range(0,5) == 1 gives a 1-in-5 chance, and only in "LevelSelect".
	if (Application.loadedLevelName == "LevelSelect" && UnityEngine.Random.Range(0,5) == 1)
		{
			try{
				AdsManager.instance.ctrlShowInters(false, 9999f);
			}catch(System.NullReferenceException){
				Debug.Log("NullReferenceException >> AdsManager.instance.ctrlShowInters");
			}
		}
	}
	
	// --- アイテムゲット
	public void Get_Item(string ItemName, int Count)
	{
		// Only "Bom" is handled; any other name just flushes the stored preferences.
		switch(ItemName)
		{
            case "Bom":

                int TotalBom = Utilities.PlayerPrefs.GetInt ("BomCount", GlobalData.BomCount);
                
                // The cap is checked before adding, so 999999998 plus 5 stores 1000000003, and no
                // further adds happen after that.
                if(999999999 > TotalBom) {
                    TotalBom += Count;
                }

                // Updates both the in-memory count and the stored value so later reads through
                // either agree.
                GlobalData.BomCount = TotalBom;
                Utilities.PlayerPrefs.SetInt ("BomCount", TotalBom);
                
                switch(Application.loadedLevelName)
                {
                    case "LevelSelect":
                        try{
                            MapItem_Manager.Instance.ItemView_Bom();
                        }catch(System.NullReferenceException){
                            Debug.Log("NullReferenceException >> MapItem_Manager ");
                        }
                        break;
                   
                    case "GameScene":
                        try{
                            // Both calls share one catch, so a missing Popup_WinMenu also skips
                            // the bomb button refresh.
                            Popup_WinMenu.Instance.Ad_GiftBox_Act = false;
                            GameSceneController.Instance.BomButtonSetting(TotalBom);
                        }catch(System.NullReferenceException){
                            Debug.Log("NullReferenceException >> Popup_WinMenu ");
                        }
                        break;

                }
                break;

        }

		// Runs even when ItemName matched nothing.
		Utilities.PlayerPrefs.Flush();
	}
	
	public void Movie_GetItem()
	{
		Get_Item ("Bom", 1);

		// Grants one bomb before updating the video popup, so the new count is already saved when
		// the popup changes.
		Popup_Movi.Instance.ObjAct (false, true);
	}
	#endregion


	#region  // --- シーンチェンジ
	/// <summary>
	/// Runs after every scene load and decides what the loading, init and ordinary scenes do with
	/// the transition state.
	/// </summary>
	void OnLevelWasLoaded() {
        switch(Application.loadedLevelName)
        {
            case "_LoadScene":
                uGUI_EffectCanvas.Instance.setActivS (false);
                StartCoroutine (Load_ActivityIndicator ());
                break;
            case "_InitScene":
                NextLoadScene = string.Empty;
                uGUI_EffectCanvas.Instance.setActivS (false);
                break;
            default:
                NextLoadScene = string.Empty;
                SceneFadeFlg = false;
                // Runs Alpha[1] from 255 back to 0, reversing the 0-to-255 fade that the fading
                // SceneLoad starts.
                uGUI_EffectCanvas.Instance.Alpha[1].MoveAlpha_SetData(255, 0, 8);
                break;
        }
    }

	/// <summary>
	/// Does not check NextLoadScene, so it overrides any pending target. "SaveScene" is loaded
	/// directly, without the loading scene.
	/// </summary>
	public void SceneLoad(string LoadScene) {

		OldLoadScene = Application.loadedLevelName;
        NextLoadScene = LoadScene;
			
		if(NextLoadScene != "SaveScene")
			Application.LoadLevel("_LoadScene");
		else
			Application.LoadLevel(NextLoadScene);
	}

	public void SceneLoad(string LoadScene, bool FadeOut, bool mPlayBGM = true, float WaitTime = 0.5f) {
		// A change is already pending, so repeated taps during a fade start nothing new.
		if(NextLoadScene != string.Empty)
			return;
		
        NextLoadScene = LoadScene;
		SceneFadeFlg = FadeOut;

		// WaitTime is passed only to the BGM call and has no effect when mPlayBGM is false.
		if(mPlayBGM)
			AudioManager.Instance._StopEffect_PlayBGM(WaitTime);
		
        if(SceneFadeFlg) {
			// The fade is given this object and the name "Ef_SceneLoad", which is the step that
			// continues the load after fading out.
			uGUI_EffectCanvas.Instance.Alpha[1].MoveAlpha_SetData(0, 255, gameObject, "Ef_SceneLoad", 8);
		}else{
			SceneLoad(NextLoadScene);
		}
	}
	
	public void Ef_SceneLoad()
	{
        // Stops all sound before the hand-off, so nothing from the old scene carries into the
        // loading scene.
        AudioManager.Instance._ALLSoundStop();
		SceneLoad(NextLoadScene);
	}

	/// <summary>
	/// Clearing NextLoadScene re-enables the fading SceneLoad overload if a change was left
	/// pending.
	/// </summary>
	public void SceneLoadData_Init()
	{
        OldLoadScene = string.Empty;
        NextLoadScene = string.Empty;
	}
	#endregion
	
	#region  // --- ローディングインジケータ
	IEnumerator Load_ActivityIndicator()
	{
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
		Handheld.StartActivityIndicator();

		// Yields one frame so the indicator can show before LoadLevel blocks.
		yield return new WaitForSeconds(0);

		Application.LoadLevel(NextLoadScene);
	}
	#endregion

}
