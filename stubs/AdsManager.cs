// Stand-in for the game's ad service behind AdsManager: ad services can't be had here. It shows no ad;
// it says on the engine's log that an interstitial shows, and counts it.
public class AdsManager
{
	public static readonly AdsManager Instance = new AdsManager();
	/// <summary>Interstitials shown, read by the host.</summary>
	public int shown;

	public void ShowInterstitial()
	{
		shown++;
		System.Console.Error.WriteLine("AdsManager: interstitial shown");
	}
}
