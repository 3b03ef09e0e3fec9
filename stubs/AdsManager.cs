// Stand-in for the ad service: no ad is shown. A reward video is ready unless a test says not, and
// each interstitial asked for is counted and logged.
using UnityEngine;

public class AdsManager : MonoBehaviour
{
	public static AdsManager instance;

	public bool VideoReady = true;
	public int IntersShown;

	void Awake()
	{
		if (instance == null)
			instance = this;
	}

	public bool CheckShowVideo()
	{
		return VideoReady;
	}

	public void ctrlShowInters(bool ShowFlg, float WaitTime)
	{
		IntersShown++;
		Debug.Log("Interstitial " + IntersShown);
	}
}
