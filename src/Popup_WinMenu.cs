using UnityEngine;

public class Popup_WinMenu : MonoBehaviour {

	static Popup_WinMenu myInstance;

	[HideInInspector]
	public bool Ad_GiftBox_Act;

	[SerializeField]
	private GameObject goGiftBox = null;

	public static Popup_WinMenu Instance {
		get { return myInstance; }
	}

	void Awake() {
		myInstance = this;
	}

	public void View_GiftBox() {
		Ad_GiftBox_Act = true;
	}

	void Update() {
		// The gift box follows the flag, which Get_Item also writes directly.
		goGiftBox.SetActive(Ad_GiftBox_Act);
	}
}
