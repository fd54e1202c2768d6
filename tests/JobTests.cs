/*
 * Exercises the game's player-facing features end to end through Program.Do: clicks on named
 * buttons, simulated waits, held keys, a touch drag and slider moves, then checks scene objects,
 * PlayerPrefs, log lines and fields of the Bola script. Each test starts from the fresh world and
 * empty prefs that GameTest's constructor sets up, so timings count from launch or from the moment
 * scene1 opens. Several tests write Ball fields such as score or power directly to reach a state
 * quickly, and Level forces the next section so that obstacle checks know what lies ahead and at
 * what z.
 */
using System.Linq;
using Com.LuisPedroFonseca.ProCamera2D;
using Heyzap;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each thing the game offers a player.</summary>
public class JobTests : GameTest
{
	/// <summary>
	/// Lists open scenes by index; tests compare the whole array, so any extra or missing scene
	/// fails the check.
	/// </summary>
	static string[] Scenes() => Enumerable.Range(0, SceneManager.sceneCount).Select(i => SceneManager.GetSceneAt(i).name).ToArray();
	/// <summary>
	/// Throws rather than failing an assertion when no object of that name exists.
	/// </summary>
	static Color ColorOf(string name) => Obj(name).GetComponent<Image>().color;

	[Fact]
	public void LaunchResetsTheRunOpensTheMenuAndLoadGameOpensScene1()
	{
		// The constructor has already started the program once, so this writes stale run values
		// and relaunches over them to show that launch resets them.
		PlayerPrefs.SetFloat("score", 7);
		PlayerPrefs.SetInt("interstCount", 3);
		PlayerPrefs.SetString("imgFondo", "imgF3");
		Program.Start();
		// The DontDestroyOnLoad scene counts as an open scene and comes first.
		Assert.Equal(new[] { "DontDestroyOnLoad", "ini", "menu" }, Scenes());
		// Compares the four stored values in one tuple: score back to 0, interstCount back to 0,
		// the background back to imgF1, and ShowPlayPanel set to 1.
		Assert.Equal((0f, 0, "imgF1", 1), (PlayerPrefs.GetFloat("score"), PlayerPrefs.GetInt("interstCount"), PlayerPrefs.GetString("imgFondo"), PlayerPrefs.GetInt("ShowPlayPanel")));
		Assert.Contains("ad network started", log);
		Assert.Contains("banner ad shown at the bottom", log);
		Assert.True(HZInterstitialAd.IsAvailable());
		// After LoadGame and 0.1 s, ini and menu have closed and scene1 is the only game scene.
		Do("click Canvas LoadGame");
		Do("wait 0.1");
		Assert.Equal(new[] { "DontDestroyOnLoad", "scene1" }, Scenes());
		Assert.NotNull(Obj("Ads"));
	}

	[Fact]
	public void PlayStartsTheRunAndTheScoreGrowsBySecond()
	{
		Do("click Canvas LoadGame");
		Do("wait 1");
		// The ball already rolls forward before Play is pressed, more than 10 units in the first
		// second.
		Assert.True(BallAt.z > 10);
		Assert.NotNull(Obj("PlayPanel"));
		// The label reads "Score: " before the run and "SCORE: " once it has started, so both
		// spellings are checked on purpose.
		Assert.Equal("Score: 0", Text("ScoreText"));
		Do("click Bola StartGame");
		Do("wait 2");
		Assert.Contains("PlayPanel animates panelOut", log);
		// Two seconds after StartGame the score reads 2, one point per second.
		Assert.Equal("SCORE: 2", Text("ScoreText"));
	}

	[Fact]
	public void KeysAndTouchDragSteerTheBall()
	{
		Play();
		Do("key RightArrow 0.2");
		// A 0.2 s press moves x to 0.98 within 0.005, and an equal press the other way brings it
		// back to 0.
		Assert.Equal(0.98f, BallAt.x, 2);
		Do("key LeftArrow 0.2");
		Assert.Equal(0f, BallAt.x, 2);
		// The drag is measured against the hitRay object, which sits at y = -1.
		Assert.Equal(-1f, Obj("hitRay").transform.position.y);

		// Casts a ray through a screen point a third of the way up and takes x where it meets
		// hitRay; Single fails if hitRay is hit no times or more than once.
		float HitX(float px) => Physics.RaycastAll(Camera.main.ScreenPointToRay(new Vector2(px, Screen.height / 3f)))
			.Single(h => h.transform.name == "hitRay").point.x;
		// The drag goes from pixel 540 to 740 in 0.5 s; the expected move is the world-x gap
		// between the hits at 546.67 and 733.33 (540 + 200/30 and 540 + 200·29/30), times 1.5.
		float expected = (HitX(540 + 200f * 29 / 30) - HitX(540 + 200f / 30)) * 1.5f;
		Do("drag 540 740 0.5");
		Assert.True(expected > 0.5f);
		// Checked to one decimal place, after first making sure the drag moves the ball a clear
		// distance.
		Assert.Equal(expected, BallAt.x, 1);
	}

	[Fact]
	public void LeavingASectionSpawnsTheNextOfTheScoreBand()
	{
		Do("click Canvas LoadGame");
		Do("wait 2.5");
		// Sections are found by the z of their root: the intro section sits at 59 after 2.5 s of
		// rolling.
		Assert.NotNull(Part(59, "Intro 0(Clone)"));
		Do("click Bola StartGame");
		// Jumps the score to 30 so that the next section comes from a higher score band.
		Ball.score = 30;
		Do("wait 2.2");
		// Reads the level number from the root's name: a name like "Intro 0(Clone)" split on space
		// and '(' gives "0" at index 1.
		int level = int.Parse(Part(89, "Floor").transform.root.name.Split(' ', '(')[1]);
		Assert.InRange(level, 4, 7);
		// The higher band also switches the saved background to imgF2 and makes its image visible,
		// while the first section at z 0 is gone.
		Assert.Equal("imgF2", PlayerPrefs.GetString("imgFondo"));
		Assert.True(ColorOf("imgF2").a > 0);
		Assert.Null(Part(0, "Floor"));
	}

	[Fact]
	public void PowerPickupsFillPowerModeWhichDrainsBack()
	{
		Play();
		// Power is preset to 9, and the test waits for power mode to come on while the ball rolls.
		Ball.power = 9;
		Until(() => Ball.onPower);
		Assert.Contains("sound powerup at volume 1", log);
		Assert.Equal(1.3f, Obj("Bola").GetComponent<AudioSource>().pitch, 3);
		Do("wait 0.5");
		Rigidbody rb = Obj("Bola").GetComponent<Rigidbody>();
		// During power mode the ball holds a z speed of 25, falls without gravity and has a
		// trigger collider.
		Assert.Equal((25f, false, true), (rb.velocity.z, rb.useGravity, Obj("Bola").GetComponent<SphereCollider>().isTrigger));
		Vector3 fire = Obj("Fuego").transform.position - BallAt;
		// The fire sits 0.3 above and 0.2 behind the ball; y and z are rounded to three places to
		// absorb float error.
		Assert.Equal((0f, 0.3f, -0.2f), (fire.x, (float)System.Math.Round(fire.y, 3), (float)System.Math.Round(fire.z, 3)));
		Assert.Equal(0.085f, Obj("Main Camera").GetComponent<ProCamera2D>().VerticalFollowSmoothness);
		Assert.True(Obj("Luz").GetComponent<Light>().intensity < 1.5f);
		// The bar is 100 units wide per point of power, so a power of 4.5 shows a width of 450,
		// within 1.
		Assert.Equal(Ball.power * 100, Obj("PowerBar").GetComponent<RectTransform>().sizeDelta.x, 1);
		// Three seconds on, power mode is still on but draining, and pitch and speed are back to 1
		// and 14.
		Do("wait 3");
		Assert.Equal(1f, Obj("Bola").GetComponent<AudioSource>().pitch);
		Assert.True(Ball.onPower && Ball.power < 5);
		Assert.Equal(14f, rb.velocity.z);
		// By then power mode is over, gravity is back on and the fire object has been removed.
		Do("wait 3");
		Assert.False(Ball.onPower);
		Assert.True(rb.useGravity);
		Assert.Null(Obj("Fuego"));
	}

	[Fact]
	public void MagnetPickupPullsPowerAndImanObjectsForThreeSeconds()
	{
		Play();
		// Level(1) puts the magnet section next; the Iman object appears when the magnet is picked
		// up.
		float z0 = Level(1);
		Until(() => Obj("Iman") != null);
		Assert.Contains("sound magnet at volume 1", log);
		Do("wait 0.5");
		// Half a second later a gem of that section has been pulled to x above -1, and power reads
		// 3.
		Assert.True(Part(z0, "Gem").transform.position.x > -1f);
		Assert.Equal(3f, Ball.power);
		// The Iman object is gone by 3.1 s after the pickup.
		Do("wait 2.6");
		Assert.Null(Obj("Iman"));
	}

	[Fact]
	public void SpringPadLaunchesTheBallAndRises()
	{
		Play();
		float z0 = Level(2);
		// The spring launches the ball above 2.5 within 0.25 s of leaving the floor, and the
		// spring itself ends between 0.5 and 0.6 high.
		Until(() => BallAt.y > 0.5f);
		Assert.Contains("sound jump at volume 1", log);
		Do("wait 0.25");
		Assert.True(BallAt.y > 2.5f);
		Assert.InRange(Part(z0, "Spring").transform.position.y, 0.5f, 0.6f);
	}

	[Fact]
	public void ObstaclesReactToTheBall()
	{
		Play();
		// Three sections are built back to back; Level waits only until each spawns, so the ball
		// keeps rolling between them.
		float z0 = Level(0);
		float z1 = Level(1);
		Level(3);
		// Every Block of the first section still stands at y 0.
		Assert.All(Host.Objects().Where(o => o.name == "Block" && o.transform.root.position.z == z0), b => Assert.Equal(0f, b.transform.position.y));
		Assert.Contains("3 Mover", log);
		Level(2);
		// The Cubo of the second section is lifted only slightly, between 0 and 0.1.
		Assert.InRange(Part(z1, "Cubo").transform.position.y, 0f, 0.1f);
		Assert.Contains("sound lift at volume 1", log);
		// Rolls 60 more units, then checks that each effect and its sound come as two log lines in
		// a row; the hammer's sound comes before its shake, unlike the other two.
		UntilZ(BallAt.z + 60);
		Assert.Equal(new[] { "Pivot animates CaeArbol", "sound tree falls at volume 1" }, log.SkipWhile(l => l != "Pivot animates CaeArbol").Take(2));
		Assert.Equal(new[] { "camera shakes, preset 1", "sound quake at volume 1" }, log.SkipWhile(l => l != "camera shakes, preset 1").Take(2));
		Assert.Equal(new[] { "sound hammer at volume 1", "camera shakes, preset 0" }, log.SkipWhile(l => l != "sound hammer at volume 1").Take(2));
	}

	[Fact]
	public void SceneryMovesTurnsAndPicksItsAlternatives()
	{
		Play();
		float z0 = Level(0);
		float z4 = Level(4);
		// The rotor has turned away from its starting rotation and the floating animator runs
		// below speed 1.
		Assert.NotEqual(Quaternion.identity, Part(z0, "Rotor").transform.rotation);
		Assert.InRange(Part(z0, "Floating").GetComponent<Animator>().speed, 0f, 0.999f);
		float z3 = Level(3);
		Assert.True(Part(z4, "Pusher").transform.position.x > 3.5f);
		Do("wait 0.1");
		// Exactly one of the two crate variants exists in the section, hence the exclusive or.
		Assert.True(Part(z3, "Crate") == null ^ Part(z3, "CrateAlt") == null);
	}

	[Fact]
	public void FallingEndsTheRunWithScorePanelAndNewRecord()
	{
		Play();
		Do("wait 1");
		FallOff();
		// Rounds the score as the panels show it; since prefs start empty, any score is a new
		// record.
		float score = Mathf.Round(Ball.score);
		Assert.Equal("Score: " + score, Text("ScorePanelText"));
		Assert.Equal("New Record: " + score, Text("BestScoreText"));
		Assert.Equal(score, PlayerPrefs.GetFloat("BestScore"));
		Assert.Contains("sound failed at volume 1", log);
		Assert.Contains("ReloadPanel animates panelIn", log);
		Assert.Contains("BestScoreText animates newRocord", log);
		Assert.NotNull(Obj("BtnContinue"));
		Assert.NotNull(Obj("FailedImage2"));
		Assert.Null(Obj("FailedImage"));
		// One game over raises both interstCount and rateCount from 0 to 1.
		Assert.Equal((1, 1), (PlayerPrefs.GetInt("interstCount"), PlayerPrefs.GetInt("rateCount")));
		Do("wait 0.2");
		// The music has dropped below 0.6 volume 0.2 s after the game over.
		Assert.True(Obj("Music").GetComponent<AudioSource>().volume < 0.6f);
	}

	[Fact]
	public void ContinueVideoResumesTheRunFromItsScore()
	{
		Play();
		FallOff();
		Do("click Canvas Reload");
		Do("wait 0.2");
		// Jumps to score 30 after the reload so the second run reaches the imgF2 background band.
		Ball.score = 30;
		Do("wait 2.5");
		FallOff();
		float score = Mathf.Round(Ball.score);
		Do("click Bola ShowRewarderVideo");
		Do("wait 0.1");
		Assert.Contains("rewarded video shown", log);
		// The rewarded video saves the rounded score and asks for the play panel again.
		Assert.Equal((score, 1), (PlayerPrefs.GetFloat("score"), PlayerPrefs.GetInt("ShowPlayPanel")));
		Assert.NotNull(Obj("PlayPanel"));
		Assert.Equal("Score: " + score, Text("ScoreText"));
		// The background of the saved band is fully opaque on resume.
		Assert.Equal(1f, ColorOf("imgF2").a);
		Do("click Bola StartGame");
		Do("wait 1");
		// One second after resuming, the score is one past the saved one, so the run continues
		// from it.
		Assert.Equal("SCORE: " + (score + 1), Text("ScoreText"));
		FallOff();
		Do("click Canvas LoadMenu");
		Do("wait 0.1");
		Do("click Canvas LoadGame");
		Do("wait 0.1");
		// Going through the menu to a new game drops the saved score back to 0.
		Assert.Equal("Score: 0", Text("ScoreText"));
	}

	[Fact]
	public void ReloadMenuAndExitButtons()
	{
		Play();
		FallOff();
		Do("click Canvas Reload");
		Do("wait 0.3");
		Assert.Equal((0, "imgF1", 0f), (PlayerPrefs.GetInt("ShowPlayPanel"), PlayerPrefs.GetString("imgFondo"), PlayerPrefs.GetFloat("score")));
		Assert.True(Ball.onGame);
		Assert.Null(Obj("PlayPanel"));
		// The first reload after one game over shows no interstitial.
		Assert.DoesNotContain("interstitial ad shown", log);
		FallOff();
		Do("click Canvas Reload");
		// The second reload shows one and resets interstCount to 0; LoadMenu and ShowExitPanel
		// then bring the count of shown ads to 2 and 3.
		Assert.Equal(1, Count("interstitial ad shown"));
		Assert.Equal(0, PlayerPrefs.GetInt("interstCount"));
		Do("wait 0.1");
		Do("click Canvas LoadMenu");
		Do("wait 0.1");
		Assert.Equal(2, Count("interstitial ad shown"));
		Assert.Null(Obj("Bola"));
		Do("click Canvas ShowExitPanel");
		Assert.Equal(3, Count("interstitial ad shown"));
		Assert.NotNull(Obj("ExitPanel"));
		Do("click Canvas NoExitGame");
		Assert.Null(Obj("ExitPanel"));
		Do("click Canvas ExitGame");
		Assert.True(Host.quit);
	}

	[Fact]
	public void SettingsPanelPausesAndItsSlidersSave()
	{
		Do("click Canvas LoadGame");
		Do("wait 0.1");
		Do("click Canvas ShowSettingPannel");
		// This settings button pauses audio, while the WhitAudio variant leaves it playing.
		Assert.True(AudioListener.pause);
		Assert.Contains("SettingsPanel animates panelIn", log);
		Do("click Canvas CloseSettingPannel");
		Do("click Canvas ShowSettingPannelWhitAudio");
		Assert.False(AudioListener.pause);
		Do("click Canvas PauseGame");
		Do("wait 0.6");
		// Pausing takes effect only between 0.6 s and 0.8 s after the click; until then time runs
		// at scale 1.
		Assert.Equal(1f, Time.timeScale);
		Do("wait 0.2");
		Assert.Equal(0f, Time.timeScale);
		Assert.Null(Obj("BtnPause"));
		Assert.NotNull(Obj("BtnPlay"));
		Do("click Canvas CloseSettingPannel");
		// Closing the settings restores time scale 1 and swaps the pause button back in.
		Assert.Equal(1f, Time.timeScale);
		Assert.NotNull(Obj("BtnPause"));
		Assert.False(AudioListener.pause);

		Do("slide MusicSlider 0.3");
		Do("slide SxSlider 0.4");
		Do("slide TouchSlider 2");
		Assert.Equal(0.3f, Obj("Music").GetComponent<AudioSource>().volume);
		// Each slider saves its value to PlayerPrefs and applies it at once to the music, the ball
		// and the rolling sound.
		Assert.Equal((0.3f, 0.4f, 2f), (PlayerPrefs.GetFloat("MusicVolume"), PlayerPrefs.GetFloat("SxVolume"), PlayerPrefs.GetFloat("TouchSensitive")));
		Assert.Equal((0.4f, 2f, 0.4f), (Ball.sxVolume, Ball.touchSensitive, Obj("BolaSound").GetComponent<BolaSound>().volumen));
		Do("click Canvas LoadMenu");
		Do("wait 0.1");
		Do("click Canvas ShowSettingPannel");
		Do("wait 0.1");
		float Value(string slider) => Obj(slider).GetComponent<Slider>().value;
		// Back in the menu, the sliders show the saved values, and a slide there also saves.
		Assert.Equal((0.3f, 0.4f, 2f), (Value("MusicSlider"), Value("SxSlider"), Value("TouchSlider")));
		Assert.Equal(0.3f, Obj("Music").GetComponent<AudioSource>().volume);
		Do("slide SxSlider 0.5");
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("SxVolume"));
	}

	[Fact]
	public void ObjectSoundsTakeTheSavedEffectsVolume()
	{
		// Set before Play so that the objects read it when they start.
		PlayerPrefs.SetFloat("SxVolume", 0.4f);
		Play();
		Do("wait 0.1");
		AudioSource rolling = Obj("BolaSound").GetComponent<AudioSource>();
		Assert.Equal(0.4f, rolling.volume, 3);
		Level(3);
		Level(2);
		// Sections 3 then 2 are built, and the spring of section 2 lifts the ball above 1.
		Until(() => BallAt.y > 1);
		Assert.Contains("sound jump at volume 0.4", log);
		Do("wait 0.3");
		// The rolling sound falls below 0.1 while the ball is in the air and returns to 0.4 after
		// landing.
		Assert.True(rolling.volume < 0.1f);
		Until(() => BallAt.y < 0.3f);
		Do("wait 0.1");
		Assert.Equal(0.4f, rolling.volume, 3);
		Assert.Contains("sound tree falls at volume 0.4", log);
		Assert.Contains("sound quake at volume 0.4", log);
		Assert.Contains("sound hammer at volume 0.4", log);
	}

	[Fact]
	public void TwelfthGameOverShowsTheRatePanelAndRateOpensTheStore()
	{
		// Preset to 11, so this game over takes the count to 12.
		PlayerPrefs.SetInt("rateCount", 11);
		Play();
		FallOff();
		Do("click Canvas Reload");
		Do("wait 0.2");
		// Reload then shows the rate panel instead of the play panel, and the run does not start.
		Assert.NotNull(Obj("RatePanel"));
		Assert.Null(Obj("PlayPanel"));
		Assert.False(Ball.onGame);
		Do("click Canvas Rate");
		// Rate logs the opening of the store page and swaps the rate panel for the play panel.
		Assert.Contains("open market://details?id=com.example.game", log);
		Assert.Null(Obj("RatePanel"));
		Assert.NotNull(Obj("PlayPanel"));
	}

	[Fact]
	public void ShownInterstitialResetsTheCountAndFetchesTheNext()
	{
		// The stored count of 3 makes the exit panel show an interstitial straight away; after it
		// the count is 0 and a new ad is already available.
		PlayerPrefs.SetInt("interstCount", 3);
		Do("click Canvas ShowExitPanel");
		Assert.Contains("interstitial ad shown", log);
		Assert.Equal(0, PlayerPrefs.GetInt("interstCount"));
		Assert.True(HZInterstitialAd.IsAvailable());
	}

	[Fact]
	public void ChangeColorBlendsItsImageAndIgnoresARepeatedStart()
	{
		Do("click Canvas LoadGame");
		Do("wait 0.1");
		// Blends the Background image from red to blue.
		Do("click Background ActiveChangeColor 1,0,0,1 0,0,1,1");
		Do("wait 1.667");
		// The blue channel reaches about 0.5 after 1.667 s.
		Assert.Equal(0.5f, ColorOf("Background").b, 1);
		Do("wait 1.8");
		// By 3.467 s the colour is exactly blue: Color.Lerp clamps t to 1, so for red 1 + (0 − 1)
		// × 1 gives exactly 0.
		Assert.Equal(new Color(0, 0, 1), ColorOf("Background"));
		Do("click Background ActiveChangeColor 1,0,0,1 0,1,0,1");
		Do("wait 1");
		// A second start while the first has run leaves the colour blue, so the repeat is ignored.
		Assert.Equal(new Color(0, 0, 1), ColorOf("Background"));
	}

	[Fact]
	public void FpsTextShowsEachFrame()
	{
		Do("click Canvas LoadGame");
		Do("wait 0.5");
		// At the host's 60 frames a second, the fps reads as a number in the sixties and the frame
		// time as 0.02.
		Assert.Matches(@"^fps: 6\d\.\d+ - delataTime: 0\.02$", Text("FpsText"));
	}
}
