using UnityEngine;
using UnityEngine.UI;

public class uGUI_MoveAlpha : MonoBehaviour {

	private float		NowAlpha;
	private float		EndAlpha;
	private float		Speed;
	private bool		MoveFlg		= false;
	private GameObject	Target		= null;
	private string		Method		= string.Empty;

	public void MoveAlpha_SetData(float StartAlpha, float EndAlpha, float Speed) {
		MoveAlpha_SetData(StartAlpha, EndAlpha, null, string.Empty, Speed);
	}

	// Moves the Image's alpha from StartAlpha to EndAlpha by Speed each frame, then sends Method to Target.
	public void MoveAlpha_SetData(float StartAlpha, float EndAlpha, GameObject Target, string Method, float Speed) {
		gameObject.SetActive(true);
		NowAlpha		= StartAlpha;
		this.EndAlpha	= EndAlpha;
		this.Speed		= Speed;
		this.Target		= Target;
		this.Method		= Method;
		MoveFlg			= true;
		SetAlpha();
	}

	void Update() {
		if (!MoveFlg)
			return;

		NowAlpha = (NowAlpha < EndAlpha) ? System.Math.Min(NowAlpha + Speed, EndAlpha) : System.Math.Max(NowAlpha - Speed, EndAlpha);
		SetAlpha();

		if (NowAlpha == EndAlpha) {
			// Cleared first: the callback may start the next fade on this fader.
			MoveFlg = false;
			GameObject CallTarget = Target;
			Target = null;
			if (null != CallTarget)
				CallTarget.SendMessage(Method);
		}
	}

	void SetAlpha() {
		Image FadeImage = GetComponent<Image>();
		Color32 Color = FadeImage.color;
		FadeImage.color = new Color32(Color.r, Color.g, Color.b, (byte)NowAlpha);
	}
}
