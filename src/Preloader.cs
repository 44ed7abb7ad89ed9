/*
 * Shows the loading screen, which Escape ignores, then after 2 seconds passes version 1.3 to the
 * native bridge and loads MainMenu.
 */
using System.Collections;

using UnityEngine;

public class Preloader : MonoBehaviour 
{
	public UIStateToggleBtn pinkBg;
	
	void Start () 
	{
		CONTROLLER.CurrentPage = "loadingpage";
		StartCoroutine("LoadTheMenu");
		CONTROLLER.ResizeToScreen(pinkBg, 768, "scaleToFill");
	}

	IEnumerator LoadTheMenu()
	{
		yield return new WaitForSeconds(2.0f);
		UnityJavaBridge.setMyVersion(1.3f);
		Application.LoadLevel("MainMenu");
	}
}
