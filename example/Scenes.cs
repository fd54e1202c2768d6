/*
 * Builds every scene and prefab in code and registers each builder with Host by scene name, so a
 * scene's objects are made only when that scene is loaded. "ini" holds the ad and loader scripts,
 * and "menu" holds a canvas with exit and settings panels. "scene1" is the game: the ball with its
 * camera, lights, backgrounds, sounds and interface panels, plus the section prefabs handed to the
 * ball script. Section lays out a floor, a spawn trigger and the obstacles for one level, and the
 * small helpers below make named objects, colliders, sounds, images, texts and sliders.
 */
using System;
using System.Linq;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes and prefabs, built in code with the names that the scripts look up. There is
/// no art: objects are plain colliders and blank widgets.
/// </summary>
public static class Scenes {

	/// <summary>Length of every section along z.</summary>
	public const float Length = 30;

	/// <summary>
	/// Builders run only when their scene is loaded; registering a name again replaces the earlier
	/// builder.
	/// </summary>
	public static void Register () {
		Host.Register ("ini", () => {
			GameObject ads = Obj ("Ads", null);
			ads.AddComponent<Ads> ();
			ads.AddComponent<CargaSceneIni> ();
		});
		Host.Register ("menu", BuildMenu);
		Host.Register ("scene1", BuildScene1);
	}

	static void BuildMenu () {
		GameObject canvas = Obj ("Canvas", null);
		UiController ui = canvas.AddComponent<UiController> ();
		ui.exitPanel = Obj ("ExitPanel", canvas, active: false);
		// In the menu the settings panel gets no ball or ball sound, so those fields stay null
		// there; its music source is a separate root object.
		ui.settingsPanel = Settings (canvas, Sound (Obj ("Music", null), "music"), null, null);
	}

	static void BuildScene1 () {
		// The y of 0.29 equals the sphere radius, so the ball rests on a floor whose top is at y =
		// 0 (Section's floor box is 1 high and centred at y = -0.5).
		GameObject bolaObj = Obj ("Bola", null, 0, 0.29f, 2);
		Rigidbody rb = bolaObj.AddComponent<Rigidbody> ();
		bolaObj.AddComponent<ConstantForce> ().force = new Vector3 (0, -5, 0);
		bolaObj.AddComponent<SphereCollider> ().radius = 0.29f;
		bolaObj.AddComponent<AudioSource> ();
		bolaObj.AddComponent<MeshRenderer> ();
		Bola bola = bolaObj.AddComponent<Bola> ();
		Ball (Obj ("Iman", bolaObj, active: false), 2.5f, true);
		Light bolaLight = Obj ("LuzBola", bolaObj).AddComponent<Light> ();
		bolaLight.enabled = false;
		bolaLight.intensity = 0;

		// The camera sits 3 above and 6 behind the ball and is tilted 20° down.
		GameObject cam = Obj ("Main Camera", null, 0, 3.29f, -4);
		cam.transform.rotation = Quaternion.Euler (20, 0, 0);
		cam.AddComponent<Camera> ();
		bola.proCam2dScript = cam.AddComponent<ProCamera2D> ();
		bola.proCam2dScript.target = bolaObj.transform;
		cam.AddComponent<ProCamera2DShake> ();
		bola.camara = cam;

		for (int i = 1; i <= 4; i++) {
			// Only imgF1 starts opaque; imgF2 to imgF4 start fully transparent.
			Img (Obj ("imgF" + i, null), new Color (1, 1, 1, i == 1 ? 1 : 0)).gameObject.AddComponent<changeImageFondo> ();
		}
		GameObject fondo = Obj ("Background", null);
		Img (fondo, Color.white);
		ChangeColor changeColor = fondo.AddComponent<ChangeColor> ();
		changeColor.color1 = new Color (0.2f, 0.5f, 0.9f);
		changeColor.bola = bola;

		GameObject luz = Obj ("Luz", null);
		luz.AddComponent<Light> ().intensity = 1.5f;
		bola.luz = luz.AddComponent<Oscurecer> ();
		bola.luz.luzBola = bolaLight;
		bola.luz.fondoNegroImg = Img (Obj ("BlackOverlay", null), new Color (0, 0, 0, 0));
		bola.luz.imgFondo = changeColor;

		bola.hitRay = Obj ("hitRay", null, 0, -1, -4);
		// A thin trigger slab one unit under the floor top, 40 wide and spanning z -34 to 26.
		Box (bola.hitRay, 40, 0.1f, 60, true);

		GameObject bolaSoundObj = Obj ("BolaSound", null);
		Sound (bolaSoundObj, "rolling");
		BolaSound bolaSound = bolaSoundObj.AddComponent<BolaSound> ();
		bolaSound.bola = rb;
		bola.fireballParticles = Obj ("Fuego", null, active: false);
		bola.fireballParticles.AddComponent<FuegoBola> ().bola = bolaObj.transform;
		bola.music = Sound (Obj ("Music", null), "music");

		GameObject canvas = Obj ("Canvas", null);
		UiController ui = canvas.AddComponent<UiController> ();
		bola.uicontr = ui;
		bola.scoreTxt = Txt (canvas, "ScoreText");
		GameObject bar = Obj ("PowerBar", canvas);
		bar.AddComponent<RectTransform> ();
		Img (bar, Color.white);
		BarraPoder barra = bar.AddComponent<BarraPoder> ();
		barra.bolaComp = bola;
		barra.color1 = new Color (1, 1, 0);
		barra.color2 = new Color (1, 0, 0);
		Obj ("Fps", canvas).AddComponent<DrawFps> ().fpsTxt = Txt (canvas, "FpsText");

		// The ball and the UI controller hold the same play panel; the reload, rate and settings
		// panels start inactive.
		bola.playPanel = ui.playPanel = Obj ("PlayPanel", canvas);
		bola.playPanel.AddComponent<Animator> ();
		bola.reloadPanel = Obj ("ReloadPanel", canvas, active: false);
		bola.reloadPanel.AddComponent<Animator> ();
		Img (Obj ("FailedImage", bola.reloadPanel), Color.white);
		Img (Obj ("FailedImage2", bola.reloadPanel), Color.white);
		bola.btnContinue = Obj ("BtnContinue", bola.reloadPanel, active: false);
		bola.btnContinue.AddComponent<BtnContinue> ();
		bola.scorePanelTxt = Txt (bola.reloadPanel, "ScorePanelText");
		bola.bestScoreTxt = Txt (bola.reloadPanel, "BestScoreText");
		bola.bestScoreAnim = bola.bestScoreTxt.gameObject.AddComponent<Animator> ();
		bola.ratePanel = ui.ratePanel = Obj ("RatePanel", canvas, active: false);
		ui.settingsPanel = Settings (canvas, bola.music, bola, bolaSound);
		ui.btnPause = Obj ("BtnPause", canvas);
		ui.btnPlay = Obj ("BtnPlay", canvas, active: false);

		bola.jumpClip = Clip ("jump");
		bola.powerupClip = Clip ("powerup");
		bola.imanClip = Clip ("magnet");
		bola.chocaBola = Clip ("crash");
		bola.failed = Clip ("failed");
		bola.reseteadorPitch = 1;
		bola.activePower = 10;
		bola.particulas = Host.Prefab ("Particles");
		// Twenty level prefabs, "Section 0" to "Section 19", are each built with their index as
		// level. The five intros and the build level get level -1 and so have no obstacles.
		bola.prefabsNiveles = Enumerable.Range (0, 20).Select (i => Section (Host.Prefab ("Section " + i), i)).ToArray ();
		bola.nivelesIniciales = Enumerable.Range (0, 5).Select (i => Section (Host.Prefab ("Intro " + i), -1)).ToArray ();
		bola.buildLevel = Section (Host.Prefab ("Build level"), -1);

		// The first two sections; the next one goes where the second ends, less 1.
		Section (Obj ("Intro 0", null), -1);
		// The first floor spans z 0 to 30 and this one spans 29 to 59, so the two overlap by 1 and
		// leave no gap.
		Section (Obj ("Intro 0", null, 0, 0, Length - 1), -1);
		bola.nextScenePos = Length;
	}

	static GameObject Settings (GameObject canvas, AudioSource music, Bola bola, BolaSound bolaSound) {
		GameObject panel = Obj ("SettingsPanel", canvas, active: false);
		panel.AddComponent<Animator> ();
		SettingsController sc = panel.AddComponent<SettingsController> ();
		sc.MusicAudioSource = music;
		sc.bolaScript = bola;
		sc.bolaSoundScript = bolaSound;
		// The sliders start at full music and effects volume and at touch sensitivity 1.5; each
		// change is reported to the matching controller method.
		sc.MusicSliderVolume = Slider (panel, "MusicSlider", 1, sc.ChangeMusicVolumen);
		sc.SxSliderVolume = Slider (panel, "SxSlider", 1, sc.ChangeSxVolumen);
		sc.TouchSliderSensity = Slider (panel, "TouchSlider", 1.5f, sc.ChangeTouchensity);
		sc.musicIcon = Img (Obj ("MusicIcon", panel), Color.white);
		sc.sxIcon = Img (Obj ("SxIcon", panel), Color.white);
		sc.sprites = new[] { "music on", "music muted", "effects on", "effects muted" }.Select (n => new Sprite { name = n }).ToArray ();
		return panel;
	}

	/// <summary>
	/// A section: a floor, the trigger that spawns the next one and, for a level (0 to 19), its
	/// obstacles. The middle stays clear; the crash wall stands on the right.
	/// </summary>
	static GameObject Section (GameObject root, int level) {
		// The floor is 4 wide (x -2 to 2) and 1 high, with its top at y 0, and it runs z 0 to 30
		// of the section.
		Box (Obj ("Floor", root, 0, -0.5f, Length / 2), 4, 1, Length);
		// The spawn trigger has the same footprint as the floor and covers y -1 to 39, so it spans
		// the whole section.
		GameObject trigger = Obj ("Trigger", root, 0, 19, Length / 2);
		Box (trigger, 4, 40, Length, true);
		trigger.AddComponent<InstScenes> ().nextScenePos = Length;
		// Intros and the build level (level -1) stop here, with only a floor and a trigger.
		if (level < 0) {
			return root;
		}
		Pickup (Obj ("Power", root, 0, 0.3f, 4)).AddComponent<Power> ();
		Pickup (Obj ("Power", root, 0, 0.3f, 8)).AddComponent<Power> ();
		// The wall spans x 1 to 2 and z 15 to 25, on the right edge of the floor.
		GameObject wall = Obj ("Wall", root, 1.5f, 0.5f, 20);
		Box (wall, 1, 1, 10);
		wall.AddComponent<ChocaMata> ();

		// The five obstacle sets repeat every five levels, e.g. level 7 gives 7 % 5 = 2, the tree
		// set.
		switch (level % 5) {
		case 0:
			GameObject mover = Obj ("Mover", root, 0, 1, 10);
			Box (mover, 4, 2, 2, true);
			MueveObjetos mueve = mover.AddComponent<MueveObjetos> ();
			mueve.direction = Direction.Up;
			// Three blocks sit at z 12, 13 and 14 on the floor's left edge (x -2). They are
			// centred at y -1, so they start below the floor top.
			mueve.objeto = Enumerable.Range (12, 3).Select (z => Obj ("Block", root, -2, -1, z)).ToArray ();
			Array.ForEach (mueve.objeto, o => Box (o, 1, 1, 1));
			Obj ("Rotor", root, -1.5f, 1, 5).AddComponent<Rotor> ().velolcity = 2;
			GameObject floating = Obj ("Floating", root, -1.5f, 1.5f, 25);
			floating.AddComponent<Animator> ();
			floating.AddComponent<VelLevitacion> ();
			break;
		case 1:
			GameObject lifter = Obj ("Lifter", root, -1.5f, 0, 10);
			Box (lifter, 4, 2, 2, true);
			Sound (lifter, "lift");
			lifter.AddComponent<LeventaObstaculo> ().sonido = true;
			// The cube is a child of the lifter, so it sits at z 12 of the section, 0.6 below the
			// lifter.
			Box (Obj ("Cubo", lifter, 0, -0.6f, 2), 1, 1, 1);
			Pickup (Obj ("Magnet", root, 0, 0.3f, 14)).AddComponent<ImantaBola> ();
			Pickup (Obj ("Gem", root, -1.5f, 0.3f, 18)).AddComponent<Iman> ();
			Pickup (Obj ("Power", root, -1, 0.3f, 17)).AddComponent<Power> ();
			break;
		case 2:
			GameObject tree = Obj ("Tree", root, -1.5f, 0, 10);
			Obj ("Pivot", tree).AddComponent<Animator> ();
			// The trigger's local x of 1.5 cancels the tree's -1.5, which puts the trigger across
			// the middle of the floor.
			GameObject treeTrigger = Obj ("TreeTrigger", tree, 1.5f, 1, 0);
			Box (treeTrigger, 4, 2, 2, true);
			Sound (treeTrigger, "tree falls");
			treeTrigger.AddComponent<CaeArbol> ();
			// Box returns the collider, hence the .gameObject. The spring's trigger is 0.5 high
			// and sits on the floor top, from y 0 to 0.5.
			Box (Obj ("Resorte", Obj ("Spring", root, 0, 0, 22), 0, 0.25f, 0), 1, 0.5f, 1, true).gameObject.AddComponent<Resorte> ();
			GameObject platform = Obj ("Platform", root, -1.5f, 0, 5);
			Box (platform, 1, 0.2f, 1);
			PingPongMueve pingPong = platform.AddComponent<PingPongMueve> ();
			pingPong.eje = Eje.Y;
			pingPong.posIni = 0;
			pingPong.posFinal = 1;
			break;
		case 3:
			GameObject quake = Obj ("Quake", root, 0, 1, 10);
			Box (quake, 4, 2, 2, true);
			Sound (quake, "quake");
			quake.AddComponent<Terremoto> ();
			GameObject hammer = Obj ("Hammer", root, 0, 1, 24);
			// The hammer trigger covers the full width, y -1 to 3 and z 21 to 27; its pivot is 3
			// above the hammer.
			Box (hammer, 4, 4, 6, true);
			hammer.AddComponent<HammerShake> ();
			GameObject pivot = Obj ("Pivot", hammer, 0, 3, 0);
			pivot.AddComponent<Hammer> ().vel = 300;
			Sound (pivot, "hammer");
			GameObject crate = Obj ("Crate", root, -1.5f, 0.5f, 5);
			Box (crate, 1, 1, 1);
			GameObject crateAlt = Obj ("CrateAlt", root, -1.5f, 0.5f, 8);
			Box (crateAlt, 1, 1, 1);
			// Both crates are solid and present at first; RandomAparicion gets the second one as
			// its alternative.
			crate.AddComponent<RandomAparicion> ().ObjetoAlternativ = new[] { crateAlt };
			break;
		case 4:
			// The pusher starts at x 3, one unit past the floor's right edge, with a rigidbody
			// that ignores gravity.
			GameObject pusher = Obj ("Pusher", root, 3, 0.5f, 10);
			pusher.AddComponent<Rigidbody> ().useGravity = false;
			Box (pusher, 1, 1, 1);
			PingPongMueve push = pusher.AddComponent<PingPongMueve> ();
			push.fuerzas = true;
			push.delayIni = 0.5f;
			PingPongMueve swing = Obj ("Swinger", root, -1.5f, 1, 20).AddComponent<PingPongMueve> ();
			swing.posFinal = -1;
			break;
		}
		return root;
	}

	static GameObject Obj (string name, GameObject parent, float x = 0, float y = 0, float z = 0, bool active = true) {
		GameObject o = new GameObject (name);
		if (parent != null) {
			// With worldPositionStays false, the given coordinates are relative to the parent; a
			// root object takes them as its world position.
			o.transform.SetParent (parent.transform, false);
		}
		o.transform.localPosition = new Vector3 (x, y, z);
		o.SetActive (active);
		return o;
	}

	static BoxCollider Box (GameObject o, float x, float y, float z, bool trigger = false) {
		BoxCollider box = o.AddComponent<BoxCollider> ();
		box.size = new Vector3 (x, y, z);
		box.isTrigger = trigger;
		return box;
	}

	static void Ball (GameObject o, float radius, bool trigger) {
		SphereCollider sphere = o.AddComponent<SphereCollider> ();
		sphere.radius = radius;
		sphere.isTrigger = trigger;
	}

	static GameObject Pickup (GameObject o) {
		Ball (o, 0.3f, true);
		return o;
	}

	static AudioClip Clip (string name) {
		// Only the name is set; the clip carries no audio data.
		return new AudioClip { name = name };
	}

	static AudioSource Sound (GameObject o, string clip) {
		AudioSource source = o.AddComponent<AudioSource> ();
		source.clip = Clip (clip);
		return source;
	}

	static Image Img (GameObject o, Color color) {
		Image img = o.AddComponent<Image> ();
		img.color = color;
		return img;
	}

	static Text Txt (GameObject parent, string name) {
		return Obj (name, parent).AddComponent<Text> ();
	}

	static Slider Slider (GameObject panel, string name, float value, Action changed) {
		Slider slider = Obj (name, panel).AddComponent<Slider> ();
		slider.value = value;
		// The slider's new value is dropped, and the callback is called with no argument.
		slider.onValueChanged += v => changed ();
		return slider;
	}
}
