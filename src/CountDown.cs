/*
 * Sets up the race scene and runs the pre-race countdown. Awake loads the chosen track and, in
 * game mode 1, blinks the wait text with two coroutines that restart each other. StartTheCountdown
 * steps the toggle from state1 to state4 at one-second Invoke intervals, then slides the top and
 * bottom panels in. When the bottom panel finishes moving, the race starts. The countDownStarted
 * flag is shared by the blink loop and the completion handler.
 */
using UnityEngine;
using System.Collections;

public class CountDown : MonoBehaviour {

	public UIStateToggleBtn countDown;
	public static CountDown instance;
	public GameObject uiHandler;

	public SpriteText _waitText;
	public GameObject topPanelHolder;
	public GameObject bottomPanelHolder;

	private Hashtable Table = new Hashtable();

	private bool countDownStarted;

	void Awake(){
		SetTheLocation();

		CONTROLLER.introIsNotRunning = false;

		countDown.Hide(true);
		countDown.controlIsEnabled = false;
		// Places the countdown at the origin, and animateUIHandler later moves it far off-screen
		// instead of disabling it.
		gameObject.transform.localPosition = new Vector3(0,0,0.01f);

		if(CONTROLLER.gameMode == 1){
			_waitText.Hide(false);
			StartCoroutine("offWaitText");
		}else{
			_waitText.Hide(true);
		
		}

		CONTROLLER.CurrentPage = "ingame";
	}


	// Use this for initialization
	void Start () {
		instance = this;

		if(GoogleAnalyticsBinder.instance != null){
			GoogleAnalyticsBinder.instance.PostPage();
		}

		if(GoogleAnalyticsBinder.instance != null){
			string locationName = string.Empty;
			// Location indices other than 0 and 1 are reported as Greenwood.
			if(CONTROLLER.locationChosen==0){
				locationName = "WhiteForest";
			}else if(CONTROLLER.locationChosen==1){
				locationName = "Outback";
			}else{
				locationName = "Greenwood";
			}
			GoogleAnalyticsBinder.instance.PostEvent(locationName+"_Location");
			GoogleAnalyticsBinder.instance.PostEvent ("Selected_Bunny_"+CONTROLLER.bunnyNames[CONTROLLER.myBunny]);
		}
	}

	IEnumerator offWaitText(){
		yield return new WaitForSeconds(0.2f);
		_waitText.Hide(true);
		// Blinking continues only while the countdown has not begun, and once it has, the loop
		// ends after this step.
		if (!countDownStarted) {
			StartCoroutine ("onWaitText");
		}
	}

	IEnumerator onWaitText(){
		yield return new WaitForSeconds(0.2f);
		_waitText.Hide(false);
		if (!countDownStarted) {
			StartCoroutine ("offWaitText");
		}else{
			_waitText.Hide(true);
		}
	}

	void SetTheLocation(){
		// The prefab path is built from the location index, so index 2 loads Tracks/Track_2 from
		// Resources.
		GameObject go = Instantiate(Resources.Load("Tracks/Track_"+CONTROLLER.locationChosen)) as GameObject;
		go.name = "Track";
	}

	#region [ COUNT DOWN ]
	public void StartTheCountdown(){
		countDownStarted = true;
		_waitText.Hide(true);
		displayThree();

		if(AdIntegrate.instance != null){
			AdIntegrate.instance.HideAd();
		}
	}

	/// <summary>
	/// Each step keeps isPausedInCountDown true and schedules the next one a second later, so it
	/// takes four seconds from 3 to the panel slide-in.
	/// </summary>
	void displayThree(){
		CONTROLLER.isPausedInCountDown = true;
		countDown.Hide(false);
		countDown.SetToggleState("state1");
		Invoke("displayTwo",1.0f);
	}

	void displayTwo(){
		CONTROLLER.isPausedInCountDown = true;
		countDown.SetToggleState("state2");
		Invoke("displayOne",1.0f);
	}

	void displayOne(){
		CONTROLLER.isPausedInCountDown = true;
		countDown.SetToggleState("state3");
		Invoke("raceNow",1.0f);
	}
	
	void raceNow(){
		CONTROLLER.isPausedInCountDown = true;
		countDown.SetToggleState("state4");
		Invoke("animateUIHandler",1.0f);
	}

	public void animateUIHandler(){
		CONTROLLER.CurrentPage = string.Empty;

		uiHandler.SetActive(true);
		RotateIntroCam.instance.hideMe();
		gameObject.transform.localPosition = new Vector3(20000,2000,5000);
		topPanelHolder.transform.position = new Vector3(0,80,0);
		bottomPanelHolder.transform.position = new Vector3(0,-325,0);


		Table = new Hashtable();
		Table.Add("position",new Vector3(0,0,0));
		Table.Add("time",0.2f);		
		Table.Add("speed",100);
		Table.Add("EaseType","easeOutQuint");		
		Table.Add("oncompletetarget",gameObject);
		iTween.MoveTo(topPanelHolder,Table);

		Table = new Hashtable();
		Table.Add("position",new Vector3(0,0,0));
		Table.Add("time",0.2f);		
		Table.Add("speed",467);
		Table.Add("EaseType","easeOutQuint");	
		// Only the bottom panel's move reports completion, so _completed runs once per
		// animateUIHandler call.
		Table.Add("oncomplete","_completed");
		Table.Add("oncompletetarget",gameObject);
		iTween.MoveTo(bottomPanelHolder,Table);
	}

	void _completed(){
		CONTROLLER.isPausedInCountDown = false;
		// If animateUIHandler runs while no countdown is active, the panels slide in without
		// starting the race.
		if (countDownStarted) {
			startTheRace();
		}else{
			CONTROLLER.CurrentPage = "ingame";
		}
	}

	void startTheRace(){
		countDownStarted = false;
		// Clears any countdown Invoke calls still pending on this component.
		CancelInvoke();
		if(CONTROLLER.gameMode == 1){
			PlayerPosition.instance.startTheTime();
		}else{
			BunnyMovement.instance.initiateAiBunnySpeedOnStart();
			PlayerPosition.instance.CheckPlayerTags();
		}
		CONTROLLER.introIsNotRunning = true;
		CONTROLLER.CurrentPage = "ingame";

		if(AdIntegrate.instance != null){
			AdIntegrate.instance.HideAd();
		}
	}
	#endregion
}
