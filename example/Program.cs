// The start: does the Unity player's part with the engine stand-in. It loads the castle level, builds its
// objects from the game's classes at the paths the scripts look up, plays frames and feeds what a player and
// the physics would, then prints what the game's code changed. First argument: the folder for the CSV.
using System;
using System.Collections.Generic;
using System.IO;
using Facebook;
using GoogleMobileAds.Api;
using PathologicalGames;
using UnityEngine;

static class Program
{
	/// <summary>
	/// Objects made without a parent. They stay inactive until Main has set every field, and then
	/// all of them are activated together.
	/// </summary>
	static readonly List<GameObject> roots = new List<GameObject>();

	// A root starts inactive, as a scene's objects do until their saved fields are set.
	static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent == null) {
			go.SetActive(false);
			roots.Add(go);
		} else {
			// A child keeps its own active flag. Children made inactive here, such as the bubbles,
			// the background, the ad panel, the Facebook button, the diamond reward and the spark
			// prefab, stay hidden after their roots are activated.
			go.transform.parent = parent.transform;
			go.SetActive(active);
		}
		return go;
	}

	static T Add<T>(GameObject go) where T : Component, new() { return go.AddComponent<T>(); }

	/// <summary>
	/// Each control button gets an inactive PopBubble child. The bubble's text, arrow and blackBack
	/// fields point at its own children, because PopBubble's methods use them without null checks.
	/// </summary>
	static PopBubble Bubble(GameObject button)
	{
		PopBubble bubble = Add<PopBubble>(Obj("PopBubble", button, false));
		bubble.text = Add<tk2dTextMesh>(Obj("text", bubble.gameObject));
		bubble.arrow = Obj("arrow", bubble.gameObject).transform;
		bubble.blackBack = Obj("blackBack", bubble.gameObject);
		return bubble;
	}

	/// <summary>
	/// Makes three waypoints one unit apart, starting at x, with time stamps 0, 1 and 2.
	/// Trail("A2", 3) gives x = 3, 4 and 5.
	/// </summary>
	static OMT_CS.WayPointsClass Trail(string id, float x)
	{
		OMT_CS.WayPointsClass g = new OMT_CS.WayPointsClass { id = id, activeWaypointGroup = true, waypointTotal = 3 };
		for (int i = 0; i < 3; i++) {
			g.waypointPosition.Add(new Vector3(x + i, 0, 0));
			g.waypointRotation.Add(Quaternion.identity);
			g.waypointScale.Add(new Vector3(1, 1, 1));
			g.waypointTimeStamp.Add(i);
		}
		return g;
	}

	static void Main(string[] args)
	{
		// The CSV folder is the first argument, or else the temp folder without its trailing
		// separator.
		string folder = args.Length > 0 ? args[0] : Path.TrimEndingDirectorySeparator(Path.GetTempPath());
		// Destroys any roots the engine still lists, then sets the level name that
		// GameManager.getCurrentScene reports.
		Application.LoadLevel("castle");

		GameObject levelBase = Obj("level_base");
		// Level 0 is not negative, so GameManager.Awake leaves IS_TEACH_SCENE false.
		Add<LevelInfo>(levelBase).levelNum = 0;
		GameManager gm = Add<GameManager>(levelBase);
		Add<Ad>(levelBase);
		Add<BackgroudManager>(levelBase).backgroud = Obj("castleBackground", levelBase, false);
		Obj("BKLayer2WithCamera", levelBase);
		// This object must be named tk2dCamera and sit directly under level_base, because
		// GameCommonVar.getMainCamera finds it by that path.
		GameObject cam = Obj("tk2dCamera", levelBase);
		Add<Camera>(cam);
		Add<tk2dCamera>(cam);
		FellowX fellow = Add<FellowX>(cam);
		fellow.useSmoothing = true;
		Add<InsertAdSelf>(levelBase).panel = Obj("insertAd", cam, false);
		tk2dSprite soundSprite = Add<tk2dSprite>(Obj("sound", cam));
		// In the sprite stub, the id is the index in this list, so 0 is main_start_sound and 1 is
		// main_start_sound_off. The printout shows which one SoundButton picked.
		soundSprite.spriteNames.AddRange(new[] { "main_start_sound", "main_start_sound_off" });
		Add<SoundButton>(levelBase).soundButton = soundSprite;
		Add<BackButton>(levelBase).gameManager = levelBase;
		FaceBookUtil fb = Add<FaceBookUtil>(levelBase);
		fb.fbButton = Obj("fbButton", cam, false);
		Add<PingPongItweenScale>(fb.fbButton);
		gm.diamond = Obj("diamond", cam);
		Add<tk2dTextMesh>(Obj("num", Obj("diamondReward", cam, false)));
		GameObject buttons = Obj("ControlButtons", cam), buttons2 = Obj("ControlButtons2", cam);
		Bubble(Obj("left", buttons));
		Bubble(Obj("right", buttons));
		Bubble(Obj("jump", buttons2));
		Bubble(Obj("shoot", buttons2));
		LevelText levelText = Add<LevelText>(Obj("levelText", Obj("levelPanel", cam)));
		levelText.levelText = Add<tk2dTextMesh>(levelText.gameObject);

		Add<tk2dTileMap>(Obj("TileMap")).width = 200;
		// GameCommonVar.getCharacter finds the character by this name, and scripts reach its
		// CharacterHealth through that lookup.
		GameObject character = Obj("aCharacter");
		Add<CharacterHealth>(character);
		// Passed with every OnTriggerEnter below, as the collider that touched the trigger.
		Collider hitBox = Add<Collider>(Obj("HitBox", character));
		fellow.mario2Fellow = character.transform;
		// The scene's respawn point, which RespawnPoint.Respawn(null) looks up by type.
		Add<RespawnPoint>(Obj("respawn"));

		GameObject coins = Obj("coins");
		Add<JumpAllCoin>(coins);
		// Places the coins at x = 5, 5.5, 6 and 6.5 with y = 1, ahead of the character's starting
		// point.
		for (int i = 0; i < 4; i++) {
			GameObject coin = Obj("coin" + i, coins);
			coin.transform.position = new Vector3(5 + i * 0.5f, 1, 0);
			Add<EnableInScreenSprit>(coin);
			Add<tk2dSprite>(Obj("sprite", coin)).spriteNames.AddRange(new[] { "coin_01", "coin_02", "coin_03", "coin_04" });
		}

		// What the physics would touch, by x: a Teach trigger for running right, one for jumping, a nail.
		SortedList<float, GameObject> triggers = new SortedList<float, GameObject>();
		foreach (Teach.TeachType type in new[] { Teach.TeachType.right, Teach.TeachType.jump }) {
			GameObject trigger = Obj("teach_" + type);
			Add<Teach>(trigger).teachType = type;
			// Keys are x positions: 1 for the right trigger and 3 for the jump trigger.
			// SortedList.Add throws on a duplicate key, so no two triggers may share an x.
			triggers.Add(type == Teach.TeachType.right ? 1 : 3, trigger);
		}
		GameObject nail = Obj("nail");
		Add<Nail>(nail);
		Add<Collider>(nail);
		triggers.Add(4, nail);

		SpawnPool pool = Add<SpawnPool>(Obj("pool"));
		// The pool registers itself in PoolManager.Pools under this name on Awake, and the spawner
		// is given the same name.
		pool.poolName = "particles";
		ReallySimpleParticleSpawner spawner = Add<ReallySimpleParticleSpawner>(Obj("spawner"));
		spawner.poolName = "particles";
		spawner.prefab = Add<ParticleSystem>(Obj("spark", spawner.gameObject, false));

		GameObject omt = Obj("omt");
		OMT_CS tracker = Add<OMT_CS>(omt);
		tracker.waypointGroups.AddRange(new[] { Trail("A1", 0), Trail("A2", 3) });
		OMTSaveWaypointData_CSV_CS saver = Add<OMTSaveWaypointData_CSV_CS>(omt);
		OMTLoadWaypointData_CSV_CS loader = Add<OMTLoadWaypointData_CSV_CS>(omt);
		// The saver and the loader point at the same tracker and the same folder.
		saver.omtComponent = loader.omtComponent = tracker;
		saver.filePath = loader.filePath = folder;

		foreach (GameObject root in roots)
			root.SetActive(true);

		// Four seconds at 30 frames a second: the character runs right at 2 units a second.
		bool paused = false;
		for (int frame = 1; frame <= 120; frame++) {
			// Tick runs first, because it sets Time.deltaTime to 1/30 × Time.timeScale. Each frame
			// therefore moves the character 2/30 of a unit, or nothing while the time scale is 0.
			Engine.Tick(1f / 30);
			Vector3 pos = character.transform.position;
			character.transform.position = new Vector3(pos.x + 2 * Time.deltaTime, pos.y, pos.z);
			// A while loop fires every trigger passed in this frame, in x order, and removes each
			// one so it fires only once. The character reaches x = 1 near frame 15, x = 3 near
			// frame 45 and x = 4 near frame 60.
			while (triggers.Count > 0 && character.transform.position.x >= triggers.Keys[0]) {
				triggers.Values[0].SendMessage("OnTriggerEnter", hitBox);
				triggers.RemoveAt(0);
			}
			if (frame == 60)
				levelBase.SendMessage("toogleSound");
			if (frame == 70 || frame == 80) {
				levelBase.SendMessage("onBackButton");
				// Keeps a pause from either press, since the second press may undo the first.
				paused = paused || GameManager.s_GamePauseArg.Pause;
			}
		}

		// These are the friends the Facebook stub reports back for the app request.
		FB.pickedFriends.AddRange(new[] { "f1", "f2", "f3", "f4", "f5", "f6" });
		fb.ShareFacebook();
		fb.AskFacebookFriend();
		bool diamondShown = cam.transform.Find("diamondReward").gameObject.activeSelf;
		Ad.showInterstitialAD();

		saver.saveDataNOW = true;
		// Runs one frame so that the saver's Update can see saveDataNOW.
		Engine.Tick(1f / 30);
		// Emptied so that any group ids printed at the end came back through the loader.
		tracker.waypointGroups.Clear();
		loader.loadDataNow = true;
		// Gives the loader three seconds of frames to act on loadDataNow.
		for (int frame = 0; frame < 90; frame++)
			Engine.Tick(1f / 30);

		Console.WriteLine();
		Console.WriteLine("health: " + GameCommonVar.getCharacterHealth().health + " of " + GameCommonVar.getCharacterHealth().maxHealth);
		// isSoundOn reads as 1 when it was never saved.
		Console.WriteLine("sound on: " + PlayerPrefs.GetInt("isSoundOn", 1) + ", sprite id: " + soundSprite.spriteId + ", volume: " + AudioListener.volume);
		Console.WriteLine("paused by back button: " + paused + ", paused now: " + GameManager.s_GamePauseArg.Pause);
		Console.WriteLine("diamonds: " + PropManager.getTotalPropCount(PropManager.PropType.diamond) + ", reward shown: " + diamondShown);
		Console.WriteLine("character x: " + character.transform.position.x + ", camera x: " + cam.transform.position.x);
		Console.WriteLine("bubble: " + Teach.sCurrentTeachType + " \"" + Teach.sCurrentTeachPop.GetComponent<PopBubble>().text.text + "\"");
		// GetComponentInChildren returns the first coin's sprite.
		Console.WriteLine("level text: " + levelText.levelText.text.Trim() + ", coin sprite: " + coins.GetComponentInChildren<tk2dSprite>().spriteId);
		Console.WriteLine("file written: " + Path.Combine(folder, "Waypoint Data.csv") + ", groups loaded: " + string.Join(", ", tracker.waypointGroups.ConvertAll(g => g.id)));
		Console.WriteLine("particles spawned: " + pool.spawned.Count);
		Console.WriteLine("ads: own ad shown: " + cam.transform.Find("insertAd").gameObject.activeSelf + ", AdMob interstitials: " + InterstitialAd.shown);
	}
}
