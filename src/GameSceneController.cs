/*
 * Keeps the last awoken GameSceneController in Instance, and BomButtonSetting writes the given
 * bomb count into its serialized BomText label.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameSceneController : MonoBehaviour {

	static GameSceneController myInstance;

	[SerializeField]
	private Text BomText = null;

	public static GameSceneController Instance {
		get { return myInstance; }
	}

	void Awake() {
		myInstance = this;
	}

	public void BomButtonSetting(int BomCount) {
		BomText.text = BomCount.ToString();
	}
}
