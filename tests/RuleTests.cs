/*
 * Exercises the game's rules by driving the running game with textual commands and waits, then
 * checking scene objects, saved preferences and the shared event log. NextSection turns a spawn
 * into a readable section name. The score-band fact uses it to tie score ranges to section
 * indices, the background image and the dark light. The remaining facts each set up state such as
 * ad fill, preferences or ball fields, act, and assert on the visible or logged result.
 */
using System;
using System.Linq;
using Heyzap;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules, branches and error paths that the game rests on.</summary>
public class RuleTests : GameTest
{
	/// <summary>
	/// Remembers the current spawn position, polls until it moves, then takes the floor one unit
	/// before the new position and returns its root object's name.
	/// </summary>
	string NextSection()
	{
		float next = Ball.nextScenePos;
		Until(() => Ball.nextScenePos != next);
		return Part(Ball.nextScenePos - 1, "Floor").transform.root.name;
	}

	[Fact]
	public void ScoreBandsPickTheSectionsTheBackgroundAndTheDark()
	{
		Do("click Canvas LoadGame");
		// Each score sits just below or exactly on a band edge, so 24.99 must still give Intro 0
		// while 25 gives Intro 1; 180 stays in the last band.
		foreach (var (score, intro) in new[] { (24.99f, 0), (25f, 1), (49.99f, 1), (50f, 2), (89.99f, 2), (90f, 3), (139.99f, 3), (140f, 4), (180f, 4) })
		{
			Ball.score = score;
			Assert.StartsWith($"Intro {intro}(", NextSection());
		}
		// Once the run starts, sections are numbered, and the index is read from the root name
		// between the first space and "(".
		Do("click Bola StartGame");
		foreach (var (score, min, max, fondo, dark) in new[] { (0f, 0, 3, "imgF1", false), (30f, 4, 7, "imgF2", false),
			(60f, 8, 12, "imgF3", false), (100f, 13, 17, "imgF4", false), (150f, 18, 19, "imgF1", true), (200f, 0, 19, "imgF1", false) })
		{
			// Clearing the darkness first makes the LuzBola check reflect only the current score.
			Obj("Luz").GetComponent<Oscurecer>().Desoscurece();
			Ball.score = score;
			Ball.power = 0;
			Assert.InRange(int.Parse(NextSection().Split(' ', '(')[1]), min, max);
			Assert.Equal(fondo, PlayerPrefs.GetString("imgFondo"));
			Assert.Equal(dark, Obj("LuzBola").GetComponent<Light>().enabled);
		}
	}

	[Fact]
	public void CrashEndsTheRunOnceAndWithoutAVideoKeepsTheFirstFailedImage()
	{
		// With no fill, no video can be offered, so the run ends without a continue button or the
		// second failed image.
		HeyzapAds.fill = false;
		Play();
		float z0 = Level(0);
		UntilZ(z0 + 13);
		Do("key RightArrow 0.2");
		Until(() => log.Contains("sound crash at volume 1"));
		Assert.False(Obj("Bola").GetComponent<MeshRenderer>().enabled);
		Assert.False(Obj("Bola").GetComponent<SphereCollider>().enabled);
		Assert.NotNull(Obj("Particles(Clone)"));
		// A single "failed" sound after 3.1 s shows the crash ended the run once, and each counter
		// was raised exactly once.
		Do("wait 3.1");
		Assert.Equal(1, Count("sound failed at volume 1"));
		Assert.Equal((1, 1), (PlayerPrefs.GetInt("interstCount"), PlayerPrefs.GetInt("rateCount")));
		Assert.NotNull(Obj("FailedImage"));
		Assert.Null(Obj("FailedImage2"));
		Assert.Null(Obj("BtnContinue"));
	}

	[Fact]
	public void BestScoreNotBeatenStays()
	{
		// Falling off early keeps the score below the stored 100, so neither the text nor the
		// preference may change.
		PlayerPrefs.SetFloat("BestScore", 100);
		Play();
		FallOff();
		Assert.Equal("Best Score: 100", Text("BestScoreText"));
		Assert.Equal(100f, PlayerPrefs.GetFloat("BestScore"));
		Assert.DoesNotContain("BestScoreText animates newRocord", log);
	}

	[Fact]
	public void InterstitialIsSkippedWhenNoneIsLoaded()
	{
		HeyzapAds.fill = false;
		Do("click Canvas ShowExitPanel");
		Do("click Canvas NoExitGame");
		Do("click Canvas ShowExitPanel");
		// Opening the panel twice logs only one interstitial, and the panel still opens.
		Assert.Equal(1, Count("interstitial ad shown"));
		Assert.NotNull(Obj("ExitPanel"));
	}

	[Fact]
	public void WithoutGpAppNoBannerNoPrefetchAndTheOtherStore()
	{
		log.Clear();
		// The scene is rebuilt by hand so gpApp can be switched off after the first frame but
		// before the ad start-up finishes.
		Host.Reset();
		SceneManager.LoadScene("ini");
		Host.Frame(0);
		Obj("Ads").GetComponent<Ads>().gpApp = false;
		Do("wait 0.1");
		Assert.Contains("ad network started", log);
		Assert.DoesNotContain("banner ad shown at the bottom", log);
		Assert.False(HZInterstitialAd.IsAvailable());
		// A count of 12 makes LoadGame show the rate panel.
		PlayerPrefs.SetInt("rateCount", 12);
		Do("click Canvas LoadGame");
		Do("wait 0.1");
		Do("click Canvas Rate");
		Assert.Contains("open amzn://apps/android?p=com.example.game", log);
	}

	[Fact]
	public void RateNoAndRateLaterStartTheRunAndOnlyLaterResetsTheCount()
	{
		PlayerPrefs.SetInt("rateCount", 12);
		Do("click Canvas LoadGame");
		Do("wait 0.1");
		Do("click Canvas RateNo");
		Do("wait 0.1");
		Assert.Null(Obj("RatePanel"));
		Assert.True(Ball.onGame);
		// RateNo leaves the count at 12, which is why Reload shows the panel again; only RateLater
		// zeroes it.
		Assert.Equal(12, PlayerPrefs.GetInt("rateCount"));
		Do("click Canvas Reload");
		Do("wait 0.2");
		Assert.NotNull(Obj("RatePanel"));
		Assert.False(Ball.onGame);
		Do("click Canvas RateLater");
		Do("wait 0.1");
		Assert.True(Ball.onGame);
		Assert.Equal(0, PlayerPrefs.GetInt("rateCount"));
	}

	[Fact]
	public void PickupSpawnedDuringPowerRemovesItself()
	{
		Play();
		// Power is set before the level spawns, so its pickup must be gone within 0.05 s.
		Ball.power = 10;
		float z0 = Level(0);
		Do("wait 0.05");
		Assert.True(Ball.onPower);
		Assert.Null(Part(z0, "Power"));
	}

	[Fact]
	public void SliderAtZeroShowsTheMutedIcon()
	{
		Do("click Canvas ShowSettingPannel");
		string Icons() => Obj("MusicIcon").GetComponent<Image>().sprite.name + ", " + Obj("SxIcon").GetComponent<Image>().sprite.name;
		Assert.Equal("music on, effects on", Icons());
		Do("slide MusicSlider 0");
		Do("slide SxSlider 0");
		Assert.Equal("music muted, effects muted", Icons());
	}

	[Fact]
	public void DragNeedsABaselineAndIsIgnoredWhilePaused()
	{
		Play();
		// The first drag has no earlier touch to compare with, so x stays 0; the drag while paused
		// must be ignored too.
		Do("drag 540 740 0.0334");
		Assert.Equal(0f, BallAt.x);
		Do("click Canvas PauseGame");
		Do("wait 0.8");
		Do("drag 540 740 0.5");
		Assert.Equal(0f, BallAt.x);
	}

	[Fact]
	public void MueveObjetosStartsEachObjectOneDelayAfterTheLast()
	{
		Play();
		float z0 = Level(0);
		var blocks = Host.Objects().Where(o => o.name == "Block" && o.transform.root.position.z == z0).OrderBy(o => o.transform.position.z).ToList();
		// Blocks rest at y = -1, so y + 1 is the distance moved.
		float Moved(int i) => blocks[i].transform.position.y + 1;
		Until(() => Moved(0) > 0);
		Do("wait 0.15");
		// 0.15 s after block 0 starts, block 1 is moving but at least 0.3 behind, and block 2 has
		// not started.
		Assert.InRange(Moved(1), 0.01f, Moved(0) - 0.3f);
		Assert.Equal(0f, Moved(2));
	}

	[Fact]
	public void RandomAparicionKeepsItsObjectInExactlyItsPercentage()
	{
		Play();
		// Reseeding with 7 repeats the same roll, so a percentage equal to the roll drops Crate
		// while one above keeps it; a roll of 42 means 42 drops it and 43 keeps it.
		UnityEngine.Random.InitState(7);
		int roll = UnityEngine.Random.Range(0, 100);
		foreach (var (percent, kept) in new[] { (roll, false), (roll + 1, true) })
		{
			UnityEngine.Random.InitState(7);
			Ball.prefabsNiveles[3].transform.Find("Crate").GetComponent<RandomAparicion>().porcentajeAparicion = percent;
			float z = Level(3);
			Do("wait 0.05");
			Assert.Equal(kept, Part(z, "Crate") != null);
			Assert.Equal(!kept, Part(z, "CrateAlt") != null);
		}
	}

	[Fact]
	public void PingPongMueveSwingsBetweenPosIniAndPosFinal()
	{
		Play();
		Transform swinger = Part(Level(4), "Swinger").transform;
		// The bounds start outside the swing so the first sample replaces them; 90 frames of about
		// 1/60 s cover 1.5 s.
		float lo = 9, hi = -9;
		for (int i = 0; i < 90; i++)
		{
			Do("wait 0.0167");
			lo = Math.Min(lo, swinger.position.x);
			hi = Math.Max(hi, swinger.position.x);
		}
		Assert.Equal((-2f, -1f), ((float)Math.Round(lo, 1), (float)Math.Round(hi, 1)));
	}
}
