// Stand-in for the Facebook SDK (Facebook.Unity): GameManager only imports it and calls nothing
// from it. The namespace lives in another assembly, so it needs one type to exist.
namespace Facebook.Unity
{
	public static class FB { }
}
