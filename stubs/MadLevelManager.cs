// Stand-in for the Mad Level Manager asset: the start plays its level-select screen ("Madlevel").
namespace MadLevelManager
{
	public static class MadLevel
	{
		// The argument of the level that the level select loaded, "L1" to "L10".
		public static string arguments;
	}
}
