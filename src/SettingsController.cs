/*
 * Links the settings sliders to saved preferences. Start loads the stored music, effects and touch
 * values, using defaults of 1, 1 and 1.5, and sets the icons. Each Change method saves its slider
 * value to PlayerPrefs and passes it on to the music source, the ball or the ball sound when these
 * are assigned. An icon switches to its zero sprite only when the slider is exactly 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsController : MonoBehaviour {

	public AudioSource MusicAudioSource;
	public Slider MusicSliderVolume;
	public Slider SxSliderVolume;
	public Slider TouchSliderSensity;
	public Bola bolaScript;
	public BolaSound bolaSoundScript;

	public Image musicIcon;
	public Image sxIcon;
	/// <summary>
	/// Indices 0 and 1 are the music icons for nonzero and zero volume, and indices 2 and 3 are the
	/// same pair for effects.
	/// </summary>
	public Sprite[] sprites;

	void Start () {
		MusicSliderVolume.value = PlayerPrefs.GetFloat("MusicVolume",1f);
		SxSliderVolume.value = PlayerPrefs.GetFloat("SxVolume",1f);
		TouchSliderSensity.value = PlayerPrefs.GetFloat("TouchSensitive",1.5f);

		changeMusicIcon();
		changeSxIcon();
	}

	public void ChangeMusicVolumen(){
		MusicAudioSource.volume=MusicSliderVolume.value;
		PlayerPrefs.SetFloat("MusicVolume",MusicSliderVolume.value);
		changeMusicIcon();
	}

	public void ChangeSxVolumen(){
		PlayerPrefs.SetFloat("SxVolume",SxSliderVolume.value);
		if (bolaScript != null) {
			bolaScript.sxVolume = SxSliderVolume.value;
		}
		if (bolaSoundScript != null) {
			bolaSoundScript.volumen = SxSliderVolume.value;
		}
		changeSxIcon();
	}

	public void ChangeTouchensity(){
		PlayerPrefs.SetFloat("TouchSensitive",TouchSliderSensity.value);
		if (bolaScript != null) {
			bolaScript.touchSensitive = TouchSliderSensity.value;
		}
	}

	void changeMusicIcon(){
		if(MusicSliderVolume.value == 0){
			musicIcon.sprite = sprites[1];
		}else{
			musicIcon.sprite = sprites[0];
		}
	}

	void changeSxIcon(){
		if(SxSliderVolume.value == 0){
			sxIcon.sprite = sprites[3];
		}else{
			sxIcon.sprite = sprites[2];
		}
	}

}
