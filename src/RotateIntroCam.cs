using UnityEngine;

/// <summary>
/// The intro camera: a short intro, then solo play starts the countdown, while group play waits
/// for the native layer's receiveCanMoveBunny.
/// </summary>
public class RotateIntroCam : MonoBehaviour {

	public static RotateIntroCam instance;
	
	public float introTime = 2.0f;
	
	void Awake () {
		instance = this;
	}
	
	public void canStartIntro () {
		Invoke("introFinished", introTime);
	}
	
	void introFinished () {
		if(CONTROLLER.gameMode != 1) { CountDown.instance.StartTheCountdown(); }
	}
	
	public void hideMe () {
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
	}
}
