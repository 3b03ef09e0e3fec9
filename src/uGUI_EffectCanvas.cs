using UnityEngine;

public class uGUI_EffectCanvas : MonoBehaviour {

	static uGUI_EffectCanvas myInstance;

	// The screen's faders: [0] for the adventure's events, [1] for scene changes.
	public uGUI_MoveAlpha[] Alpha;

	public static uGUI_EffectCanvas Instance {
		get { return myInstance; }
	}

	void Awake() {
		if (myInstance == null)
			myInstance = this;
	}

	public void setActivS(bool ActFlg) {
		foreach (uGUI_MoveAlpha Fader in Alpha)
			Fader.gameObject.SetActive(ActFlg);
	}
}
