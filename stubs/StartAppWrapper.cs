// Stand-in for the StartApp ad SDK's Unity wrapper: ad services can't be had here. It fetches no ad;
// it keeps whether one is loaded, and says on the engine's log when one shows.
namespace StartApp
{
	public static class StartAppWrapper
	{
		/// <summary>Back-key ads shown, read by the host.</summary>
		public static int shown;
		static bool loaded;

		public static void loadAd()
		{
			loaded = true;
		}

		/// <summary>Shows the loaded ad and returns true; with none loaded, returns false.</summary>
		public static bool onBackPressed(string gameObjectName)
		{
			if (!loaded)
				return false;
			loaded = false;
			shown++;
			System.Console.Error.WriteLine("StartApp: ad shown on the back key of " + gameObjectName);
			return true;
		}
	}
}
