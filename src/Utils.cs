/*
 * Persists across scenes and reacts when the app loses or regains focus. In the Game scene it
 * pauses a running solo game, or flags countdown timing in group play. It also mutes music on
 * leaving and restores it on return when music is enabled.
 */
using UnityEngine;

public class Utils : MonoBehaviour
{
	void Start ()
	{
		DontDestroyOnLoad(this.gameObject);
	}
	
	void OnApplicationPause(bool outOfFocus) 
	{ 
		if(Application.loadedLevelName == "Game")
		{
			// Pause the game when out of focus. 
			if(Pause.instance != null && GameModel.instance != null && CONTROLLER.CurrentPage == "ingame" && outOfFocus && !Pause.instance.isGamePaused && CONTROLLER.gameMode != 1) {
				GameModel.instance.PauseBtnPressed(null);
			}
			
			if(CONTROLLER.gameMode == 1 && CONTROLLER.isPausedInCountDown && outOfFocus) { CONTROLLER.calculateElapsedTimeFromOthers = true; }
		}
		
		// Toggle BGM when out of focus.
		if(outOfFocus) 
		{ 
			if(SoundController.instance != null) { SoundController.instance.toggleSoundOnFocusOut(0); }
		}
		else { if(CONTROLLER.isBgmOn == 1 && SoundController.instance != null) { SoundController.instance.toggleSoundOnFocusOut(1); } }
	}
}
