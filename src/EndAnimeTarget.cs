using UnityEngine;

public class EndAnimeTarget : MonoBehaviour
{
	private GameObject	Target	= null;
	private string		Method	= null;

	/// Once this object's Animation has ended, Method is sent to Target once.
	public void SetData(GameObject r_Target, string r_Method)
	{
		Target	= r_Target;
		Method	= r_Method;
	}

	private void Update()
	{
		if(null != Target && false == GetComponent<Animation>().isPlaying) {
			GameObject CallTarget	= Target;
			Target	= null;
			CallTarget.SendMessage(Method);
		}
	}
}
