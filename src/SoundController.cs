using UnityEngine;

/// <summary>
/// Music and button sound, kept across scenes. Reads back the saved "Settings" string
/// ("bgm|difficulty|") before the menu loads.
/// </summary>
public class SoundController : MonoBehaviour
{
	public static SoundController instance;
	
	public AudioSource bgmSound;
	public AudioSource buttonSound;
	
	void Awake()
	{
		instance = this;
		DontDestroyOnLoad(this.gameObject);
		
		if(PlayerPrefs.HasKey("Settings"))
		{
			string[] temp = PlayerPrefs.GetString("Settings").Split('|');
			CONTROLLER.isBgmOn = int.Parse(temp[0]);
			CONTROLLER.difficultyLevel = int.Parse(temp[1]);
		}
	}
	
	void Start()
	{
		ToggleSound();
	}
	
	public void playButtonSnd()
	{
		if(CONTROLLER.isBgmOn == 1) { buttonSound.Play(); }
	}
	
	/// <summary>
	/// The music follows isBgmOn.
	/// </summary>
	public void ToggleSound()
	{
		if(CONTROLLER.isBgmOn == 1) { bgmSound.Play(); }
		else { bgmSound.Stop(); }
	}
	
	/// <summary>
	/// 0 pauses the music when the app goes out of focus, 1 resumes it.
	/// </summary>
	public void toggleSoundOnFocusOut(int status)
	{
		if(status == 0) { bgmSound.Pause(); }
		else { bgmSound.Play(); }
	}
}
