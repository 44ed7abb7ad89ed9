/*
 * Reports screen views and events to Google Analytics under a path built from the platform, the
 * store, the free or paid build, and the loaded scene. In the Game scene the path also gets the
 * game mode. PostPage logs a page view, and PostEvent logs an event whose category is the raw
 * store name.
 */
using UnityEngine;

public class GoogleAnalyticsBinder : MonoBehaviour
{
	public static GoogleAnalyticsBinder instance;
	
	public string TestID = "UA-00000000-0";
	public string LiveID = string.Empty;

	protected void Awake()
	{
		instance = this;
	}
	
	public void PostPage()
	{	
		string store = CONTROLLER.STORE;
		if(store == "googleplay") { store = "GooglePlay"; }
		
		// For platform android, store googleplay and the free build, a MainMenu page view becomes
		// /android/GooglePlay/Free/Menu.
		string path = "/" + CONTROLLER.TargetPlatform + "/" + store + "/";
		if(CONTROLLER.isFreeVersion) 
		{
			path += "Free/";
		}
		else
		{
			path += "Paid/";
		}
		
		if(Application.loadedLevelName == "Preloader") 
		{
			// 1.3f concatenates to a three-character string, so the else branch keeps it as is;
			// only a shorter result would get .0 appended.
			string gameVersion = string.Empty + 1.3f;
			if(gameVersion.Length < 3)
			{
				gameVersion = string.Empty + 1.3f + ".0";
			}
			else
			{
				gameVersion = string.Empty + 1.3f;
			}
			
			path = path+"GameLaunch_PlayingVersion_V" + gameVersion; 
		}
		else if(Application.loadedLevelName == "MainMenu") { path = path+"Menu"; }
		else if(Application.loadedLevelName == "Game")
		{	
			if(CONTROLLER.gameMode == 0 && CONTROLLER.isTimedMode == 0) 
			{ 
				path = path+"RaceMode"; 
			}
			else if(CONTROLLER.gameMode == 1) 
			{ 
				path = path+"GroupPlay"; 
			}
			else if(CONTROLLER.gameMode == 0 && CONTROLLER.isTimedMode == 1) 
			{ 
				path = path+"TimeMode"; 
			}
		}
		
		Google.analytics.logPageView(path);
	}
	
	public void PostEvent(string gEvent)
	{
		string store = CONTROLLER.STORE;
		if(store == "googleplay") { store = "GooglePlay"; }
		
		string path = "/" + CONTROLLER.TargetPlatform + "/" + store + "/";
		if(CONTROLLER.isFreeVersion) 
		{
			path += "Free/";
		}
		else
		{
			path += "Paid/";
		}
		
		if(Application.loadedLevelName == "Preloader") { path += "GameLaunch"; }
		else if(Application.loadedLevelName == "MainMenu") { path += "Menu"; }
		else if(Application.loadedLevelName == "Game")
		{	
			if(CONTROLLER.gameMode == 0 && CONTROLLER.isTimedMode == 0) 
			{ 
				path += "RaceMode"; 
			}
			// Timed play is labelled TimedMode here, not TimeMode as in PostPage.
			if(CONTROLLER.gameMode == 0 && CONTROLLER.isTimedMode == 1) 
			{ 
				path += "TimedMode"; 
			}
			else if(CONTROLLER.gameMode == 1) 
			{ 
				path += "GroupPlay"; 
			}
		}
		
		Google.analytics.logEvent(path, "/" + CONTROLLER.STORE, gEvent);
	}
}
