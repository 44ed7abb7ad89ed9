/*
 * Receives group-play messages as strings and turns them into state and screen changes. Start
 * registers the instance and opens the Java connection through UnityJavaBridge. The object
 * survives scene loads only when CONTROLLER.STORE is samsung and is destroyed otherwise. The
 * static lists hold comma-separated data: JoinGroup reads the group entries, and PlayerList reads
 * the player names and bunny indices. Numeric handlers use int.Parse or invariant float.Parse,
 * which throw on malformed text, and pass the values on to game objects; the exit handlers null
 * the lists.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;

public class JavaUnityConnector : MonoBehaviour {
	
	public static JavaUnityConnector instance;
	
	public static ArrayList groupNameArray;
	
	public static ArrayList playerNameArray;
	
	public static ArrayList playerIndexArray;
	
	public static ArrayList bunnyIndexArray;
	
	private void Awake () {
	}
	
	private void Start () {
		
		instance = this;
		
		if(GoogleAnalyticsBinder.instance != null)
		{
			GoogleAnalyticsBinder.instance.PostPage();
		}
		
		UnityJavaBridge.initJavaConnection();		
		
		
		if(CONTROLLER.STORE == "samsung") {
			
			DontDestroyOnLoad(gameObject);				
			
		} else {
			
			Destroy(gameObject);			
		}
		
	}
	
	public void receiveTheGroupNameList (string str) {
		
		Debug.Log ("receiveTheGroupNameList: "+str);
			
		groupNameArray = new ArrayList();
		
		string displayTxt = string.Empty;
		
		// The "NO_GROUPS_FOUND" marker leaves an empty list and keeps the scanning message. Any
		// other string is split into entries, so "A:2:0,B:1:2" gives two, and the message is
		// cleared.
		if(str != "NO_GROUPS_FOUND")
		{
			
			
			groupNameArray = new ArrayList(str.Split(','));	
			
			displayTxt = string.Empty;
		} else {
			
			displayTxt = "Please wait \n Scanning groups . . .";
		}
		
		JoinGroup.instance.displayGroupNames(displayTxt);		
		
	}
	
	
	public void receiveThePlayerIndex (string str) {
		Debug.Log("recieveThePlayerIndex: "+str);
		// PlayerList.listThePlayerNames compares each list position with this value to pick out
		// this player's name.
		CONTROLLER.myGroupPlayIndex = int.Parse(str);
	}	
	
	public void receiveThePlayerBunnyIndexList (string str) {
		
		Debug.Log ("receiveThePlayerBunnyIndexList: "+str);

		// This list must hold at least as many entries as the name list by the time
		// listThePlayerNames runs, because it reads the bunny entry at each name's index.
		bunnyIndexArray = new ArrayList(str.Split(','));
		
		
	}

	
	public void receiveThePlayerNameList (string str) {
		
		Debug.Log ("receiveThePlayerNameList from Unity :: "+str);
			
		playerNameArray = new ArrayList(str.Split(','));
		
		
		Debug.Log ("playerNameArray.Count :: "+playerNameArray.Count);
		
		PlayerList.instance.listThePlayerNames();
		
	}
	
	public void goToFinalPlayersList (string str) {
		
		Debug.Log ("goToFinalPlayersList :: "+str);
			
		// Only "CAN_JOIN" changes screens; "ALREADY_SELECTED", "CAN_NOT_JOIN" and any other value
		// do nothing.
		if(str == "ALREADY_SELECTED") {
			
		} else if (str == "CAN_JOIN") {
			
			CharacterSelection.instance.hideMe();
			PlayerList.instance.showMe();
			
		} else if (str == "CAN_NOT_JOIN") {
			
		}
	
	}
	
	public void goToTheBunnySelection () {
		
		JoinGroup.instance.hideMe ();
		CharacterSelection.instance.showMe ();
		
	}
	
	public void receiveTheDifficulty (string str) {
		
		Debug.Log ("receiveTheDifficulty :: "+str);
		
		CONTROLLER.difficultyLevel = int.Parse (str);
		
	}
	
	public void receiveTheSignalToLoadGame (string str) {
		
		print ("receiveTheSignalToLoadGame from Unity :: "+str);		
		
		CharacterSelection.instance.loadGameWorld("Game");
		
	}
	
	public void receiveTheGameToStart () {
		
		
		CharacterSelection.instance.loadGameWorld("Game");
	}
	
	public void receiveCanMoveBunny () {
		Debug.Log ("Countdown started");
		CountDown.instance.StartTheCountdown();
	}	
	
	public void receiveInitialPanelText (string str) {
		
		Debug.Log ("receiveInitialPanelText :: "+str);
		
		GameModel.instance.displayPanelTextForTheClientBunnies (str);
		
	}
	
	public void receiveTheWordSpeedAndDelayVariable (string str) {
		
			
		Debug.Log ("receiveTheWordSpeedAndDelayVariable :: "+str);
		
		// Expects "bunnyIndex,x,distance", for example "3,-10.5,12". Fewer fields throw before
		// anything is applied.
		ArrayList values = new ArrayList(str.Split(','));
		
		int bunnyIndex = int.Parse(values[0] as string);
		// Invariant culture makes "." the decimal separator on any device locale, so "-10.5" reads
		// as -10.5.
		float bufferX = float.Parse(values[1] as string, CultureInfo.InvariantCulture);
		float distance = float.Parse(values[2] as string, CultureInfo.InvariantCulture);
		
		Debug.Log ("receiveTheWordSpeedAndDelayVariable :: "+bunnyIndex + " :: "+distance);
		
		BunnyMovement.instance.getOpponentPlayersWordSpeedAndDelayVariable(bunnyIndex, bufferX, distance);
	}
	
	public void receiveTheBunnyAnimation (string str) {
		
		// Expects "index,animation"; the animation name is passed on as text.
		ArrayList values = new ArrayList(str.Split(','));
		
		int index = int.Parse(values[0] as string);
		string anim = (values[1] as string);
		
		BunnyMovement.instance.setOpponentBunnyAnimation (index, anim);
		
		values = null;
		
	}
	
	public void receiveFinalXPos (string str) {

		Debug.Log ("receiveFinalXPos "+str);	
		
		ArrayList values = new ArrayList(str.Split(','));
		int index = int.Parse(values[0] as string);
		float x = float.Parse(values[1] as string, CultureInfo.InvariantCulture);
		
		BunnyMovement.instance.setTheBunnyFinalXPos (index, x);
		
		values = null;
		
	}
	public void receiveTheResultList (string str) {

		Debug.Log ("receiveTheResultList "+str);	
	
		// The result list is ignored unless the game has already ended.
		if(CONTROLLER.isGameOver) {
				
			GpGameOver.instance.displayTheFinalists (str);
			Debug.Log("After displayTheFinalists");
			GpGameOver.instance.showMe ();	
			
		}
		
	}	
	
	
	public void goToGameModeSelection () {
		
		groupNameArray = null;
		playerNameArray =null;
		playerIndexArray = null;
		bunnyIndexArray = null;
		
		// The lists are cleared even when the main menu is absent; the screens change only when it
		// exists.
		if(MainMenu.instance != null) {
	
			MainMenu.instance.showMenu();
			
			JoinGroup.instance.hideMe ();
			CharacterSelection.instance.hideMe();
			PlayerList.instance.hideMe ();
			
	    }
	}
	
	public void returnToMainMenu (string str) {
		
		Debug.Log("returnToMainMenu");
		CONTROLLER.CurrentPage = string.Empty;
		
		CONTROLLER.myScore = 0;
		
		groupNameArray = null;
		playerNameArray =null;
		playerIndexArray = null;
		bunnyIndexArray = null;
		
		CharacterSelection.instance.loadGameWorld("MainMenu");
		
	}
	
	public void closeTheGroupPlay () {
		
		// Chooses the exit by scene: the menu returns to mode selection and the game reloads the
		// main menu. Any other scene does nothing.
		if(Application.loadedLevelName == "MainMenu") {
			
			goToGameModeSelection();
		} else if (Application.loadedLevelName == "Game") {
			
			returnToMainMenu(string.Empty);
			
		}
	}
	
}
