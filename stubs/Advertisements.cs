// Stand-in for Unity Ads (UnityEngine.Advertisements): GameManager and HomeManager only import it
// and call nothing from it. The namespace lives in another assembly, so it needs one type to exist.
namespace UnityEngine.Advertisements
{
	public static class Advertisement { }
}
