/*
 * Runs the rabbit race. It places the rabbits in their start lanes, then each FixedUpdate moves
 * the player's rabbit, the computer rabbits and, when gameMode is 1, the remote rabbits toward
 * negative x, and picks their animations. For each rabbit, totalDistanceCovered + x is the
 * distance still to run. Input and remote updates raise totalDistanceCovered, and the movement
 * loops step x down until that sum reaches zero, then call a stop method once. In single play the
 * player's remaining distance is copied into userSharedWordSpeed, which setAiBunnyWordSpeed turns
 * into each computer rabbit's next run after a delay set by difficulty. In mode 1, changes are
 * sent out through UnityJavaBridge.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class BunnyMovement : MonoBehaviour {

	/// <summary>
	/// Set in Awake so other scripts can reach the running copy.
	/// </summary>
	public static BunnyMovement instance;

	/// <summary>
	/// Because a rabbit's step is distance × speedFactor, each FixedUpdate moves it 1/speedFactor
	/// (0.2) units until the last 0.2 units.
	/// </summary>
	float speedFactor =5f;
	/// <summary>
	/// Divides the player's step, so 0.5 gives 0.4 units per FixedUpdate. In single play, distance
	/// gained while it is 0.5 is also quadrupled. Stopping and falling set it back to 1.
	/// </summary>
	public float Multiplier=1;
	/// <summary>
	/// Time.time at which checkIdleTime's idle countdown starts.
	/// </summary>
	float elapsedTime;
	/// <summary>
	/// Stop methods play an idle only while canStopBunny is true and playedAnimation is false.
	/// Moving clears both, so the idle plays once per arrival.
	/// </summary>
	bool [] canStopBunny = new bool[CONTROLLER.totalBunnyCount];
	bool [] isAiBunnyRunning = new bool[CONTROLLER.totalBunnyCount];
	/// <summary>
	/// Holds "run_fall" after a fall, which blocks the player's walk and run crossfades in
	/// calculateBunnyMovement until playAnimation("run_02") overwrites it.
	/// </summary>
	string animationState = string.Empty;
	GameObject[] bunnyGo = new GameObject[CONTROLLER.totalBunnyCount];
	GameObject[] bunnySkin = new GameObject[CONTROLLER.totalBunnyCount];

	/// <summary>
	/// Start z for each lane in mode 1, handed out in the order joined rabbits are found.
	/// </summary>
	float[] bunnyInitZPosition =  new float[]{-6.1f, -7.46f, -4.81f, -3.54f, -8.85f, -10.19f, -2.27f, -11.47f, -1.08f, -12.79f};
	/// <summary>
	/// Start z for each lane in single play. The player's rabbit always ends in slot 0 (-6).
	/// </summary>
	float[] bunnyInitZPositionForSinglePlay =  new float[]{-6f, -8f, -4f, -2f, -10f,-12f};

	float initCamXPos;
	Camera mainCamera;
	string[] animString = new string[]{"t-pose",
		"walk_01",
		"walk_02",
		"walk_03",
		"walk_back",
		"walk_right",
		"walk_left",
		"run_01",
		"run_02",
		"run_03",
		"run_jump",
		"run_jump-360",
		"run_fall",
		"stend-up",
		"idle_1",
		"idle_2",
		"idle_3",
		"idle_4",
		"idle_5",
		"talk_01",
		"talk_02",
		"emotion_01",
		"emotion_02",
		"emotion_03",
		"emotion_04",
		"emotion_05",
		"listen",
		"scared",
		"hit_01",
		"hit_02",
		"death_01",
		"death_02",
		"kick",
		"punch",
		"eat",
		"sit_down",
		"sitting",
		"stand_up",
		"lie_down",
		"sleep",
		"wake_up",
		"rolling",
		"stop",
		"turn_back"};

	bool gameOverFlag = false;

	/// <summary>
	/// Indices of the rabbits in a single-play race: 0..totalBunnyInRace-1, except that slot 0 may
	/// be replaced by the player's rabbit.
	/// </summary>
	int[] bunnyIndexArray = new int[CONTROLLER.totalBunnyInRace];

	/// <summary>
	/// Re-armed on each step where distance is left and cleared when arrival is handled, so the
	/// arrival logic fires once per run.
	/// </summary>
	bool[] canInvokeResetSpeed = new bool[CONTROLLER.totalBunnyCount];
	/// <summary>
	/// The player's remaining distance at the last input, written for every other rabbit.
	/// setAiBunnyWordSpeed reads it and sets it back to zero.
	/// </summary>
	float[] userSharedWordSpeed = new float[CONTROLLER.totalBunnyCount];

	float[] xMovement = new float[CONTROLLER.totalBunnyCount];
	/// <summary>
	/// Acts as a target: the rabbit stops when x falls to -totalDistanceCovered.
	/// </summary>
	float[] totalDistanceCovered = new float[CONTROLLER.totalBunnyCount];
	float[] delayVariable = new float[CONTROLLER.totalBunnyCount];
	float[] accelerationVal	= new float[CONTROLLER.totalBunnyCount];
	bool[] playedAnimation = new bool[CONTROLLER.totalBunnyCount];
	float[] stepValue = new float[CONTROLLER.totalBunnyCount];
	float[] decrementVal = new float[CONTROLLER.totalBunnyCount];
	/// <summary>
	/// Added to speedFactor for computer rabbits, so a larger value is slower; 3 gives 1/8 = 0.125
	/// units per step.
	/// </summary>
	float[] aiSpeedFactor = new float[CONTROLLER.totalBunnyCount];
	/// <summary>
	/// The values 1..5 become idle_ and emotion_0 suffixes. reShuffle permutes this array in place,
	/// so each call starts from the previous order.
	/// </summary>
	int[] animIndex = new int[]{1,4,2,5,3,2,1,5,4,3};

	float stopSpeed = 1.5f;
	float[] distanceToCover = new float[CONTROLLER.totalBunnyCount];


	float[] gpXMovement = new float[CONTROLLER.totalBunnyCount];
	bool canBunnySitAndSleep = true;


	float startTime;
	int roundedSeconds;
	int timeSeconds;
	/// <summary>
	/// Shared by all rabbits: it holds the label last set by playAnimation, checkIdleTime or a stop
	/// method, and setPlayerWordSpeedAndDelayVariable sends whatever it holds.
	/// </summary>
	string myBunnyAnimLabel =string.Empty;
	// Use this for initialization

	void Awake()
	{	

		instance = this;
		mainCamera = GameObject.Find("Main Camera").GetComponent("Camera") as Camera;
		// Runs after mainCamera is set, because it reads the camera position to compute the follow
		// offset.
		FindTheGameObjectsAndAIs();

	}

	void Start () {
		if(AdIntegrate.instance != null)
			AdIntegrate.instance.HideAd();
		RotateIntroCam.instance.canStartIntro();
	}
	/// <summary>
	/// Finds every rabbit and skin, destroys those not racing, assigns lanes, stores the camera
	/// offset and starts the rabbits' standing animations.
	/// </summary>
	void FindTheGameObjectsAndAIs(){

		for (int i=0; i<bunnyIndexArray.Length; i++)
		{
			bunnyIndexArray[i] = i;

		}

		for(int i=0; i<bunnyGo.Length;i++){
			bunnyGo[i]= GameObject.Find("CharacterHolder/Bunny" + i);
			bunnySkin[i] = GameObject.Find("CharacterHolder/Bunny" + i + "/rabbit01");
			bunnySkin[i].renderer.material.mainTexture = Resources.Load("BunnyTextures/cr_0" + i) as Texture;

			canInvokeResetSpeed[i] = true;
			userSharedWordSpeed[i] = 0;
		}
		// In mode 1, rabbit i is kept only if i as text appears in
		// JavaUnityConnector.bunnyIndexArray.
		if(CONTROLLER.gameMode == 1)
		{
			int laneIndex = 0;
			for(int i=0; i<bunnyGo.Length;i++)
			{
				bool flagForBunnyExists = false;
				for(int j=0;j<JavaUnityConnector.bunnyIndexArray.Count;j++)
				{
					string tempIndex = JavaUnityConnector.bunnyIndexArray[j] as string;
					if(i.ToString() == tempIndex)
					{
						flagForBunnyExists = true;
						// Joined rabbits take the start lanes in the order they are found, so
						// laneIndex counts only the rabbits that matched.
						bunnyGo[i].transform.localPosition = new Vector3(bunnyGo[i].transform.localPosition.x, bunnyGo[i].transform.localPosition.y, bunnyInitZPosition[laneIndex]);
						laneIndex++;
						break;
					}
				}
				if(!flagForBunnyExists)
				{
					// Unity destroys at the end of the frame. After that, destroyed entries
					// compare equal to null, which every later bunnyGo null check relies on to
					// skip them.
					Destroy(GameObject.Find("CharacterHolder/Bunny" + i));
				}
			}
		}else
		{
			int laneIndex = 0;
			// A player rabbit outside the default range takes slot 0, so rabbit 0 drops out of the
			// race.
			if(CONTROLLER.myBunny > (CONTROLLER.totalBunnyInRace-1) )
			{
				bunnyIndexArray[0] = CONTROLLER.myBunny ;
			}

			for(int i=0; i<bunnyGo.Length;i++)
			{
				bool flagForBunnyExists = false;
				for(int j=0;j<bunnyIndexArray.Length;j++)
				{
					int tempIndex = bunnyIndexArray[j];
					if(i==tempIndex)
					{
						flagForBunnyExists = true;
						bunnyGo[i].transform.localPosition = new Vector3(bunnyGo[i].transform.localPosition.x, bunnyGo[i].transform.localPosition.y, bunnyInitZPositionForSinglePlay[laneIndex]);
						laneIndex++;
						break;
					}
				}
				if(!flagForBunnyExists)
				{
					Destroy(bunnyGo[i]);
				}
			}
			// Swaps the player's lane with whoever took lane 0. With a race of six and myBunny 8,
			// rabbits 1..5 get lanes 0..4 and rabbit 8 gets -12; then 8 moves to -6 and rabbit 1
			// to -12.
			if((CONTROLLER.myBunny != 0) &&  ( CONTROLLER.myBunny > (CONTROLLER.totalBunnyInRace-1) ))
			{
				float varTempPos = bunnyGo[CONTROLLER.myBunny].transform.localPosition.z;
				bunnyGo[CONTROLLER.myBunny].transform.localPosition = new Vector3(bunnyGo[CONTROLLER.myBunny].transform.localPosition.x, bunnyGo[CONTROLLER.myBunny].transform.localPosition.y, bunnyInitZPositionForSinglePlay[0]);
				bunnyGo[1].transform.localPosition = new Vector3(bunnyGo[1].transform.localPosition.x, bunnyGo[1].transform.localPosition.y, varTempPos);
			}else if((CONTROLLER.myBunny != 0) && ( CONTROLLER.myBunny <= (CONTROLLER.totalBunnyInRace-1)))
			{
				float varTempPos = bunnyGo[CONTROLLER.myBunny].transform.localPosition.z;
				bunnyGo[CONTROLLER.myBunny].transform.localPosition = new Vector3(bunnyGo[CONTROLLER.myBunny].transform.localPosition.x, bunnyGo[CONTROLLER.myBunny].transform.localPosition.y, bunnyInitZPositionForSinglePlay[0]);
				bunnyGo[0].transform.localPosition = new Vector3(bunnyGo[0].transform.localPosition.x, bunnyGo[0].transform.localPosition.y, varTempPos);
			}
		}
		initCamXPos = mainCamera.transform.position.x - bunnyGo[CONTROLLER.myBunny].transform.localPosition.x;
		randomizeBunnyAnimation();
	}
	private void randomizeBunnyAnimation()
	{
		// Even values give idle_2 or idle_4, and odd values give emotion_01, 03 or 05, each played
		// at a random speed between 1 and 1.3.
		int[] tempArr = reShuffle(animIndex);
		for (int i=0;i<bunnyGo.Length;i++){
			if (bunnyGo[i] != null){
				if (tempArr[i]%2==0){
					string tempAnimLabel= "idle_" + tempArr[i];
					bunnyGo[i].animation.Play(tempAnimLabel);
					bunnyGo[i].animation[tempAnimLabel].speed = Random.Range(1f, 1.3f);
				}
				else{
					string tempAnimLabel= "emotion_0" + tempArr[i];
					bunnyGo[i].animation.Play(tempAnimLabel);
					bunnyGo[i].animation[tempAnimLabel].speed = Random.Range(1f, 1.3f);
				}
			}
		}
	}
	/// <summary>
	/// In-place Fisher–Yates shuffle. The integer Random.Range excludes its upper bound, so
	/// randomIndex runs from i to Length-1.
	/// </summary>
	private int[] reShuffle(int[] animIndexArr)
	{
		for (var i = 0; i < animIndexArr.Length; i++){
			var randomIndex = Random.Range(i, animIndexArr.Length);
			var temp = animIndexArr[i];
			animIndexArr[i] = animIndexArr[randomIndex];
			animIndexArr[randomIndex] = temp;
		}
		return animIndexArr;
	}
	/// <summary>
	/// Adds the player's earned distance and shares the player's remaining distance with the other
	/// rabbits. In mode 1 it also broadcasts the player's label, x and target.
	/// </summary>
	public void setPlayerWordSpeedAndDelayVariable( int bunnyIndex , float amountOfDistanceToTravel, int score)
	{
		if(CONTROLLER.gameMode != 1)
		{
			// The score is kept for every computer rabbit and added once to its opponent score on
			// its next run.
			for (int i = 0; i < tempScore.Length; i++)
			{
				tempScore[i] = score;
			}
		}

		if(CONTROLLER.gameMode != 1)
		{
			if(Multiplier == .5f)
			{
				totalDistanceCovered[bunnyIndex] += (amountOfDistanceToTravel * 4);
			}else
				totalDistanceCovered[bunnyIndex] += amountOfDistanceToTravel;
		}else
		{
			totalDistanceCovered[bunnyIndex] += amountOfDistanceToTravel;
		}
		for(int i=0; i<bunnyGo.Length; i++)
		{
			if((bunnyGo[i] != null) && ( i != bunnyIndex))
			{
				// Gives total + x, the player's remaining distance; setAiBunnyWordSpeed measures
				// each computer rabbit's next run from it.
				userSharedWordSpeed[i] = bunnyGo[bunnyIndex].transform.localPosition.x + totalDistanceCovered[bunnyIndex];
			}			
		}	
		if(CONTROLLER.gameMode == 1)
		{
			UnityJavaBridge.setTheBunnyAnimation(bunnyIndex + "," + myBunnyAnimLabel);			
			// Invariant culture keeps the decimal point as '.' whatever the device locale.
			UnityJavaBridge.setMyWordSpeedAndDelayVariableForOthers( bunnyIndex + "," + bunnyGo[bunnyIndex].transform.localPosition.x.ToString(CultureInfo.InvariantCulture) + "," + totalDistanceCovered[bunnyIndex].ToString(CultureInfo.InvariantCulture));			
		}
	}
	public void SetPlayerTime (int playerNumber)
	{
	}
	/// <summary>
	/// Steps every live rabbit toward its target. The player moves while canBunnyMove holds or a
	/// running, falling or walking animation is still playing.
	/// </summary>
	void calculateBunnyMovement()
	{
		if(CONTROLLER.isGameOver == false)
		{
			for (int i=0; i<bunnyGo.Length; i++)
			{
				if(bunnyGo[i] != null)
				{
					if (CONTROLLER.myBunny == i)
					{
						if( ( CONTROLLER.canBunnyMove == true ) || ( bunnyGo[i].animation.IsPlaying("run_02")) || ( bunnyGo[i].animation.IsPlaying("run_fall")) || ( bunnyGo[i].animation.IsPlaying("stend-up")) || ( bunnyGo[i].animation.IsPlaying("jumpy")) || ( bunnyGo[i].animation.IsPlaying("walk_01")))
						{
							distanceToCover[i] = totalDistanceCovered[i] + bunnyGo[i].transform.localPosition.x;
							
							// With total 40 and x -30, distance is 10, step is 50 and the move is
							// 0.2 per Multiplier. At 0.1 left the step clamps to 1, so the move is
							// 0.1 and the rabbit lands on 0.
							stepValue[i] = distanceToCover[i] * speedFactor;
							
							if (stepValue[i] < 1) 
							{
								stepValue[i] = 1;
							}
							
							accelerationVal[i] = distanceToCover[i]/(stepValue[i]*Multiplier);
							
							canStopBunny[i] = false;
							playedAnimation[i] = false;
							
							if (distanceToCover[i] > 0)
							{
								canInvokeResetSpeed[i] = true;
								if( CONTROLLER.gameMode == 1 && !bunnyGo[i].animation.IsPlaying("run_02") && !bunnyGo[i].animation.IsPlaying("run_fall"))
								{
									bunnyGo[i].animation.Play("run_02");
								}
								bunnyGo[i].transform.localPosition = new Vector3(bunnyGo[i].transform.localPosition.x - accelerationVal [i], bunnyGo[i].transform.localPosition.y, bunnyGo[i].transform.localPosition.z);
								mainCamera.transform.position = new Vector3(initCamXPos + bunnyGo[i].transform.localPosition.x, mainCamera.transform.position.y,mainCamera.transform.position.z);

								// Below 10 units left the rabbit walks and above 10 it runs;
								// exactly 10 changes neither. A fall blocks both.
								if ((distanceToCover[i] < 10) && !bunnyGo[i].animation.IsPlaying("walk_01") && !bunnyGo[i].animation.IsPlaying("run_fall") && animationState !="run_fall")
								{	
									bunnyGo[i].animation.CrossFade("walk_01", .5f );
								}else 
									if ((distanceToCover[i] > 10) && !bunnyGo[i].animation.IsPlaying("run_02") && !bunnyGo[i].animation.IsPlaying("run_fall") && !bunnyGo[i].animation.IsPlaying("jumpy") && animationState !="run_fall")
								{
									bunnyGo[i].animation.CrossFade("run_02",.3f );
								}
								
							}else
					if (canInvokeResetSpeed[i] == true)
						{
							if(CONTROLLER.gameMode == 1)
							{	
								UnityJavaBridge.setMyFinalXPos(i + "," + bunnyGo[i].transform.localPosition.x.ToString(CultureInfo.InvariantCulture) );
							}
							CONTROLLER.canBunnyMove = false;
							accelerationVal[i] = 0;
							canStopBunny[i]=true;
							canInvokeResetSpeed[i] = false;
							Multiplier = 1f;
							stopMyBunny(i);
						}
						}

					}else if ( (CONTROLLER.gameMode != 1) && (CONTROLLER.myBunny != i) && (bunnyGo[i].animation.IsPlaying("run_02")) && !PlayerPosition.instance.isTargetReached[i] )
				{
						distanceToCover[i] = bunnyGo[i].transform.localPosition.x + totalDistanceCovered[i];
						
						stepValue[i] = distanceToCover[i] * (speedFactor +  aiSpeedFactor[i])  ;
						
						if (stepValue[i] < 1) 
						{
							stepValue[i] = 1;
						}
						
						accelerationVal[i] = distanceToCover[i]/stepValue[i];
						
						playedAnimation[i] = false;
						
						if (distanceToCover[i] > 0)
						{
							canInvokeResetSpeed[i] = true;
							bunnyGo[i].transform.localPosition = new Vector3(bunnyGo[i].transform.localPosition.x - accelerationVal [i], bunnyGo[i].transform.localPosition.y, bunnyGo[i].transform.localPosition.z);
						}else
						if (canInvokeResetSpeed[i] == true){
							canInvokeResetSpeed[i]=false;
							accelerationVal[i] = 0;
							isAiBunnyRunning[i] = false;
							stopAiBunny();
							waitForSomeSeconds(i);
						}

					}

				}
			}
		}
	}
	/// <summary>
	/// True while the rabbit is running, falling, standing up after a fall, jumping or in any
	/// idle_1..5.
	/// </summary>
	bool canBunnyRun(int bunnyIndex)
	{
		if((bunnyGo[bunnyIndex].animation.IsPlaying("run_02")) || (bunnyGo[bunnyIndex].animation.IsPlaying("run_fall")) || (bunnyGo[bunnyIndex].animation.IsPlaying("stend-up")) || (bunnyGo[bunnyIndex].animation.IsPlaying("idle_1")) ||(bunnyGo[bunnyIndex].animation.IsPlaying("idle_2")) || (bunnyGo[bunnyIndex].animation.IsPlaying("idle_3")) || (bunnyGo[bunnyIndex].animation.IsPlaying("idle_4")) || (bunnyGo[bunnyIndex].animation.IsPlaying("idle_5")) || (bunnyGo[bunnyIndex].animation.IsPlaying("jumpy")))
		{
			return true;
		}else
			return false;
	}
	void checkIdleTime()
	{
		// Seconds since elapsedTime, rounded up, so 8.2 s becomes 9 and passes the > 8 test.
		startTime = Time.time - elapsedTime;
		roundedSeconds = Mathf.CeilToInt (startTime);
		timeSeconds = roundedSeconds % 60;

		if ( (timeSeconds) > 8)
		{
			// Random.Range(1,10) gives 1..9, so the rabbit sits with a 4/9 chance and lies down
			// with a 5/9 chance.
			int tempRandomVar = Random.Range(1,10);
			if(tempRandomVar < 5){
				myBunnyAnimLabel = "sit_down";
			}else
			{
				myBunnyAnimLabel ="lie_down";
			}
			if(CONTROLLER.gameMode == 1)
			{
				UnityJavaBridge.setTheBunnyAnimation(CONTROLLER.myBunny + "," + myBunnyAnimLabel);
			}
			playAnimation(CONTROLLER.myBunny,myBunnyAnimLabel);
			// Also turns off canBunnySitAndSleep, so the idle check does not run again until
			// stopMyBunny turns it back on.
			resetIdleTime();
		}
	}

	public void resetIdleTime(){
		elapsedTime =Time.time;
		startTime =0;
		roundedSeconds = 0;
		timeSeconds =0;
		canBunnySitAndSleep = false;
	}

	/// <summary>
	/// Turns an animation request into transitions, using the animation currently playing to choose
	/// or skip.
	/// </summary>
	public  void playAnimation(int bunnyIndex, string animLabel)
	{
		if( bunnyGo[bunnyIndex] != null)
		{
			myBunnyAnimLabel = animLabel;
			// A fall while running or jumping drops the rest of the target and leaves about 20
			// units to run.
			if((animLabel == "run_fall") && (bunnyGo[bunnyIndex].animation.IsPlaying("run_02") || bunnyGo[bunnyIndex].animation.IsPlaying("jumpy")))
			{
				myBunnyAnimLabel = "run_fall";
				Multiplier = 1.0f;
				// With x = -33.4, ceil(53.4) = 54 and distanceToCover = 54 - 33.4 = 20.6.
				totalDistanceCovered[bunnyIndex] = Mathf.CeilToInt(-bunnyGo[bunnyIndex].transform.localPosition.x + 20);

				animationState = myBunnyAnimLabel;
				bunnyGo[bunnyIndex].animation.CrossFade(myBunnyAnimLabel, .3f);
			}
			else if( (animLabel == "run_fall") && (bunnyGo[bunnyIndex].animation.IsPlaying("stend-up") || !bunnyGo[bunnyIndex].animation.IsPlaying("run_02") ||!bunnyGo[bunnyIndex].animation.IsPlaying("jumpy")) )
			{
				if(accelerationVal[bunnyIndex] > 0)
					return;
				accelerationVal[bunnyIndex] =0;
				int tempRndmIdleAnim = Random.Range(1,6);
				myBunnyAnimLabel ="scared";
				bunnyGo[bunnyIndex].animation.CrossFade(myBunnyAnimLabel, .3f);
				myBunnyAnimLabel ="idle_" + tempRndmIdleAnim;
				bunnyGo[bunnyIndex].animation.PlayQueued(myBunnyAnimLabel);
			}
			// Sitting and lying apply only to the player's rabbit, each followed by its looping
			// pose.
			if(animLabel =="sit_down" && CONTROLLER.myBunny == bunnyIndex)
			{
				myBunnyAnimLabel = animLabel;
				bunnyGo[bunnyIndex].animation.Play (myBunnyAnimLabel);
				myBunnyAnimLabel = "sitting";
				bunnyGo[bunnyIndex].animation.PlayQueued (myBunnyAnimLabel);
			}else if(animLabel =="lie_down" && CONTROLLER.myBunny == bunnyIndex)
			{
				myBunnyAnimLabel = animLabel;
				bunnyGo[bunnyIndex].animation.CrossFade (myBunnyAnimLabel, .3f);
				myBunnyAnimLabel = "sleep";
				bunnyGo[bunnyIndex].animation.PlayQueued (myBunnyAnimLabel);
			}

			if (animLabel =="run_02" )
			{
				if( !bunnyGo[bunnyIndex].animation.IsPlaying("run_02")){
					// From sitting or lying, the rabbit blends straight into run_02 and returns
					// before the start offset is applied and animationState is updated.
					if(bunnyGo[bunnyIndex].animation.IsPlaying ("sit_down") || bunnyGo[bunnyIndex].animation.IsPlaying ("sitting"))
					{
						myBunnyAnimLabel = animLabel;
						bunnyGo[bunnyIndex].animation.CrossFade (myBunnyAnimLabel, .5f);
						return;
					}else if(bunnyGo[bunnyIndex].animation.IsPlaying ("lie_down") || bunnyGo[bunnyIndex].animation.IsPlaying ("sleep"))
					{
						myBunnyAnimLabel = animLabel;

						bunnyGo[bunnyIndex].animation.CrossFade (myBunnyAnimLabel, .5f);
						return;
					}
				}
				if(!bunnyGo[bunnyIndex].animation.IsPlaying("run_02")){
					// A fresh run starts 0.2 s into the clip.
					bunnyGo[bunnyIndex].animation["run_02"].time = 0.2f;
				}
				if((CONTROLLER.gameMode != 1 )&& (distanceToCover[bunnyIndex] > 10))
				{					
					animLabel = "run_02";
				}
				myBunnyAnimLabel = animLabel;
				// Overwrites "run_fall", which unblocks the walk and run crossfades.
				animationState = myBunnyAnimLabel;
				bunnyGo[bunnyIndex].animation.Play(myBunnyAnimLabel);
			}
			if(animLabel =="jumpy"){
				myBunnyAnimLabel = animLabel;
				bunnyGo[bunnyIndex].animation.CrossFade(myBunnyAnimLabel, .3f);
			}
			if(animLabel == "stand_up")
			{
				// Standing up is refused while an idle, an emotion, or any of the listed moving or
				// transition animations plays.
				for(int i=1;i<6;i++)
					if(bunnyGo[bunnyIndex].animation.IsPlaying("idle_" + i))
						return;
				for(int i=1;i<6;i++)
					if(bunnyGo[bunnyIndex].animation.IsPlaying("emotion_0" + i))
						return;
				if( bunnyGo[bunnyIndex].animation.IsPlaying("stand_up") || bunnyGo[bunnyIndex].animation.IsPlaying("run_02") || bunnyGo[bunnyIndex].animation.IsPlaying("wake_up") || bunnyGo[bunnyIndex].animation.IsPlaying("jumpy") || bunnyGo[bunnyIndex].animation.IsPlaying("run_fall") || bunnyGo[bunnyIndex].animation.IsPlaying("scared") || bunnyGo[bunnyIndex].animation.IsPlaying("stend-up"))
					return;
				else if( bunnyGo[bunnyIndex].animation.IsPlaying("lie_down") || bunnyGo[bunnyIndex].animation.IsPlaying("sleep"))
					animLabel = "wake_up";
				else if(bunnyGo[bunnyIndex].animation.IsPlaying ("sit_down") || bunnyGo[bunnyIndex].animation.IsPlaying ("sitting"))
					animLabel = "stand_up";			
				else if(bunnyGo[bunnyIndex].animation.IsPlaying ("run_fall"))
					animLabel = "stend-up";	
				else if(accelerationVal[bunnyIndex] > 0)
					return;
				myBunnyAnimLabel = animLabel;
				bunnyGo[bunnyIndex].animation.CrossFade(myBunnyAnimLabel, .3f);
				int tempRndmIdleAnim = Random.Range(1,6);
				myBunnyAnimLabel ="idle_" + tempRndmIdleAnim;
				bunnyGo[bunnyIndex].animation.PlayQueued(myBunnyAnimLabel);
			}

		}
		animLabel = string.Empty;
	}
	/// <summary>
	/// Ends the player's run: it plays stend-up unless the rabbit was walking, running or jumping,
	/// then queues or blends into one idle.
	/// </summary>
	void stopMyBunny(int bunnyIndex)
	{
		int[] tempArr = reShuffle(animIndex);
		
		if(!bunnyGo[bunnyIndex].animation.IsPlaying("walk_01") && !bunnyGo[bunnyIndex].animation.IsPlaying("run_02") && !bunnyGo[bunnyIndex].animation.IsPlaying("jumpy"))
		{
			bunnyGo[bunnyIndex].animation.Play("stend-up");
		}
		
		if ((canStopBunny[bunnyIndex]== true)&&(playedAnimation[bunnyIndex] == false))
		{
			myBunnyAnimLabel = "idle_" + tempArr[bunnyIndex];
			if(CONTROLLER.gameMode ==1)
			{
				UnityJavaBridge.setTheBunnyAnimation(bunnyIndex + "," + myBunnyAnimLabel);				
			}
			if(bunnyGo[bunnyIndex].animation.IsPlaying("stend-up"))
			{
				bunnyGo[bunnyIndex].animation.PlayQueued (myBunnyAnimLabel);
			}else
			{
				bunnyGo[bunnyIndex].animation.CrossFade(myBunnyAnimLabel, .5f);
			}
			playedAnimation[bunnyIndex] = true;
		}
		// resetIdleTime turns canBunnySitAndSleep off, so the flag is turned back on after it to
		// restart the idle countdown.
		resetIdleTime();
		canBunnySitAndSleep = true;
		
	}
	/// <summary>
	/// Puts every computer rabbit that is not running into a shuffled idle.
	/// </summary>
	void stopAiBunny()
	{
		int[] tempArr = reShuffle(animIndex);
		
		for(int i=0; i<bunnyGo.Length;i++)
		{
			
			if((bunnyGo[i] != null) && ( i != CONTROLLER.myBunny))
			{
				if(!isAiBunnyRunning[i])
				{

					bunnyGo[i].animation.CrossFade("idle_" + tempArr[i], .5f);
				}

			}
			
		}
	}
	int[] tempScore = new int[CONTROLLER.totalBunnyCount];
	/// <summary>
	/// A bunnyIndex of -1 gives every computer rabbit its first run after 0.2 s.
	/// </summary>
	public void initiateAiBunnySpeedOnStart () 
	{
		StartCoroutine(setAiBunnyWordSpeed(-1,.2f));
	}

	void waitForSomeSeconds(int aiBunnyIndex)
	{
		// Delays before the next run: difficulty 0 waits 5–10 s, 1 waits 2–4 s and 2 waits 0–0.5
		// s; any other level waits 0.
		if((isAiBunnyRunning[aiBunnyIndex] == false))
		{
			float tempMinVar = 0;
			float tempMaxVar = 0f;
			if(CONTROLLER.difficultyLevel == 0)
			{
				tempMinVar = 5;
				tempMaxVar = 10;
			}else if(CONTROLLER.difficultyLevel == 1)
			{
				tempMinVar = 2;
				tempMaxVar = 4;
			}else if(CONTROLLER.difficultyLevel == 2)
			{
				tempMinVar = 0;
				tempMaxVar = .5f;
			}

			StartCoroutine(setAiBunnyWordSpeed(aiBunnyIndex,Random.Range(tempMinVar,tempMaxVar)));
		}
	}	
	bool firstTime = true;
	/// <summary>
	/// After waitTime, gives the chosen computer rabbit, or all of them when bunnyIndex is -1, a
	/// new target and a score gain based on difficulty.
	/// </summary>
	public IEnumerator setAiBunnyWordSpeed(int bunnyIndex,float waitTime)
	{
		yield return new WaitForSeconds(waitTime);

		if((CONTROLLER.gameMode != 1) && (CONTROLLER.isGameOver == false))
		{
			if(gameOverFlag == false)
			{
				for(int i=0; i<bunnyGo.Length;i++)
				{
					if((bunnyGo[i] != null) && (CONTROLLER.myBunny != i))
					{
						
						if((i==bunnyIndex) || (bunnyIndex==-1))
						{
							float wordSpeedRange=0f;
							int standRandomVar=0;
							if(CONTROLLER.difficultyLevel == 0)
							{
								// The run equals the player's remaining distance plus a random
								// 5–9. With 12 remaining, a roll of 7 and x -30, the target is 49,
								// so distanceToCover is 19.
								wordSpeedRange = userSharedWordSpeed[i] + Random.Range(5,10) - bunnyGo[i].transform.localPosition.x;
								CONTROLLER.opponentScore[i] += Random.Range(3,5)+tempScore[i];
								aiSpeedFactor[i] = Random.Range(1f,5f);
								tempScore[i]=0;
								standRandomVar = Random.Range(0,2);
							}else if(CONTROLLER.difficultyLevel == 1)
							{

									wordSpeedRange = userSharedWordSpeed[i] + Random.Range(10,15) - bunnyGo[i].transform.localPosition.x;
								CONTROLLER.opponentScore[i] += Random.Range(10,14)+tempScore[i];
								aiSpeedFactor[i] = Random.Range(1f,3f);
								tempScore[i]=0;
								standRandomVar = Random.Range(0,4);
							}else if(CONTROLLER.difficultyLevel == 2)
							{
									wordSpeedRange = userSharedWordSpeed[i] + Random.Range(15,20) - bunnyGo[i].transform.localPosition.x;
								
								CONTROLLER.opponentScore[i] += Random.Range(14,16)+tempScore[i];
								aiSpeedFactor[i] = Random.Range(0f,.5f);
								tempScore[i]=0;
								standRandomVar = Random.Range(0,6);
							}
							totalDistanceCovered[i] = wordSpeedRange;
							userSharedWordSpeed[i] = 0;
							// Only on the first call, with chance 1/2, 1/4 or 1/6 by difficulty, a
							// rabbit gets no run and waits again.
							if(firstTime && (standRandomVar==0))
							{
								totalDistanceCovered[i] =0;
								waitForSomeSeconds(i);
							}
							if (totalDistanceCovered[i] > 0) 
							{		isAiBunnyRunning[i]=true;
									bunnyGo[i].animation.CrossFade("run_02",.3f);
									bunnyGo[i].animation["run_02"].speed = Random.Range(1f,1.3f);

							}
							
						}
					}
				}
			}
		}
		// Cleared even when the checks above fail, so the stay-put chance applies to one call
		// only.
		firstTime =false;
	}

	public void setAiDelayTime ()
	{



	}

	/// <summary>
	/// Movement and the idle timer run only after the intro and before game over. Otherwise
	/// elapsedTime keeps following Time.time so the idle countdown starts fresh.
	/// </summary>
	void FixedUpdate () 
	{
		if (CONTROLLER.introIsNotRunning && !CONTROLLER.isGameOver) 
		{
			calculateBunnyMovement ();
			if (canBunnySitAndSleep && !CONTROLLER.isGameOver)
				checkIdleTime ();
		} else
			elapsedTime = Time.time;

		calculateGPOpponentBunnyMovement();
		// gameOverFlag makes the single-play finish poses run once and stops pending
		// setAiBunnyWordSpeed calls.
		if(( CONTROLLER.gameMode != 1) && (CONTROLLER.isGameOver == true) && (gameOverFlag == false) )
		{
			gameOverFlag = true;
			int[] tempArr = reShuffle(animIndex);
			for (int i=0;i<bunnyGo.Length;i++){
				if ((bunnyGo[i] != null) && ( i != CONTROLLER.myBunny) ){
					if (tempArr[i]%2==0){
						string tempAnimLabel= "idle_" + tempArr[i];
						bunnyGo[i].animation.Play(tempAnimLabel);
						bunnyGo[i].animation[tempAnimLabel].speed = Random.Range(1f, 1.3f);
					}
					else{
						string tempAnimLabel= "emotion_0" + tempArr[i];
						bunnyGo[i].animation.Play(tempAnimLabel);
						bunnyGo[i].animation[tempAnimLabel].speed = Random.Range(1f, 1.3f);
					}
				}
			}
		}
	}
	/// <summary>
	/// run_02, run_fall and stand_up go through playAnimation's rules; any other label plays
	/// directly.
	/// </summary>
	public void setOpponentBunnyAnimation(int opponentBunnyIndex, string animLabel)
	{
		if( (animLabel == "run_02") ||(animLabel == "run_fall") || (animLabel == "stand_up") )
			playAnimation(opponentBunnyIndex,animLabel);
		else
			bunnyGo[opponentBunnyIndex].animation.Play(animLabel);
	}

	public void setTheBunnyFinalXPos(int bunnyIndex, float xPos)
	{
		bunnyGo[bunnyIndex].transform.localPosition = new Vector3( xPos, bunnyGo[bunnyIndex].transform.localPosition.y, bunnyGo[bunnyIndex].transform.localPosition.z);
	}
	/// <summary>
	/// Raises a remote rabbit's target and snaps it to the sender's x.
	/// </summary>
	public void getOpponentPlayersWordSpeedAndDelayVariable ( int bunnyIndex , float bufferX, float amountOfDistanceToTravel)
	{
		totalDistanceCovered[bunnyIndex] += amountOfDistanceToTravel;
		bunnyGo[bunnyIndex].transform.localPosition = new Vector3( bufferX, bunnyGo[bunnyIndex].transform.localPosition.y, bunnyGo[bunnyIndex].transform.localPosition.z);
		
	}
	/// <summary>
	/// Moves remote rabbits in mode 1 with the player's formula, without Multiplier.
	/// </summary>
	void calculateGPOpponentBunnyMovement(){
		
		
		for(int i=0; i<bunnyGo.Length; i++)
		{
			if((bunnyGo[i] != null) && (CONTROLLER.myBunny != i) && (CONTROLLER.gameMode == 1) && (bunnyGo[i].animation.IsPlaying("run_02")) && !PlayerPosition.instance.isTargetReached[i] )
			{
				distanceToCover[i] = totalDistanceCovered[i] + bunnyGo[i].transform.localPosition.x;
				
				stepValue[i] = distanceToCover[i] * speedFactor;
				
				if (stepValue[i] < 1) 
				{
					stepValue[i] = 1;
				}
				
				accelerationVal[i] = distanceToCover[i]/stepValue[i];
				
				canStopBunny[i] = false;
				playedAnimation[i] = false;
				
				if (distanceToCover[i] > 0)
				{
					canInvokeResetSpeed[i] = true;
					bunnyGo[i].transform.localPosition = new Vector3(bunnyGo[i].transform.localPosition.x - accelerationVal [i], bunnyGo[i].transform.localPosition.y, bunnyGo[i].transform.localPosition.z);
				}else
				if (canInvokeResetSpeed[i] == true){
					accelerationVal[i] = 0;
					canStopBunny[i]=true;
					canInvokeResetSpeed[i]=false;
					stopOpponentBunny(i);
				}
				
			}
		}
	}
	/// <summary>
	/// Like stopMyBunny for remote rabbits, without the stand-up or idle timer.
	/// </summary>
	void stopOpponentBunny(int bunnyIndex)
	{
		int[] tempArr = reShuffle(animIndex);
		
		if ((canStopBunny[bunnyIndex]== true)&&(playedAnimation[bunnyIndex] == false))
		{
			myBunnyAnimLabel = "idle_" + tempArr[bunnyIndex];
			if(CONTROLLER.gameMode ==1)
			{
				UnityJavaBridge.setTheBunnyAnimation(bunnyIndex + "," + myBunnyAnimLabel);				
			}
			playedAnimation[bunnyIndex] = true;
			
			bunnyGo[bunnyIndex].animation.CrossFade(myBunnyAnimLabel, .3f);
		}
	}
}
