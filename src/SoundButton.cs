/*
 * Reads the "isSoundOn" preference, which defaults to 1 (on), shows the matching sprite and sets
 * the global listener volume to 1 or 0. toogleSound flips the preference, plays "bg" when turning
 * sound on, and then reapplies the new state the same way.
 */
using UnityEngine;

public class SoundButton : MonoBehaviour {
	
	public tk2dSprite soundButton;
	private void Start () 
	{
		initSoundButton();	
	}
	
	private void initSoundButton()
	{
		int isSoundOn = PlayerPrefs.GetInt("isSoundOn", 1);
		if(soundButton != null){
			int id = soundButton.GetSpriteIdByName("main_start_sound");
			if(isSoundOn == 0){
				// off
				id = soundButton.GetSpriteIdByName("main_start_sound_off");
			}
			soundButton.SetSprite(id);
			soundButton.MakePixelPerfect();
		}

		
		bool isOn = isSoundOn != 0;
		AudioListener.volume = (isOn? 1f:0f);
		
	}
	
	public void toogleSound(){
		// Ignored while a dialog is showing.
		if(DialogHelper.isShowing){
			return;
		}
		
		int isSoundOn = PlayerPrefs.GetInt("isSoundOn", 1);
		
		if(isSoundOn == 0){
			isSoundOn = 1;	
		}else {
			isSoundOn = 0;
		}
		PlayerPrefs.SetInt("isSoundOn", isSoundOn);
		if(isSoundOn == 1){
			MasterAudio.PlaySound("bg");
		}
		initSoundButton();
		
	}
}
