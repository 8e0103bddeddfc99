/// <summary>
/// The game's ad ids and store links. The values are placeholders until the real accounts are set.
/// </summary>
public class Adpack
{
	public static string InterstitialAd_Id = "1234567";
	public static string AD_MOB_ID = "ca-app-pub-0000000000000000~0000000000";
	public static string AD_MOB_INTERSTITIAL_ID = "ca-app-pub-0000000000000000/0000000000";
	public static string PACKAGE_NAME = "com.examplestudio.flyingcar";
	public static string MORE_APPS_URL = "market://search?q=pub:Example+Studio";
	public static string clansfb = "https://www.facebook.com/examplestudio";
	public static string clanstwitter = "https://twitter.com/examplestudio";
}
