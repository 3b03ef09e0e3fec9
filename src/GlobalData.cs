/// <summary>
/// Static fields shared by all scenes: bomb and movie counts, adventure debug flag, game mode.
/// </summary>
public static class GlobalData {

	public enum GameMode {
		PUZZLE_MODE
	}

	public static int BomCount;
	public static int PlayMoviCount;
	public static bool Adv_Debug;
	public static GameMode gameMode;
}
