/*
 * Keeps the last awoken Popup_Movi in Instance, and ObjAct sets its active state and can destroy
 * it.
 */
using UnityEngine;

public class Popup_Movi : MonoBehaviour {

	static Popup_Movi myInstance;

	public static Popup_Movi Instance {
		get { return myInstance; }
	}

	void Awake() {
		myInstance = this;
	}

	public void ObjAct(bool ActFlg, bool DestroyFlg) {
		gameObject.SetActive(ActFlg);
		if (DestroyFlg)
			Destroy(gameObject);
	}
}
