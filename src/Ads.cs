/*
 * Resets the saved score, interstitial counter and background name at startup, starts the Heyzap
 * SDK and registers listeners for rewarded and interstitial ads. When gpApp is set, it then shows
 * a bottom banner and fetches the first interstitial. A completed rewarded video stores the ball's
 * rounded score, asks for the play panel and reloads scene1, so the next run resumes from that
 * score. After an interstitial is shown or a fetch fails, the interstitial listener fetches again.
 * Other scripts find this object by name and call its fetch, show and availability methods.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Heyzap;

public class Ads : MonoBehaviour {

    public bool gpApp = true;
    static HZIncentivizedAd.AdDisplayListener gc;

    void Start () {
        // Bola reads this key in Awake, so a fresh start begins at zero and only a rewarded
        // continue carries a score into the next load.
        PlayerPrefs.SetFloat("score", 0f);
        PlayerPrefs.SetInt("interstCount", 0);
        PlayerPrefs.SetString("imgFondo", "imgF1");

        HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);

        HZIncentivizedAd.AdDisplayListener listener = delegate(string adState, string adTag) {
            // Needs a GameObject named "Bola" in the loaded scene; the score is saved rounded, so
            // 37.6 becomes 38.
            if ( adState.Equals("incentivized_result_complete"))
            {
                // The user has watched the entire video and should be given a reward.
                Bola bolaScr = GameObject.Find("Bola").GetComponent<Bola>();
                PlayerPrefs.SetFloat("score", Mathf.Round(bolaScr.score));
                PlayerPrefs.SetInt("ShowPlayPanel", 1);
                // GameOver adds one to interstCount per lost run, so the count restarts from zero
                // after a rewarded continue.
                PlayerPrefs.SetInt("interstCount", 0);
                SceneManager.LoadScene("scene1");
            }
            if ( adState.Equals("incentivized_result_incomplete"))
            {
                // The user did not watch the entire video and should not be given a reward.
            }
        };

        // Only "show" and "fetch_failed" do anything: the first resets the counter and fetches the
        // next ad, the second retries the fetch.
        HZInterstitialAd.AdDisplayListener interstListener = delegate(string adState, string adTag) {
            if (adState.Equals("show"))
            {
                PlayerPrefs.SetInt("interstCount", 0);
                FetchInterstitial();
            }
            if (adState.Equals("hide"))
            {
            }
            if (adState.Equals("failed"))
            {
            }
            if (adState.Equals("available"))
            {
            }
            if (adState.Equals("fetch_failed"))
            {
                FetchInterstitial();
            }
            if (adState.Equals("audio_starting"))
            {
            }
            if (adState.Equals("audio_finished"))
            {
            }
        };

        // Both listeners are set before the first fetch below, so a failed first fetch already
        // reaches the retry above.
        HZInterstitialAd.SetDisplayListener(interstListener);
        HZIncentivizedAd.SetDisplayListener(listener);
        if(gpApp) {
            ShowBanner();
            FetchInterstitial();
        }
    }

    public void ShowBanner()
    {
        HZBannerShowOptions showOptions = new HZBannerShowOptions();
        showOptions.Position = HZBannerShowOptions.POSITION_BOTTOM;
        HZBannerAd.ShowWithOptions(showOptions);
    }

    public void FetchInterstitial()
    {
        HZInterstitialAd.Fetch();
    }
    public void ShowInterstitial()
    {
        // When no interstitial is ready, nothing happens and no fetch is started here.
        if (HZInterstitialAd.IsAvailable())
        {
            HZInterstitialAd.Show();
        }
    }

    public void FetchRewarder(string tag)
    {
        HZIncentivizedAd.Fetch(tag);
    }

    public bool RewarderAvailable(string tag)
    {
        return HZIncentivizedAd.IsAvailable(tag);
    }

    public void ShowRewarder()
    {
        HZIncentivizedAd.Show();
    }
}
