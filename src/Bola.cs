/*
 * Runs the player ball. Awake loads the saved score, rate counter and settings, and Start fetches
 * a "Continue" rewarded ad, restores the background and either starts the run or leaves the play
 * or rate panel up. FixedUpdate drives forward speed along z and jumps, while Update adds score
 * over time, steers from arrow keys or from touch raycasts against "hitRay", and switches power
 * mode on and off. Collision scripts call Salta, PlaySonidoPowerup, ActivaIman and
 * EmiteParticulas. GameOver ends the run once, saves the best score, shows the reload panel and
 * raises the ad and rate counters.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Com.LuisPedroFonseca.ProCamera2D;

public class Bola : MonoBehaviour {

    private Ads ads;
	private float velIni;

	public GameObject fireballParticles;
	public GameObject camara;
	public ProCamera2D proCam2dScript;
	public GameObject hitRay;
	public float velX = 9.8f;
	public float vel = 14f;
	/// <summary>
	/// Seconds a full charge lasts, since Update drains activePower / timeOnPower per second.
	/// </summary>
	public int timeOnPower = 6;
	/// <summary>
	/// Running z position where the next level piece spawns; InstScenes adds to it.
	/// </summary>
	public float nextScenePos;
	public GameObject particulas;
	private Rigidbody rb;
	private ConstantForce cf;
	private SphereCollider scol;
	private AudioSource audioS;
	public GameObject playPanel;
	public GameObject reloadPanel;
	public GameObject ratePanel;
	public GameObject btnContinue;
	public UiController uicontr;
	[HideInInspector]
	public bool onGame;
	private bool gameOver;
	[HideInInspector]
	public float score;
	private float scoreSuma;
	[HideInInspector]
	public float power;
	/// <summary>
	/// Power at or above this value starts power mode; BarraPoder also divides by it.
	/// </summary>
	public int activePower;
	[HideInInspector]
	public bool onPower;
	/// <summary>
	/// When the saved rateCount equals this value, Start shows the rate panel instead of the play
	/// panel.
	/// </summary>
	private int rateShowXGameOver = 12;
	public Text scoreTxt;
	public Text scorePanelTxt;
    public Text bestScoreTxt;
	public Animator bestScoreAnim;

	public AudioSource music;
	private bool jump;
	public AudioClip jumpClip;
	public AudioClip powerupClip;
	public AudioClip imanClip;
	public AudioClip chocaBola;
	public AudioClip failed;
	[HideInInspector]
	public float sxVolume, touchSensitive;
	/// <summary>
	/// Countdown in seconds after which the pitch returns to 1; PlaySonidoPowerup reloads it from
	/// its starting value.
	/// </summary>
	public float reseteadorPitch;
	float reseteadorPitchIni;

	public GameObject[] prefabsNiveles;
	public GameObject[] nivelesIniciales;
	public bool buildMode;
	public GameObject buildLevel;

	GameObject iman;

	public Oscurecer luz;
	int rateCount;

	void Awake () {
        rb = GetComponent<Rigidbody>();
		audioS = GetComponent<AudioSource> ();
		cf = GetComponent<ConstantForce> ();
		scol = GetComponent<SphereCollider> ();
		Screen.orientation = ScreenOrientation.Portrait;
        // Keeps the inspector speed so Update can restore it after power mode.
        velIni = vel;
		reseteadorPitchIni = reseteadorPitch;
		score = PlayerPrefs.GetFloat("score", 0f);
		rateCount = PlayerPrefs.GetInt ("rateCount", 0);
		sxVolume = PlayerPrefs.GetFloat ("SxVolume", 1f);
		touchSensitive = PlayerPrefs.GetFloat ("TouchSensitive", 1.5f);
	}
	// Use this for initialization
	void Start () {

        ads = GameObject.Find("Ads").GetComponent<Ads>();
        ads.FetchRewarder("Continue");

		iman = transform.Find ("Iman").gameObject;
		SceneManager.SetActiveScene (SceneManager.GetSceneByName ("scene1"));

		scoreTxt.text = "Score: " + Mathf.Round (score).ToString ();
		// With ShowPlayPanel at 0 or unset and no rate prompt due, the panel is hidden and the run
		// starts after 0.1 s.
		if(PlayerPrefs.GetInt("ShowPlayPanel") == 0 && rateCount!=rateShowXGameOver){
			playPanel.SetActive(false);
			Invoke("StartGame", 0.1f);
		}


        //changelevel de background al comienzo de la partida
        string imgF1Str = PlayerPrefs.GetString("imgFondo", "imgF1");
        // Requires an active object named after the saved background; changeImg makes it fully
        // opaque at once.
        imgF = GameObject.Find(imgF1Str);
        imgF.GetComponent<changeImageFondo>().changeImg();

		// Equality means the prompt appears only on the load where the saved count is exactly 12.
		if(rateCount == rateShowXGameOver){
			ratePanel.SetActive(true);
			playPanel.SetActive(false);
		}

        // Starting x of the ball; added to the camera x to give the reference point for touch
        // offsets.
        posCameraX = transform.position.x;
    }

	float posCameraX;
	float posTouchDelta;
	private void FixedUpdate () {
		if(!gameOver){
			float vy,vx;
			vx = vel;
            // For 0.25 s after Salta, vertical speed is forced to 12; x velocity is zeroed each
            // step, so sideways motion comes only from Translate in Update.
            vy = (jump ? 12f : rb.velocity.y);

            rb.velocity = new Vector3 (0, vy, vx);


		}else{
			// After game over the music drops 0.05 per physics step until the volume reaches 0.
			music.volume = music.volume - 0.05f;
		}
	}
    GameObject imgF;
	void Update () {

		if (onGame) {
			// One point per second, or 1.5 per second in power mode.
			score = score + (onPower ? (Time.deltaTime*1.5f) : Time.deltaTime);
            scoreTxt.text = "SCORE: " + Mathf.Round(score).ToString();

			if(Input.GetKey(KeyCode.RightArrow)){
				transform.Translate(new Vector3(velX/2 * Time.deltaTime,0,0));
			}else{
				if(Input.GetKey(KeyCode.LeftArrow)){
					transform.Translate(new Vector3(-velX/2 * Time.deltaTime,0,0));
				}
			}
		}

		if(!gameOver){
            //Touch y mouselook---------------------->

            float camePosX = camara.transform.position.x;
			float posBolaX = transform.position.x;

            hitRay.transform.position = new Vector3(hitRay.transform.position.x, hitRay.transform.position.y, camara.transform.position.z);
            float posInitCamTranslate = posCameraX + camePosX;

			if(Input.touchCount > 0){	

                if(Input.GetTouch (0).phase == TouchPhase.Moved)
				{
                    Ray ray = Camera.main.ScreenPointToRay(Input.touches[0].position);
                    RaycastHit[] hits;

					hits = Physics.RaycastAll(ray); 

					for (int i = 0; i < hits.Length; i++)
					{
						if(hits[i].transform.name == "hitRay"){
							// Hit x relative to the reference point, rounded to hundredths, so
							// 1.237 becomes 1.24; the ball moves by the change since the last
							// moved frame times touchSensitive.
							float offsetFloat = Mathf.Round((hits[i].point.x - posInitCamTranslate)*100)/100;
							float offset = offsetFloat-posTouchDelta;

							// The first frame of a touch, when the stored value is 0, only records
							// the position; while paused the position is still recorded, so
							// resuming does not jump.
							if(posTouchDelta != 0 && !uicontr.onPause){
								transform.Translate(new Vector3(offset*touchSensitive,0,0));
							}
							posTouchDelta = offsetFloat;
						}
					}

				}

			}

			if(Input.touchCount > 0){	
				if(Input.GetTouch (0).phase == TouchPhase.Ended)
				{
					// Reset so the next touch's first frame does not move the ball.
					posTouchDelta = 0;					
				}
			}
			//<-----------------end touch and mouselock

		}

		if(Input.GetKey(KeyCode.UpArrow)){
		}

		// Falling below y -4 ends the run; the gameOver check keeps this from firing again.
		if(transform.position.y < -4f && !gameOver){
			GameOver ();
		}

		// Power mode raises speed to 25 and turns off gravity, the constant force and solid
		// collision, so the ball passes through obstacles as a trigger; power is drained below the
		// threshold in the same frame, so this block runs once per full charge.
		if(power >= activePower){ // start power
			onPower = true;
			vel = 25;
			proCam2dScript.VerticalFollowSmoothness = 0.085f;
			rb.useGravity = false;
			cf.enabled = false;
			scol.isTrigger = true;
			fireballParticles.SetActive(true);
			luz.Oscurece (0.5F, 0.6F);
		}

		if(onPower){
			transform.position = new Vector3(transform.position.x, 0.29f, transform.position.z);
			// With activePower 10 and timeOnPower 6, power drops about 1.67 per second, so a full
			// charge empties in 6 s.
			power = power - (activePower * Time.deltaTime / timeOnPower);

			if(power <= 0){
				power = 0;
				onPower = false;
			}
			// Under 5 remaining power, speed steps down 0.5 per frame toward velIni; the light is
			// restored only below score 200.
			if(vel > velIni && power<5){
				vel = vel - 0.5f;
				proCam2dScript.VerticalFollowSmoothness = 0.23f;
				if(score < 200){
					luz.Desoscurece(0.5F, 0.6F);
				}
			}
		}else{
			// Outside power mode, normal physics is reapplied every frame.
			vel = velIni;
			rb.useGravity = true;
			cf.enabled = true;
			scol.isTrigger = false;
			fireballParticles.SetActive(false);
		}


		reseteadorPitch = reseteadorPitch - (1f * Time.deltaTime);
		if(reseteadorPitch < 0){
			audioS.pitch = 1;
		}
	}

	public void EmiteParticulas(){
		audioS.PlayOneShot (chocaBola,sxVolume);
		Instantiate (particulas, transform.position, Quaternion.identity);
		// GameOver follows 3 s later, so the crash particles can play.
		Invoke ("GameOver", 3f);
	}

	public void Salta(){
		if(!onPower){
			jump = true;
			// A jump is 0.25 s of forced upward speed and is ignored during power mode.
			Invoke("jumpFalse",0.25f);
			audioS.pitch = 1;
			audioS.PlayOneShot (jumpClip,sxVolume);
		}
	}

	void jumpFalse(){
		jump = false;
	}

	public void PlaySonidoPowerup(){
		audioS.PlayOneShot (powerupClip,sxVolume);
		// Each powerup raises the pitch by 0.3 and restarts the reset countdown, so quick pickups
		// climb in pitch.
		audioS.pitch = audioS.pitch + 0.3f;
		reseteadorPitch = reseteadorPitchIni;
	}


	public void ActivaIman(){
		iman.SetActive(true);
		audioS.PlayOneShot (imanClip,sxVolume);
		// The magnet child stays active for 3 s; Iman objects that enter it are pulled toward the
		// ball.
		Invoke("DeactiveIman", 3f);
	}

	void DeactiveIman(){
		iman.SetActive(false);
	}


	public void StartGame(){
		onGame = true;
		Animator anim = playPanel.GetComponent<Animator>();
		anim.SetTrigger("panelOut");
	}

	public void GameOver(){
		// A crash's own call comes 3 s after its fall below -4 has already ended the run.
		if(gameOver){
			return;
		}
        scorePanelTxt.text = "Score: " + Mathf.Round(score).ToString ();

		float bestScore = PlayerPrefs.GetFloat ("BestScore", 0f);
		// The best score is saved rounded, and the record message below compares it with the
		// rounded current score.
		if (score > bestScore) {
			bestScore = Mathf.Round (score);
			PlayerPrefs.SetFloat("BestScore", Mathf.Round (score));
		}

		onGame = false;
		gameOver = true;
		audioS.PlayOneShot (failed,sxVolume);
        reloadPanel.SetActive(true);

        //cuando pierde el player y se muestra el panel de gameOver entra aki:
        Animator anim = reloadPanel.GetComponent<Animator>();
        anim.SetTrigger("panelIn");

        if(bestScore == Mathf.Round(score)){
            bestScoreAnim.SetTrigger("newRocord");
            bestScoreTxt.text = "New Record: " + bestScore.ToString();
        }else{
            bestScoreTxt.text = "Best Score: " + bestScore.ToString();
        }

		// GameObject.Find only returns active objects, so both images must be active here;
		// FailedImage2 replaces FailedImage, and the continue button appears, when a "Continue" ad
		// is ready.
		GameObject failedImg = GameObject.Find ("FailedImage");
		GameObject failedImg2 = GameObject.Find ("FailedImage2");
		failedImg2.SetActive (false);

        if (ads.RewarderAvailable("Continue"))
		{
			btnContinue.SetActive(true);
			failedImg.SetActive(false);
			failedImg2.SetActive(true);
        }

        // Both counters are stored per lost run; Ads resets interstCount when an interstitial is
        // shown or a rewarded continue completes.
        PlayerPrefs.SetInt("interstCount", PlayerPrefs.GetInt("interstCount") + 1);
        PlayerPrefs.SetInt("rateCount", PlayerPrefs.GetInt("rateCount", 0) + 1);
	}

	public void ShowRewarderVideo(){
        ads.ShowRewarder();
	}
}
