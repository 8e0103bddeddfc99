/*
 * Runs a vehicle-selection screen that shows one vehicle model and its matching canvas at a time,
 * and swaps a Buy button for a Play button depending on whether the shown vehicle is unlocked.
 * Unlock flags ("car1" to "car4") and the score balance ("TotalScore") are stored in PlayerPrefs
 * and mirrored in private fields that Start loads. nextteam and backteam move the shared index (p
 * and the static count together) and redraw the price, Buy and Play controls. bikeselect checks
 * the balance and opens either the purchase canvas or the not-enough canvas. BUYCAR charges score
 * for an unlock, while a finished rewarded ad reaches ifVideoWatched through AdCallbackHandler and
 * unlocks the vehicle for free.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using admob;
using System.Collections;
using MadLevelManager;

public class gameplay : MonoBehaviour
{

	/// <summary>
	/// Vehicle models addressed by index p; Start hides indices 0 to 3 and navigation moves p
	/// within 0 to 3, so at least four are needed.
	/// </summary>
	public GameObject[] bikes;
    public GameObject prices;
	/// <summary>
	/// Static, so it is shared by every instance and kept across scene loads; it stays equal to p
	/// during navigation and picks the price, the score threshold and the PlayerPrefs key.
	/// </summary>
	public static int count=0;
	
	public Text score;
	public Text carprice;
	
	/// <summary>
	/// buycar is the purchase confirmation, notEnoughscr the fallback when the balance is short,
	/// and notavail the message shown when no rewarded ad is ready; each one replaces maincanvas
	/// while it is open.
	/// </summary>
	public Canvas buycar,maincanvas,notEnoughscr,notavail;
	public Button buy,play;	
	
	private string car1, car2, car3, car4, car5;
		
	/// <summary>
	/// Each value is 1 once the matching vehicle is unlocked, otherwise 0.
	/// </summary>
	private int purchasedcar1, purchasedcar2, purchasedcar3, purchasedcar4, purchasedcar5;
	
	public AudioClip sound_touch;
	private AudioSource audio;
	private AudioClip defaultClip;
	
	/// <summary>
	/// One canvas per vehicle index, enabled together with the matching bike; indices 0 to 3 are
	/// used.
	/// </summary>
	public Canvas[] Canvases;
    public InterstitialAdTest fbads;
	private int scorecount;
	/// <summary>
	/// p is the index now shown; the navigation methods set q to the index just left so that it can
	/// be hidden.
	/// </summary>
	private int p;
	private int q;
	void Start  ()
	{

        

        Time.timeScale = 1.0f;

        Advertisement.Initialize(Adpack.InterstitialAd_Id);
        Admob.Instance().initAdmob(Adpack.AD_MOB_ID, Adpack.AD_MOB_INTERSTITIAL_ID);
        Admob.Instance().loadInterstitial();


        // Hides all four vehicle canvases, then shows only the first to match bikes[0].
        for (int i = 0; i < 4; i++) 
		{
			Canvases[i].enabled = false;	
		}
		Canvases[0].enabled = true;
		
		// Reset here because a static value would otherwise carry the last index over from an
		// earlier visit to this scene.
		count = 0;
		
		audio = GetComponent<AudioSource>();
		audio.volume = 1;
		defaultClip = audio.clip;
		
		buy = buy.GetComponent<Button>();
		
		
		buycar = buycar.GetComponent<Canvas> ();
		notEnoughscr = notEnoughscr.GetComponent<Canvas> ();
		maincanvas = maincanvas.GetComponent<Canvas> ();
		
		buycar.enabled = false;
		notEnoughscr.enabled = false;
		notavail.enabled = false;
		
		// PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install starts with a score
		// of 0 and every vehicle locked.
		scorecount=PlayerPrefs.GetInt("TotalScore");
		
		
		purchasedcar1=PlayerPrefs.GetInt("car1");
		purchasedcar2=PlayerPrefs.GetInt("car2");
		purchasedcar3=PlayerPrefs.GetInt("car3");
		purchasedcar4=PlayerPrefs.GetInt("car4");	
		
		
		score.text=scorecount.ToString();

	
		// Only vehicle 0 is shown at start; it is free, so the label reads FREE and Play stays
		// available.
		for(int i=0;i<=3;i++)
		{
		bikes[i].SetActive(false);	
			
		}
		bikes[0].SetActive(true);
		carprice.text="FREE";
		
		// Buy is activated and then deactivated straight away, so it starts hidden.
		buy.gameObject.SetActive(true);
		
		buy.gameObject.SetActive(false);
		prices.SetActive(true);
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// GetKey is true on every frame while the key is held.
		if(Input.GetKey(KeyCode.Escape))
        {
			Application.LoadLevel("Menu");
		} 
	
	}
	
    void Play_ButtonClickSound()
    {
        GetComponent<AudioSource>().PlayOneShot(sound_touch, 0.7F);
    }
	
	
	IEnumerator waitSeconds (){
        
        yield return new WaitForSeconds(0.1F);
        audio.clip = defaultClip;
        audio.loop = true;
        audio.Play ();
      
    }
	
	/// <summary>
	/// Advances only while p is below 3, so p and count reach at most 3. Example: from p 0 with
	/// car1 still 0, p becomes 1, q becomes 0, count becomes 1, and the price label with Buy
	/// replaces Play.
	/// </summary>
	public void nextteam ()
	{
		Play_ButtonClickSound();
		if(p<3 || p==0){
			p=p+1;
			q=p-1;
			
			count++;
			
			if(count==1 && purchasedcar1==0)
			{
				prices.SetActive(true);
				carprice.text="15,00";
				prices.SetActive(true);
                buy.gameObject.SetActive(true);
				play.gameObject.SetActive(false);
			}
			else if(count==1 && purchasedcar1==1)
			{
                prices.SetActive(false);
                buy.gameObject.SetActive(false);
				play.gameObject.SetActive(true);	
			}
			else if(count==2 && purchasedcar2==0)
			{
				prices.SetActive(true);
				carprice.text="25,00";
				buy.gameObject.SetActive(true);
				play.gameObject.SetActive(false);
			}
			else if(count==2 && purchasedcar2==1)
			{
                prices.SetActive(false);
                buy.gameObject.SetActive(false);
				play.gameObject.SetActive(true);	
			}
			else if(count==3 && purchasedcar3==0)
			{
				prices.SetActive(true);
				carprice.text="25,00";
				buy.gameObject.SetActive(true);
				play.gameObject.SetActive(false);
			}
			else if(count==3 && purchasedcar3==1)
			{
                prices.SetActive(false);
                buy.gameObject.SetActive(false);
				play.gameObject.SetActive(true);	
			}
			else if(count==4 && purchasedcar3==0)
			{
				prices.SetActive(true);
				carprice.text="25,00";
				buy.gameObject.SetActive(true);
				play.gameObject.SetActive(false);
			}
			else if(count==4 && purchasedcar3==1)
			{
				prices.SetActive(false);
				buy.gameObject.SetActive(false);
				play.gameObject.SetActive(true);	
			}
		
		
		
	
			// Shows the new vehicle and its canvas and hides the old ones; bikes and Canvases must
			// stay aligned by index.
			bikes[p].SetActive(true);
			bikes[q].SetActive(false);
			Canvases[p].enabled = true;
			Canvases[q].enabled = false;
		}
	}
	
	/// <summary>
	/// Moving back leaves count at 0, 1 or 2, so the branches below cover every reachable case, and
	/// vehicle 0 always gets Play.
	/// </summary>
	public void backteam ()
	{
		Play_ButtonClickSound();
		if(p>0)
		{
			p=p-1;
			q=p+1;
			count--;
			if(count==0)
			{
				prices.SetActive(false);
				buy.gameObject.SetActive(false);
				play.gameObject.SetActive(true);	
				
			}
			else if(count==1 && purchasedcar1==0)
			{
				prices.SetActive(true);
				carprice.text="15,000";
				buy.gameObject.SetActive(true);
				play.gameObject.SetActive(false);
			}
			else if(count==1 && purchasedcar1==1)
			{
                prices.SetActive(false);
                buy.gameObject.SetActive(false);
				play.gameObject.SetActive(true);	
			}
			else if(count==2 && purchasedcar2==0)
			{
				prices.SetActive(true);
				carprice.text="15,000";
				buy.gameObject.SetActive(true);
				play.gameObject.SetActive(false);
			}
			else if(count==2 && purchasedcar2==1)
			{
                prices.SetActive(false);
                buy.gameObject.SetActive(false);
				play.gameObject.SetActive(true);	
			}
			
		
			bikes[p].SetActive(true);
			bikes[q].SetActive(false);
			Canvases[p].enabled = true;
			Canvases[q].enabled = false;
		}
		
		
	}
	
	
	/// <summary>
	/// Opens the not-enough canvas directly, with no score check.
	/// </summary>
	public void buyflycar()
	{
		notEnoughscr.enabled = true;
		maincanvas.enabled = false;	
		
	}
	
	/// <summary>
	/// Thresholds are 2000, 4000 and 7000 for vehicles 1 to 3; any other index, or a short balance,
	/// falls through to the not-enough canvas. Example: a score of 3500 at count 2 fails the 4000
	/// check and opens notEnoughscr.
	/// </summary>
	public void bikeselect()
	{
		Play_ButtonClickSound();
		if(count==0){
            buy.gameObject.SetActive(false);
			play.gameObject.SetActive(true);	
		}
		else if(count==1 && scorecount >= 2000)
		{
			buycar.enabled = true;
			maincanvas.enabled = false;
		}
		else if(count==2 && scorecount >= 4000)
		{
			buycar.enabled = true;
			maincanvas.enabled = false;
		}
		else if(count==3 && scorecount >= 7000)
		{
			buycar.enabled = true;
			maincanvas.enabled = false;
		}
		else 
		{
			notEnoughscr.enabled = true;
			maincanvas.enabled = false;
		}
		
	}
	
	/// <summary>
	/// Reloads the balance from PlayerPrefs, stores the unlock flag, writes the balance minus the
	/// price and reads it back into the field and label. No balance check is made here, so it
	/// depends on bikeselect opening buycar only when the threshold is met. Example: 5000 at count
	/// 2 leaves 1000.
	/// </summary>
	public void BUYCAR()
	{
		Play_ButtonClickSound();
		scorecount = PlayerPrefs.GetInt ("TotalScore");
		
		purchasedcar1 = PlayerPrefs.GetInt ("car1");
		buycar.enabled = false;
		if(count == 1){
			PlayerPrefs.SetInt ("car1", 1);
			purchasedcar1 = PlayerPrefs.GetInt ("car1");

			
			PlayerPrefs.SetInt ("TotalScore", scorecount - 2000);
			scorecount = PlayerPrefs.GetInt ("TotalScore");
			score.text = scorecount.ToString ();
			
			buy.gameObject.SetActive(false);
			play.gameObject.SetActive(true);
			
			maincanvas.enabled = true;
		}
		
		if(count == 2){
			PlayerPrefs.SetInt ("car2", 1);
			purchasedcar2 = PlayerPrefs.GetInt ("car2");
			
			
			PlayerPrefs.SetInt ("TotalScore", scorecount - 4000);
			scorecount = PlayerPrefs.GetInt ("TotalScore");
			score.text = scorecount.ToString ();
			
			buy.gameObject.SetActive(false);
			play.gameObject.SetActive(true);
			
			maincanvas.enabled = true;
		}
		
		if(count == 3){
			PlayerPrefs.SetInt ("car3", 1);
			purchasedcar3 = PlayerPrefs.GetInt ("car3");
			
			
			PlayerPrefs.SetInt ("TotalScore", scorecount - 7000);
			scorecount = PlayerPrefs.GetInt ("TotalScore");
			score.text = scorecount.ToString ();
			
			buy.gameObject.SetActive(false);
			play.gameObject.SetActive(true);
			
			maincanvas.enabled = true;
		}
		if(count == 4){
			PlayerPrefs.SetInt ("car4", 1);
			purchasedcar2 = PlayerPrefs.GetInt ("car4");
			
			
			PlayerPrefs.SetInt ("TotalScore", scorecount - 10000);
			scorecount = PlayerPrefs.GetInt ("TotalScore");
			score.text = scorecount.ToString ();
			
			buy.gameObject.SetActive(false);
			play.gameObject.SetActive(true);
			
			maincanvas.enabled = true;
		}
		
	}
	
	/// <summary>
	/// Reached only from a finished rewarded ad: it sets the current vehicle's flag without
	/// touching the score, then closes the overlay canvases and returns to the main canvas.
	/// </summary>
	public void ifVideoWatched()
	{
		
		scorecount = PlayerPrefs.GetInt ("TotalScore");
		
		purchasedcar1 = PlayerPrefs.GetInt ("car1");
		buycar.enabled = false;
		if(count == 1){
			PlayerPrefs.SetInt ("car1", 1);
			purchasedcar1 = PlayerPrefs.GetInt ("car1");

			
			scorecount = PlayerPrefs.GetInt ("TotalScore");
			score.text = scorecount.ToString ();
			
			buy.gameObject.SetActive(false);
			play.gameObject.SetActive(true);
			
		}
		
		if(count == 2){
			PlayerPrefs.SetInt ("car2", 1);
			purchasedcar2 = PlayerPrefs.GetInt ("car2");
			
			
			scorecount = PlayerPrefs.GetInt ("TotalScore");
			score.text = scorecount.ToString ();
			
			buy.gameObject.SetActive(false);
			play.gameObject.SetActive(true);
			
		}
		
		
		if(count == 3){
			PlayerPrefs.SetInt ("car3", 1);
			purchasedcar3 = PlayerPrefs.GetInt ("car3");
			
			
			scorecount = PlayerPrefs.GetInt ("TotalScore");
			score.text = scorecount.ToString ();
			
			buy.gameObject.SetActive(false);
			play.gameObject.SetActive(true);
			
		}
		
		if(count == 4){
			PlayerPrefs.SetInt ("car4", 1);
			purchasedcar1 = PlayerPrefs.GetInt ("car4");
			
			
			scorecount = PlayerPrefs.GetInt ("TotalScore");
			score.text = scorecount.ToString ();
			
			buy.gameObject.SetActive(false);
			play.gameObject.SetActive(true);
			
		}
		


		notEnoughscr.enabled = false;
		maincanvas.enabled = true;
		
		
	}
	/// <summary>
	/// Runs on a skipped or failed ad. It grants and takes nothing: the current vehicle's flag stays
	/// as stored, and Buy is shown while it is locked, Play once it is bought.
	/// </summary>
	public void ifVideoNotWatched()
	{
		
		scorecount = PlayerPrefs.GetInt ("TotalScore");
		
		purchasedcar1 = PlayerPrefs.GetInt ("car1");
		buycar.enabled = false;
		if(count == 1){
			purchasedcar1 = PlayerPrefs.GetInt ("car1");

			
			scorecount = PlayerPrefs.GetInt ("TotalScore");
			score.text = scorecount.ToString ();
			
			buy.gameObject.SetActive(purchasedcar1 == 0);
			play.gameObject.SetActive(purchasedcar1 == 1);
			
		}
		
		if(count == 2){
			purchasedcar2 = PlayerPrefs.GetInt ("car2");
			
			
			scorecount = PlayerPrefs.GetInt ("TotalScore");
			score.text = scorecount.ToString ();
			
			buy.gameObject.SetActive(purchasedcar2 == 0);
			play.gameObject.SetActive(purchasedcar2 == 1);
			
		}
		
		
		if(count == 3){
			purchasedcar3 = PlayerPrefs.GetInt ("car3");
			
			
			scorecount = PlayerPrefs.GetInt ("TotalScore");
			score.text = scorecount.ToString ();
			
			buy.gameObject.SetActive(purchasedcar3 == 0);
			play.gameObject.SetActive(purchasedcar3 == 1);
			
		}
		
		if(count == 4){
			purchasedcar4 = PlayerPrefs.GetInt ("car4");
			
			
			scorecount = PlayerPrefs.GetInt ("TotalScore");
			score.text = scorecount.ToString ();
			
			buy.gameObject.SetActive(purchasedcar4 == 0);
			play.gameObject.SetActive(purchasedcar4 == 1);
			
		}
		


		notEnoughscr.enabled = false;
		maincanvas.enabled = true;
		
		
	}
	
	public void watchVideo()
	{
		Play_ButtonClickSound();
		ShowAd("rewardedVideoZone");
		
	}
	
	/// <summary>
	/// With an ad ready, the result arrives later through AdCallbackHandler; without one, the
	/// notavail canvas replaces the others until OKfalsi closes it.
	/// </summary>
	public void ShowAd(string zone = "rewardedVideoZone")
	{
		ShowOptions options = new ShowOptions();
		options.resultCallback = AdCallbackHandler;
		
		if(Advertisement.isReady(zone)){
			Advertisement.Show(zone,options);
		}else{
			notavail.enabled = true;
			notEnoughscr.enabled = false;
			maincanvas.enabled = false;
		}
	}
	
	/// <summary>
	/// Only Finished unlocks the vehicle; Skipped and Failed both leave the flags unchanged.
	/// </summary>
	private void AdCallbackHandler(ShowResult result){
		switch (result) {
		case ShowResult.Finished:

			ifVideoWatched ();
			
			break;
		case ShowResult.Skipped:
			Debug.Log("Ad Skipped");
			
			ifVideoNotWatched();
			
			break;
		case ShowResult.Failed:
			Debug.Log("Ad failed");
			
			ifVideoNotWatched();
			
			break;
		}
	}	
	
	public void OKfalsi()
	{
		notavail.enabled = false;
		maincanvas.enabled = true;
	}
	
	public void DNTBUYCAR()
	{
		Play_ButtonClickSound();
		buycar.enabled = false;
		maincanvas.enabled = true;
		
	}
	
	public void OK()
	{
		Play_ButtonClickSound();
		notEnoughscr.enabled = false;
		maincanvas.enabled = true;
		
	}
	
	/// <summary>
	/// The interstitial is offered only if AdMob has one loaded, and the scene load is requested
	/// either way; timeScale is set back to 1 so the next scene does not start paused.
	/// </summary>
	public void playlevel()
	{
		Play_ButtonClickSound();
		
		if (Admob.Instance().isInterstitialReady()) {
			Admob.Instance().showInterstitial();
		} 
		
		Application.LoadLevel ("Madlevel");
		Time.timeScale = 1.0f;
	}
	
}
