/*
 * Binds two sliders to GameManager's weight and speed. OnEnable copies the stored values into the
 * sliders, and each change handler writes one value back and saves the settings at once.
 */
using UnityEngine;

public class SettingGun : MonoBehaviour {
	public UISlider sliderAudio;
	public UISlider sliderMusic;
	void OnEnable(){
		sliderAudio.sliderValue =GameManager.instance.weight;
		sliderMusic.sliderValue =GameManager.instance.speed;
	}
	void OnAudioChange(){
		GameManager.instance.weight = sliderAudio.sliderValue;
		GameManager.instance.SaveSettings ();
	}
	void OnMusicChange(){
		GameManager.instance.speed =sliderMusic.sliderValue;
		GameManager.instance.SaveSettings ();
	}
	void CloseButton(){
		gameObject.SetActive (false);
	}
}
