// About : This script handle UI interaction for settings

using UnityEngine; 

public class SettingHUD : MonoBehaviour {
	
	public GameObject menuHUD;
	public GameObject settingHUD;
	public GameObject soundBtn;
	public GameObject reminderBtn;
	public GameObject notificationBtn;
	public GameObject privacyBtn;
	public GameObject cancelBtn;
	
	/// <summary>
	/// Snapshot of the AudioSources found at Start; sources that appear later are not muted or
	/// unmuted by these buttons.
	/// </summary>
	private AudioSource[] audioSources;
	UISlicedSprite bg;
	UILabel label;
	
	// Use this for initialization
	void Start () {
		audioSources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
		bg=soundBtn.transform.FindChild("Background").gameObject.GetComponent<UISlicedSprite>();
		label=soundBtn.transform.FindChild("Sound_Label").gameObject.GetComponent<UILabel>();
		
		// Any saved value other than "off", including no saved value, starts with sound on, so a
		// first launch is on.
		if(PlayerPrefs.GetString("sound").Equals("off")){
			bg.spriteName="sound_off";
			label.text="Sound Off";
			StopSound();
		}
		else{
			bg.spriteName="sound_on";
			label.text="Sound On";
			StartSound();
		}
	}
	
	//Method to handle Sound Btn Interaction
	void SoundButton () {
		
		Debug.Log("val..."+PlayerPrefs.GetString("sound"));
		
		// The button's sprite name, not the saved preference, decides which way the toggle goes.
		if(bg.spriteName=="sound_on")
		{
			PlayerPrefs.SetString("sound","off");
			bg.spriteName="sound_off";
			label.text="Sound Off";
			StopSound();
		}
		else{
			PlayerPrefs.SetString("sound","on");
			bg.spriteName="sound_on";
			label.text="Sound On";
			StartSound();
		}
			
	}
	
	//Turn on the sound
	void StartSound () {
		// Muting leaves each source playing, so audio is heard again from wherever playback has
		// reached once unmuted.
		foreach (AudioSource audio in audioSources)
		{
			audio.mute = false;
		}
	}
	
	//Turn off the sound
	void StopSound() {
		foreach (AudioSource audio in audioSources)
		{
			audio.mute = true;
		}
	}
	
	void ReminderBtn () {
		// Reminder and notification state lives only in the sprite name and label text; nothing is
		// saved, so both show what the scene sets up on the next start.
		UISlicedSprite bg=reminderBtn.transform.FindChild("Background").gameObject.GetComponent<UISlicedSprite>();
		UILabel label=reminderBtn.transform.FindChild("Reminder_Label").gameObject.GetComponent<UILabel>();
		
		if(bg.spriteName=="reminder_on")
		{
			bg.spriteName="reminder_off";
			label.text="Reminder Off";
		}
		else{
			bg.spriteName="reminder_on";
			label.text="Reminder On";
		}
	}
	
	void NotificationBtn () {
		UISlicedSprite bg=notificationBtn.transform.FindChild("Background").gameObject.GetComponent<UISlicedSprite>();
		UILabel label=notificationBtn.transform.FindChild("Notification_Label").gameObject.GetComponent<UILabel>();
		
		if(bg.spriteName=="notification_on")
		{
			bg.spriteName="notification_off";
			label.text="Notification Off";
		}
		else{
			bg.spriteName="notification_on";
			label.text="Notification On";
		}
	}
	
	//Open Privacy link
	void PrivacyBtn () {
		// Opens the privacy policy page through the platform's URL handler.
		Application.OpenURL("http://gamestudio.example/unity/policy.html");
	}
	
	//Go back to main menu
	void CancelBtn () {
		
		// Returns to the main menu by showing menuHUD and hiding this settings panel.
		menuHUD.SetActive(true);
		settingHUD.SetActive(false);
	}
}
