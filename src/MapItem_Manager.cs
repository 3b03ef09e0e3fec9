/*
 * Keeps the last awoken MapItem_Manager in Instance, and ItemView_Bom copies GlobalData.BomCount
 * into its serialized BomText label.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapItem_Manager : MonoBehaviour {

	static MapItem_Manager myInstance;

	[SerializeField]
	private Text BomText = null;

	public static MapItem_Manager Instance {
		get { return myInstance; }
	}

	void Awake() {
		myInstance = this;
	}

	public void ItemView_Bom() {
		BomText.text = GlobalData.BomCount.ToString();
	}
}
