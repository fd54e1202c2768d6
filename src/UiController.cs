/*
 * Handles UI buttons for scene loading and for the settings, exit and rate panels. Pausing opens
 * settings and pauses audio, then freezes time 0.7 s later. Closing settings cancels a pending
 * pause or undoes a completed one. Returning to the menu and reloading both reset the saved
 * background and score before loading. The Ads object, looked up by name in Start, shows
 * interstitials.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UiController : MonoBehaviour {

	public GameObject settingsPanel;
	public GameObject playPanel;
	public GameObject ratePanel;
	public GameObject exitPanel;
	public GameObject btnPause;
	public GameObject btnPlay;
	[HideInInspector]
	public bool onPause;
	private Ads ads;
	
	void Start(){
		ads = GameObject.Find("Ads").GetComponent<Ads>();
	}

	public void LoadGame(){
		SceneManager.LoadScene("scene1");
	}

	public void LoadMenu(){
		ads.ShowInterstitial();
		PlayerPrefs.SetString("imgFondo", "imgF1");
		PlayerPrefs.SetFloat("score",0);
		SceneManager.LoadScene("menu");
	}

	/// <summary>
	/// This opens the panel while audio keeps playing, which ShowSettingPannel does not do.
	/// </summary>
	public void ShowSettingPannelWhitAudio(){
		ShowSettingP();
	}

	public void ShowSettingPannel(){
		ShowSettingP();
		AudioListener.pause = true;
	}

	public void ShowSettingP() {
		settingsPanel.SetActive(true); 
		Animator settingsAnimator = settingsPanel.GetComponent<Animator>();
		settingsAnimator.SetTrigger("panelIn");
	}

	public void CloseSettingPannel(){
		// A pause still waiting for the panel's 0.7 s is called off. Time resumes only if the game
		// was paused; otherwise the panel just animates out.
		CancelInvoke("Pausar");
		if(Time.timeScale == 0){
			Time.timeScale = 1;
			onPause = false;
			btnPause.SetActive(true);
			btnPlay.SetActive(false);
		}
		Animator settingsAnimator = settingsPanel.GetComponent<Animator>();
		settingsAnimator.SetTrigger("panelOut");
		AudioListener.pause = false;
	}

	public void PauseGame(){
		if(!onPause){
			ShowSettingPannel();
			// The delay gives the panelIn animation 0.7 s to run before timeScale 0 stops scaled
			// time.
			Invoke("Pausar", 0.7f);
		}
	}

	void Pausar() {
		onPause = true;
		Time.timeScale = 0;
		btnPause.SetActive(false);
		btnPlay.SetActive(true);
	}

	public void Reload(){
		PlayerPrefs.SetInt("ShowPlayPanel",0);
		Debug.Log(PlayerPrefs.GetInt("interstCount"));
		// An interstitial is shown only when the stored interstCount is at least 2 and Ads reports
		// gpApp. A missing key reads as 0.
		if(PlayerPrefs.GetInt("interstCount")>=2 && ads.gpApp){
			Debug.Log("si");
			ads.ShowInterstitial();
		}
		PlayerPrefs.SetString("imgFondo", "imgF1");
		PlayerPrefs.SetFloat("score",0);
		SceneManager.LoadScene("scene1");
	}

	public void ShowExitPanel(){
		ads.ShowInterstitial();
		exitPanel.SetActive(true);
	}

	public void ExitGame(){
		Application.Quit();
	}

	public void NoExitGame(){
		exitPanel.SetActive(false);
	}

	public void Rate(){
		// When gpApp is set, the Google Play store link opens. Otherwise the Amazon Appstore link
		// opens.
		if(ads.gpApp){
			Application.OpenURL("market://details?id=com.example.game");
		}else{
			Application.OpenURL("amzn://apps/android?p=com.example.game");
		}
		ratePanel.SetActive(false);
		playPanel.SetActive(true);
	}

	public void RateLater(){
		PlayerPrefs.SetInt("rateCount", 0);
		ratePanel.SetActive(false);
		// The ball's StartGame runs 0.1 s later. Unlike RateNo, this also resets the stored
		// rateCount to 0.
		GameObject.Find("Bola").GetComponent<Bola>().Invoke("StartGame",0.1f);
	}

	public void RateNo(){
		ratePanel.SetActive(false);
		GameObject.Find("Bola").GetComponent<Bola>().Invoke("StartGame",0.1f);
	}

}
