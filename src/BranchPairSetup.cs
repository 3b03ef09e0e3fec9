/// The adventure tag is kept between a stage's _Start and _End adventures; this clears it.
public static class BranchPairSetup
{
	public static void ResetAllValue()
	{
		AppMainManager.Instance.AdvSceneTag	= string.Empty;
	}
}
