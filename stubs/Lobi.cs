// Stand-in for the Lobi SDK (Kayac.Lobi.SDK), a ranking and sign-in service: the rankings are kept
// in memory, the best score per ranking, and each reply goes to the named object's callback.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Kayac.Lobi.SDK
{
	public static class LobiCoreBridge
	{
		public static bool Ready = true;

		public static bool IsReady()
		{
			return Ready;
		}
	}

	public static class LobiRankingAPIBridge
	{
		public enum RankingRange { All }

		static Dictionary<string, long> Best = new Dictionary<string, long>();

		public static void SendRanking(string gameObjectName, string callbackMethodName, string rankingId, long score)
		{
			long best;
			if (!Best.TryGetValue(rankingId, out best) || best < score)
				Best[rankingId] = score;
			GameObject.Find(gameObjectName).SendMessage(callbackMethodName, rankingId + " " + Best[rankingId]);
		}

		public static void GetRankingList(string gameObjectName, string callbackMethodName, RankingRange range)
		{
			GameObject.Find(gameObjectName).SendMessage(callbackMethodName, List());
		}

		internal static string List()
		{
			return string.Join(", ", Best.Select(r => r.Key + " " + r.Value));
		}
	}

	public static class LobiRankingBridge
	{
		public static void PresentRanking()
		{
			Debug.Log("Ranking: " + LobiRankingAPIBridge.List());
		}
	}
}
