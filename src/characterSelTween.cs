/*
 * Runs a character select screen. Taps are raycast into the scene to hit named buttons, horizontal
 * swipes step a shared static index, and every frame this object glides toward the marker for that
 * index. Pressing the play-or-buy button does one of three things: it spends coins and raises the
 * stored unlock count, sends the player to the store, or starts the game through checkMsgs, which
 * branches on single player versus three multiplayer modes. Button art comes from
 * checkCharacterLocks, run at Start and on every release. Coins and the unlock count live in
 * PlayerPrefs.
 */
using UnityEngine;
using Prime31;
public class characterSelTween : MonoBehaviourGUI {
	private bool _isGameInProgress;
	public float FadeTime = 0.5f;
	/// <summary>
	/// Selected slot, static so other classes can read it; swipes and the Ch1..Ch7 buttons keep it
	/// between 0 and 6, and it indexes place, MainChars, priceArray and titleArray.
	/// </summary>
	public static int index;
	/// <summary>
	/// One target point per slot; Update moves this object toward the point at index, offset 3
	/// units along +z.
	/// </summary>
	public Transform[] place;
	public Material[] levels;
	public float speed;

	
	private Vector2 firstPressPos;
	private Vector2 secondPressPos;
	private Vector2 currentSwipe;
	private GUITexture[] allChildren;
	private float screenWidth;
	private float screenHight;
	public GUITexture home;
	public GUITexture bggg;
	
	public GameObject playOrBuy;
	private Texture2D playTexture;
	private Texture2D buyTexture;
	
	private float scalingObj=1.5f;
	public GameObject[]MainChars;
	private	RaycastHit hit = new RaycastHit();
	private Ray ray=new Ray();
	public GameObject[] priceArray;
	public GameObject[] titleArray;
	private GUIText TotalCoins;
	public static characterSelTween mee;
	public GameObject nxtButton;
	public GameObject CharGroup;
	/// <summary>
	/// Step in x for each Nxt/Prev tween of CharGroup.
	/// </summary>
	private float increase=1f;
	/// <summary>
	/// "Player" plus index+1, rewritten each frame by Update; for example, index 2 gives "Player3".
	/// </summary>
	public static string charSelected=string.Empty;
	/// <summary>
	/// Copy of charSelected, taken only when the invitation flow sends it to the room.
	/// </summary>
	public static string realCharSelected=string.Empty;
	private int totallevels=5;
	private bool goToGameCharact=true;
	/// <summary>
	/// Nxt presses counted for the CharGroup scroll; it is capped below totallevels-1, so it
	/// reaches at most 4.
	/// </summary>
	private int clickCount=0;
	private static string gameToLoad;
	public static bool iamOponent;
	//Start
	void Start()
	{ 
		realCharSelected=string.Empty;
		if(PopupManager.mee)
			PopupManager.mee.hideAllPopups ();
		// Static handle for other scripts; the last instance to run Start is the one stored.
		mee=this;
		index=0;
		// Start overrides any inspector value of speed.
		speed=5;
		
		playTexture = Resources.Load ("PlayButton") as Texture2D;      
		buyTexture = Resources.Load ("BuyButton") as Texture2D;
		
		playOrBuy = GameObject.Find ("playOrBuys");      
		// The button starts as buy; checkCharacterLocks(0) below switches it to play when allowed.
		playOrBuy.transform.renderer.material.mainTexture = buyTexture;
		
		checkCharacterLocks (index);
		TotalCoins = GameObject.Find ("TotalCoins").guiText;      
		// Font size scales with width; a screen 1080 pixels wide gives size 60.
		TotalCoins.fontSize = (Screen.width / 18);      
		TotalCoins.text = "" + (PlayerPrefs.GetInt (GameEnums.Coins));
		
		// Square home button a tenth of the screen width per side; MovementControl tests presses
		// against this rect.
		home.pixelInset = new Rect (0, 0, Screen.width / 10, Screen.width / 10);
		// Slot 1 starts with its price and title hidden; Swipe hides every slot but the current
		// index again on release.
		priceArray [1].SetActive (false);
		titleArray [1].SetActive (false);

		if(MenuPage.isSinglePlayer)
			gameToLoad="Game_Single";
		else
			gameToLoad="Game";

		if(MironoMultiManager.mee)
			MironoMultiManager.mee.allPagesStart();

		// Arriving from an invitation hides the play button and shows the joining popup with the
		// blur board; while the blur board is active, Update skips all input.
		if(MironoMultiManager.fromInvitation)
		{
			playOrBuy.SetActive(false);
			PopupManager.mee.joiningRoom.SetActive(true);
			PopupManager.mee.blurBoard.SetActive(true);
		}

		if( PopupManager.mee  )
		{
			PopupManager.mee.waitingPop.SetActive(false);
			PopupManager.mee.waitingPopClose.SetActive(false);
		}
	}//Start
	
	//Update
	void Update()
	{
		// With a PopupManager present, input and movement run only while the blur board is hidden;
		// without one they always run.
		if( PopupManager.mee )
			{
				if(!PopupManager.mee.blurBoard.activeInHierarchy)
				{
				Swipe ();
				charSelected="Player"+(index+1);
				// Lerp by speed*deltaTime closes a fraction of the remaining gap each frame, so
				// the motion eases in; at 60 fps with speed 5 that is about 8 percent per frame.
				transform.position = Vector3.Lerp (transform.position, place [index].position - new Vector3 (0, 0, -3), speed * Time.deltaTime);
				}
			}
		else 
		{
			Swipe ();
			charSelected="Player"+(index+1);
			transform.position = Vector3.Lerp (transform.position, place [index].position - new Vector3 (0, 0, -3), speed * Time.deltaTime);
		}

	}//Update
	
	/// <summary>
	/// Shows play when the stored unlock count reaches the slot number. For example, with 2
	/// unlocked, slots 0 to 2 show play and slot 3 shows buy. In multiplayer it always shows play.
	/// </summary>
	public void checkCharacterLocks(int checkLock)
	{
		if(MenuPage.isSinglePlayer)
		{
			if (PlayerPrefs.GetInt (GameEnums.TotalUnlockedChars) >= checkLock) {
				playOrBuy.transform.renderer.material.mainTexture = playTexture;
				
			} else {
				playOrBuy.transform.renderer.material.mainTexture = buyTexture;
				
			}
		}
		else
			playOrBuy.transform.renderer.material.mainTexture = playTexture;
	}//checkCharacterLocks
	
	//Swipe
	public void Swipe()
	{ 	
		// A press is handled by a raycast to find a named collider, then by the home rect check;
		// the release block below handles swipes.
		if(Input.GetMouseButtonDown(0))
		{

			firstPressPos = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);   
			ray=Camera.main.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray,out hit))
			{
				// While the waiting popup's close button is up, only the waitingClose check below
				// responds.
				if(!PopupManager.mee || !PopupManager.mee.waitingPopClose.activeInHierarchy)
				{
					
				print(index+" hit.transform.name "+hit.transform.name);
				print("chars"+PlayerPrefs.GetInt (GameEnums.TotalUnlockedChars));

				if(hit.transform.name=="backBbtn")
				{
					MironoMultiManager.mee.gotoGameMode();
				}
				
				// For slot k from 1 to 7, the press succeeds if k slots are already unlocked or if
				// coins cover that slot's price. Coins are taken only when the button shows buy,
				// and the unlock count is raised to k, which under the >= test in
				// checkCharacterLocks also unlocks every lower slot. Otherwise the store opens.
				// Slot 0 has no branch.
				if(hit.transform.name=="playOrBuys")
				{
					if(index==1)//PoliceCar
					{
						if(PlayerPrefs.GetInt(GameEnums.TotalUnlockedChars)>=1||PlayerPrefs.GetInt (GameEnums.Coins)>= 10000)
						{
							if(playOrBuy.transform.renderer.material.mainTexture == buyTexture){
							PlayerPrefs.SetInt (GameEnums.Coins, (PlayerPrefs.GetInt (GameEnums.Coins)-10000));
							print("substractCoins"+playOrBuy.transform.renderer.material.mainTexture+10000);
						}
							if( PlayerPrefs.GetInt(GameEnums.TotalUnlockedChars)<1)
								PlayerPrefs.SetInt(GameEnums.TotalUnlockedChars,1);
							
						}else
						{
							Application.LoadLevel("StorePage");
						}
						
						
					}
					if(index==2)//HolmanOcho
					{
						if(PlayerPrefs.GetInt(GameEnums.TotalUnlockedChars)>=2||PlayerPrefs.GetInt (GameEnums.Coins)>= 25000)
						{
							
							if(playOrBuy.transform.renderer.material.mainTexture == buyTexture){
								PlayerPrefs.SetInt (GameEnums.Coins, (PlayerPrefs.GetInt (GameEnums.Coins)-25000));
								print("substractCoins"+playOrBuy.transform.renderer.material.mainTexture+25000);
							}
							if( PlayerPrefs.GetInt(GameEnums.TotalUnlockedChars)<2)
								PlayerPrefs.SetInt(GameEnums.TotalUnlockedChars,2);
						}else
						{
							Application.LoadLevel("StorePage");
						}
						
					}
					if(index==3)//CeeleryComposto
					{
						if(PlayerPrefs.GetInt(GameEnums.TotalUnlockedChars)>=3||PlayerPrefs.GetInt (GameEnums.Coins)>= 50000)
						{
							
							
							if(playOrBuy.transform.renderer.material.mainTexture == buyTexture){
								PlayerPrefs.SetInt (GameEnums.Coins, (PlayerPrefs.GetInt (GameEnums.Coins)-50000));
								print("substractCoins"+playOrBuy.transform.renderer.material.mainTexture+50000);
							}
							if( PlayerPrefs.GetInt(GameEnums.TotalUnlockedChars)<3)
								PlayerPrefs.SetInt(GameEnums.TotalUnlockedChars,3);
						}else
						{
							Application.LoadLevel("StorePage");
						}
						
					}
					if(index==4)//WhiteTracker
					{
						if(PlayerPrefs.GetInt(GameEnums.TotalUnlockedChars)>=4||PlayerPrefs.GetInt (GameEnums.Coins)>=100000)
						{
							
							if(playOrBuy.transform.renderer.material.mainTexture == buyTexture){
								PlayerPrefs.SetInt (GameEnums.Coins, (PlayerPrefs.GetInt (GameEnums.Coins)-100000));
								print("substractCoins"+playOrBuy.transform.renderer.material.mainTexture+100000);
							}
							if( PlayerPrefs.GetInt(GameEnums.TotalUnlockedChars)<4)
								PlayerPrefs.SetInt(GameEnums.TotalUnlockedChars,4);
						}else
						{
							Application.LoadLevel("StorePage");
						}
						
					}
					if(index==5)//VWBug
					{
						if(PlayerPrefs.GetInt(GameEnums.TotalUnlockedChars)>=5||PlayerPrefs.GetInt (GameEnums.Coins)>=200000)
						{
							
							if(playOrBuy.transform.renderer.material.mainTexture == buyTexture){
								PlayerPrefs.SetInt (GameEnums.Coins, (PlayerPrefs.GetInt (GameEnums.Coins)-200000));
								print("substractCoins"+playOrBuy.transform.renderer.material.mainTexture+200000);
							}
							if( PlayerPrefs.GetInt(GameEnums.TotalUnlockedChars)<5)
								PlayerPrefs.SetInt(GameEnums.TotalUnlockedChars,5);
						}else
						{
							Application.LoadLevel("StorePage");
						}
						
					}
					if(index==6)//Eagle69X
					{
						if(PlayerPrefs.GetInt(GameEnums.TotalUnlockedChars)>=6||PlayerPrefs.GetInt (GameEnums.Coins)>=300000)
						{
							
							if(playOrBuy.transform.renderer.material.mainTexture == buyTexture){
								PlayerPrefs.SetInt (GameEnums.Coins, (PlayerPrefs.GetInt (GameEnums.Coins)-300000));
								print("substractCoins"+playOrBuy.transform.renderer.material.mainTexture+300000);
							}
							if( PlayerPrefs.GetInt(GameEnums.TotalUnlockedChars)<6)
								PlayerPrefs.SetInt(GameEnums.TotalUnlockedChars,6);
						}else
						{
							Application.LoadLevel("StorePage");
						}
					}
					if(index==7)//ThunderGoat
					{
						if(PlayerPrefs.GetInt(GameEnums.TotalUnlockedChars)>=7||PlayerPrefs.GetInt (GameEnums.Coins)>=500000)
						{
							
							if(playOrBuy.transform.renderer.material.mainTexture == buyTexture){
								PlayerPrefs.SetInt (GameEnums.Coins, (PlayerPrefs.GetInt (GameEnums.Coins)-500000));
								print("substractCoins"+playOrBuy.transform.renderer.material.mainTexture+500000);
							}
							if( PlayerPrefs.GetInt(GameEnums.TotalUnlockedChars)<7)
								PlayerPrefs.SetInt(GameEnums.TotalUnlockedChars,7);
						}else
						{
							Application.LoadLevel("StorePage");
						}
					}
					// The texture still reflects the last release, so the press that pays does not
					// start the game; a later press on the play texture does.
					if(playOrBuy.transform.renderer.material.mainTexture != buyTexture){ 
						checkMsgs();
						print("balam check message on play");
					}
				}
				
				if(hit.transform.name=="home"){
					Application.LoadLevel("Menu");
				}
				
				// clickCount becomes 1 whenever CharGroup sits at x 0, and the group then tweens
				// to x = -clickCount; with increase 1, successive presses give -1, -2, -3, -4.
				if(clickCount<totallevels-1&&hit.transform.name=="Nxt")
				{
					clickCount+=1;
					if(CharGroup.transform.position.x==0)
						clickCount=1;
					if(CharGroup.transform.position.x!=-300)
						iTween.MoveTo(CharGroup,iTween.Hash("x",clickCount*-increase,"time",0.1));
						}
				// While CharGroup is away from x 0, each press moves it one step right; once
				// clickCount drops to 0, the group is sent exactly to x 0.
				if(clickCount>0&&hit.transform.name=="Prev")
				{
					if(CharGroup.transform.position.x!=0)
					{
						clickCount-=1;
						if(clickCount<1)
							iTween.MoveTo(CharGroup,iTween.Hash("x",clickCount*increase,"time",0.1));
						else
							iTween.MoveTo(CharGroup,iTween.Hash("x",CharGroup.transform.position.x+increase,"time",0.1));
					}

				}
				
				// Direct taps jump straight to a slot; Update then moves there, and the release
				// resets the highlight.
				if(hit.transform.name=="Ch1")
					index=0;
				if(hit.transform.name=="Ch2")
					index=1;
				if(hit.transform.name=="Ch3")
					index=2;
				if(hit.transform.name=="Ch4")
					index=3;
				if(hit.transform.name=="Ch5")
					index=4;
				if(hit.transform.name=="Ch6")
					index=5;
				if(hit.transform.name=="Ch7")
					index=6;
				
				if(hit.transform.name=="StoreButton")//Store
				{
					Application.LoadLevel("StorePage");
				}
			}
				
				// Closing the waiting popup hides it and leaves the multiplayer room; this check
				// runs even while the close button blocks the other buttons.
				if(hit.transform.name=="waitingClose")
				{
					print("leaveRoom");
					PopupManager.mee.waitingPop.SetActive(false);
					PopupManager.mee.waitingPopClose.SetActive(false);
					GPGMultiplayer.leaveRoom();
				}
			}
		
			// Runs on every press, whether or not the raycast hit anything.
			MovementControl (Input.mousePosition); 



		print("Index is "+index+" charSelected"+charSelected);
		}//getmousebtn down
		
		// The swipe direction runs from press to release and is ignored in the bottom eighth of
		// the screen; the lock check below still runs.
		if(Input.GetMouseButtonUp(0))
		{  
			print("Mouse YPos"+Input.mousePosition.y+"Limit"+(Screen.height/8));
			if(Input.mousePosition.y>Screen.height/8)
			{
				secondPressPos=new Vector2(Input.mousePosition.x,Input.mousePosition.y);   	
				currentSwipe=new Vector2(secondPressPos.x - firstPressPos.x , secondPressPos.y- firstPressPos.y);   	
				// After normalising, |y| < 0.5 keeps swipes within 30 degrees of horizontal. For
				// example, a press at (500,400) released at (300,420) gives about (-0.995,
				// 0.0995), so index goes up by one. Leftward swipes advance and rightward swipes
				// go back.
				currentSwipe.Normalize();
				if(currentSwipe.x<0 && currentSwipe.y>-0.5f && currentSwipe.y <0.5f && index <6){
					index+=1;
				}
				if(currentSwipe.x>0 && currentSwipe.y>-0.5f && currentSwipe.y<0.5f && index >0){
					index-=1;
				}    
				
				print(index+" : index");
				
				
				// Every slot is reset, as a tap on Ch1..Ch7 can jump several slots.
				for(int i=0;i<MainChars.Length;i++)
				{
					MainChars[i].transform.localScale=new Vector3(1,1,1);
					priceArray[i].SetActive(false);
					titleArray[i].SetActive(false);
				}
				
				// The current slot is drawn at double scale with its price and title shown.
				MainChars[index].transform.localScale=new Vector3(2,2,2);
				priceArray[index].SetActive(true);
				titleArray[index].SetActive(true);
				
			}
			checkCharacterLocks(index);
		}    
	}//Swipe
	
	
	/// <summary>
	/// Starts play for the selected character: single player loads the loading scene with
	/// gameToLoad, and multiplayer branches on MultiSetup.myWorkIs.
	/// </summary>
	void checkMsgs()
	{
		if( !MenuPage.isSinglePlayer )
		{
			if(MultiSetup.myWorkIs=="runWithFriends") 
			{

				PopupManager.mee.showLoadAnimBlur();
				GPGMultiplayer.showPlayerSelector(1,4,1);
			 
			}
			else if(MultiSetup.myWorkIs=="quickRun") 
			{
				PopupManager.mee.waitingPop.SetActive(true);
				PopupManager.mee.waitingPopClose.SetActive(true);
				PopupManager.mee.blurBoard.SetActive(true);
				// Quick match requires two players before MironoMultiManager starts.
				MironoMultiManager.requiredPlayerstoStart=2;
				GPGMultiplayer.startQuickMatch(1,1,0L,1);
			}
			else if(MultiSetup.myWorkIs=="invitations") 
			{
				realCharSelected=charSelected;

				print("balatm telling to sender charSelected="+charSelected);
				// The character is broadcast now and again one second later through sendagain.
				MironoMultiManager.mee.tellToAll("oppchar_"+charSelected);
				Invoke("sendagain",1.0f);
				print("jalteria have given replay 6");
				Debug.Log("balatm told my char name="+charSelected);
			 // With no participant id, the player is sent back to game mode instead of registering
			 // the character.
			 if(GPGMultiplayer.getCurrentPlayerParticipantId()!=null)
				{
				// The waiting popup appears only when more than two players are required.
				if( MironoMultiManager.requiredPlayerstoStart>2)
				{
					PopupManager.mee.waitingPop.SetActive(true);
					PopupManager.mee.waitingPopClose.SetActive(true);
					PopupManager.mee.blurBoard.SetActive(true);
					print("jalteria this is invitations synking 1");
				}
				MironoMultiManager.mee.addCharNames(GPGMultiplayer.getCurrentPlayerParticipantId(),charSelected);
				print("jalteria test is 4");
				print("jalteria this is invitations synking 2");
				}
				else 
				{
					Debug.Log("balatm u not joined properly urID="+GPGMultiplayer.getCurrentPlayerParticipantId());
					MironoMultiManager.mee.gotoGameMode();
					print("jalteria this is invitations synking 3");
				}
			}
		}
		else
		{
			MironoMultiManager.MyGameState=MironoMultiManager.GameState.Playing;
			// The loading scene reads this to choose which game scene to open next.
			Loading.levelName=gameToLoad;
			print ("balam this is single player");
			Application.LoadLevel("LoadingScene");
		}   
	}

	public void sendagain()
	{
		MironoMultiManager.mee.tellToAll("oppchar_"+charSelected);
		print("balatm telling to sender charSelected="+charSelected);
	}

	void MovementControl(Vector2 position)
	{
		// A press inside the home GUITexture rect goes to the menu, separately from the raycast
		// "home" check.
		if(home.GetScreenRect().Contains(position))
		{
			Application.LoadLevel("Menu");
			print ("home");
		}
	}//MovementControl
	
}//class
