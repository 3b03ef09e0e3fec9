/*
 * Sends scores to Lobi rankings and requests ranking lists, both only once the Lobi core reports
 * ready; the SDK replies by calling this object's callbacks by name, which log the result.
 */
using UnityEngine;
using Kayac.Lobi.SDK;

public class LobiManager : MonoBehaviour {

    private static LobiManager myInstance;

    public static LobiManager Instance {
        get { return myInstance; }
    }

    void Awake() {
        // The last instance to wake replaces any earlier one; Instance is null before then.
        myInstance = this;
    }

    public void Set_Data(string Ranking_ID, int mScore) {
        if (LobiCoreBridge.IsReady()) {
            // Replies go to the GameObject with this name, calling the method named by the string,
            // so renaming either breaks the callback.
            LobiRankingAPIBridge.SendRanking(name, "SendRankingCallback", Ranking_ID, mScore);
        }
    }

    public void Get_RankingList(LobiRankingAPIBridge.RankingRange RankingRange = LobiRankingAPIBridge.RankingRange.All) {
        if (LobiCoreBridge.IsReady()) {
            LobiRankingAPIBridge.GetRankingList(name, "GetRankingListCallback", RankingRange);
        }
    }

    public void Get_PresentRanking() {
        Debug.Log("Get_PresentRanking OK");
        LobiRankingBridge.PresentRanking();
    }

    void SendRankingCallback(string message) {
        // ランキングの送信結果です
        Debug.Log("SendRankingCallback >> " + message);
    }

    void GetRankingListCallback(string message) {
        Debug.Log("GetRankingListCallback >> " + message);
    }
}
