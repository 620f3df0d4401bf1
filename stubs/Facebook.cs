// Stand-in for the Facebook SDK (Facebook.Unity): GameManager only imports it. It prints what it is asked.
namespace Facebook.Unity
{
	public static class FB
	{
		public static bool IsInitialized { get; private set; }

		public static void Init(System.Action onInitComplete = null)
		{
			UnityEngine.Debug.Log("[facebook] init");
			IsInitialized = true;
			onInitComplete?.Invoke();
		}
	}
}
