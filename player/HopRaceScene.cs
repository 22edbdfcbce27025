// The HopRace scene: the objects the game's scripts find by name or tag, and the prefabs they
// instantiate. Prefabs are templates under the inactive "Prefabs" holder: active themselves, so their
// clones run, but neither found nor run where they are, as a prefab asset in Unity.
using System;
using UnityEngine;

public static class HopRaceScene
{
	/// <summary>
	/// When null, UDPConnectionGUI keeps its own broadcast address.
	/// </summary>
	public static string BroadcastAddress;
	public static string MasterServerAddress = "127.0.0.1";
	static Transform holder;

	/// <summary>
	/// Every object is built under inactive holders and fully wired before anything is activated,
	/// so Awake and Start only see finished objects. Engine must run before MenuUI, whose tour
	/// screen looks up the RaceStart template, and before Coms, whose Bluetooth link needs the frog
	/// templates.
	/// </summary>
	public static void Build()
	{
		// Every Prefab call parents to this holder, so it must be set first; it is not in the
		// activation list below, so the templates stay inert.
		holder = Scenes.Inactive("Prefabs").transform;
		GameObject camera = Scenes.Inactive("MainCamera");
		camera.tag = "MainCamera";
		Add(camera, typeof(Camera), typeof(AudioSource), typeof(CameraControl), typeof(CameraMenuControl));
		((CameraControl)camera.GetComponent(typeof(CameraControl))).fieldOfViews = new float[] { 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60, 60 };
		GameObject points = Scenes.Inactive("CameraPoints");
		for (int i = 0; i < 3; i++) Child(points, i.ToString());
		// The layout is a 480 by 320 screen throughout.
		GameObject intro = Gui(Scenes.Inactive("Intro"), 0, 0, 480, 320);
		Intro introScript = (Intro)Add(intro, typeof(Intro));
		introScript.img = Textures("intro", 1);
		introScript.backImg = Scenes.Texture("introBack", 480, 320);
		GameObject ink = Gui(Scenes.Inactive("Item_Ink"), 0, 0, 480, 320);
		ink.guiTexture.enabled = false;
		Add(ink, typeof(EffectsItemInk));
		GameObject bg = Gui(Scenes.Inactive("Bg"), 0, 0, 480, 320);
		GameObject bgm = Scenes.Inactive("BgmAudioSource"), menuBgm = Scenes.Inactive("MenuBgAudioSource");
		Add(bgm, typeof(AudioSource));
		Add(menuBgm, typeof(AudioSource));
		GameObject chalkboard = Scenes.Inactive("Chalkboard");

		GameObject ge = Scenes.Inactive("_GameEngine");
		GameEngine engine = (GameEngine)Add(ge, typeof(GameEngine));
		MenuController menu = (MenuController)Add(ge, typeof(MenuController));
		MultiPlayerController multi = (MultiPlayerController)Add(ge, typeof(MultiPlayerController));
		EffectSounds sounds = (EffectSounds)Add(ge, typeof(AudioSource), typeof(EffectSounds));
		BgmPlayer bgmPlayer = (BgmPlayer)Add(ge, typeof(BgmPlayer));
		((ItemIconControl)Add(ge, typeof(ItemIconControl))).icons = Icons();
		ItemCreateControl items = (ItemCreateControl)Add(ge, typeof(ItemCreateControl));
		Add(ge, typeof(Optimizer));
		((Timer)Add(ge, typeof(Timer))).enabled = false;
		sounds.effect = Clips("effect", 25);
		sounds.item = Clips("item", 9);
		bgmPlayer.audios = Clips("BGM_", 5);
		bgmPlayer.menuBG = Scenes.Blank<AudioClip>("menuBG");

		engine.chalkboard = chalkboard;
		Engine(engine);
		items.items = items.itemsMulti = Items();
		menu.MenuUI = MenuUI();
		menu.Popups = new[] {
			Screen("Popup_Quit", true, "popupNew popupNo"), Screen("Popup_QuitTour", true, "popupNew popupNo"),
			Screen("Popup_Settings", true, "popupSettingsYes popupSettingsNo"), Screen("Popup_ResetData", true, "popupResetData popupSettingsNo"),
			Screen("Popup_TryagainTour", true, "popupTryagainTour popupTryagainTourCancel") };
		multi.Coms = Coms();
		multi.Pages = Pages();

		// Activated last and together; the "Prefabs" holder is left out.
		foreach (GameObject go in new[] { camera, points, intro, ink, bg, bgm, menuBgm, chalkboard, ge }) go.SetActive(true);
	}

	// ---- the GameEngine's prefabs and art ----
	static void Engine(GameEngine e)
	{
		GameObject list = Prefab("PlayerList");
		// Slots 13 px apart: y 155, 142, 129, 116.
		for (int i = 0; i < 4; i++) ((PlayerListSub)Add(Text(list, "Slot" + i, 10, 155 - 13 * i).gameObject, typeof(PlayerListSub))).slotId = i;
		GameObject lap = Prefab("Lap", typeof(GUIText));
		lap.guiText.text = "Lap 1/1";
		lap.guiText.pixelOffset = new Vector2(10, 300);
		GameObject watch = Prefab("StopWatch", typeof(GUIText), typeof(StopWatch));
		watch.guiText.pixelOffset = new Vector2(380, 300);
		GameObject placing = Gui(Prefab("Placing", typeof(GUITexture), typeof(ViewPlacing)), 140, 100, 200, 120);
		placing.GetComponent<ViewPlacing>().img = Textures("placing", 4);
		e.GameUI = new[] { list, lap, watch, placing };
		e.Tracks = new GameEngine.Track_data[12];
		// Track numbers run 1 to 12, index 0 holding Track1.
		for (int i = 0; i < e.Tracks.Length; i++) e.Tracks[i] = Track(i + 1);
		e.frogs = new GameObject[3];
		e.frogSkins = new GameEngine.frogSkin_data[3];
		GameObject wrongWay = Gui(Prefab("WrongWay"), 140, 200, 200, 60), net = Prefab("FrogNet", typeof(MeshRenderer)), swet = Prefab("Swet");
		swet.tag = "Swet";
		GameObject[] magic = new GameObject[11];
		for (int i = 0; i < magic.Length; i++) { magic[i] = Prefab("Magic" + i, typeof(MeshRenderer)); magic[i].tag = "ItemEffects"; }
		for (int i = 0; i < 3; i++)
		{
			// A string plus a char concatenates, giving "Frog_A", "Frog_B" and "Frog_C".
			e.frogs[i] = Frog("Frog_" + "ABC"[i], wrongWay, net, swet, magic);
			e.frogSkins[i] = new GameEngine.frogSkin_data { name = "frog_" + "ABC"[i], skin = Textures("frog_" + "ABC"[i], 8) };
		}
		e.Floor = null;
		e.floorlightmap = Scenes.Texture("floorlightmap", 256, 256);
		e.cameraFollower = Prefab("CameraFollower", typeof(FlythoughController));
		e.trackViewPoints = Prefab("TrackViewPoints");
		// 1.57 is about a quarter turn, so the four points ring the track 50 out and 20 up: about
		// (0, 20, 50), (50, 20, 0), (0, 20, -50), (-50, 20, 0).
		for (int i = 0; i < 4; i++) Child(e.trackViewPoints, "ViewPoint" + i).transform.localPosition = new Vector3(Mathf.Sin(i * 1.57f) * 50f, 20f, Mathf.Cos(i * 1.57f) * 50f);
		e.itemBox = Gui(Prefab("ItemBox"), 170, 0, 67, 190);
		GameObject raceStart = Gui(Prefab("RaceStart", typeof(GUITexture), typeof(RaceStart)), 190, 110, 100, 100);
		raceStart.GetComponent<RaceStart>().img = Textures("count", 4);
		// The right pad at x 358 ends at 479, inside the 480 px width.
		e.dePad = DPad("DPadLeft", 0, typeof(DPadControl), raceStart);
		e.dePadRight = DPad("DPadRight", 358, typeof(DPadControlRight), raceStart);
		e.fireWorks = new[] { Prefab("FireWork1", typeof(MeshRenderer)), Prefab("FireWork3", typeof(MeshRenderer)), Prefab("FireWork5", typeof(MeshRenderer)) };
		e.lockSign = Prefab("LockSign", typeof(MeshRenderer));
		e.lockSignlightmap = Scenes.Texture("lockSignlightmap", 256, 256);
		e.popUpNotices = new[] { Gui(Prefab("WaitingFinish", typeof(GUIText))), Gui(Prefab("PlayerLeft", typeof(GUIText))),
			Gui(Prefab("HostLeft", typeof(GUIText))), Gui(Prefab("WaitingMsg", typeof(GUIText))), Gui(Prefab("DefferentVersion", typeof(GUITexture), typeof(DefferentVersion)), 140, 100, 200, 120) };
		e.skyBoxes = new Material[5];
		// Five skyboxes, the range OLstartMultiPlayer draws from.
		for (int i = 0; i < 5; i++) e.skyBoxes[i] = Scenes.Blank<Material>(new[] { "japan", "Paris", "newyork", "london", "korea" }[i]);
		e.terrainsFull = Prefab("Terrains");
		Child(e.terrainsFull, "floor", typeof(MeshRenderer));
		e.terrainsLite = Prefab("Terrain_lite");
		e.tutorial = TutorialPrefab();
	}

	// The tutorial: its Net box point on track 1's right edge (between waypoints 10 and 11), and its step
	// pages in Tutorial's order, each a panel with tutorial buttons (button 0 placed by TutorialSub).
	static GameObject TutorialPrefab()
	{
		GameObject t = Prefab("Tutorial", typeof(Tutorial));
		Tutorial tu = t.GetComponent<Tutorial>();
		tu.itemPoint = Prefab("TutorialItemPoint");
		// Track 1 has s 22 and h 11, so x 22 is its right edge; waypoints 10 and 11 sit there at z
		// 3.67 and 0.
		tu.itemPoint.transform.position = new Vector3(22f, 0f, 1f);
		tu.Pages = new[] { Page("Dpad", 0, 180, 107, 40), Page("Tilt", 0, 180, 107, 40), Page("GetItem", 0, 180, 107, 40), Page("ClickItem", 405, 140, 75, 56),
			Page("GoodJob", 120, 100, 100, 40, "tutorialRace", 260, 100, 100, 40, "tutorialMainMenu"), Page("UseItem", 190, 130, 100, 60) };
		return t;
	}

	// A page "Tutorial_<name>" and its buttons (x y w h, and an act unless it is the page's name).
	static GameObject Page(string name, params object[] b)
	{
		GameObject p = Gui(Prefab("Tutorial_" + name, typeof(TutorialSub)), 90, 230, 300, 80);
		// Arguments come in fives, the fifth an act; a lone group of four still makes one button,
		// as (4 + 1) / 5 is 1, and ten make two.
		GameObject[] btns = new GameObject[(b.Length + 1) / 5];
		for (int i = 0; i < btns.Length; i++)
		{
			string act = b.Length > i * 5 + 4 ? (string)b[i * 5 + 4] : name;
			btns[i] = Gui(Button(p, act, act, 0, false), (int)b[i * 5], (int)b[i * 5 + 1], (int)b[i * 5 + 2], (int)b[i * 5 + 3]);
			btns[i].GetComponent<TouchEvent>().eventMode = TouchEvent.eventModes.tutorial;
		}
		p.GetComponent<TutorialSub>().btns = btns;
		return p;
	}

	// ---- the race: tracks, frogs, D-pad, items ----
	// Track n: a square loop, side 20 + 2n, driven clockwise from the middle of its left edge. The ground is a
	// ring of "Track" boxes 8 wide, with "OutOfTrack" boxes inside and round it; the start lanes cross the left
	// edge at z 0, the waypoints (every 4 or less) follow the centre line, the finish line lies just behind the lanes.
	static GameEngine.Track_data Track(int n)
	{
		// Track 1: s 22, h 11. The centre line runs x 0 to s and z -h to h; each Track box is 8
		// wide on it, so the road reaches 4 to either side.
		float s = 20 + 2 * n, h = s / 2;
		GameObject track = Prefab("Track" + n), start = Prefab("StartPoints" + n), way = Prefab("WayPoints" + n), items = Prefab("ItemPoints" + n);
		Box(track, "Track", 0, 0, 8, s + 8);
		Box(track, "Track", s, 0, 8, s + 8);
		Box(track, "Track", s / 2, h, s + 8, 8);
		Box(track, "Track", s / 2, -h, s + 8, 8);
		// Fills the hole exactly: s - 8 spans x 4 to s - 4, the ring's inner edges.
		Box(track, "OutOfTrack", s / 2, 0, s - 8, s - 8);
		// Outer boxes 20 thick start at the road's outer edge (x -4 and s + 4); the side ones are
		// s + 48 long so they also cover the corners.
		Box(track, "OutOfTrack", -14, 0, 20, s + 48);
		Box(track, "OutOfTrack", s + 14, 0, 20, s + 48);
		Box(track, "OutOfTrack", s / 2, h + 14, s + 8, 20);
		Box(track, "OutOfTrack", s / 2, -h - 14, s + 8, 20);
		// Lanes at x -3, -1, 1 and 3, 2 apart inside the 8-wide road.
		for (int i = 0; i < 4; i++) Child(start, "Start" + (i + 1)).transform.localPosition = new Vector3(i * 2f - 3f, 0f, 0f);
		Vector3[] corners = { new Vector3(0, 0, 0), new Vector3(0, 0, h), new Vector3(s, 0, h), new Vector3(s, 0, -h), new Vector3(0, 0, -h), new Vector3(0, 0, 0) };
		int w = 0;
		for (int c = 0; c < 5; c++)
		{
			// k steps keep waypoints at most 4 apart; track 1's sides take 3, 6, 6, 6 and 3 steps.
			int k = Mathf.CeilToInt(Vector3.Distance(corners[c], corners[c + 1]) / 4f);
			// The last step of the last side is the start itself, so it is skipped: track 1 ends
			// with WayPoint22, 23 in all, and WayPoint0 is the first step after the start.
			for (int j = 1; j <= k && !(c == 4 && j == k); j++)
				Child(way, "WayPoint" + w++, typeof(WaypointHandler)).transform.localPosition = Vector3.Lerp(corners[c], corners[c + 1], (float)j / k);
		}
		// Three on the top edge and three on the bottom, 3 apart about the middle: for track 1, x
		// 8, 11 and 14.
		for (int i = 0; i < 6; i++) Child(items, "ItemPoint" + i).transform.localPosition = i < 3 ? new Vector3(s / 2 + 3 * (i - 1), 0, h) : new Vector3(s / 2 + 3 * (i - 4), 0, -h);
		GameObject finish = Prefab("FinishLine" + n, typeof(BoxCollider), typeof(FinishLine));
		// Just behind the lanes at z 0; the trigger is as wide as the road, spans y -1 to 3 and
		// lets frogs pass through.
		finish.transform.localPosition = new Vector3(0f, 1f, -1.75f);
		finish.GetComponent<BoxCollider>().size = new Vector3(8f, 4f, 0.5f);
		finish.GetComponent<BoxCollider>().isTrigger = true;
		GameObject map = Prefab("MiniMap" + n, typeof(MiniMap));
		MiniMap mm = map.GetComponent<MiniMap>();
		mm.dots = Textures("dot", 2);
		mm.frogs = new MiniMap.frog_default[4];
		// Lane dots at x 400, 402, 404 and 406, y 250, 5 px square.
		for (int i = 0; i < 4; i++) mm.frogs[i] = new MiniMap.frog_default { lane = Gui(Child(map, "Lane" + (i + 1)), 400 + i * 2, 250, 5, 5).guiTexture };
		return new GameEngine.Track_data { name = "Track" + n, track = track, track2 = track, startpoints = start, waypoints = way, itempoints = items,
			minimap = map, finishline = finish, lightmap = Scenes.Texture("lightmap" + n, 256, 256), mapScale = 2f };
	}

	// A ground box of the track, its top at y 0.
	static GameObject Box(GameObject parent, string tag, float x, float z, float sx, float sz)
	{
		GameObject b = Child(parent, tag, typeof(BoxCollider));
		// Unity throws on a tag the project does not define, so every tag used here must exist
		// there.
		b.tag = tag;
		b.transform.localPosition = new Vector3(x, -0.5f, z);
		b.GetComponent<BoxCollider>().size = new Vector3(sx, 1f, sz);
		return b;
	}

	// A frog model: child 0 its aim target, a collider that sinks 0.1 into the ground, its effects and name tag.
	static GameObject Frog(string name, GameObject wrongWay, GameObject net, GameObject swet, GameObject[] magic)
	{
		GameObject frog = Prefab(name, typeof(Animation), typeof(Rigidbody), typeof(BoxCollider), typeof(AudioSource), typeof(ItemController),
			typeof(FrogController), typeof(FrogPlayer), typeof(FrogAI), typeof(TargetControl));
		frog.tag = "Frog";
		BoxCollider box = frog.GetComponent<BoxCollider>();
		box.center = new Vector3(0f, 0.4f, 0f);
		box.size = new Vector3(0.8f, 1f, 0.8f);
		// Must stay the first Child call, as the aim target is child 0.
		GameObject aim = Gui(Child(frog, "AimTarget", typeof(AimTargetControl)), 0, 0, 64, 64);
		aim.tag = "AimTarget";
		FrogController fc = frog.GetComponent<FrogController>();
		fc.rendObj = Child(frog, "body", typeof(MeshRenderer));
		Child(frog, "Eyes", typeof(MeshRenderer), typeof(FrogEyeTexAni));
		GameObject effects = Child(frog, "Effects", typeof(ItemEffectCreator));
		ItemEffectCreator iec = effects.GetComponent<ItemEffectCreator>();
		iec.magicEffects = magic;
		iec.blockPos = Child(effects, "BlockPos");
		ItemController ic = frog.GetComponent<ItemController>();
		ic.nameTag = Gui(Child(frog, "NameTag", typeof(GUIText), typeof(NameTag)));
		ic.frogNet = net;
		FrogPlayer fp = frog.GetComponent<FrogPlayer>();
		fp.wrongWayPreFeb = wrongWay;
		fp.swetPrefab = swet;
		fp.frogEffectPosition = Child(frog, "EffectPosition");
		// The control scripts start disabled on the template, and Unity copies that state to each
		// clone.
		foreach (Type t in new[] { typeof(FrogController), typeof(FrogPlayer), typeof(FrogAI), typeof(TargetControl) }) ((Behaviour)frog.GetComponent(t)).enabled = false;
		return frog;
	}

	// A D-pad: the pad and its "Hop" and "Leap" areas, dimmed before the start, when it brings the countdown.
	static GameObject DPad(string name, float x, Type control, GameObject raceStart)
	{
		// 72.6 + 48.4 is the pad's 121 px; Hop always takes the side nearer the screen edge.
		GameObject pad = Gui(Prefab(name, control, typeof(DPadInitialControl)), x, 0, 121, 176);
		pad.GetComponent<DPadInitialControl>().raceStart = raceStart;
		bool right = control == typeof(DPadControlRight);
		Gui(Child(pad, "Hop"), right ? x + 48.4f : x, 0, 72.6f, 176);
		Gui(Child(pad, "Leap"), right ? x : x + 72.6f, 0, 48.4f, 176);
		return pad;
	}

	/// <summary>
	/// Shared by Items and Icons, so index i is the same item in both.
	/// </summary>
	static readonly string[] itemNames = { "CureAll", "Little", "Net", "SpeedDown", "SpeedUp", "Super", "Ink", "Block" };

	// The item boxes, in ItemCreateControl's order, and their HUD icons.
	static GameObject[] Items()
	{
		GameObject[] a = new GameObject[8];
		for (int i = 0; i < 8; i++)
		{
			a[i] = Prefab(itemNames[i], typeof(BoxCollider), typeof(MeshRenderer));
			a[i].tag = "Item";
			BoxCollider c = a[i].GetComponent<BoxCollider>();
			c.isTrigger = true;
			// The default one-unit box, lifted half a unit, stands from y 0 to 1 on the road.
			c.center = new Vector3(0f, 0.5f, 0f);
		}
		return a;
	}

	static GameObject[] Icons()
	{
		GameObject[] a = new GameObject[8];
		for (int i = 0; i < 8; i++) a[i] = Gui(Prefab("Icon_" + itemNames[i], typeof(ItemIconClickControl)), 0, 0, 56, 56);
		return a;
	}

	// ---- MenuController's screens ----
	static GameObject[] MenuUI()
	{
		// The array index, not the build order, places a screen; 4 is built after 5 but still
		// fills slot 4.
		GameObject[] ui = new GameObject[25];
		GameObject main = ui[0] = Screen("MainMenu", false, "race multiPlayer option help", typeof(MainMenu));
		MainMenu mm = main.GetComponent<MainMenu>();
		mm._exit = Gui(Prefab("Exit", typeof(MainMenuPopup)), 140, 100, 200, 120);
		MainMenuPopup exit = mm._exit.GetComponent<MainMenuPopup>();
		exit.quitButton = Gui(Child(mm._exit, "quit"), 160, 110, 70, 30).guiTexture;
		exit.closeButton = Gui(Child(mm._exit, "close"), 250, 110, 70, 30).guiTexture;
		mm._more = Gui(Prefab("More", typeof(MainMenuPopup)), 140, 100, 200, 120);
		mm._more.GetComponent<MainMenuPopup>().closeButton = mm._more.guiTexture;
		mm.aniObj = Decor("MainAni", "E0 T0 T2 T4 T5");
		mm.newMark = Badge(main, "NewMark", 130);
		GameObject race = ui[1] = Screen("RaceMenu", false, "singleRace tour main", typeof(RaceMenu));
		RaceMenu rm = race.GetComponent<RaceMenu>();
		rm.newTrack = Badge(race, "NewTrack", 130);
		rm.newTour = Badge(race, "NewTour", 290);
		rm.decoEffects = Decor("RaceAni", "E1 E0");
		Add(race, typeof(AdControl));
		GameObject select = ui[2] = Screen("SelectTrack", false, "selectTrack race nextTrack prevTrack", typeof(SelectTrack));
		SelectTrack st = select.GetComponent<SelectTrack>();
		st.subs = new[] { Text(select, "TrackName", 20, 140).gameObject, Sub(select, 0), Sub(select, 1), Sub(select, 2), Sub(select, 3),
			Gui(Child(select, "TrackMap"), 180, 76, 100, 94), Gui(Child(select, "TrackStars"), 340, 76, 100, 30) };
		st.mapImg = Textures("map", 12);
		st.starImg = Textures("star", 4);
		ui[3] = Screen("RaceGo", false, "raceStart race");
		ui[5] = Screen("Option", false, "myFrog settings difficulty statsLocal statsWorld main", typeof(OptionAniEffects));
		ui[5].GetComponent<OptionAniEffects>().obj = Decor("OptionAni", "E0 T6 T7");
		Add(ui[5], typeof(AdControl));
		// Nine "-" leave slots 0 to 8 free, so tryAgain lands in slot 9 at x 20, y 76, and main in
		// slot 11 at x 340.
		ui[4] = Screen("RaceResult", false, "- - - - - - - - - tryAgain raceStartNextTrack main", typeof(RaceResult));
		ResultRows(ui[4]);
		GameObject frog = ui[6] = Screen("MyFrog", false, "nextFrog saveFrog option - selectFrog prevFrog", typeof(MyFrog));
		MyFrog mf = frog.GetComponent<MyFrog>();
		mf.frogs = new[] { Child(frog, "Frog0", typeof(MeshRenderer)), Child(frog, "Frog1", typeof(MeshRenderer)), Child(frog, "Frog2", typeof(MeshRenderer)) };
		mf.plane = Child(frog, "Plane", typeof(MeshRenderer));
		mf.frogWire = Gui(Child(frog, "FrogWire"), 340, 140, 100, 100);
		mf.next = Gui(Sub(frog, 0), 10, 110, 100, 95);
		mf.wireImg = Textures("wire", 3);
		mf.lightMap = Textures("frogLightmap", 3);
		mf.skins = Textures("skinIcon", 8);
		mf.nextImg = Textures("next", 2);
		mf.skinOver = Scenes.Texture("skinOver", 70, 70);
		mf.menuSkin = Scenes.Skin("menuSkin");
		ui[7] = Screen("InvitationCard", true, "invitationAccept invitationDecline");
		ui[8] = Settings();
		ui[9] = Screen("StatsLocal", false, "- resetData option", typeof(StatsLocal));
		StatsLocal sl = ui[9].GetComponent<StatsLocal>();
		sl.txt = new GUIText[5];
		for (int i = 0; i < 5; i++) sl.txt[i] = Text(ui[9], "Count" + i, 20 + i * 90, 300);
		sl.menuSkin = Scenes.Skin("menuSkin");
		sl.menuSkin2 = Scenes.Skin("menuSkin2");
		sl.imgs = Textures("star", 4);
		ui[10] = Screen("StatsWorld", false, "- - option", typeof(StatsWorld));
		ui[10].GetComponent<StatsWorld>().menuSkin = Scenes.Skin("menuSkin");
		GameObject diff = ui[11] = Screen("Difficulty", false, "difficultyEasy difficultyMedium difficultyHard difficultySave option", typeof(Difficulty));
		Difficulty d = diff.GetComponent<Difficulty>();
		d.subs = new GameObject[0];
		d.marks = new[] { Gui(Child(diff, "MarkEasy"), 125, 268, 20, 30), Gui(Child(diff, "MarkMedium"), 285, 268, 20, 30), Gui(Child(diff, "MarkHard"), 445, 268, 20, 30) };
		ui[12] = Screen("PauseMenu", false, "- - pauseOn");
		// Slot 1 at x 180, beside pauseOn in slot 2.
		Button(ui[12], "AudioOn", "AudioOnOff", 1, false).AddComponent(typeof(AudioOnOffControl));
		AudioOnOffControl audioOn = ui[12].transform.Find("AudioOn").GetComponent<AudioOnOffControl>();
		audioOn.audioOn = Scenes.Texture("audioOn", 40, 40);
		audioOn.audioOff = Scenes.Texture("audioOff", 40, 40);
		ui[13] = Screen("PauseMenu_1", false, "pauseOff pauseNew pauseMain pauseSettings");
		ui[14] = Screen("PauseMenu_2", false, "- - - - - - - - - - - - pauseOff pauseNew pauseMain");
		ui[15] = Tour();
		ui[16] = Screen("Help", false, "tutorial magicItems rules origami main");
		Add(ui[16], typeof(AdControl));
		ui[17] = Gui(Screen("MagicItems", false, "- - help"), 0, 0, 480, 320);
		ui[18] = Pages("Rules", "rules");
		ui[19] = Pages("Origami", "origami");
		ui[20] = Screen("PauseMenu_3", false, "pauseOff pauseMain");
		ui[21] = TourResult();
		GameObject wifi = ui[22] = Screen("ResultMenu_Wifi", false, "- - - - - - - - - tryAgain multiPlayer_backToLobby blueTooth_backToMain", typeof(ResultMenu_Wifi));
		ResultMenu_Wifi rw = wifi.GetComponent<ResultMenu_Wifi>();
		rw.tryAgain = Sub(wifi, 0);
		rw.MainMenu = Sub(wifi, 1);
		rw.MainMenu2 = Sub(wifi, 2);
		ui[23] = Gui(Prefab("UnlockTrack"), 140, 100, 200, 120);
		ui[24] = Gui(Prefab("NoUnlock"), 140, 100, 200, 120);
		// Twenty entries cover screens 0 to 19; null ones, and 20 to 24, get no BackControl.
		string[] back = { null, "main", "race", "race", null, "main", "option", null, "option", "option", "option", "option", null, null, null, "main", "main", "help", "help", "help" };
		for (int i = 0; i < back.Length; i++) if (back[i] != null) ((BackControl)Add(ui[i], typeof(BackControl))).act = back[i];
		return ui;
	}

	static GameObject Settings()
	{
		// The "-" in slots 0, 3 and 6 keep column x 20 free for the three sliders placed below, at
		// y 268, 204 and 140.
		GameObject s = Screen("Settings", false, "- dPadLeft dPadRight - resetYes resetNo - SettingSave option clearData");
		Gui(Child(s, "dpad_mark"), 275, 115, 25, 25);
		Gui(Child(s, "reset_mark"), 271, 64, 25, 25);
		string[] names = { "Sound_BG", "Sound_FX", "Tilt" }, sliders = { "BG_slider", "FX_slider", "Tilt_slider" }, acts = { "BG", "FX", "Tilt" };
		for (int i = 0; i < 3; i++)
		{
			GameObject bar = Gui(Child(s, names[i]), 20, 268 - 64 * i, 110, 30);
			// The widget starts at the bar's left end.
			GameObject widget = Gui(Child(bar, sliders[i]), 20, 268 - 64 * i, 10, 30);
			SliderControl sc = (SliderControl)Add(widget, typeof(SliderControl));
			sc.sliderBar = bar.guiTexture;
			sc.sliderWidget = widget.guiTexture;
			sc.aniFrog = Scenes.Texture("aniFrog", 10, 30);
			sc.defaultFrog = Scenes.Texture("defaultFrog", 10, 30);
			sc.action = acts[i];
		}
		return s;
	}

	// The tournament screen: the cup picker (its chart: name, map, trophy, stars) and the bracket (round 1 outside, the final four in the middle);
	// also the round banner RaceStart shows before a tour race.
	static GameObject Tour()
	{
		GameObject t = Screen("Tournament", false, "- - - - - - - - - main", typeof(Tournament));
		Tournament tour = t.GetComponent<Tournament>();
		GameObject chart = tour.chart = Child(t, "Chart");
		tour.failedMark = Prefab("FailedMark", typeof(GUIText));
		tour.failedMark.guiText.text = "X";
		tour.tourName = Text(chart, "TourName", 20, 300);
		tour.miniMap = Gui(Child(chart, "TourMap"), 180, 140, 100, 94).guiTexture;
		tour.trophy = Gui(Child(chart, "Trophy"), 20, 140, 60, 60).guiTexture;
		tour.trackRecord = Gui(Child(chart, "TourStars"), 340, 140, 100, 30).guiTexture;
		tour.mapImg = Textures("map", 12);
		tour.TrophyImg = Textures("trophy", 3);
		tour.starImg = Textures("star", 4);
		// TourPrev runs prevTour from slot 12 (x 20, y 12), TourNext runs nextTour from slot 14 (x
		// 340).
		GameObject news = Screen("TourNew", false, "- - - - - - - - - - - - TourPrev:prevTour startTour TourNext:nextTour");
		tour.subs = new[] { Gui(Prefab("TourLocked"), 140, 100, 200, 120), news, Screen("TourCurrent", false, "- - - - - - - - - - - - tryagainTour startTour"),
			Gui(Screen("TourFailed", false, "- - - - - - - - - - - - - tryagainTourFinal"), 300, 12, 160, 30), Gui(Screen("TourWinner", false, "- - - - - - - - - - - - - tourMainMenu"), 300, 12, 160, 30),
			Round("Round1", 16, 25, 250, 24, true), Round("Round2", 8, 115, 238, 48, true), Round("Round3", 4, 200, 250, 20, false), Round("RoundFinal", 4, 200, 130, 20, false) };
		GameObject banner = Prefab("TourRound", typeof(TourRound));
		banner.GetComponent<TourRound>().tourRound = Text(banner, "RoundText", 180, 220);
		// Looks up the RaceStart template, so Engine must have built it first.
		holder.Find("RaceStart").GetComponent<RaceStart>().tourRound = banner;
		return t;
	}

	// A round of the bracket: names down a column at x, or split, the second half mirrored on the right (placed from
	// the 3/4 line, so MenuController's failed mark, 360 px on, falls on the name).
	static GameObject Round(string name, int players, float x, float y, float step, bool split)
	{
		GameObject r = Prefab(name);
		for (int i = 0; i < players; i++)
		{
			bool right = split && i >= players / 2;
			// The right half is set 0.75 of the width over, 360 px on a 480 px screen, so its
			// offset 40 - x puts it at 400 - x: Round1's right names at 375 against the left ones
			// at 25, rows 24 apart from y 250.
			GUIText t = Text(r, name + "_" + i, right ? 400 - x - 360 : x, y - (split ? i % (players / 2) : i) * step);
			if (right) t.transform.localPosition = new Vector3(0.75f, 0f, 0f);
		}
		return r;
	}

	// The result of a tour race: the placings, then back to the bracket or the main menu.
	static GameObject TourResult()
	{
		GameObject s = Screen("ResultMenu", false, "- - - - - - - - - - tour main", typeof(RaceResult));
		ResultRows(s);
		return s;
	}

	// RaceResult's four rows: the place (its fixed text), name, time and online points.
	static void ResultRows(GameObject s)
	{
		RaceResult rr = s.GetComponent<RaceResult>();
		rr.raceResult = new RaceResult.raceResult_data[4];
		for (int i = 0; i < 4; i++)
		{
			// Rows 30 apart from y 260; columns at x 40, 100, 260 and 380.
			rr.raceResult[i] = new RaceResult.raceResult_data { placing = Text(s, "Placing" + i, 40, 260 - i * 30), name = Text(s, "Name" + i, 100, 260 - i * 30),
				record = Text(s, "Record" + i, 260, 260 - i * 30), point = Text(s, "Point" + i, 380, 260 - i * 30) };
			rr.raceResult[i].placing.text = new[] { "1st", "2nd", "3rd", "4th" }[i];
		}
	}

	static GameObject Pages(string name, string act)
	{
		GameObject p = Gui(Screen(name, false, act + "Prev " + act + "Next help", typeof(SubNavi)), 0, 0, 480, 320);
		SubNavi sn = p.GetComponent<SubNavi>();
		sn.Imgs = Textures(name, 3);
		sn.prev = Sub(p, 0);
		sn.next = Sub(p, 1);
		return p;
	}

	// ---- MultiPlayerController's connections and pages ----
	static GameObject[] Coms()
	{
		// Coms index 0, 1 and 2 are WiFi, Bluetooth and online, in that order.
		GameObject wifi = Prefab("WiFi_UDP", typeof(NetworkView), typeof(UDPConnectionGUI), typeof(NetworkLevelLoad), typeof(KnowFrogAnimation), typeof(SetupItemsNet), typeof(SetupItemEffectNet));
		if (BroadcastAddress != null) wifi.GetComponent<UDPConnectionGUI>().ip_broadcast = BroadcastAddress;
		return new[] { wifi,
			BlueTooth(),
			Prefab("Online", typeof(NetworkView), typeof(OnLine_MasterServer), typeof(OnLine_NetworkLevelLoad), typeof(KnowFrogAnimation), typeof(SetupItemsNet), typeof(SetupItemEffectNet)) };
	}

	// The Bluetooth link: BlueToothTest (the PC build's link over the Unity network) beside the scripts
	// BlueToothEntry's NetworkView carries; the frogs' name tags drawn by OnGUI (NameTag is removed in Bluetooth play).
	static GameObject BlueTooth()
	{
		// Walks the holder's direct children, so the frog templates must exist already; each needs
		// a "NameTag" child, or Find returns null.
		foreach (Transform t in holder) if (t.gameObject.tag == "Frog") Add(t.Find("NameTag").gameObject, typeof(NameTagBT));
		return Prefab("BlueTooth", typeof(NetworkView), typeof(BlueToothEntry), typeof(BlueTooth_NetworkLevelLoad), typeof(BTKnowFrogAnimation), typeof(BTSetupItemsNet), typeof(BTSetupItemEffectNet), typeof(BlueToothTest));
	}

	static GameObject[] Pages()
	{
		GUISkin skin = Scenes.Skin("menuSkin");
		GameObject lobby = MP("GameLobby", "- createRoom joinRoom - - - - - - - - - backToMultiplayerMain", typeof(GameLobby));
		GameLobby gl = lobby.GetComponent<GameLobby>();
		gl.menuSkin = skin;
		gl.skins = Textures("lobbySkin", 3);
		gl.bgLine = Scenes.Texture("bgLine", 480, 30);
		gl.arrows = Gui(Child(lobby, "Arrows"), 440, 140, 30, 60);
		GameObject room = MP("GameRoom", "- ready cancelRoom", typeof(GameRoom));
		GameRoom gr = room.GetComponent<GameRoom>();
		gr.menuSkin = skin;
		gr.roomId = Text(room, "RoomId", 20, 300).gameObject;
		gr.trackName = Text(room, "RoomTrack", 180, 300).gameObject;
		gr.startBtn = Sub(room, 0);
		gr.cancelBtn = Sub(room, 1);
		gr.waitingMsg = Text(room, "WaitingMsg", 180, 200).gameObject;
		gr.miniMap = Gui(Child(room, "RoomMap"), 340, 140, 100, 94).guiTexture;
		gr.mapImg = Textures("map", 12);
		GameObject create = MP("CreateRoom", "- selectTrack backToLobby", typeof(CreateRoom));
		CreateRoom cr = create.GetComponent<CreateRoom>();
		cr.menuSkin = skin;
		cr.skins = gl.skins;
		GameObject server = MP("OnlineLoginServer", "", typeof(OnlineLoginServer));
		OnlineLoginServer ols = server.GetComponent<OnlineLoginServer>();
		ols.connecting = Gui(Child(server, "Connecting"), 140, 140, 200, 40);
		ols.failed = Gui(Child(server, "Failed"), 140, 80, 200, 40);
		GameObject login = MP("OnlineLogin", "onlineLoginBtn onlineRemember onlineNew main", typeof(OnlineLogin));
		OnlineLogin ol = login.GetComponent<OnlineLogin>();
		ol.menuSkin = skin;
		ol.rememberMark = Gui(Child(login, "RememberMark"), 300, 268, 20, 30);
		GameObject register = MP("OnlineNew", "onlineNewBtn onlineLogin", typeof(OnlineNew));
		register.GetComponent<OnlineNew>().menuSkin = skin;
		GameObject servers = MP("OnlineServerList", "onlineServer main", typeof(OnlineServerList));
		OnlineServerList osl = servers.GetComponent<OnlineServerList>();
		osl.menuSkin = skin;
		osl.server = MasterServerAddress;
		return new[] { MP("MultiPlayer", "wifi bluetooth online backToRace"), lobby, create, room,
			MP("OnlineLobby", "onlineGameLobby backToMultiplayerMain"), server, login, register, servers, MP("OnlineInfo", "onlineInfoPage"),
			MP("OnlineInfoIcon", "- - - - - - - - - - - - - - onlineInfoIcon", typeof(OnlineLoginUpdate)) };
	}

	static GameObject MP(string name, string buttons, params Type[] types)
	{
		GameObject p = Screen(name, false, buttons, types);
		// true takes in inactive children too, so every button of the page is switched to
		// multiPlayer mode.
		foreach (TouchEvent te in p.GetComponentsInChildren(typeof(TouchEvent), true)) te.eventMode = TouchEvent.eventModes.multiPlayer;
		return p;
	}

	// ---- building blocks ----
	// A screen prefab with its TouchEvent buttons ("act" or "Name:act"; "-" leaves a slot empty), laid out
	// three to a row from the top left, apart by more than TouchEvent's touch margin.
	static GameObject Screen(string name, bool popUp, string buttons, params Type[] types)
	{
		GameObject s = Prefab(name, types);
		// Empty entries are dropped, so "" makes no buttons; "-" still counts, so a button's slot
		// is its place in the string.
		string[] b = buttons.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		for (int i = 0; i < b.Length; i++)
		{
			if (b[i] == "-") continue;
			string[] na = b[i].Split(':');
			// A plain act is both the button's name and its act.
			Button(s, na[0], na[na.Length - 1], i, popUp);
		}
		return s;
	}

	static GameObject Button(GameObject screen, string name, string act, int slot, bool popUp)
	{
		// Three columns at x 20, 180 and 340, rows 64 px down from y 268: slot 4 is at x 180, y
		// 204.
		GameObject b = Gui(Child(screen, name), 20 + 160 * (slot % 3), 268 - 64 * (slot / 3), 100, 30);
		TouchEvent te = (TouchEvent)Add(b, typeof(TouchEvent));
		te.act = act;
		te.PopUp = popUp;
		te.guiMode = TouchEvent.guiModes.guiTexture;
		te.audioClip = TouchEvent.audioData.menu;
		return b;
	}

	// The n-th TouchEvent button of a screen.
	static GameObject Sub(GameObject screen, int n)
	{
		// Only TouchEvent children count, in child order; GameRoom's Sub 0 is "ready" because its
		// "-" makes no child. Null when there are fewer.
		foreach (Transform t in screen.transform) if (t.GetComponent<TouchEvent>() != null && n-- == 0) return t.gameObject;
		return null;
	}

	// A screen's tappable decorations ("E<gubun>" MainEffectAni, "T<gubun>" MainTexAni), in a row 110 px up the
	// screen, 90 px apart from x 60, 10 units before the menu camera, each with a box the camera's touch ray hits.
	static GameObject[] Decor(string prefix, string kinds)
	{
		string[] k = kinds.Split(' ');
		GameObject[] a = new GameObject[k.Length];
		// Half the view height 10 units out for the camera's 60° field, about 5.77; the width is
		// 1.5 times that on a 480 by 320 screen.
		float h = 10f * Mathf.Tan(30f * Mathf.Deg2Rad);
		for (int i = 0; i < k.Length; i++)
		{
			bool effect = k[i][0] == 'E';
			GameObject d = a[i] = Prefab(prefix + i, typeof(BoxCollider), effect ? typeof(Animation) : typeof(MeshRenderer));
			d.tag = "MainAniEffects";
			// Decoration 0 lands at x (60/480 - 0.5) * 3 * 5.77 ≈ -6.5, y ≈ -1.8.
			d.transform.position = new Vector3(((60f + 90f * i) / 480f - 0.5f) * 3f * h, (110f / 320f - 0.5f) * 2f * h, 10f);
			d.GetComponent<BoxCollider>().size = new Vector3(2f, 2f, 1f);
			// The gubun is the single digit after the letter.
			if (!effect) { ((MainTexAni)Add(d, typeof(MainTexAni))).gubun = k[i][1] - '0'; continue; }
			MainEffectAni e = (MainEffectAni)Add(d, typeof(MainEffectAni));
			e.gubun = k[i][1] - '0';
			e.starAniTex = e.starAniTexOriginal = Scenes.Texture("starAni", 480, 320);
			e.raceAniTex = e.raceAniTexOriginal = Scenes.Texture("raceAni", 480, 320);
			e.spotTex = Scenes.Texture("spot", 480, 320);
		}
		return a;
	}

	// A flashing NEW badge at the top of a screen.
	static GameObject Badge(GameObject screen, string name, float x)
	{
		GameObject b = Gui(Child(screen, name, typeof(NewMark)), x, 285, 30, 20);
		b.GetComponent<NewMark>().imgs = Textures("new", 2);
		return b;
	}

	static GameObject Prefab(string name, params Type[] types)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = holder;
		// Parented to the inactive holder, so the object stays inert until cloned.
		Add(go, types);
		return go;
	}

	static GameObject Child(GameObject parent, string name, params Type[] types)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		Add(go, types);
		return go;
	}

	static Component Add(GameObject go, params Type[] types)
	{
		// Returns the last component added, or null when no types are given.
		Component last = null;
		foreach (Type t in types) last = go.AddComponent(t);
		return last;
	}

	// A GUITexture placed by its pixel inset alone, at its name's texture.
	static GameObject Gui(GameObject go, float x, float y, float w, float h)
	{
		GUITexture g = go.GetComponent<GUITexture>() ?? (GUITexture)go.AddComponent(typeof(GUITexture));
		g.pixelInset = new Rect(x, y, w, h);
		g.texture = Scenes.Texture(go.name, (int)w, (int)h);
		// Zero scale keeps the transform from adding to the inset's size.
		go.transform.localScale = Vector3.zero;
		return go;
	}

	static GameObject Gui(GameObject go)
	{
		// Anchored at the screen's centre, in viewport units.
		go.transform.position = new Vector3(0.5f, 0.5f, 0f);
		go.transform.localScale = Vector3.zero;
		return go;
	}

	static GUIText Text(GameObject parent, string name, float x, float y)
	{
		GUIText t = (GUIText)Add(Child(parent, name), typeof(GUIText));
		t.pixelOffset = new Vector2(x, y);
		return t;
	}

	static Texture2D[] Textures(string prefix, int n)
	{
		Texture2D[] a = new Texture2D[n];
		for (int i = 0; i < n; i++) a[i] = Scenes.Texture(prefix + i, 64, 64);
		return a;
	}

	static AudioClip[] Clips(string prefix, int n)
	{
		AudioClip[] a = new AudioClip[n];
		for (int i = 0; i < n; i++) a[i] = Scenes.Blank<AudioClip>(prefix + i);
		return a;
	}
}
