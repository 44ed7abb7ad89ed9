/*
 * Shows and hides a bottom banner ad through either the Samsung AdHub plugin or the AdMob plugin,
 * picked by CONTROLLER.STORE. Awake records the platform and a device size class and, outside the
 * Samsung store, spawns the AdMob listener object. Start and each resume then run InitAdIntegrate,
 * which creates a banner only in the free version, only while no ad event is recorded, and only
 * while the network is reachable. HideAd and ShowAd switch whichever banner the store uses.
 */
using UnityEngine;

public class AdIntegrate : MonoBehaviour
{
	public static AdIntegrate instance;
	
	public string adMob_PublisherID = "YOUR_ADMOB_PUBLISHER_ID";

	private string deviceType;
	
	private GameObject prefabGO;
	private GameObject tempGO;

	protected void Awake()
	{
		instance = this;
		CONTROLLER.TargetPlatform = "android";
		CONTROLLER.adType = "admob";
		
		// Either side at 1000 pixels or more counts as a tablet, so 1280x800 is a tablet and
		// 800x480 is a phone.
		if(Screen.width >= 1000 || Screen.height >= 1000)
		{
			deviceType = "tablet";
		}
		else
		{
			deviceType = "phone";
		}
		
		if(CONTROLLER.STORE != "samsung")
		{
			prefabGO = Resources.Load("Prefabs/AdMobEventListener") as GameObject;
			tempGO = Instantiate(prefabGO) as GameObject;
			tempGO.name = "AdMobEventListener";
		}
		DontDestroyOnLoad(this);
	}
	
	protected void Start()
	{
		InitAdIntegrate();
	}
	
	private void InitAdIntegrate()
	{
		NetworkReachability currentAppState = Application.internetReachability;
		
		if(CONTROLLER.isFreeVersion && 
		   !CONTROLLER.receivedAdEvent &&
		   currentAppState != NetworkReachability.NotReachable)  
		{
			if(CONTROLLER.STORE == "samsung")
			{
				// Set before the banner is created, so later resumes skip AdHub setup.
				CONTROLLER.receivedAdEvent = true;
				CreateSamsungAdhub();
			}
			else
			{
				AdMobAndroid.init(adMob_PublisherID);
			
				if(deviceType == "tablet") { AdMobAndroid.createBanner(AdMobAndroidAd.MEDIUM_RECTANGLE, AdMobAdPlacement.AD_LOCATION_BOTTOM); }
				else { AdMobAndroid.createBanner(AdMobAndroidAd.BANNER, AdMobAdPlacement.AD_LOCATION_BOTTOM); }
			}
		}
	}
	
	protected void OnApplicationPause(bool focusStatus) 
	{
		// Unity passes false on resume, so ad setup is retried each time the app returns.
		if(!focusStatus) { InitAdIntegrate(); }
	}
	
	private void CreateSamsungAdhub()
	{
		if(CONTROLLER.CanShowAd)
		{
			if(Screen.height >= 600)
			{
				CONTROLLER.AdHeight = 90;
				AdHubSamsung.initAdHub("YOUR_ADHUB_PLACEMENT_ID", "YOUR_ADHUB_PRODUCT_ID", string.Empty, 1, 3, true);
			}
			else
			{
				CONTROLLER.AdHeight = 90;
				AdHubSamsung.initAdHub("YOUR_ADHUB_PLACEMENT_ID", "YOUR_ADHUB_PRODUCT_ID", string.Empty, 1, 0, true);
			}
			
			AdHubSamsung.showBannerAd(true);
		}
	}

	public void destroyAd() 
	{ 
		AdMobAndroid.destroyBanner();
		// tempGO exists only outside the Samsung store.
		Destroy(tempGO.gameObject);
	}
	
	public void HideAd()
	{
		if(CONTROLLER.STORE == "samsung")
		{
			AdHubSamsung.showBannerAd(false);
		}
		else
		{
			AdMobAndroid.hideBanner(true);
		}
	}
	
	public void ShowAd()
	{
		if(CONTROLLER.STORE == "samsung")
		{
			AdHubSamsung.showBannerAd(true);
		}
		else
		{
			AdMobAndroid.hideBanner(false);
		}
	}
}
