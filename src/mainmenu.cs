/*
 * Runs the main menu: it resets time scale, forces landscape orientation and hides the exit
 * canvas. Only on an Android device, and not in the editor, it starts several ad SDKs and preloads
 * interstitials. Escape or the exit button tries to show an interstitial and then opens the exit
 * canvas. The other buttons load the next scene, quit, or open store and social pages.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Heyzap;
using admob;

public class mainmenu : MonoBehaviour {

    public Canvas exitscreen;
    public InterstitialAdTest fbads;

    // Use this for initialization
    void Start()
    {
        // Replaces any inspector value with the first InterstitialAdTest found in the scene; the
        // Android-only calls below use this reference.
        fbads = FindObjectOfType(typeof(InterstitialAdTest)) as InterstitialAdTest;

        Time.timeScale = 1.0f;
        Screen.orientation = ScreenOrientation.LandscapeLeft;

        exitscreen = exitscreen.GetComponent<Canvas>();
        exitscreen.enabled = false;

        // Ads are started only on an Android device, so running in the editor skips every SDK
        // call.
        if (Application.platform == RuntimePlatform.Android && !Application.isEditor)
        {
            Advertisement.Initialize(Adpack.InterstitialAd_Id);
            Admob.Instance().initAdmob(Adpack.AD_MOB_ID, Adpack.AD_MOB_INTERSTITIAL_ID);
            Admob.Instance().loadInterstitial();

            HeyzapAds.Start("HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
            HZInterstitialAd.fetch("default");

            fbads.LoadInterstitial();
        }
    }

    void Update()
    {
        // GetKeyDown is true only on the frame the key goes down, so a held Escape tries the ad once.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Exiitscreen();
        }
    }
	public void PlayLevel()
	{
		// LoadLevel completes at the end of the frame, so the interstitial call below still runs
		// in this scene.
		Application.LoadLevel ("inappurchase");
        if (Application.platform == RuntimePlatform.Android && !Application.isEditor)
        {
            fbads.ShowInterstitial();
        }       
	}

	public void Exit()
	{
		Application.Quit ();
	}

	/// <summary>
	/// Uses AdMob's interstitial when one is loaded and otherwise falls back to fbads; the exit
	/// canvas is shown on every platform whether or not an ad ran.
	/// </summary>
	public void Exiitscreen()
	{
        if (Application.platform == RuntimePlatform.Android && !Application.isEditor)
        {
            if (Admob.Instance().isInterstitialReady())
            {
                Admob.Instance().showInterstitial();
            }
            else
            {
                fbads.ShowInterstitial();
            }
        }
        exitscreen.enabled = true;
	}

	public void noexit()
	{
		exitscreen.enabled = false;
	}

	public void Rateus()
    {
		// The market scheme opens the app's page in the device's store app.
		Application.OpenURL ("market://details?id=" + Adpack.PACKAGE_NAME);	
	}

	public void more ()
    {
		Application.OpenURL (Adpack.MORE_APPS_URL);
	}
	
	public void fb()
    {
		Application.OpenURL (Adpack.clansfb);
	}
	public void twitter ()
    {
		Application.OpenURL (Adpack.clanstwitter);
	}
	public void policecargame ()
    {
		Application.OpenURL ("market://details?id=com.examplestudio.police.car.racing");	
	}
	
	public void offroad ()
    {
		Application.OpenURL ("market://details?id=com.examplestudio.flyingtruckfree");	
	}
	
	public void farming ()
    {
		Application.OpenURL ("market://details?id=com.examplestudio.farmingtruck");	
	}
}
