/*
 * Keeps the last awoken Popup_Manager in Instance, and PlayPopUp instantiates
 * Resources/Popup/<name> as its child at unit scale and origin.
 */
using UnityEngine;

public class Popup_Manager : MonoBehaviour {

	static Popup_Manager myInstance;

	public static Popup_Manager Instance {
		get { return myInstance; }
	}

	void Awake() {
		myInstance = this;
	}

	public void PlayPopUp(string PopupName) {
		MyLibrary.MyMethod._ObjectInstanceStartRetrun("Popup/" + PopupName, transform, Vector3.one, Vector3.zero);
	}
}
