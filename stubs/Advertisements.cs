// Stand-in for Unity Ads (UnityEngine.Advertisements): GameManager and HomeManager only import it.
// It prints what it is asked; no ad is ever ready.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static void Initialize(string gameId, bool testMode = false)
		{
			Debug.Log("[ads] unity ads initialize " + gameId);
		}

		public static bool IsReady(string placementId = null)
		{
			Debug.Log("[ads] unity ads is ready " + placementId + ": no");
			return false;
		}
	}
}
