/*
 * Initializes three ad networks when the component starts, preloading interstitials where needed,
 * and offers one public method per network to show an ad.
 */
using admob;
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsScript : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
        Admob.Instance().initAdmob("ADMOB_BANNER_UNIT_ID_PLACEHOLDER", "ADMOB_INTERSTITIAL_UNIT_ID_PLACEHOLDER");
        Admob.Instance ().loadInterstitial ();

        Advertisement.Initialize("UNITY_ADS_GAME_ID_PLACEHOLDER");

        global::Heyzap.HeyzapAds.Start("HEYZAP_PUBLISHER_ID_PLACEHOLDER",0);
        global::Heyzap.HZInterstitialAd.Fetch();
    }
	
	// Update is called once per frame
	void Update ()
	{

	}

	public void AdmobInter()
	{
        Admob.Instance ().showInterstitial ();
        // Requests the next interstitial right after showing, so a later call has one loaded.
        Admob.Instance ().loadInterstitial ();
	}

	public void Unity()
	{
        Advertisement.Show();
	}

	public void Heyzap()
	{
        global::Heyzap.HZInterstitialAd.Show();
	}

}
