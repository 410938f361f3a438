// The start: does the engine's part for the scripts. It builds each scene in code, feeds the input
// lines as presses, releases and frames, and switches scene when a script loads one it holds.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using Prime31;

/// <summary>
/// Drives the scripts for one run. running says whether the current scene is one Load builds, and
/// objects maps names to the objects of that scene. Do turns each input word list into presses,
/// releases and frames, and Frames takes any level a script asked for and builds it.
/// </summary>
public static class Host {
	/// <summary>
	/// Set by Load. Once it turns false, the read loop in Run and the frame loop in Frames both
	/// stop, so nothing runs after a scene this program does not build.
	/// </summary>
	static bool running;
	/// <summary>
	/// Filled by Make and emptied by Load on each switch. A later object with the same name
	/// replaces the earlier entry.
	/// </summary>
	static Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();

	public static void Main(string[] args){
		Run(args, Console.In);
	}

	// args: SCENE [MODE [PARTICIPANT]], MODE as the menu and multiplayer-setup pages set it.
	public static void Run(string[] args, TextReader input){
		// Mode example: "fromInvitation" gives isSinglePlayer false, fromInvitation true and
		// myWorkIs "invitations". "quickRun" gives myWorkIs "quickRun".
		string mode = args.Length > 1 ? args[1] : "single";
		MenuPage.isSinglePlayer = mode == "single";
		MironoMultiManager.fromInvitation = mode == "fromInvitation";
		MultiSetup.myWorkIs = MironoMultiManager.fromInvitation ? "invitations" : mode;
		// With no participant argument the room is joined as null, which
		// getCurrentPlayerParticipantId then returns.
		GPGMultiplayer.joinRoom(args.Length > 2 ? args[2] : null);
		running = Load(args[0]);
		// One frame after building, so the first scene's Start methods have run before the first
		// input line. If args[0] is not a built scene, running is already false, and this does
		// nothing and no line is read.
		Frames(1);
		string line;
		while(running && (line = input.ReadLine()) != null)
			Do(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
		// Printed however the run ended: at the end of input or at an unbuilt scene.
		Console.WriteLine("PlayerPrefs:");
		if(File.Exists(PlayerPrefs.path))
			Console.Write(File.ReadAllText(PlayerPrefs.path));
	}

	static void Do(string[] w){
		// g is set only for exactly two words naming a known object. "tap 10 70" has three words,
		// so g is null and only the numeric tap can match.
		GameObject g = w.Length == 2 && objects.ContainsKey(w[1]) ? objects[w[1]] : null;
		string verb = w.Length > 0 ? w[0] : "";
		// The numeric form is tried first. "tap Home" fails Number at word 1 and falls to the
		// object tap below.
		if(verb == "tap" && Number(w, 1, out float x) && Number(w, 2, out float y)){
			Press(x, y);
			Release(x, y);
		}
		else if(verb == "tap" && g){
			// Screen x,y equals world x,y here, so tapping an object's world x,y hits a button
			// collider centred on it.
			Press(g.transform.position.x, g.transform.position.y);
			Release(g.transform.position.x, g.transform.position.y);
		}
		else if(verb == "swipe" && w.Length == 2 && (w[1] == "left" || w[1] == "right")){
			// Press at the screen centre and release 200 to the left or right, one frame each.
			Press(400, 240);
			Release(w[1] == "left" ? 200 : 600, 240);
		}
		else if(verb == "wait" && Number(w, 1, out float seconds))
			Frames((int)(seconds * 60));
		else if(verb == "move" && objects.ContainsKey("Player") && Number(w, 1, out float z)){
			Transform player = objects["Player"].transform;
			// Only z changes. x and y stay, so the player moves along the track.
			player.position = new Vector3(player.position.x, player.position.y, z);
			Frames(1);
		}
		else if(verb == "magnet" && w.Length == 2){
			// Any word but "on", including "off", turns the magnet off.
			PlyerMStright.magnetEnabled = w[1] == "on";
			Frames(1);
		}
		else if(verb == "message" && w.Length == 3){
			// Word 1 is the sender id and word 2 the message. They reach every onMessageReceived
			// subscriber, such as MironoMultiManager.
			GPGMultiplayer.receive(w[1], w[2]);
			Frames(1);
		}
		else if(verb == "hide" && g){
			g.SetActive(false);
			Frames(1);
		}
		else if(verb == "show" && g){
			// Runs no frame, so it shows the state left by the last frame.
			string s = g.name + " active " + g.activeInHierarchy + " position " + g.transform.position + " scale " + g.transform.localScale;
			if(g.renderer)
				s += " texture " + (g.renderer.material.mainTexture ? g.renderer.material.mainTexture.name : "none");
			if(g.guiText)
				s += " text " + g.guiText.text;
			Console.WriteLine(s);
		}
		else
			Console.WriteLine("unknown line: " + string.Join(" ", w));
	}

	static bool Number(string[] w, int i, out float value){
		value = 0;
		// The invariant culture makes "1.5" parse the same whatever the machine's locale.
		return w.Length > i && float.TryParse(w[i], NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}

	public static void Press(float x, float y){
		Input.mousePosition = new Vector3(x, y, 0);
		// Engine.Frame clears pressed and released at its end, so GetMouseButtonDown is true
		// during this one frame only.
		Input.pressed = true;
		Frames(1);
	}

	public static void Release(float x, float y){
		Input.mousePosition = new Vector3(x, y, 0);
		Input.released = true;
		Frames(1);
	}

	static void Frames(int n){
		// Testing running stops the remaining frames once a scene that is not built was asked for.
		for(int i = 0; i < n && running; i++){
			Engine.Frame();
			string level = Application.levelAsked;
			// Cleared at once, so one request loads once.
			Application.levelAsked = null;
			// The new scene's scripts start in the frame after the switch.
			if(level != null && (running = Load(level)))
				n++;
		}
	}

	// Builds a scene this program holds; any other scene ends the run.
	static bool Load(string scene){
		Console.WriteLine("scene " + scene);
		// Destroys every object of the old scene and drops its pending routines and touching pairs
		// before building.
		Engine.Clear();
		objects.Clear();
		GameObject camera = Make("Main Camera", new Vector3(0, 0, -10));
		camera.AddComponent<Camera>();
		switch(scene){
		case "StorePage":
			StorePage(camera);
			return true;
		case "CharacterSelection":
			CharacterSelection(camera);
			return true;
		case "Game_Single":
		case "Game":
			RunScene(camera);
			return true;
		case "LoadingScene":
			Make("LoadingPage", new Vector3()).AddComponent<Loading>();
			return true;
		}
		return false;
	}

	static GameObject Make(string name, Vector3 position, Transform parent = null){
		GameObject g = new GameObject(name);
		// Parent is set before localPosition, so the position given is relative to the parent.
		g.transform.parent = parent;
		g.transform.localPosition = position;
		objects[name] = g;
		return g;
	}

	// A tapped button: a collider 60 x 40 around its screen point.
	static GameObject Button(string name, float x, float y){
		GameObject g = Make(name, new Vector3(x, y, 0));
		// Example: a button at (400, 30) covers x 370 to 430 and y 10 to 50.
		g.AddComponent<Collider>().size = new Vector3(60, 40, 1);
		return g;
	}

	static void StorePage(GameObject camera){
		string[] buttons = { "Recommend", "Share", "invite", "BoosterPackBuy", "ProPackBuy", "SuperPackBuy", "MegaPackBuy", "UltraPackBuy", "SuperSurplusPackBuy", "SuperSmashPackBuy", "MiniKeysPackBuy", "MegaKeysPackBuy", "Home" };
		for(int i = 0; i < buttons.Length; i++)
			Button(buttons[i], 100 + i % 4 * 200, 420 - i / 4 * 100);
		// Added after the buttons: AddComponent sends Awake at once, so they already exist then.
		camera.AddComponent<storeTween>();
	}

	static void CharacterSelection(GameObject camera){
		// Its fields are filled after its Awake but before the first Frame sends Start.
		characterSelTween sel = camera.AddComponent<characterSelTween>();
		sel.CharGroup = Make("CharGroup", new Vector3());
		sel.place = new Transform[7];
		sel.MainChars = new GameObject[7];
		sel.priceArray = new GameObject[7];
		sel.titleArray = new GameObject[7];
		for(int i = 0; i < 7; i++){
			sel.place[i] = Make("Place" + (i + 1), new Vector3(i * 10, 0, 0)).transform;
			// The characters are children of CharGroup, so moving CharGroup moves all seven.
			sel.MainChars[i] = Make("Char" + (i + 1), new Vector3(i * 10, 0, 0), sel.CharGroup.transform);
			sel.priceArray[i] = Make("Price" + (i + 1), new Vector3(0, -5, 0), sel.MainChars[i].transform);
			sel.titleArray[i] = Make("Title" + (i + 1), new Vector3(0, 5, 0), sel.MainChars[i].transform);
			// Ch1 to Ch7 sit at y 400 with x from 100 to 700. For example, Ch5 is at (500, 400).
			Button("Ch" + (i + 1), 100 + i * 100, 400);
		}
		sel.home = Button("home", 40, 40).AddComponent<GUITexture>();
		// The Renderer lets "show playOrBuys" print its texture.
		Button("playOrBuys", 400, 30).AddComponent<Renderer>();
		Button("backBbtn", 160, 30);
		Button("StoreButton", 640, 30);
		Button("Nxt", 760, 240);
		Button("Prev", 40, 240);
		Make("TotalCoins", new Vector3()).AddComponent<GUIText>();
		PopupManager popups = Make("Popups", new Vector3()).AddComponent<PopupManager>();
		popups.joiningRoom = Make("joiningRoom", new Vector3());
		popups.blurBoard = Make("blurBoard", new Vector3());
		popups.waitingPop = Make("waitingPop", new Vector3());
		popups.waitingPopClose = Button("waitingClose", 400, 300);
		popups.loadingAnim = Make("loadingAnim", new Vector3());
		// Made last. Its Awake subscribes to peer messages for this scene.
		Make("MultiManager", new Vector3()).AddComponent<MironoMultiManager>();
	}

	// The player at the start of the track; two coin sets ahead, the first one's coins collected.
	static void RunScene(GameObject camera){
		GameObject player = Make("Player", new Vector3());
		player.tag = "Player";
		// A 1 by 1 by 1 box that is not a trigger. Contacts with the trigger coins are reported.
		player.AddComponent<Collider>();
		SmoothFollowCs follow = camera.AddComponent<SmoothFollowCs>();
		follow.target = player.transform;
		follow.magnetIcon = Make("magnetIcon", new Vector3());
		Make("Track", new Vector3()).AddComponent<LoopTrackCs>().Player = player;
		for(int s = 1; s <= 2; s++){
			// Sets at z 10 and 20. Coins are Coin1a and Coin1b, then Coin2a and Coin2b, at local x
			// 0 and 2.
			GameObject set = Make("CoinSet" + s, new Vector3(0, 0, s * 10));
			set.AddComponent<coinsVisibleCheck>();
			for(int c = 0; c < 2; c++){
				GameObject coin = Make("Coin" + s + (char)('a' + c), new Vector3(c * 2, 0, 0), set.transform);
				coin.AddComponent<Collider>().isTrigger = true;
				coin.AddComponent<cointRotation>();
				coin.SetActive(s == 2);
			}
		}
	}
}
