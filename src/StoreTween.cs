/*
 * Drives a store screen in a Unity scene. Start seeds missing PlayerPrefs keys, runs a config
 * action and hides the buy buttons of packs already marked as purchased. Every frame, Swipe reads
 * the left mouse button. A press raycasts from the main camera and acts on the hit object's name:
 * it grants one-time coin rewards, sends a JSON pay request to SDKUnityCore, or loads the menu
 * scene. A release turns the drag direction into a step of the static index. The static mee, index
 * and Facebook flags hold state that can be reached without an instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

public class storeTween : MonoBehaviour {

	public Transform[] place;
	public Material[] levels;
	public float speed;

	Vector2 firstPressPos;
	Vector2 secondPressPos;
	Vector2 currentSwipe;
	GUITexture[] allChildren;
	
	
	public float FadeTime = 0.5f; 
	
	
	float screenWidth;
	float screenHight;
	
	public GameObject playOrBuy;
	Texture2D playTexture;
	Texture2D buyTexture;
	
	
	string[] skus = new string[] {"com.calvivia.runrun3d.propack","com.calvivia.runrun3d.boasterpack","com.calvivia.runrun3d.superpack","com.calvivia.runrun3d.megapack","com.calvivia.runrun3d.ultrapack","com.calvivia.runrun3d.supersurpluspack","com.calvivia.runrun3d.supersmashpack","com.calvivia.runrun3d.minikeyspack","com.calvivia.runrun3d.megakeyspack"};
	/// <summary>
	/// Holds whichever instance ran Start most recently; a later instance replaces an earlier one.
	/// </summary>
	public static storeTween mee;
	
	
	
	private float scalingObj = 1.5f;
	
	
	void Start (){
		mee = this;
		// index is static and keeps its value across scene loads, so it is reset here so that each
		// visit starts at 0.
		index = 0;
		
		// Replaces any value set in the Inspector with 20.
		speed = 20f;
		

		// Each of these checks writes 0 only when the key is absent, so values already saved are
		// kept.
		if (!PlayerPrefs.HasKey(GameEnums.TotalUnlockedChars))
			PlayerPrefs.SetInt (GameEnums.TotalUnlockedChars, 0);
		
		gameConfigs.mee.runActions (gameConfigs.OTHER_page);	
		
		if (!PlayerPrefs.HasKey("ShareDone"))
			PlayerPrefs.SetInt ("ShareDone", 0);	

		if (!PlayerPrefs.HasKey("ShareDone2"))
			PlayerPrefs.SetInt ("ShareDone2", 0);	
		
		// A flag equal to exactly 1 hides the matching buy object. Any other value, including a
		// missing key (read as 0), leaves it shown.
		if(PlayerPrefs.GetInt(GameEnums.boosterPackPurchased) == 1){ 			
			diactiveboosterPackPurchase();
		} 
		
		if(PlayerPrefs.GetInt(GameEnums.proPackPurchased) == 1){ 			
			diactiveProPackPurchase();
		}
		
		if(PlayerPrefs.GetInt(GameEnums.superPackPurchased) == 1){ 			
			diactiveSuperPackPurchase();
		}
		
		if(PlayerPrefs.GetInt(GameEnums.megaPackPurchased) == 1){ 			
			diactiveMegaPackPurchase();
		}
		
		if(PlayerPrefs.GetInt(GameEnums.ultraPackPurchased) == 1){ 			
			diactiveUltraPackPurchase();
		}
		
		if(PlayerPrefs.GetInt(GameEnums.superSurplusPackPurchased) == 1){ 			
			diactiveSuperSurplusPackPurchase();
		}
		
		if(PlayerPrefs.GetInt(GameEnums.superSmashPackPurchased) == 1){ 			
			diactiveSuperSmashPackPurchase();
		}
		

	}
	
	/// <summary>
	/// Each of these helpers needs an active object with that exact name in the loaded scene,
	/// because GameObject.Find does not return inactive objects.
	/// </summary>
	public static void diactiveboosterPackPurchase(){	
		GameObject.Find("BoosterPackBuy").SetActive(false);	
	}
	
	public static void diactiveProPackPurchase(){	
		GameObject.Find("ProPackBuy").SetActive(false);	
	}
	

	
	public static void diactiveSuperPackPurchase(){	
		GameObject.Find("SuperPackBuy").SetActive(false);	
	}
	
	public static void diactiveMegaPackPurchase(){	
		GameObject.Find("MegaPackBuy").SetActive(false);	
	}
	
	public static void diactiveUltraPackPurchase(){	
		GameObject.Find("UltraPackBuy").SetActive(false);	
	}
	
	public static void diactiveSuperSurplusPackPurchase(){	
		GameObject.Find("SuperSurplusPackBuy").SetActive(false);	
	}
	
	public static void diactiveSuperSmashPackPurchase(){	
		GameObject.Find("SuperSmashPackBuy").SetActive(false);	
	}
	
	
	
	
	void Update(){
		
		Swipe ();	
		
	}
	
	
	Ray ray;
	RaycastHit hit;
	
	/// <summary>
	/// Swipes keep this between 0 and 4 inclusive.
	/// </summary>
	public static int index = 0;
	
	public void checkCharacterLocks(int checkLock){
		if(PlayerPrefs.GetInt (GameEnums.TotalUnlockedChars) >= checkLock){
			
		}
	}
	
	
	public Camera clickcam;
	
	public void Swipe(){
		
		// On the press frame the start position is stored for the swipe test made on release. The
		// ray then decides which button, if any, was tapped.
		if(Input.GetMouseButtonDown(0)){
			firstPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit)){
				if (hit.transform.name == "Recommend"){
					
					print ("isclicked on google............");	
					
					// A missing key reads as 0, so the first tap grants 2000 coins and sets the
					// flag; later taps only print.
					if (PlayerPrefs.GetInt ("RecommendDone") == 0) {
						PlayerPrefs.SetInt ("RecommendDone", 1);
						PlayerPrefs.SetInt(GameEnums.Coins,PlayerPrefs.GetInt(GameEnums.Coins) + 2000);
					}
				}
				
				if (hit.transform.name == "Share"){
					print ("isclicked on FB.............");
					
					GameConfigs2015.shareNew ();
					
					
					// The reward is scheduled by method name 2 seconds later. Renaming giveCoins
					// breaks this string lookup without a compile error.
					Invoke ("giveCoins", 2f);
					
				}
				
				if (hit.transform.name == "invite"){
					GameConfigs2015.shareNew ();
					
					
					// Scheduled by name as well; giveCoins2 holds its own flag and amount.
					Invoke ("giveCoins2", 2f);
					
				}
				
				// buying all.............
				
				
				if (hit.transform.name == "BoosterPackBuy"){
					print ("Booster pack...........");
					
					
					// Each pack branch builds the same two-entry dictionary and changes only the
					// product id. It serializes the dictionary to a JSON string and hands that
					// string to pay.
					Dictionary<string,string> paramap = new Dictionary<string,string>();
					paramap.Add(SDKUnityProtocolKeys.APP_NAME,"RUN RUN 3D");
					paramap.Add(SDKUnityProtocolKeys.PRODUCT_ID,"9e86c9cf590c4e03891fff27e5cf0b2a");
					
					string paraStr = MiniJSON.Json.Serialize(paramap);
					
					// Nothing here sets a purchased flag. Buy buttons are hidden only by Start or
					// by calls to the static helpers.
					SDKUnityCore.pay(paraStr);
				}
				
				if (hit.transform.name == "ProPackBuy"){
					print ("PRO pack...........");
					
					
					Dictionary<string,string> paramap = new Dictionary<string,string>();
					paramap.Add(SDKUnityProtocolKeys.APP_NAME,"RUN RUN 3D");
					paramap.Add(SDKUnityProtocolKeys.PRODUCT_ID,"79e174e912eb4872a462287d803319a2");

					string paraStr = MiniJSON.Json.Serialize(paramap);
					
					SDKUnityCore.pay(paraStr);
				}
				
				if (hit.transform.name == "SuperPackBuy"){
					print ("SuperPackBuy pack...........");
					
					
					Dictionary<string,string> paramap = new Dictionary<string,string>();
					paramap.Add(SDKUnityProtocolKeys.APP_NAME,"RUN RUN 3D");
					paramap.Add(SDKUnityProtocolKeys.PRODUCT_ID,"47a3be972b37435a9f6eb2f46f208f54");
					
					string paraStr = MiniJSON.Json.Serialize(paramap);
					
					SDKUnityCore.pay(paraStr);
				}
				
				if (hit.transform.name == "MegaPackBuy"){
					print ("MegaPackBuy pack...........");
					
					
					Dictionary<string,string> paramap = new Dictionary<string,string>();
					paramap.Add(SDKUnityProtocolKeys.APP_NAME,"RUN RUN 3D");
					paramap.Add(SDKUnityProtocolKeys.PRODUCT_ID,"1743f0adb805419b8c09b3109ba918ec");
					
					string paraStr = MiniJSON.Json.Serialize(paramap);
					
					SDKUnityCore.pay(paraStr);
				}
				
				if (hit.transform.name == "UltraPackBuy"){
					print ("UltraPackBuy pack...........");
					
					
					Dictionary<string,string> paramap = new Dictionary<string,string>();
					paramap.Add(SDKUnityProtocolKeys.APP_NAME,"RUN RUN 3D");
					paramap.Add(SDKUnityProtocolKeys.PRODUCT_ID,"cf4454b2203c4c09a97b2049fb6d993f");

					
					string paraStr = MiniJSON.Json.Serialize(paramap);
					
					SDKUnityCore.pay(paraStr);
				}
				
				if (hit.transform.name == "SuperSurplusPackBuy"){
					print ("SuperSurplusPackBuy pack...........");
					
					
					Dictionary<string,string> paramap = new Dictionary<string,string>();
					paramap.Add(SDKUnityProtocolKeys.APP_NAME,"RUN RUN 3D");
					paramap.Add(SDKUnityProtocolKeys.PRODUCT_ID,"8beddc9d3869438eb85af88eacd6a1b9");
					
					string paraStr = MiniJSON.Json.Serialize(paramap);
					
					SDKUnityCore.pay(paraStr);
				}
				
				if (hit.transform.name == "SuperSmashPackBuy"){
					print ("SuperSmash pack...........");
					
					
					Dictionary<string,string> paramap = new Dictionary<string,string>();
					paramap.Add(SDKUnityProtocolKeys.APP_NAME,"RUN RUN 3D");
					paramap.Add(SDKUnityProtocolKeys.PRODUCT_ID,"6329822104bd4bb0a0efd2359b6c0b94");
					
					string paraStr = MiniJSON.Json.Serialize(paramap);
					
					SDKUnityCore.pay(paraStr);
				}
				
				if (hit.transform.name == "MiniKeysPackBuy"){
					
					print ("MiniKeys pack...........");
					
				}
				
				if (hit.transform.name == "MegaKeysPackBuy"){
					print ("mega pack...........");
				}
				
				
				if (hit.transform.name == "Home"){
					
					// Loads the scene registered under the name "menu".
					Application.LoadLevel("menu");
					
				}
				
				
			}
			
			
			
			
			
			
			if (Physics.Raycast(ray, out hit)){
				if(hit.transform.name == "BuyBtn"){
					
					if(index == 0){
						
					}
					
					if(index == 1){
						
					}
					
					
					
					
				}
				
			}
			
			
			
			
			
			
			
			
		}
		
		// On the release frame the drag from press to release is reduced to a unit direction.
		if(Input.GetMouseButtonUp(0)) {
			secondPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			// Example: a press at (100,100) and a release at (110,300) give (10,200), which
			// normalizes to about (0.05, 0.999). A tap with no movement normalizes to zero and
			// matches neither branch.
			currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);
			currentSwipe.Normalize();
			// On a unit vector, an x between -0.5 and 0.5 means the drag lies within 30 degrees of
			// vertical. An upward swipe raises index only while it is below 4.
			if (currentSwipe.y > 0 && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f && index < 4){
				index++;
				if(index == 0){
					
				}
				if(index == 1){
					
				}
				if(index == 2){
					
				}
				
			}
			// A downward swipe lowers index only while it is above 0, so index never goes
			// negative.
			if (currentSwipe.y < 0 && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f && index > 0){
				index--;
				if(index == 0){
					
				}
				if(index == 1){
					
				}
				if(index == 2){
					
				}
				
			}
			
			
		}
		
		// This runs every frame, not only after a swipe.
		checkCharacterLocks(index);
		
		
	}
	
	
	/// <summary>
	/// Grants 2000 coins at most once, guarded by the persisted ShareDone flag.
	/// </summary>
	void giveCoins(){
		
		
		if (PlayerPrefs.GetInt ("ShareDone") == 0) {
			PlayerPrefs.SetInt ("ShareDone", 1);
			PlayerPrefs.SetInt (GameEnums.Coins, PlayerPrefs.GetInt (GameEnums.Coins) + 2000);
		}
	}
	
	/// <summary>
	/// Grants 5000 coins at most once, guarded by its own persisted ShareDone2 flag.
	/// </summary>
	void giveCoins2(){
		
		
		if (PlayerPrefs.GetInt ("ShareDone2") == 0) {
			PlayerPrefs.SetInt ("ShareDone2", 1);
			PlayerPrefs.SetInt (GameEnums.Coins, PlayerPrefs.GetInt (GameEnums.Coins) + 5000);
		}
	}
	
	/// Store methods..........
	
	void queryInventoryFailedEvent(string error) {
		
		
		
	}
	
	
	
	
	
	
	// Methods........................
	
	
	public static bool isLoggedinOnFacebook;
	
	public static bool haspublishpermissions;
	
	public static bool friendsInvited;
	
	/// <summary>
	/// The url is split on '&amp;' only to log the number of parts. The handler then unsubscribes
	/// itself, so one subscription triggers it at most once.
	/// </summary>
	void dialogCompletedWithUrlEvent(string url){
		
		
		string[] dataFor = url.Split ('&');
		
		Debug.Log("unityy friends=" + dataFor.Length);
		FacebookManager.dialogCompletedWithUrlEvent -= dialogCompletedWithUrlEvent;
		
		// friendsInvited is static and not saved, so this 5000-coin grant can happen once per
		// application run.
		if(friendsInvited == false){
			
			PlayerPrefs.SetInt (GameEnums.Coins, PlayerPrefs.GetInt (GameEnums.Coins) + 5000);
			friendsInvited = true;
		}
		
	}
	
	
	
	
	
	
	/// <summary>
	/// Only starts the share, with no coin reward scheduled, unlike the Share and invite taps.
	/// </summary>
	public static void postOnFacebook(){
		
		
		
		GameConfigs2015.shareNew ();
		
		
		
		
		
		
	}
	
	
	
	
}
