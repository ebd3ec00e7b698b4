/*
 * Wires the settings, music and sound buttons to handlers that show or hide the settings panel and
 * keep the music and sound choices in PlayerPrefs, where 0 means on and 1 means off. At start,
 * each saved value is inverted and then passed through its click handler, which inverts it back,
 * so the stored choice is kept while the matching sprite and music playback are applied.
 */
using UnityEngine;

public class SettingScript : MonoBehaviour {
	
	public GameObject allSettingsButtons;
	public DialogButton settingsButton;
	public DialogButton musicButton;
	public DialogButton soundButton;
	/// <summary>
	/// When true, every click handler returns at once and changes nothing.
	/// </summary>
	public bool disabled = false;
	// Use this for initialization
	void Start () {
		settingsButton.TouchDown_Click_Event+= this.SettingsButton_OnClick;
		musicButton.TouchDown_Click_Event+= this.MusicButton_OnClick;
		soundButton.TouchDown_Click_Event+= this.SoundButton_OnClick;
		checkForMusic();
		checkForSound();
	}
	
	private void SetSettingsDisabled(bool f) {
		disabled = f;
	}
	
	private void checkForMusic() {
		// Inverting first cancels the inversion in MusicButton_OnClick: a saved 1 becomes 0, the
		// handler sees 0, stores 1 again and shows the off sprite.
		if(PlayerPrefs.GetInt("music",0) == 0) {
		PlayerPrefs.SetInt("music",1);
		}
		else {
		PlayerPrefs.SetInt("music",0);
		}
		MusicButton_OnClick(null);
	}
	private void checkForSound() {
		if(PlayerPrefs.GetInt("sound",0) == 0) {
		PlayerPrefs.SetInt("sound",1);
		}
		else {
		PlayerPrefs.SetInt("sound",0);
		}
		SoundButton_OnClick(null);
	}
	
	void SettingsButton_OnClick(GameObject sender) {
		if(disabled) return;
		
		if(allSettingsButtons.activeInHierarchy) {
			allSettingsButtons.SetActive(false);
		}
		else {
			allSettingsButtons.SetActive(true);
		}
		
		if(PlayerPrefs.GetInt("music",0) == 0) {
		PlayerPrefs.SetInt("music",0);
		}
	}
	
	void MusicButton_OnClick(GameObject sender) {
		if(disabled) return;
		
		// A value of 0 means music is playing, so this click stores 1 and pauses the audio on the
		// Hud Camera object.
		if(PlayerPrefs.GetInt("music",0) == 0) {
		Debug.Log("Music Is Off");
		PlayerPrefs.SetInt("music",1);
		musicButton.gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load("music-off", typeof(Sprite)) as Sprite;
		GameObject.Find("Hud Camera").audio.Pause();
		}
		else {
		Debug.Log("Music Is On");
		PlayerPrefs.SetInt("music",0);
		musicButton.gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load("music button", typeof(Sprite)) as Sprite;		
		GameObject.Find("Hud Camera").audio.Play();
		}
	}
	
	void SoundButton_OnClick(GameObject sender) {
		if(disabled) return;
		
		if(PlayerPrefs.GetInt("sound",0) == 0) {
		PlayerPrefs.SetInt("sound",1);
		soundButton.gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load("sound-off", typeof(Sprite)) as Sprite;
		}
		else {
		PlayerPrefs.SetInt("sound",0);
		soundButton.gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load("sound button", typeof(Sprite)) as Sprite;
		}
	}
	
}
