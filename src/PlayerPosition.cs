using UnityEngine;

/// <summary>
/// Race clock and finish line. A rabbit past finishLineX has reached its target, and the player's
/// own rabbit there ends the race; in solo timed play the clock alone ends it, at timeValue.
/// </summary>
public class PlayerPosition : MonoBehaviour {

	public static PlayerPosition instance;
	
	public bool[] isTargetReached = new bool[CONTROLLER.totalBunnyCount];
	
	public float finishLineX = -500.0f;
	
	public float raceTime = 0;
	
	private bool isRaceRunning = false;
	
	private GameObject[] bunnyGo = new GameObject[CONTROLLER.totalBunnyCount];
	
	void Awake () {
		instance = this;
		CONTROLLER.isGameOver = false;
	}
	
	void Start () {
		// Rabbits left out of the race compare equal to null once removed.
		for(int i = 0; i < bunnyGo.Length; i++)
		{
			bunnyGo[i] = GameObject.Find("CharacterHolder/Bunny" + i);
		}
	}
	
	/// <summary>
	/// Starts the race clock in group play.
	/// </summary>
	public void startTheTime () {
		raceTime = 0;
		isRaceRunning = true;
	}
	
	/// <summary>
	/// Starts the race clock in solo play.
	/// </summary>
	public void CheckPlayerTags () {
		startTheTime();
	}
	
	void Update () {
		if(!isRaceRunning || CONTROLLER.isGameOver) return;
		
		raceTime += Time.deltaTime;
		bool isSoloTimed = CONTROLLER.gameMode == 0 && CONTROLLER.isTimedMode == 1;
		
		for(int i = 0; i < bunnyGo.Length; i++)
		{
			if(!isSoloTimed && bunnyGo[i] != null && !isTargetReached[i] && bunnyGo[i].transform.localPosition.x <= finishLineX)
			{
				isTargetReached[i] = true;
				if(i == CONTROLLER.myBunny) { CONTROLLER.isGameOver = true; }
			}
		}
		
		if(isSoloTimed && raceTime >= CONTROLLER.timeValue)
		{
			CONTROLLER.isGameOver = true;
		}
	}
}
