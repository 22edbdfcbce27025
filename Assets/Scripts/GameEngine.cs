/***************************************************
 * FileName: GameEngine.cs
 * 
 * Description: This script is a game management script which is tied up with main camera object.
 * It manages made up game objects such as track, startpoints etc.
 * It also manages frogs as players and keeps track of how they are racing.
 * At the end of the race, it makes a result at the end of the race.
 ***************************************************/
using UnityEngine;
using System.Collections;



/// <summary>
/// Runs a whole race from one component. FixedUpdate reads GameInfo.gameState and calls the step
/// for that state. Each step then moves the state on, mostly to prosessing, so FixedUpdate does not
/// repeat it on the next tick. Setup goes InstallGameUIStuffs, then InitRace, ReadyRace and
/// StartRace. FinishRace then starts a result coroutine. CalculateRanking, and in multiplayer
/// MoniteringMultiPlayer, poll in the background. Shared race data lives in the static GameInfo,
/// and ClearGame tears everything down.
/// </summary>
public class GameEngine : MonoBehaviour 
{
    // ------------- < Basic > -------------

    public bool editMode;
    /// <summary>
    /// When true, InitRace loads the multiplayer skybox and every frog skin through the Optimizer
    /// component, waiting on its loading flag, and Optimizer_ClearAssetBundle forwards to it; when
    /// false, InitRace just waits half a second before dropping frogs.
    /// </summary>
    public bool optimizer;
    /// <summary>
    /// ReadyRace instantiates indices 0, 1 and 2; ClearGame destroys the clone of every non-null
    /// entry by its prefab name.
    /// </summary>
    public GameObject[] GameUI;                          // game UIs such like; PlayerList, StopWatch, DPad etc
    [System.Serializable]
    public class frogSkin_data{
        public string name;
        public Texture2D[] skin;
    }
    [System.Serializable]
    public class Track_data{
        public string name;
        public GameObject track;
        public GameObject startpoints;
        public GameObject waypoints;
        public GameObject itempoints;
        public GameObject minimap;
        public GameObject finishline;
        public Texture2D lightmap;
        public float mapScale;
        public GameObject track2;
    }
    public Track_data[] Tracks;
    public GameObject[] frogs;                      // frog models (different from skin but used for racing)
    public frogSkin_data[] frogSkins;               // frog skins
    /// <summary>
    /// Set from the "floor" object when the full terrain is created; InitRace swaps its _LightMap
    /// to the track's lightmap and ClearGame puts floorlightmap back.
    /// </summary>
    public GameObject Floor;
    public Texture2D floorlightmap;
    /// <summary>
    /// Spawned from the track's startpoints in InitRace; GetStartpoints reads its children to build
    /// _startpoints.
    /// </summary>
    private GameObject _startpointContainer;        // startpoint container object
    
    [HideInInspector]
    public GameObject waypointContainer;              // track waypoint container object

    /// <summary>
    /// Spawned from the track's itempoints in InitRace and removed only by ResetObjectsComplete, so
    /// it stays while a multiplayer player waits for others.
    /// </summary>
    public GameObject saveItemPoint;                // the object that has a whole of item points
    /// <summary>
    /// HUD item box created in ReadyRace; CheckDPadStatus repositions it and therefore needs it to
    /// exist.
    /// </summary>
    public GameObject saveItemBox;

    public GameObject cameraFollower;
    public GameObject trackViewPoints;
    private GameObject _cameraFollower;             // this object used at the intro and editer track also can have this camera
    private GameObject _trackViewPoints;
    private GameObject _mainCamera;                 // camera object
    private CameraControl _cameraControl;           // tracking target at racing mode
    private CameraMenuControl _cameraMenuControl;   // moving to target at menu mode
    private MenuController _menuController;         // menu controller
    private EffectSounds _effectSounds;             // sound & effect controller
    private BgmPlayer _bgmPlayer;                   // bgm player
    /// <summary>
    /// Static, so other scripts reach it without a reference; DropFrogs sets it to the
    /// ItemController of the local "player" frog and it is overwritten every race.
    /// </summary>
    public static ItemController _itemController;      // item controller object
    /// <summary>
    /// Filled by GetStartpoints and indexed by each player's lane, so the start point container
    /// needs more children than the highest lane in use.
    /// </summary>
    private Transform[] _startpoints;               // all startpoint's transform in the track 
    /// <summary>
    /// Lanes handed out by GetRaceLane as boxed ints; it only grows until ClearGame empties it, so
    /// lanes of an uncleared race stay taken.
    /// </summary>
    private ArrayList _usedStartPoints = new ArrayList();    // used startposition in that race 
    

    // ------------- < UIs > -------------

    public GameObject itemBox;
    public GameObject dePad;                        // dpad for left handing
    public GameObject dePadRight;                   // dpad for right handing
    /// <summary>
    /// ReadyRace creates only the pad matching GameInfo.dPad, and CheckDPadStatus destroys the
    /// other when the hand changes, so at most one of these two normally exists.
    /// </summary>
    public GameObject saveDePad;
    public GameObject saveDePadRight;
    private ItemIconControl iic;                    // item icon control script
    private ItemCreateControl icc;                  // item create control script
    private GameObject inkObj;                       // ink gui object


    // ------------- < players' vars > --------------
    [HideInInspector]
    public GameObject tempTrack;
    [HideInInspector]
    public GameObject tempTrackWaypoints;
    /// <summary>
    /// Loop flag of CalculateRanking; ClearGame sets it false and the coroutine ends after its
    /// current 0.3 second wait.
    /// </summary>
    private bool _calculateRanking;                 // ranking on / off
    private GameObject _camerapointContainer;       // container object that has camera target points for menu
    [HideInInspector]
    public Transform[] camerapoints;                // target points for menu camera
    public GameObject[] fireWorks;                  // fire works objects
    /// <summary>
    /// Screen size divided by the 480 x 320 layout the HUD rects are written in; every pixelInset
    /// multiplies x and width by _rateX and y and height by _rateY. On a 960 x 640 screen both are
    /// 2, so the left pad becomes 242 x 352 pixels.
    /// </summary>
    private float _rateX;                           // inset rate
    private float _rateY;                           // inset rate
    private float _defaultWidth = 480f;
    private float _defaultHeight = 320f;
    public GameObject lockSign;
    public Texture2D lockSignlightmap;
    /// <summary>
    /// Index 0 is shown while a multiplayer finisher waits for the others; RemoveGamePlayer fills
    /// index 1 with "&lt;name&gt; has left".
    /// </summary>
    public GameObject[] popUpNotices;

    /// <summary>
    /// Indexed by GameInfo.skyBox in multiplayer only; MultiPlayerResult and ClearGame set
    /// RenderSettings.skybox back to null.
    /// </summary>
    public Material[] skyBoxes;
    /// <summary>
    /// Holds the spawned terrain, null meaning none; teardown destroys the scene object by the
    /// clone name chosen from osVersion, "Terrains(Clone)" or "Terrain_lite(Clone)", and not
    /// through this reference.
    /// </summary>
    public GameObject terrains;
    public GameObject terrainsFull;
    public GameObject terrainsLite;

    public GameObject tutorial;

    private AndroidJavaClass TapJoy;

    /// <summary>
    /// Shown with the menus and result screens, hidden while a race or a fly-through is set up.
    /// </summary>
    public GameObject chalkboard;
    
    [HideInInspector]
    public GameObject finishLine;
    
    private Optimizer _optimizer;
    private bool playOne = true;
	
	////////////////////////////////////////////////////////////////
    /// <summary>
    /// When this script enable, make sure all vars refer to original
    /// </summary>
    void Start()
    {
		// Loads saved game data into GameInfo before anything else; InstallGameUIStuffs later
		// reads GameInfo.myGameData for name, model, skin, difficulty and tour round.
		PlayerPrefsX.GetMyGameData();
		_mainCamera = GameObject.Find("MainCamera");
        _cameraControl = _mainCamera.GetComponent(typeof(CameraControl)) as CameraControl;
        _effectSounds = this.GetComponent(typeof(EffectSounds)) as EffectSounds;
        _bgmPlayer = this.GetComponent(typeof(BgmPlayer)) as BgmPlayer;
        _cameraMenuControl = _mainCamera.GetComponent(typeof(CameraMenuControl)) as CameraMenuControl;
        // Both camera scripts start disabled; CameraMenuSwitcher, CameraFollwer and CameraRace
        // each switch on the one they need.
        _cameraControl.enabled = false;
        _cameraMenuControl.enabled = false;
        _menuController = this.GetComponent(typeof(MenuController)) as MenuController;    // only valid when this script is in main camera
        iic = this.GetComponent(typeof(ItemIconControl)) as ItemIconControl;
        icc = this.GetComponent(typeof(ItemCreateControl)) as ItemCreateControl;

        // Fills the AI tables, the name pool and the menu camera points. PutFrogName appends to
        // GameInfo.frogNames, so every run of Start adds the names again.
        PutFrogAiLevelData();
        PutFrogName();
        GetCamerapoints();

        GameInfo.totalTracks = Tracks.Length;  
        _optimizer = this.GetComponent(typeof(Optimizer)) as Optimizer;

        // Looked up once by name; both reset methods disable its GUITexture, so the "Item_Ink"
        // object has to exist in the scene.
        inkObj = GameObject.Find("Item_Ink");

        // An int screen size divided by a float gives a float ratio; on 1280 x 720, _rateX is
        // about 2.667 and _rateY is 2.25.
        _rateX = Screen.width / _defaultWidth;
        _rateY = Screen.height / _defaultHeight;
    }

    ////////////////////////////////////////////////////////////////
    /// <summary>
    /// game state machine
    /// </summary>
    void FixedUpdate()    
    {
        // Each working case leaves its state, either in the called method or in a coroutine's
        // first statement before any yield, so every step runs once. play and prosessing do
        // nothing here while coroutines and other components carry the race.
        switch (GameInfo.gameState)
        {
		
	        // With no state set, EditMode is called every tick but only acts when editMode is on.
	        case GameInfo.GameStates.none:
	            EditMode();
	            break;
	        case GameInfo.GameStates.init:  // init the race
	            // StartCoroutine runs InitRace up to its first yield at once, and InitRace leaves
	            // init immediately, so neither coroutine here is started twice.
	            StartCoroutine(InitRace());
	            if (GameInfo.RaceMode == GameInfo.RaceModes.multiPlayer) 
	                StartCoroutine(MoniteringMultiPlayer());
	            break;
	        case GameInfo.GameStates.ready: // ready race
	            ReadyRace();
	            break;
	        case GameInfo.GameStates.start: // start race
	            // StartRace switches to play, so only one ranking loop is started per race.
	            StartRace();
	            StartCoroutine(CalculateRanking());
	            break;
	        case GameInfo.GameStates.play:  // racing...
	            break;
	        case GameInfo.GameStates.finish:    // finish race
	            FinishRace();
	            break;
	        case GameInfo.GameStates.pause:     // pause
	            // PauseMenu only moves the state to prosessing; the pause itself is left to other
	            // components.
	            PauseMenu();
	            break;
	        default:
	            break;
        }
    }


    ////////////////////////////////////////////////////////////////
    /// <summary>
    /// check editmode on - off
    /// </summary>
    void EditMode()
    {
        // InstallGameUIStuffs ends by setting init, so this fires once and the none case stops
        // calling it.
        if (editMode)
        {
            InstallGameUIStuffs();
        }
        else
        {

        }

	}

    ////////////////////////////////////////////////////////////////
    /// <summary>
    /// for editor mode
    /// </summary>
    public void InitGame()
    {
        // Entry point for editor use; it only opens the main menu.
        InstallMenuUIStuffs();
    }
    
    ////////////////////////////////////////////////////////////////
    /// <summary>
    /// install menu
    /// </summary>
    public void InstallMenuUIStuffs()
    {
        // The menu state set here is what InitRace, RaceResult, MultiPlayerResult and
        // MoniteringMultiPlayer test to stop early or to skip their result screens.
        chalkboard.SetActiveRecursively(true);
        _menuController.MenuSwitcher("main");
        GameInfo.gameState = GameInfo.GameStates.menu;
    }

    ////////////////////////////////////////////////////////////////
    /// <summary>
    /// set players to stand by
    /// </summary>
    public void InstallGameUIStuffs()
    {
        Debug.Log("dddd");
        // Calls the static SetAdViewEnable of an Android Java class with true; this needs the
        // Android player and its plugin class at run time.
        TapJoy = new AndroidJavaClass("com.solremex.cn.TapJoyPluginActivity");
        TapJoy.CallStatic("SetAdViewEnable",true);// for Tapjoy

        chalkboard.SetActiveRecursively(false);
        // Outside multiplayer a terrain is spawned only if none exists: the full one plus a lookup
        // of "floor" when osVersion is 1, the lite one otherwise. Multiplayer destroys any spawned
        // terrain by its clone name and clears the reference.
        if (GameInfo.RaceMode != GameInfo.RaceModes.multiPlayer)
        {
            if(terrains == null)
            {
                if(GameInfo.osVersion == 1)
                {
                    terrains = Instantiate(terrainsFull)as GameObject;
                    Floor = GameObject.Find("floor");
                }
                else{
                    terrains = Instantiate(terrainsLite)as GameObject;
                }
            
            }
            
        }
        else
        {
            if(terrains != null)
            {
                if(GameInfo.osVersion == 1)
                {
                    Destroy (GameObject.Find("Terrains(Clone)"));
                }else{
                	Destroy (GameObject.Find("Terrain_lite(Clone)"));
                }
                terrains = null;
            }

        }

        // Drops the previous finishing order; CalculateRanking reads placing as gamePlayers
        // indices in finishing order, so it must start empty.
        GameInfo.placing.Clear();
        
        // Tour mode picks the AI strength from the per-track table by Difficulty (0, 1, 2) and
        // tourRound (0, 1, 2); other values leave FrogAiLevel as it was. Example: trackId 7,
        // Difficulty 1, tourRound 2 gives FrogAi[6].medium_3, which is 6.
        if (GameInfo.RaceMode == GameInfo.RaceModes.tour)
        {
            GameInfo.totalLaps = 1;

            int i = 0;
            int n = 0;
            GameInfo.playerInTourGroup = 0;

            switch(GameInfo.myGameData.Difficulty)
            {

                case 0:
                    if(GameInfo.myGameData.tourRound == 0)
                        GameInfo.FrogAiLevel = GameInfo.FrogAi[GameInfo.trackId - 1].easy_1;
                    else if (GameInfo.myGameData.tourRound == 1)
                        GameInfo.FrogAiLevel = GameInfo.FrogAi[GameInfo.trackId - 1].easy_2;
                    else if (GameInfo.myGameData.tourRound == 2)
                        GameInfo.FrogAiLevel = GameInfo.FrogAi[GameInfo.trackId - 1].easy_3;
                        break;
                    
                    
                case 1:
                    if(GameInfo.myGameData.tourRound == 0)
                        GameInfo.FrogAiLevel = GameInfo.FrogAi[GameInfo.trackId - 1].medium_1;
                    else if (GameInfo.myGameData.tourRound == 1)
                        GameInfo.FrogAiLevel = GameInfo.FrogAi[GameInfo.trackId - 1].medium_2;
                    else if (GameInfo.myGameData.tourRound == 2)
                        GameInfo.FrogAiLevel = GameInfo.FrogAi[GameInfo.trackId - 1].medium_3;
                        break;
                        
                case 2:
                    if(GameInfo.myGameData.tourRound == 0)
                        GameInfo.FrogAiLevel = GameInfo.FrogAi[GameInfo.trackId - 1].hard_1;
                    else if (GameInfo.myGameData.tourRound == 1)
                        GameInfo.FrogAiLevel = GameInfo.FrogAi[GameInfo.trackId - 1].hard_2;
                    else if (GameInfo.myGameData.tourRound == 2)
                        GameInfo.FrogAiLevel = GameInfo.FrogAi[GameInfo.trackId - 1].hard_3;
                        break;
            }

            // Walks tourData until the tourRound-th human entry (rule 1). It counts passed entries
            // in i and adds one group per four, so playerInTourGroup ends as that entry's index
            // divided by 4. Example: tourRound 1 with human entries at 5 and 18 passes entry 5,
            // stops at 18 after 18 entries, and gives group 4.
            for (int j = 0; j < GameInfo.tourData.Length; j++)
            {
                if (GameInfo.tourData[j].rule == 1 )
                {
                    if (n == GameInfo.myGameData.tourRound)
                        break;
                    else
                        n += 1;
                }
                i += 1;
                if (i == 4)
                {
                    i = 0;
                    GameInfo.playerInTourGroup += 1;
                }
            }
            
            // make player data
            int playerTotARunner = 4;
            // The race's four runners are that group's four tourData entries copied in order.
            // gamePlayers index k therefore matches entry group * 4 + k, which GenerateTourResult
            // relies on.
            int playerCounter = GameInfo.playerInTourGroup * 4;
            GameInfo.gamePlayers = new GameInfo.gamePlayer_data[playerTotARunner];
            for (int k = 0; k < playerTotARunner; k++)
            {
                string _rule;
                int _model;
                int _skin;
                if (GameInfo.tourData[playerCounter].rule == 1)
                {
                    _rule = "player";
                    _model = GetFrogModel(GameInfo.myGameData.model);
                    _skin = GetFrogSkin(GameInfo.myGameData.skin);
                    // playerId records which gamePlayers index is the human; InitRace and other
                    // steps reach the local frog through it.
                    GameInfo.playerId = k;
                }
                else
                {
                    _rule = "ai";
                    _model = GetFrogModel(100);
                    _skin = GetFrogSkin(100);
                }
                GameInfo.gamePlayers[k] = new GameInfo.gamePlayer_data();
                GameInfo.gamePlayers[k].name = GameInfo.tourData[playerCounter].name;
                GameInfo.gamePlayers[k].rule = _rule;
                GameInfo.gamePlayers[k].model = _model;
                GameInfo.gamePlayers[k].skin = _skin;
                // Lanes are drawn at random from 0 to 3 without repeats. The starting ranking is
                // lane + 1 until CalculateRanking first updates it.
                GameInfo.gamePlayers[k].lane = GetRaceLane(100);
                GameInfo.gamePlayers[k].ranking = GameInfo.gamePlayers[k].lane + 1;
                GameInfo.gamePlayers[k].finished = false;
                GameInfo.gamePlayers[k].record = string.Empty;
                playerCounter += 1;
            }

        }
        else if (GameInfo.RaceMode == GameInfo.RaceModes.multiPlayer)
        {
            // Multiplayer takes the track id from the list of the connection type in use, or track
            // 1 otherwise. It builds one player per attended player from the iNew arrays: the
            // local one gets rule "player", all others "multiplayer".
            GameInfo.hostAlive = true;
            if (GameInfo.MultiPlayerMode == GameInfo.MultiPlayerModes.wifi)
                GameInfo.trackId = GameInfo.wifiServerList.trackId;
            else if (GameInfo.MultiPlayerMode == GameInfo.MultiPlayerModes.blueTooth)
                GameInfo.trackId = GameInfo.blueToothList.trackId;
            else if (GameInfo.MultiPlayerMode == GameInfo.MultiPlayerModes.online)
                GameInfo.trackId = GameInfo.OnLineServerList.trackId;
            else
                GameInfo.trackId = 1;
            
            // make player data
            GameInfo.gamePlayers = new GameInfo.gamePlayer_data[GameInfo.iNewNoAttandedPlayer];
            for (int i = 0; i < GameInfo.iNewNoAttandedPlayer; i++)
            {
                GameInfo.gamePlayers[i] = new GameInfo.gamePlayer_data();
                GameInfo.gamePlayers[i].name = GameInfo.strNewUserName[i];
                if (GameInfo.iNewMine[i])
                {
                    GameInfo.gamePlayers[i].rule = "player";
                    GameInfo.playerId = i;
                }
                else
                    GameInfo.gamePlayers[i].rule = "multiplayer";
                GameInfo.gamePlayers[i].model = GameInfo.iNewModel[i];
                GameInfo.gamePlayers[i].skin = GameInfo.iNewSkin[i];
                // Multiplayer lanes come from the shared iNewLane data, not from GetRaceLane, so
                // _usedStartPoints is not involved.
                GameInfo.gamePlayers[i].lane = GameInfo.iNewLane[i];
                GameInfo.gamePlayers[i].ranking = GameInfo.gamePlayers[i].lane + 1;
                GameInfo.gamePlayers[i].finished = false;
                GameInfo.gamePlayers[i].record = string.Empty;
            }
        }
        else if (GameInfo.RaceMode == GameInfo.RaceModes.tutorial)
        {
            // The tutorial uses track 1, AI level 0 and two frogs. It asks for lanes 1 and 2, and
            // GetRaceLane picks another only if one is already taken.
            GameInfo.trackId = 1;
            GameInfo.FrogAiLevel = 0;
            GameInfo.totalLaps = 1;
            GameInfo.playerId = 0;
            
            // make player data
            GameInfo.gamePlayers = new GameInfo.gamePlayer_data[2];
            GameInfo.gamePlayers[0] = new GameInfo.gamePlayer_data();
            GameInfo.gamePlayers[0].name = GameInfo.myGameData.name;
            GameInfo.gamePlayers[0].rule = "player";
            GameInfo.gamePlayers[0].model = GetFrogModel(GameInfo.myGameData.model);
            GameInfo.gamePlayers[0].skin = GetFrogSkin(GameInfo.myGameData.skin);
            GameInfo.gamePlayers[0].lane = GetRaceLane(1);
            GameInfo.gamePlayers[0].ranking = GameInfo.gamePlayers[0].lane + 1;
            GameInfo.gamePlayers[0].finished = false;
            GameInfo.gamePlayers[0].record = string.Empty;

            GameInfo.gamePlayers[1] = new GameInfo.gamePlayer_data();
            GameInfo.gamePlayers[1].name = GetFrogName(100);
            GameInfo.gamePlayers[1].rule = "ai";
            GameInfo.gamePlayers[1].model = GetFrogModel(100);
            GameInfo.gamePlayers[1].skin = GetFrogSkin(100);
            GameInfo.gamePlayers[1].lane = GetRaceLane(2);
            GameInfo.gamePlayers[1].ranking = GameInfo.gamePlayers[1].lane + 1;
            GameInfo.gamePlayers[1].finished = false;
            GameInfo.gamePlayers[1].record = string.Empty;
          
        }
        else if(editMode == true)
        {
            Destroy(GameObject.Find("Intro"));

            GameInfo.trackId = 1;
            GameInfo.FrogAiLevel = 4;
            GameInfo.totalLaps = 1;
            GameInfo.playerId = 0;
            
            // make player data
            GameInfo.gamePlayers = new GameInfo.gamePlayer_data[4];
            GameInfo.gamePlayers[0] = new GameInfo.gamePlayer_data();
            GameInfo.gamePlayers[0].name = GameInfo.myGameData.name;
            GameInfo.gamePlayers[0].rule = "player";
            GameInfo.gamePlayers[0].model = GetFrogModel(1);
            GameInfo.gamePlayers[0].skin = GetFrogSkin(GameInfo.myGameData.skin);
            GameInfo.gamePlayers[0].lane = GetRaceLane(100);
            GameInfo.gamePlayers[0].ranking = GameInfo.gamePlayers[0].lane + 1;
            GameInfo.gamePlayers[0].finished = false;
            GameInfo.gamePlayers[0].record = string.Empty;

            GameInfo.gamePlayers[1] = new GameInfo.gamePlayer_data();
            GameInfo.gamePlayers[1].name = GetFrogName(100);
            GameInfo.gamePlayers[1].rule = "ai";
            GameInfo.gamePlayers[1].model = GetFrogModel(100);
            GameInfo.gamePlayers[1].skin = GetFrogSkin(100);
            GameInfo.gamePlayers[1].lane = GetRaceLane(100);
            GameInfo.gamePlayers[1].ranking = GameInfo.gamePlayers[1].lane + 1;
            GameInfo.gamePlayers[1].finished = false;
            GameInfo.gamePlayers[1].record = string.Empty;

            GameInfo.gamePlayers[2] = new GameInfo.gamePlayer_data();
            GameInfo.gamePlayers[2].name = GetFrogName(100);
            GameInfo.gamePlayers[2].rule = "ai";
            GameInfo.gamePlayers[2].model = GetFrogModel(1);
            GameInfo.gamePlayers[2].skin = GetFrogSkin(100);
            GameInfo.gamePlayers[2].lane = GetRaceLane(100);
            GameInfo.gamePlayers[2].ranking = GameInfo.gamePlayers[2].lane + 1;
            GameInfo.gamePlayers[2].finished = false;
            GameInfo.gamePlayers[2].record = string.Empty;

            GameInfo.gamePlayers[3] = new GameInfo.gamePlayer_data();
            GameInfo.gamePlayers[3].name = GetFrogName(100);
            GameInfo.gamePlayers[3].rule = "ai";
            GameInfo.gamePlayers[3].model = GetFrogModel(100);
            GameInfo.gamePlayers[3].skin = GetFrogSkin(100);
            GameInfo.gamePlayers[3].lane = GetRaceLane(100);
            GameInfo.gamePlayers[3].ranking = GameInfo.gamePlayers[3].lane + 1;
            GameInfo.gamePlayers[3].finished = false;
            GameInfo.gamePlayers[3].record = string.Empty;
        }
        else
        {
            
            // A single race takes the track's *_single value for the Difficulty. The human sits at
            // index 0 with the saved model and skin, against three AI frogs, two of them forced to
            // model 1.
            switch(GameInfo.myGameData.Difficulty)
            {

                case 0:
                    GameInfo.FrogAiLevel = GameInfo.FrogAi[GameInfo.trackId - 1].easy_single;
                    break;
                case 1:
                    GameInfo.FrogAiLevel = GameInfo.FrogAi[GameInfo.trackId - 1].medium_single;
                    break;
                case 2:
                    GameInfo.FrogAiLevel = GameInfo.FrogAi[GameInfo.trackId - 1].hard_single;
                    break;
            }
                GameInfo.totalLaps = 1;
            GameInfo.playerId = 0;
            
            // make player data
            GameInfo.gamePlayers = new GameInfo.gamePlayer_data[4];
            GameInfo.gamePlayers[0] = new GameInfo.gamePlayer_data();
            GameInfo.gamePlayers[0].name = GameInfo.myGameData.name;
            GameInfo.gamePlayers[0].rule = "player";
            GameInfo.gamePlayers[0].model = GetFrogModel(GameInfo.myGameData.model);
            GameInfo.gamePlayers[0].skin = GetFrogSkin(GameInfo.myGameData.skin);
            GameInfo.gamePlayers[0].lane = GetRaceLane(100);
            GameInfo.gamePlayers[0].ranking = GameInfo.gamePlayers[0].lane + 1;
            GameInfo.gamePlayers[0].finished = false;
            GameInfo.gamePlayers[0].record = string.Empty;

            GameInfo.gamePlayers[1] = new GameInfo.gamePlayer_data();
            GameInfo.gamePlayers[1].name = GetFrogName(100);
            GameInfo.gamePlayers[1].rule = "ai";
            GameInfo.gamePlayers[1].model = GetFrogModel(1);
            GameInfo.gamePlayers[1].skin = GetFrogSkin(100);
            GameInfo.gamePlayers[1].lane = GetRaceLane(100);
            GameInfo.gamePlayers[1].ranking = GameInfo.gamePlayers[1].lane + 1;
            GameInfo.gamePlayers[1].finished = false;
            GameInfo.gamePlayers[1].record = string.Empty;

            GameInfo.gamePlayers[2] = new GameInfo.gamePlayer_data();
            GameInfo.gamePlayers[2].name = GetFrogName(100);
            GameInfo.gamePlayers[2].rule = "ai";
            GameInfo.gamePlayers[2].model = GetFrogModel(1);
            GameInfo.gamePlayers[2].skin = GetFrogSkin(100);
            GameInfo.gamePlayers[2].lane = GetRaceLane(100);
            GameInfo.gamePlayers[2].ranking = GameInfo.gamePlayers[2].lane + 1;
            GameInfo.gamePlayers[2].finished = false;
            GameInfo.gamePlayers[2].record = string.Empty;

            GameInfo.gamePlayers[3] = new GameInfo.gamePlayer_data();
            GameInfo.gamePlayers[3].name = GetFrogName(100);
            GameInfo.gamePlayers[3].rule = "ai";
            GameInfo.gamePlayers[3].model = GetFrogModel(100);
            GameInfo.gamePlayers[3].skin = GetFrogSkin(100);
            GameInfo.gamePlayers[3].lane = GetRaceLane(100);
            GameInfo.gamePlayers[3].ranking = GameInfo.gamePlayers[3].lane + 1;
            GameInfo.gamePlayers[3].finished = false;
            GameInfo.gamePlayers[3].record = string.Empty;
        }
        
        // Hands over to FixedUpdate, which starts InitRace on its next tick.
        GameInfo.gameState = GameInfo.GameStates.init;
    }

    ////////////////////////////////////////////////////////////////
    /// <summary>
    /// to make everything get ready for a race 
    /// </summary>
    IEnumerator InitRace()
    {
        // Must run before the first yield so FixedUpdate, still seeing init, does not start this
        // coroutine again.
        GameInfo.gameState = GameInfo.GameStates.prosessing;

        // track
        if (GameInfo.RaceMode == GameInfo.RaceModes.multiPlayer)
        {
            // Multiplayer always uses track2 and the chosen skybox. With the optimizer it loads
            // the skybox first and yields each frame until the loading flag clears.
            if (optimizer)
            {
                StartCoroutine(_optimizer.LoadSkyBoxe(GameInfo.skyBox));
                while (_optimizer.loading)
                    yield return true;
            }
            RenderSettings.skybox = skyBoxes[GameInfo.skyBox];
            Instantiate (Tracks[GameInfo.trackId - 1].track2);
            waypointContainer = Instantiate(Tracks[GameInfo.trackId - 1].waypoints) as GameObject;
        }
        else
        {
			// Outside multiplayer a preset tempTrack suppresses spawning. Otherwise osVersion 1
			// gets track plus the track lightmap on Floor, and any other value gets track2.
			if (tempTrack == null) 
            {
                //--------OS change for track
                
                if(GameInfo.osVersion == 1)
                {
                    Instantiate (Tracks[GameInfo.trackId - 1].track);
                    if(Floor){
                        Floor.renderer.material.SetTexture ("_LightMap", Tracks[GameInfo.trackId - 1].lightmap);
                    }
                }
                else{
                    Instantiate (Tracks[GameInfo.trackId - 1].track2);
                }
            }
            if(tempTrackWaypoints == null )
            {
                waypointContainer = Instantiate(Tracks[GameInfo.trackId - 1].waypoints) as GameObject;
            }
            else
            {
                waypointContainer = tempTrackWaypoints;
            }
        }
        // The finish line, item points and start point container are spawned in every mode;
        // ClearGame and ResetObjectsComplete find them again by name or reference.
        finishLine = Instantiate(Tracks[GameInfo.trackId - 1].finishline) as GameObject;
        saveItemPoint = Instantiate(Tracks[GameInfo.trackId - 1].itempoints) as GameObject;

        // startpoint
        _startpointContainer = Instantiate(Tracks[GameInfo.trackId - 1].startpoints) as GameObject;

        // frogs
        if(optimizer)
        {
            // Skins load one frog at a time into slots offset by 4 (frog 0 to slot 4, frog 3 to
            // slot 7). The Optimizer is polled every 0.1 seconds, so one load finishes before the
            // next starts.
            for(int i =0 ; i < GameInfo.gamePlayers.Length ; i++)
            {
                int slot = i + 4;
                int model = GameInfo.gamePlayers[i].model;
                int skin = GameInfo.gamePlayers[i].skin;
                StartCoroutine(_optimizer.LoadFrogSkin(slot,model,skin));
                while(_optimizer.loading)
                    yield return new WaitForSeconds (0.1f);
            }
        }
        else
        {
            yield return new WaitForSeconds (0.5f);
        }
        // Needs _startpointContainer from above and the final gamePlayers list from
        // InstallGameUIStuffs.
        DropFrogs();
        
        yield return new WaitForSeconds (0.5f);
        
        // hopping
        if (GameInfo.gameState != GameInfo.GameStates.menu)
        {
            for(int i = 0 ; i < GameInfo.gamePlayers.Length ; i++)
            {
                // Every check of the local player's frog guards against ClearGame destroying it
                // during a wait; once it is gone the remaining animations are skipped.
                if (GameInfo.gamePlayers[GameInfo.playerId].frog)
                {
                    GameObject _frog = GameInfo.gamePlayers[i].frog;
                    FrogController _frogController = _frog.GetComponent(typeof(FrogController)) as FrogController;
                    // Each frog fetches its waypoints here, after waypointContainer has been set
                    // above.
                    _frogController.GetWaypoints();
                    
                    // Each frog for which CheckGamePlayer is false does a press, release-and-move,
                    // landing hop, one after another at 0.4 seconds each. Three such frogs add
                    // about 1.2 seconds before the player's hop.
                    if (!GameInfo.CheckGamePlayer(i) && GameInfo.gamePlayers[GameInfo.playerId].frog)
                    {
                        GameInfo.gamePlayers[i].frog.animation.Play("press");
                        yield return new WaitForSeconds (0.2f);
                        if (GameInfo.gamePlayers[GameInfo.playerId].frog)
                        {
                            GameInfo.gamePlayers[i].frog.animation.Play("release");
                            _frogController.FrogMoving(200f, 0);
                        }
                        yield return new WaitForSeconds (0.2f);
                        if (GameInfo.gamePlayers[GameInfo.playerId].frog)
                            GameInfo.gamePlayers[i].frog.animation.Play("landing");
                    }
                }
            }
				
			yield return new WaitForSeconds (0.3f);


			// The local player's frog hops last, with effect sound 23 on release.
			if (GameInfo.gamePlayers[GameInfo.playerId].frog) {
				GameInfo.gamePlayers[GameInfo.playerId].frog.animation.Play("press");
			}
			yield return new WaitForSeconds (0.2f);
			if (GameInfo.gamePlayers[GameInfo.playerId].frog) {
				GameInfo.gamePlayers[GameInfo.playerId].frog.animation.Play("release");
				_effectSounds.AudioPlayer("effect",23);
				(GameInfo.gamePlayers[GameInfo.playerId].frog.GetComponent(typeof(FrogController)) as FrogController).FrogMoving(200f, 0);
			}
			yield return new WaitForSeconds (0.2f);
			if (GameInfo.gamePlayers[GameInfo.playerId].frog) {
				GameInfo.gamePlayers[GameInfo.playerId].frog.animation.Play("landing");
			}
        }
        // One more second passes before ready; the menu check keeps a cancelled race from coming
        // back to life.
        yield return new WaitForSeconds(1f);
        if(GameInfo.gameState != GameInfo.GameStates.menu)
            GameInfo.gameState = GameInfo.GameStates.ready;

    }

    ////////////////////////////////////////////////////////////////
    /// <summary>
    /// drop frogs to its startpoint
    /// </summary>
    void DropFrogs()
    {
        GameObject _frog = null;

        // Rebuilds _startpoints from the container spawned in InitRace, so DropFrogs has to run
        // after that spawn.
        GetStartpoints();
        
        for (int i = 0; i < GameInfo.gamePlayers.Length; i++)
        {
            
            int lane = GameInfo.gamePlayers[i].lane;

            // model selects both the prefab in frogs and the skin set in frogSkins; skin then
            // indexes inside that set.
            _frog = frogs[GameInfo.gamePlayers[i].model];

            Transform _startpoint = _startpoints[lane];
            // Each frog spawns at its lane's start point; two players sharing a lane would
            // overlap, which GetRaceLane prevents outside multiplayer.
            GameInfo.gamePlayers[i].frog = Instantiate(_frog, _startpoint.position, _startpoint.rotation)as GameObject;
            
            FrogController _frogcontroller = GameInfo.gamePlayers[i].frog.GetComponent(typeof(FrogController)) as FrogController;
            // frogId ties the spawned frog back to its gamePlayers index, and CheckGamePlayer is
            // asked with it below.
            _frogcontroller.frogId = i;
            
            // Remote multiplayer frogs, and outside multiplayer every frog for which
            // CheckGamePlayer is false, lose FrogPlayer, so only the local frog keeps the input
            // component.
            if (GameInfo.RaceMode == GameInfo.RaceModes.multiPlayer)
            {
                if (GameInfo.gamePlayers[i].rule == "multiplayer")
                    Destroy(GameInfo.gamePlayers[i].frog.GetComponent(typeof(FrogPlayer))as FrogPlayer);
                
            }
            else
            {
                if (GameInfo.CheckGamePlayer(_frogcontroller.frogId) == false)
                    Destroy(GameInfo.gamePlayers[i].frog.GetComponent(typeof(FrogPlayer))as FrogPlayer);
            }
            _frogcontroller.rendObj.renderer.material.SetTexture ("_MainTex", frogSkins[GameInfo.gamePlayers[i].model].skin[GameInfo.gamePlayers[i].skin]);
            
            GameInfo.gamePlayers[i].lane = lane;
            // Only the "player" frog gets the race camera and supplies the static _itemController.
            if (GameInfo.gamePlayers[i].rule == "player")
            {
                CameraRace(GameInfo.gamePlayers[i].frog.transform);
                _itemController = GameInfo.gamePlayers[i].frog.GetComponent(typeof(ItemController)) as ItemController;
            }
        }

    }


    ////////////////////////////////////////////////////////////////
    /// <summary>
    /// install interface
    /// </summary>
    void ReadyRace()
    {
        // Leaves ready before anything is spawned so the HUD is not instantiated again next tick.
        GameInfo.gameState = GameInfo.GameStates.prosessing;
        _menuController.MenuSwitcher("pauseMenu");
        //scoreBoard
        Instantiate(GameUI[0]);
        //trackmaps

        Instantiate(Tracks[GameInfo.trackId - 1].minimap);
        //Lap
        Instantiate(GameUI[1]);
        //StopWatch
        Instantiate(GameUI[2]);
        
        // The item box is placed by the dPad branch below; icon status is reset first so the new
        // race starts with none shown.
        saveItemBox = Instantiate(itemBox) as GameObject;
        iic.ResetStatus();

        // Pad and item box sit on opposite sides: the left pad at x 0 with the box at 170, the
        // right pad at 358 with the box at -230, in 480 x 320 units. The pad's control component
        // starts disabled and StartRace enables it.
        if(GameInfo.dPad == 0) // left handing
        {
            saveDePad = Instantiate(dePad) as GameObject;
            (saveDePad.GetComponent(typeof(GUITexture)) as GUITexture).pixelInset = new Rect(0, 0, 121f * _rateX, 176f * _rateY);
            (saveItemBox.GetComponent(typeof(GUITexture)) as GUITexture).pixelInset = new Rect(170f * _rateX, -150f * _rateY, 66.58f * _rateX, 190.4f * _rateY);
            
            (saveDePad.GetComponent(typeof(DPadControl)) as DPadControl).enabled = false;
            
        }
        else if (GameInfo.dPad == 1) // right handing
        {
            saveDePadRight = Instantiate(dePadRight) as GameObject;
            (saveDePadRight.GetComponent(typeof(GUITexture)) as GUITexture).pixelInset = new Rect(358f * _rateX, 0, 121f * _rateX, 176f * _rateY);
            (saveItemBox.GetComponent(typeof(GUITexture)) as GUITexture).pixelInset = new Rect(-230f * _rateX, -150f * _rateY, 66.58f * _rateX, 190.4f * _rateY);
            
            (saveDePadRight.GetComponent(typeof(DPadControlRight)) as DPadControlRight).enabled = false;
        }

        // Resets item creation for the new race after the HUD exists.
        icc.ResetCreateItem();
    }

    ////////////////////////////////////////////////////////////////
    /// <summary>
    /// race start
    /// </summary>
    void StartRace()
    {
        (GetComponent(typeof(Timer)) as Timer).enabled = true;
        
        // The Timer component is enabled just above; switching to play keeps StartRace from
        // running twice.
        GameInfo.gameState = GameInfo.GameStates.play;
        // Tutorial races run without the play music.
        if (GameInfo.RaceMode != GameInfo.RaceModes.tutorial)
        {

            _bgmPlayer.AudioPlayer("play");
        }

        // In multiplayer only the local "player" frog gets FrogPlayer and the pad; remote frogs
        // get FrogController and TargetControl but no FrogAI.
        if (GameInfo.RaceMode == GameInfo.RaceModes.multiPlayer)
        {
            for(int i = 0 ; i < GameInfo.gamePlayers.Length ; i++)
            {
                GameObject _frog = GameInfo.gamePlayers[i].frog;
                (_frog.GetComponent(typeof(FrogController)) as FrogController).enabled = true;
                (_frog.GetComponent(typeof(TargetControl)) as TargetControl).enabled = true;
                
                if (GameInfo.gamePlayers[i].rule == "player")
                {
                    (_frog.GetComponent(typeof(FrogPlayer)) as FrogPlayer).enabled = true;
                    (_frog.GetComponent(typeof(TargetControl)) as TargetControl).enabled = true;
                    // Enables the pad from ReadyRace and removes the DPadInitialControl component
                    // from the pad found by its clone name.
                    if (GameInfo.dPad == 0)
                    {
                        (saveDePad.GetComponent(typeof(DPadControl)) as DPadControl).enabled = true;
                        Destroy( (GameObject.Find("DPadLeft(Clone)").GetComponent(typeof(DPadInitialControl))as DPadInitialControl));
                    }
                    else if (GameInfo.dPad == 1)
                    {
                        (saveDePadRight.GetComponent(typeof(DPadControlRight)) as DPadControlRight).enabled = true;
                        Destroy( (GameObject.Find("DPadRight(Clone)").GetComponent(typeof(DPadInitialControl))as DPadInitialControl));
                    }
                }
            }
        }
        else
        {
            for(int i = 0 ; i < GameInfo.gamePlayers.Length ; i++)
            {
                GameObject _frog = GameInfo.gamePlayers[i].frog;
                (_frog.GetComponent(typeof(FrogController)) as FrogController).enabled = true;
                (_frog.GetComponent(typeof(TargetControl)) as TargetControl).enabled = true;
                
                // Outside multiplayer every "ai" frog gets FrogAI; every other frog gets
                // FrogPlayer and the pad.
                if (GameInfo.gamePlayers[i].rule == "ai")
                {
                    (_frog.GetComponent(typeof(FrogAI)) as FrogAI).enabled = true;
                }
                else
                {
                    (_frog.GetComponent(typeof(FrogPlayer)) as FrogPlayer).enabled = true;
                    if (GameInfo.dPad == 0)
                    {
                        (saveDePad.GetComponent(typeof(DPadControl)) as DPadControl).enabled = true;
                        Destroy( (GameObject.Find("DPadLeft(Clone)").GetComponent(typeof(DPadInitialControl))as DPadInitialControl));
                    }
                    else if (GameInfo.dPad == 1)
                    {
                        (saveDePadRight.GetComponent(typeof(DPadControlRight)) as DPadControlRight).enabled = true;
                        Destroy( (GameObject.Find("DPadRight(Clone)").GetComponent(typeof(DPadInitialControl))as DPadInitialControl));
                    }
                }
            }
        }
    }

    ////////////////////////////////////////////////////////////////
    /// <summary>
    /// finish race and console to destory all stuffs
    /// </summary>
    void FinishRace()
    {
        // destory again to make sure no rest frogs are left by itself.
        Destroy(GameObject.Find("WrongWay(Clone)"));
        // Clears every player's held items. The local frog's FrogPlayer is destroyed and FrogAI
        // enabled, so input no longer affects it after the finish.
        for(int i =0 ; i < GameInfo.gamePlayers.Length; i++)
        {
            GameInfo.gamePlayers[i].items.Clear();
            if (GameInfo.gamePlayers[i].rule == "player")
            {
                GameObject _frog = GameInfo.gamePlayers[i].frog;
                Destroy(_frog.GetComponent(typeof(FrogPlayer)) as FrogPlayer);
                (_frog.GetComponent(typeof(FrogAI)) as FrogAI).enabled = true;
            }
        }
        
        // Set before the result coroutine starts so FixedUpdate does not call FinishRace again.
        GameInfo.gameState = GameInfo.GameStates.prosessing;


        // Tutorial, multiplayer and all other modes each end through their own coroutine.
        if (GameInfo.RaceMode == GameInfo.RaceModes.tutorial)
            StartCoroutine(FinishTutorial());
        else if (GameInfo.RaceMode == GameInfo.RaceModes.multiPlayer)
            StartCoroutine(MultiPlayerResult());
        else
            StartCoroutine(RaceResult());
    }

    ////////////////////////////////////////////////////////////////
    /// <summary>
    /// watch multiplayer players and remove those who have left, with a pop up notice
    /// </summary>
    IEnumerator MoniteringMultiPlayer()
    {
        // Polls every 0.5 seconds until the menu state; InstallGameUIStuffs' init case starts it
        // once per multiplayer race.
        while (GameInfo.gameState != GameInfo.GameStates.menu)
        {
            for (int i = 0; i < GameInfo.gamePlayers.Length; i++)
            {
                // Online, a player is removed when iNewUserStatus is not 2 and
                // iNewUserStatusonlyOnLine is 3; RemoveGamePlayer resets the latter to 0, so the
                // removal happens once. Other connections remove an in-game player whose status is
                // not 2, and clearing inGame stops repeats.
                if (GameInfo.MultiPlayerMode == GameInfo.MultiPlayerModes.online)
                {
                    if (GameInfo.iNewUserStatus[i] != 2 && GameInfo.iNewUserStatusonlyOnLine[i] == 3)
                    {
                        RemoveGamePlayer(i);
                    }
                }
                else if (GameInfo.gamePlayers[i].inGame && GameInfo.iNewUserStatus[i] != 2)
                    RemoveGamePlayer(i);
            }
            yield return new WaitForSeconds(0.5f);
        }
    }

    ////////////////////////////////////////////////////////////////
    /// <summary>
    /// remove a player who has left the race
    /// </summary>
    /// <param name="id">game player index</param>
    void RemoveGamePlayer(int id)
    {
        // Pop-up notice index 1 is spawned and given the leaving player's name.
        GameObject _noticeObj = Instantiate(popUpNotices[1]) as GameObject;
        _noticeObj.guiText.text = GameInfo.gamePlayers[id].name + " has left";
        
        GameInfo.gamePlayers[id].inGame = false;
        // Distance 0 drops the leaver to the back in CalculateRanking, and inGame false makes
        // MultiPlayerResult stop waiting for them.
        GameInfo.gamePlayers[id].distance = 0f;
        // The frog may already have been destroyed, so it is only deactivated when still present.
        if (GameInfo.gamePlayers[id].frog)
            GameInfo.gamePlayers[id].frog.SetActiveRecursively(false);
        
        GameInfo.iNewUserStatusonlyOnLine[id] = 0;
    }

    ////////////////////////////////////////////////////////////////
    /// <summary>
    /// if player who finished race is not everyone, wait for other players' finishing
    /// </summary>
    IEnumerator MultiPlayerResult()
    {
        // The first scan decides whether to show the waiting notice and clear the HUD. The loop
        // below rescans every 0.5 seconds until every in-game player has finished or left.
        bool delay = false;

        for (int i = 0; i < GameInfo.gamePlayers.Length; i++)
        {
            if (GameInfo.gamePlayers[i].inGame && !GameInfo.gamePlayers[i].finished)
            {
                delay = true;
                break;
            }
        }

        if (delay)
        {
            Instantiate(popUpNotices[0]);   // game result notice

            // Items and item points stay on the track while others are still racing.
            ResetObjectsExceptItem();
        }

        while (delay)
        {
            delay = false;
            for (int i = 0; i < GameInfo.gamePlayers.Length; i++)
            {
                if (GameInfo.gamePlayers[i].inGame && !GameInfo.gamePlayers[i].finished)
                {
                    delay = true;
                    break;
                }
            }
            yield return new WaitForSeconds(0.5f);
        }

        Destroy(GameObject.Find("WaitingFinish(Clone)"));

        yield return new WaitForSeconds(0.5f);
        // If the menu was opened while waiting, the result screen is skipped.
        if (GameInfo.gameState != GameInfo.GameStates.menu)
        {
            _bgmPlayer.AudioPlayer("stop");

            // UIs. and other game objects destory

            DestoryObj("PlayerList");
            DestoryObj("StopWatch");

            DestoryObj(Tracks[GameInfo.trackId - 1].minimap.name);

            ResetObjectsComplete();
            
            // Name tags of frogs still present are hidden before the result menu is shown over the
            // chalkboard.
            if (GameInfo.gamePlayers != null)
            {
                for (int i = 0; i < GameInfo.gamePlayers.Length; i++)
                {
                    if (GameInfo.gamePlayers[i].frog != null)
                        (GameInfo.gamePlayers[i].frog.GetComponent(typeof(ItemController)) as ItemController).nameTag.active = false;
                }
            }
            chalkboard.SetActiveRecursively(true);
            RenderSettings.skybox = null;
            _menuController.MenuSwitcher("raceResult");

        }
    }

    ////////////////////////////////////////////////////////////////
    /// <summary>
    /// delay to complete setting after finishing tutorial mode game
    /// </summary>
    IEnumerator FinishTutorial()
    {
        // Waits a fixed 5 seconds, then removes the HUD and everything else via ClearGame. Unlike
        // the other endings there is no menu check, and the camera moves to camerapoints[0] with
        // the "help" menu.
        yield return new WaitForSeconds(5f);

        // UIs. and other game objects destory

        DestoryObj("PlayerList");
        DestoryObj("StopWatch");
        DestoryObj(Tracks[GameInfo.trackId - 1].minimap.name);
        ResetObjectsComplete();
        ClearGame();
        CameraMenuSwitcher("help",0);
    }
    
    ////////////////////////////////////////////////////////////////
    /// <summary>
    /// unless MultiPlayerMode is tutorial mode, make ranking
    /// </summary>
    IEnumerator RaceResult()
    {
        // After 3 seconds, unless the menu state was entered, the HUD and race objects are removed
        // and the result menu opens. Tour results are generated and saved in either case.
        yield return new WaitForSeconds(3f);
        if (GameInfo.gameState != GameInfo.GameStates.menu)
        {
            _bgmPlayer.AudioPlayer("stop");
            
            // UIs. and other game objects destory
            
            DestoryObj("PlayerList");
            DestoryObj("StopWatch");
            DestoryObj(Tracks[GameInfo.trackId - 1].minimap.name);

            ResetObjectsComplete();
            

            _menuController.MenuSwitcher("raceResult");
        }
        // Tour progress advances here after every finished tour race, whether or not the result
        // screen was shown.
        if (GameInfo.RaceMode == GameInfo.RaceModes.tour)
        {
            GenerateTourResult();
        }
    }


    ////////////////////////////////////////////////////////////////
    /// <summary>
    /// reset objects and status - except item
    /// </summary>
    void ResetObjectsExceptItem()
    {
        // Removes the HUD box, pads, item icons and "Swet" tagged objects and resets the camera.
        // Item points and "Item" or "ItemEffects" tagged objects stay, unlike in
        // ResetObjectsComplete.
        if (saveItemBox != null)
            Destroy(saveItemBox);
        (inkObj.GetComponent(typeof(GUITexture)) as GUITexture).enabled = false;

        if (saveDePad != null)
            Destroy(saveDePad);
        if (saveDePadRight != null)
            Destroy(saveDePadRight);

        if (GameObject.FindWithTag("ItemIcon1") != null)
            Destroy(GameObject.FindWithTag("ItemIcon1"));
        if (GameObject.FindWithTag("ItemIcon2") != null)
            Destroy(GameObject.FindWithTag("ItemIcon2"));
        if (GameObject.FindWithTag("ItemIcon3") != null)
            Destroy(GameObject.FindWithTag("ItemIcon3"));

        // Icon bookkeeping is reset after the icon objects are destroyed.
        iic.ResetIconInfo();
        GameObject[] _frogtag1 = GameObject.FindGameObjectsWithTag("Swet");
        if (_frogtag1.Length != 0)
        {
            foreach (GameObject frog in _frogtag1)
            {
                Destroy(frog);
            }
        }

        _cameraControl.ResetCamStatus();
    }
    ////////////////////////////////////////////////////////////////
    /// <summary>
    /// reset objects and status - complete clear
    /// </summary>
    void ResetObjectsComplete()
    {
        // Does all of ResetObjectsExceptItem plus the item points and every object tagged "Item"
        // or "ItemEffects". Every ending and ClearGame call it, so the HUD objects are
        // null-checked or looked up by tag.
        if (saveItemBox != null)
            Destroy(saveItemBox);
        if (saveItemPoint != null)
            Destroy(saveItemPoint);
        (inkObj.GetComponent(typeof(GUITexture)) as GUITexture).enabled = false;
        
        if (saveDePad != null)
            Destroy(saveDePad);
        if (saveDePadRight != null)
            Destroy(saveDePadRight);
        
        if (GameObject.FindWithTag("ItemIcon1") != null)
            Destroy(GameObject.FindWithTag("ItemIcon1"));
        if (GameObject.FindWithTag("ItemIcon2") != null)
            Destroy(GameObject.FindWithTag("ItemIcon2"));
        if (GameObject.FindWithTag("ItemIcon3") != null)
            Destroy(GameObject.FindWithTag("ItemIcon3"));
        
        GameObject[] _frogtag1 = GameObject.FindGameObjectsWithTag("Swet");
        if (_frogtag1.Length != 0)
        {
            foreach (GameObject frog in _frogtag1)
            {
                Destroy(frog);
            }
        }
        
        GameObject[] _frogtag2 = GameObject.FindGameObjectsWithTag("Item");
        if (_frogtag2.Length != 0)
        {
            foreach (GameObject frog in _frogtag2)
            {
                Destroy(frog);
            }
        }
        
        GameObject[] _tagObj1 = GameObject.FindGameObjectsWithTag("ItemEffects");
        if (_tagObj1.Length != 0)
        {
            foreach (GameObject obj in _tagObj1)
            {
                Destroy(obj);
            }
        }

        iic.ResetIconInfo();
        _cameraControl.ResetCamStatus();
    }

    ////////////////////////////////////////////////////////////////
    /// <summary>
    /// fill in placing and records of unfinished players, then destroy frogs
    /// </summary>
    void MakingRaceResult()
    {
        // Fills in finishers beyond those already in placing, by ranking. For the next place it
        // finds the player whose ranking equals placing.Count + 1, appends them, and builds their
        // time from the previous finisher's record and their distance gap.
        if (GameInfo.placing.Count < 4)
        {
            for (int pos = 0; pos < GameInfo.placing.Count; pos++)
            {
                for (int lane = 0; lane < GameInfo.gamePlayers.Length; lane++)
                {
                    if (GameInfo.placing.Count + 1 == GameInfo.gamePlayers[lane].ranking)
                    {
                        GameInfo.placing.Add(lane);
                        // After the Add, index Count - 2 is the finisher placed just ahead.
                        int preLane = (int)GameInfo.placing[GameInfo.placing.Count - 2];
                        
                        float distance1 = GameInfo.gamePlayers[preLane].distance;
                        float distance2 = GameInfo.gamePlayers[lane].distance;
                        // The absolute distance gap is used directly as an amount of time.
                        float totalTime = Mathf.Abs(distance1 - distance2);

                        // record has the form "mm:ss.xx": split at ':' for minutes, then at '.'
                        // for seconds and hundredths.
                        string[] _newTime = GameInfo.gamePlayers[preLane].record.Split(new char[] { ":"[0] });
                        string[] _time = _newTime[1].Split(new char[] { "."[0] });
                        
                        int _minutes = int.Parse(_newTime[0]);
                        int _seconds = int.Parse(_time[0]);
                        int _miliseconds = int.Parse(_time[1]);
                        
                        // Each full 1000 of the gap adds one second, and the rest is added as
                        // hundredths. One more is added when the earlier record's hundredths are
                        // above 0, then values carry into seconds and minutes. Example: "01:23.45"
                        // with a gap of 20.5 gives 45 + 20 + 1 = 66, so "01:23.66".
                        if (totalTime > 1000f)
                        {
                            _seconds += (int)(totalTime / 1000f);
                            totalTime %= 1000;
                        }
                        _miliseconds += (int)totalTime;
                        if (float.Parse(_time[1]) > 0)
                            _miliseconds += 1;
                        
                        // Carry example: "00:59.90" with a gap of 15 gives 106 hundredths, so 1
                        // second and 6 hundredths; 60 seconds then carry into a minute, giving
                        // "01:00.06".
                        _seconds += _miliseconds / 100;
                        _miliseconds %= 100;
                        _minutes += _seconds / 60;
                        _seconds %= 60;
                        
                        string minute = _minutes.ToString();
                        string second = _seconds.ToString();
                        string miliseconds = _miliseconds.ToString();
                        // Each field is padded to two digits so the record splits the same way
                        // later.
                        if (_minutes < 10)
                            minute = "0" + minute;
                        if (_seconds < 10)
                            second = "0" + second;
                        if (_miliseconds < 10)
                            miliseconds = "0" + miliseconds;
                        // The filled-in player counts as finished and gets the built record.
                        GameInfo.gamePlayers[lane].finished = true;
                        GameInfo.gamePlayers[lane].record = minute + ":" + second + "." + miliseconds;
                        break;
                    }
                }
            }
        }
        // destroy frogs
        for (int i = 0; i < GameInfo.gamePlayers.Length; i++)
            Destroy(GameInfo.gamePlayers[i].frog);
    }

    ////////////////////////////////////////////////////////////////
    /// <summary>
    /// generate result of tour mode
    /// </summary>
    void GenerateTourResult()
    {
        // tourResult becomes 1 only if the human finishes in the top two in rounds 0 and 1, or
        // wins the final.
        GameInfo.myGameData.tourResult = 0;

        // tourData is laid out in groups of four. Round 0 uses groups 0 to 3 (entries 0 to 15),
        // round 1 uses groups 4 and 5 (entries 16 to 23), and the final uses entries 24 to 27.
        int _subgroup_member = 4;
        int subgame_player_start = 0;
        int subgame_player_end = 0;
        int _replaceCount = 0;
        if (GameInfo.myGameData.tourRound < 2)
        {
            
            switch(GameInfo.myGameData.tourRound)
            {
                case 0:
                    
                    subgame_player_start = 0;
                    subgame_player_end = 4;
                    break;
                    
                case 1:
                
                    subgame_player_start = 4;
                    subgame_player_end = 6;
                    break;
            }
            
            // j is the first tourData entry of group i; the player's group gets its real results,
            // every other group a random draw.
            for (int i = subgame_player_start; i < subgame_player_end; i++)
            {
                    
                int j = i * _subgroup_member;
                
                if (GameInfo.playerInTourGroup == i)
                {
                    for (int ranker = 0; ranker < GameInfo.gamePlayers.Length; ranker++)
                    {
                        // Only first and second places are written, at j plus the gamePlayers
                        // index, since InstallGameUIStuffs copied the group into gamePlayers in
                        // order.
                        if (GameInfo.gamePlayers[ranker].ranking < 3)
                        {
                            int _tmpCount = j + ranker;
                            GameInfo.tourData[_tmpCount].result = GameInfo.gamePlayers[ranker].ranking;
                            if (GameInfo.gamePlayers[ranker].rule == "player")
                                GameInfo.myGameData.tourResult = 1;
                        }
                    }
                }
                else
                {
                    // set ranking to non Player
                    ArrayList _tmp = new ArrayList();
                    // For a group the player did not race, two of its four members are picked at
                    // random and given places 1 and 2 in random order. Example: from [0,1,2,3],
                    // removing index 2 then index 0 leaves [1,3], so members 1 and 3 advance.
                    for (int subranker = 0; subranker < _subgroup_member; subranker++)
                    {
                        _tmp.Add(subranker);
                    }
                    _tmp.RemoveAt(Random.Range(0, _tmp.Count));
                    _tmp.RemoveAt(Random.Range(0, _tmp.Count));
                    
                    // Random.Range with ints excludes the maximum, so r1 is 1 or 2 and r2 is the
                    // other.
                    int r1 = Random.Range(1,3);
                    int r2 = 2 ;
                    if(r1 == 2)
                        r2 = 1;

                    int _ttmpCount = j + (int)_tmp[0];
                    GameInfo.tourData[_ttmpCount].result = r1;
                    
                    _ttmpCount = j + (int)_tmp[1];
                    GameInfo.tourData[_ttmpCount].result = r2;
                }
            }
            
            // move to next round
            switch(GameInfo.myGameData.tourRound)
            {
                case 0:
                    subgame_player_start = 0;
                    subgame_player_end = 16;
                    _replaceCount = 16;
                    break;
                    
                case 1:
               
                    subgame_player_start = 16;
                    subgame_player_end = 24;
                    _replaceCount = 24;
                    break;
                    
            }

            
            // Qualifiers are appended from _replaceCount (16 after round 0, 24 after round 1).
            // Old1 and Old2 hold a runner-up seen before its winner. cat is 0 with nothing
            // pending, 1 after a winner is written, 2 while a runner-up waits. Example: a
            // runner-up at entry 1 and winner at entry 2 put entry 2 at slot 16 and entry 1 at
            // slot 17.
            string Old1 =string.Empty;
            int Old2 = 0;
            int cat =0;
            for (int i = subgame_player_start; i < subgame_player_end; i++)
            {
                
                if (GameInfo.tourData[i].result == 1)
                {
                    
                    // With nothing pending the winner is written at once; otherwise a runner-up is
                    // held and goes out right after this winner.
                    if (cat == 0)
                    {
                        GameInfo.tourData[_replaceCount] = new GameInfo.tour_lane();
                        GameInfo.tourData[_replaceCount].name = GameInfo.tourData[i].name;
                        GameInfo.tourData[_replaceCount].rule = GameInfo.tourData[i].rule;
                        GameInfo.tourData[_replaceCount].result = 0;
                        _replaceCount += 1;
                        
                        cat = 1;
                    }
                    else
                    {
                        GameInfo.tourData[_replaceCount] = new GameInfo.tour_lane();
                        GameInfo.tourData[_replaceCount].name = GameInfo.tourData[i].name;
                        GameInfo.tourData[_replaceCount].rule = GameInfo.tourData[i].rule;
                        GameInfo.tourData[_replaceCount].result = 0;
                        _replaceCount += 1;
                        
                        GameInfo.tourData[_replaceCount] = new GameInfo.tour_lane();
                        GameInfo.tourData[_replaceCount].name = Old1;
                        GameInfo.tourData[_replaceCount].rule = Old2;
                        GameInfo.tourData[_replaceCount].result = 0;
                        _replaceCount += 1;
                        cat = 0;
                    }
                }
                else if (GameInfo.tourData[i].result == 2)
                {

                        
                    // A runner-up before its winner is held; after its winner it is written
                    // straight away and the pairing resets.
                    if (cat == 0)
                    {
                        Old1 = GameInfo.tourData[i].name;
                        Old2 = GameInfo.tourData[i].rule;
                        cat = 2;
                    }
                    else
                    {
                        GameInfo.tourData[_replaceCount] = new GameInfo.tour_lane();
                        GameInfo.tourData[_replaceCount].name = GameInfo.tourData[i].name;
                        GameInfo.tourData[_replaceCount].rule = GameInfo.tourData[i].rule;
                        GameInfo.tourData[_replaceCount].result = 0;
                        _replaceCount += 1;
                        
                        cat = 0;
                    }
                }

                
            }
           
        }
        else
        {
            // In the final, each finalist's ranking is copied by matching names with gamePlayers;
            // only the human's entry (rule 1) winning first place sets tourResult.
            GameInfo.myGameData.tourResult = 0;
            for (int i = 24; i < 4 + 24; i++)
            {
                for (int k = 0; k < GameInfo.gamePlayers.Length; k++)
                {
                    if (GameInfo.tourData[i].name == GameInfo.gamePlayers[k].name)
                    {
                        GameInfo.tourData[i].result = GameInfo.gamePlayers[k].ranking;
                        if (GameInfo.tourData[i].rule == 1)
                        {
                            if (GameInfo.tourData[i].result == 1)
                                GameInfo.myGameData.tourResult = 1;
                        }
                        break;
                    }
                }
            }
        }
        // Advances the round and saves both game data and tourData through PlayerPrefsX, so the
        // next InstallGameUIStuffs reads the new bracket.
        GameInfo.myGameData.tourRound += 1;
        PlayerPrefsX.SetMyGameData();
        PlayerPrefsX.SetTourData();
    }


    ////////////////////////////////////////////////////////////////
    /// <summary>
    /// routine function for ranking
    /// </summary>
    IEnumerator CalculateRanking()
    {
        // Loops every 0.3 seconds until ClearGame clears the flag.
        _calculateRanking = true;
        while (_calculateRanking)
        {
            ArrayList _ranking = new ArrayList();
            int _players = GameInfo.gamePlayers.Length;

            for (int i = 0; i < _players; i++)
            {
                // Unfinished players (empty record) are ranked by distance, while finished ones
                // take their 1-based position in placing.
                if (GameInfo.gamePlayers[i].record == string.Empty )
                {
                    _ranking.Add(GameInfo.gamePlayers[i].distance);
                }
                else
                {
                    for (int j = 0; j < GameInfo.placing.Count; j++)
                    {
                        if (i == (int)GameInfo.placing[j])
                            GameInfo.gamePlayers[i].ranking = j + 1;
                    }
                }
            }
            // After the ascending sort, the walk goes from the largest distance down and gives
            // rank players - i + 1. Example: distances 10, 30, 20, 5 sort to 5, 10, 20, 30, so
            // player 1 gets 1, player 2 gets 2, player 0 gets 3 and player 3 gets 4. With one
            // finisher, three distances remain and the leader gets 4 - 3 + 1 = 2.
            _ranking.Sort();
            bool[] _ranked = new bool[_players];
            for (int i = _ranking.Count; i > 0; i--)
            {
                
                for (int j = 0; j < _players; j++)
                {
                    // _ranked keeps tied distances from giving one player two ranks; among ties,
                    // the lower player index gets the better rank.
                    if ((float)_ranking[i - 1] == GameInfo.gamePlayers[j].distance && !_ranked[j] && GameInfo.gamePlayers[j].record == string.Empty)
                    {
                        _ranked[j] = true;
                        GameInfo.gamePlayers[j].ranking = _players - i + 1;
                        break;
                    }
                }
            }
            yield return new WaitForSeconds(0.3f);
        }

    }
    ////////////////////////////////////////////////////////////////
    /// <summary>
    /// decide frog's lane
    /// </summary>
    /// <param name="num">for tutorial use</param>
    public int GetRaceLane(int num)
    {
        // num 100 means any lane, drawn at random from 0 to 3. A fixed num is kept if unused;
        // otherwise the method falls back to random draws for up to 100 tries. When all four lanes
        // are taken no draw succeeds and 100 is returned.
        int _lane = num;
        bool _isNewName;

        for (int i = 0; i < 100; i++)
        {
            _isNewName = true;
            if (_lane == 100)
                _lane = Random.Range(0, 4);
            
            for (int j = 0; j < _usedStartPoints.Count; j++)
            {
                // The list holds boxed ints, so lanes are compared through their string form.
                if (_usedStartPoints[j].ToString() == _lane.ToString())
                {
                    _isNewName = false;
                    break;
                }
            }

            if (_isNewName)
            {
                // The chosen lane is reserved here, so later calls in the same race avoid it.
                _usedStartPoints.Add(_lane);
                break;
            }
            else
                _lane = 100;
        }
        return _lane;
    }

    ////////////////////////////////////////////////////////////////
    /// <summary>
    /// get frog's name by random
    /// </summary>
    string GetFrogName(int num)
    {
        // num 100 means a random name from GameInfo.frogNames; a fixed num that collides also
        // falls back to random. Only names in already-created gamePlayers entries count as taken.
        // After 100 failed tries the last candidate is returned even if it repeats.
        string _name = string.Empty;
        int _num = num;
        bool _isNewName;

        for (int i = 0; i < 100; i++)
        {
            _isNewName = true;
            if (_num == 100)
                _num = Random.Range(0, GameInfo.frogNames.Count);

            _name = GameInfo.frogNames[_num].ToString();

            for(int j = 0 ; j < GameInfo.gamePlayers.Length ; j++)
            {
                if(GameInfo.gamePlayers[j] != null)
                {
                    if (GameInfo.gamePlayers[j].name == _name)
                    {
                        _isNewName = false;
                        break;
                    }
                }
            }

            if (_isNewName)
                break;
            else
                _num = 100;

        }
        return _name;
    }

    ////////////////////////////////////////////////////////////////
    /// <summary>
    /// frog's model getter
    /// </summary>
    int GetFrogModel(int num)
    {
        // 100 maps to a random model 0, 1 or 2 (maximum excluded); any other value passes through
        // and indexes frogs and frogSkins in DropFrogs.
        int _num = num;
        if (_num == 100)
            _num = Random.Range(0, 3);

        return _num;
    }

    ////////////////////////////////////////////////////////////////
    /// <summary>
    /// frog's skin getter
    /// </summary>
    int GetFrogSkin(int num)
    {
        // 100 draws from the length of frogSkins[0] and retries up to 300 times to avoid a skin
        // index any created gamePlayers entry already holds; the model is not considered. Other
        // values pass through unchanged.
        int _num = num;
        bool _isNewName;

        if (_num == 100)
        {
            for (int i = 0; i < 300; i++)
            {
                _isNewName = true;
                _num = Random.Range(0, frogSkins[0].skin.Length);

                // check if overlap happened
                for(int j = 0 ; j < GameInfo.gamePlayers.Length ; j++)
                {
                    if(GameInfo.gamePlayers[j] != null)
                    {
                        if (GameInfo.gamePlayers[j].skin == _num)
                        {
                            _isNewName = false;
                            break;
                        }
                    }
                }
                if (_isNewName)
                    break;
            }
        }
        
        return _num;
    }
	
    ////////////////////////////////////////////////////////////////
    /// <summary>
    /// get startpoints information including transform position
    /// </summary>
    void GetStartpoints()
    {
        // GetComponentsInChildren also returns the container's own Transform, hence length - 1 and
        // the skip below. Children stay in hierarchy order, so child k is the start point of lane
        // k.
        Component[] _startpoints = _startpointContainer.GetComponentsInChildren(typeof(Transform));
        this._startpoints = new Transform[_startpoints.Length - 1];

        int i = 0;
        foreach (Transform trans in _startpoints)
        {
            if (trans != _startpointContainer.transform)
            {
                this._startpoints[i] = trans;
                i++;
            }
        }
    }

    ////////////////////////////////////////////////////////////////
    /// <summary>
    /// destory object method
    /// </summary>
    /// <param name="nm">prefab name of the clone</param>
    void DestoryObj(string nm)
    {
        // Instantiate names copies after their prefab plus "(Clone)"; GameObject.Find only finds
        // active objects, and nothing happens when none matches.
        if (GameObject.Find(nm+"(Clone)"))
            Destroy(GameObject.Find(nm+"(Clone)"));
    }

    ////////////////////////////////////////////////////////////////
    /// <summary>
    /// complete destory game objects - and can choose one's skin right after this destroy
    /// </summary>
    public void ClearGame()
    {
        // Multiplayer brings the chalkboard back, clears the skybox, zeroes the four MP_Sync slots
        // and removes any waiting messages; otherwise a spawned terrain is destroyed by its clone
        // name.
        if (GameInfo.RaceMode == GameInfo.RaceModes.multiPlayer)
        {
            chalkboard.SetActiveRecursively(true);
            RenderSettings.skybox = null;
            for (int i = 0; i < 4; i++)
                GameInfo.MP_Sync[i] = 0;
            Destroy(GameObject.Find("WaitingMsg(Clone)"));
            Destroy(GameObject.Find("WaitingFinish(Clone)"));
        }
        else if(terrains != null)
        {
            if(GameInfo.osVersion == 1)
            {
                Destroy (GameObject.Find("Terrains(Clone)"));
            }
            else
            {
                Destroy (GameObject.Find("Terrain_lite(Clone)"));
            }
            
            terrains = null;
            chalkboard.SetActiveRecursively(true);
        }
        
        // CalculateRanking stops after its current wait.
        _calculateRanking = false;


        // The HUD clones are found through their prefab names, so a renamed GameUI prefab leaves
        // its clone behind.
        for (int i = 0; i < GameUI.Length; i++)
        {
            if (GameUI[i])
            {
                string _objNm = GameUI[i].name;
                if (GameObject.Find(_objNm + "(Clone)"))
                    Destroy(GameObject.Find(_objNm + "(Clone)"));
            }
        }



        if (GameInfo.gamePlayers != null)
        {
            for (int i = 0; i < GameInfo.gamePlayers.Length; i++)
            {
                // Distance and lane are reset and items cleared on each player, so a later race on
                // the same array starts from zero.
                GameInfo.gamePlayers[i].distance = 0f;
                GameInfo.gamePlayers[i].lane = 0;
                GameInfo.gamePlayers[i].items.Clear();
                // Destroy takes effect at the end of the frame, so the frog reference is still
                // non-null just after and its TargetControl can still be disabled.
                Destroy(GameInfo.gamePlayers[i].frog);
                if(GameInfo.gamePlayers[i].frog != null)
                {
                    (GameInfo.gamePlayers[i].frog.GetComponent (typeof(TargetControl))as TargetControl).enabled = false;

                }
            }
        }

        // The track clone to remove follows the same mode and osVersion choice that InitRace used
        // to spawn it.
        if(GameInfo.RaceMode == GameInfo.RaceModes.multiPlayer)
        {
            if (Tracks[GameInfo.trackId - 1].track2)
                DestoryObj(Tracks[GameInfo.trackId - 1].track2.name);

        }
        else
        {
            if(GameInfo.osVersion == 1)
            {
                if (Tracks[GameInfo.trackId - 1].track)
                    DestoryObj(Tracks[GameInfo.trackId - 1].track.name);
            }
            else
            {
                if (Tracks[GameInfo.trackId - 1].track2)
                    DestoryObj(Tracks[GameInfo.trackId - 1].track2.name);
            }
        }

        // destroy the rest game objects.
        DestoryObj(Tracks[GameInfo.trackId - 1].startpoints.name);
        // Waypoints, minimap, start points and finish line are removed by their prefab clone
        // names.
        DestoryObj(Tracks[GameInfo.trackId - 1].waypoints.name);
        DestoryObj(Tracks[GameInfo.trackId - 1].minimap.name);
        finishLine = null;
        DestoryObj(Tracks[GameInfo.trackId - 1].finishline.name);
        // clear vars
        _usedStartPoints.Clear();
        (GetComponent(typeof(Timer)) as Timer).StopTimer();
        _bgmPlayer.AudioPlayer("kill");
        // With officialTimer at 0, CheckDPadStatus creates pads disabled until the next race's
        // clock runs.
        GameInfo.officialTimer = 0f;
        

        // Lets the next InitRace spawn a track again.
        tempTrack = null;
        
        // The floor gets its own lightmap back after InitRace swapped in the track's.
        if(Floor)
            Floor.renderer.material.SetTexture ("_LightMap", floorlightmap);

        ResetObjectsComplete();

        Destroy(GameObject.Find("WrongWay(Clone)"));

        
        
		// Skin bundles are released through the Optimizer when it is on, then a full garbage
		// collection is forced.
		Optimizer_ClearAssetBundle("Skin");
        System.GC.Collect();
    }

    ////////////////////////////////////////////////////////////////
    /// <summary>
    /// moving valid - what kind of menu we wanna go to using camera target which has been setted
    /// </summary>
    /// <param name="menu"></param>
    /// <param name="target"></param>
    public void CameraMenuSwitcher(string menu, int target)
    {
        // The menu camera takes over only if it is off, after the race camera's state is reset;
        // target indexes camerapoints, built from CameraPoints' children in hierarchy order.
        if (!_cameraMenuControl.enabled)
        {
            _cameraControl.ResetCamStatus();
            _cameraControl.enabled = false;
            _cameraMenuControl.enabled = true;
        }
        _cameraMenuControl.StartMoving(menu, camerapoints[target]);
    }
    
    ////////////////////////////////////////////////////////////////
    /// <summary>
    /// make camera follower and its way points empty
    /// </summary>
    /// <param name="mode"></param>
    public void CameraFollwer(string mode)
    {
        // Hides the chalkboard and makes sure a terrain exists, as InstallGameUIStuffs does
        // outside multiplayer, before a fly-through starts.
        chalkboard.SetActiveRecursively(false);
        if(terrains == null)
        {
            if(GameInfo.osVersion == 1)
            {
                terrains = Instantiate(terrainsFull)as GameObject;
                Floor = GameObject.Find("floor");
            }
            else{
                terrains = Instantiate(terrainsLite)as GameObject;
            }
        
        }
        _cameraControl.enabled = false;
        _cameraMenuControl.enabled = false;

        // Removes the previous follower and view points. In "track" mode _trackViewPoints is
        // tempTrackWaypoints itself, so the next call destroys that object too.
        Destroy(_cameraFollower);
        Destroy(_trackViewPoints);
        
        // The fly-through uses near clip 0.3, while CameraRace sets 0.1 for racing.
        _mainCamera.camera.nearClipPlane = 0.3f;

        _cameraFollower = Instantiate(cameraFollower) as GameObject;
        FlythoughController _flythoughController = _cameraFollower.GetComponent(typeof(FlythoughController)) as FlythoughController;
        // "center" flies along a fresh trackViewPoints copy and looks at the centre; "track" flies
        // along tempTrackWaypoints without looking at the centre.
        if (mode == "center")
        {
            _trackViewPoints = Instantiate(trackViewPoints) as GameObject;
            _cameraControl.lookAtCenter = true;
        }
        else if (mode == "track")
        {
            _trackViewPoints = tempTrackWaypoints;
            _cameraControl.lookAtCenter = false;
        }
        _flythoughController.StartFollow(_trackViewPoints);

        // The race camera script follows the follower, starting 0.5 units above it.
        _cameraControl.enabled = true;
        _cameraControl.cameraTarget = _cameraFollower.transform;
        _mainCamera.transform.position = _cameraFollower.transform.TransformPoint( 0, 0.5f, 0);
    }

    ////////////////////////////////////////////////////////////////
    /// <summary>
    /// if main camera is in idle, it starts to make camera tracking and focusing valid
    /// </summary>
    /// <param name="target"></param>
    void CameraRace(Transform target)
    {
        // Switches to the race camera only when it is off; the menu camera is turned off at the
        // same time.
        if (!_cameraControl.enabled)
        {
            _cameraMenuControl.enabled = false;            
            _cameraControl.enabled = true;
        }

        // Removes the fly-through objects by clone name, so a fly-through started by CameraFollwer
        // ends here.
        Destroy(GameObject.Find("CameraFollower(Clone)"));
        Destroy(GameObject.Find("TrackViewPoints(Clone)"));

        _bgmPlayer.AudioMenuBGPlayer(1);
       _cameraControl.ResetCamStatus();
        if (target != null)
        {
            _mainCamera.camera.nearClipPlane = 0.1f;
            // Places the camera 4 units behind and 0.5 above the target in the target's local
            // space; a null target leaves the camera without one.
            _mainCamera.transform.position = target.TransformPoint(0f, 0.5f, -4f);
            _cameraControl.cameraTarget = target;
            
        }
        else
            _cameraControl.cameraTarget = null;
    }
    
    ////////////////////////////////////////////////////////////////
    /// <summary>
    /// putting frog name
    /// </summary>
    void PutFrogName()
    {
        // Fills the 36-name pool that GetFrogName draws AI names from; names added here are what
        // duplicate checks compare against.
        GameInfo.frogNames.Add("Aaron");
        GameInfo.frogNames.Add("Amalia");
        GameInfo.frogNames.Add("Brian");
        GameInfo.frogNames.Add("Bill");
        GameInfo.frogNames.Add("John");
        GameInfo.frogNames.Add("Mike");
        GameInfo.frogNames.Add("Oleg");
        GameInfo.frogNames.Add("Roy");
        GameInfo.frogNames.Add("Sam");
        GameInfo.frogNames.Add("Sabrina");
        GameInfo.frogNames.Add("Tom");
        GameInfo.frogNames.Add("Steve");
        GameInfo.frogNames.Add("Gabby");
        GameInfo.frogNames.Add("Jane");
        GameInfo.frogNames.Add("Harry");
        GameInfo.frogNames.Add("Logan");
        GameInfo.frogNames.Add("Chris");
        GameInfo.frogNames.Add("Luke");
        GameInfo.frogNames.Add("Tando");
        GameInfo.frogNames.Add("Yang");
        GameInfo.frogNames.Add("Eric");
        GameInfo.frogNames.Add("Jude");
        GameInfo.frogNames.Add("ChanHo");
        GameInfo.frogNames.Add("Nakamura");
        GameInfo.frogNames.Add("Tiger");
        GameInfo.frogNames.Add("Jewel");
        GameInfo.frogNames.Add("Lily");
        GameInfo.frogNames.Add("David");
        GameInfo.frogNames.Add("Adam");
        GameInfo.frogNames.Add("Sean");
        GameInfo.frogNames.Add("Jacob");
        GameInfo.frogNames.Add("Andy");
        GameInfo.frogNames.Add("Tyler");
        GameInfo.frogNames.Add("Wesler");
        GameInfo.frogNames.Add("Annie");
        GameInfo.frogNames.Add("Jessica");
    }

    ////////////////////////////////////////////////////////////////
    /// <summary>
    /// putting computeor's hopping time 
    /// </summary>
    void PutFrogAiLevelData()
    {
        // Eleven AI levels; turnDelay, itemDelay and quickTurn shrink as the index rises, from 0.9
        // at index 0 to 0 at indexes 9 and 10.
        GameInfo.FrogAiLevelData = new GameInfo.FrogAiLevel_data[11];


        GameInfo.FrogAiLevelData[0] = new GameInfo.FrogAiLevel_data();
        GameInfo.FrogAiLevelData[0].turnDelay = 0.9f;
        GameInfo.FrogAiLevelData[0].itemDelay = 0.9f;
        GameInfo.FrogAiLevelData[0].quickTurn = 0.9f;


        GameInfo.FrogAiLevelData[1] = new GameInfo.FrogAiLevel_data();
        GameInfo.FrogAiLevelData[1].turnDelay = 0.7f;
        GameInfo.FrogAiLevelData[1].itemDelay = 0.8f;
        GameInfo.FrogAiLevelData[1].quickTurn = 0.7f;

        GameInfo.FrogAiLevelData[2] = new GameInfo.FrogAiLevel_data();
        GameInfo.FrogAiLevelData[2].turnDelay = 0.5f;
        GameInfo.FrogAiLevelData[2].itemDelay = 0.7f;
        GameInfo.FrogAiLevelData[2].quickTurn = 0.5f;

        GameInfo.FrogAiLevelData[3] = new GameInfo.FrogAiLevel_data();
        GameInfo.FrogAiLevelData[3].turnDelay = 0.42f;
        GameInfo.FrogAiLevelData[3].itemDelay = 0.6f;
        GameInfo.FrogAiLevelData[3].quickTurn = 0.42f;

        GameInfo.FrogAiLevelData[4] = new GameInfo.FrogAiLevel_data();
        GameInfo.FrogAiLevelData[4].turnDelay = 0.3f;
        GameInfo.FrogAiLevelData[4].itemDelay = 0.5f;
        GameInfo.FrogAiLevelData[4].quickTurn = 0.3f;

        GameInfo.FrogAiLevelData[5] = new GameInfo.FrogAiLevel_data();
        GameInfo.FrogAiLevelData[5].turnDelay = 0.17f;
        GameInfo.FrogAiLevelData[5].itemDelay = 0.4f;
        GameInfo.FrogAiLevelData[5].quickTurn = 0.15f;

        GameInfo.FrogAiLevelData[6] = new GameInfo.FrogAiLevel_data();
        GameInfo.FrogAiLevelData[6].turnDelay = 0.05f;
        GameInfo.FrogAiLevelData[6].itemDelay = 0.3f;
        GameInfo.FrogAiLevelData[6].quickTurn = 0.09f;

        GameInfo.FrogAiLevelData[7] = new GameInfo.FrogAiLevel_data();
        GameInfo.FrogAiLevelData[7].turnDelay = 0.03f;
        GameInfo.FrogAiLevelData[7].itemDelay = 0.2f;
        GameInfo.FrogAiLevelData[7].quickTurn = 0.07f;

        GameInfo.FrogAiLevelData[8] = new GameInfo.FrogAiLevel_data();
        GameInfo.FrogAiLevelData[8].turnDelay = 0.01f;
        GameInfo.FrogAiLevelData[8].itemDelay = 0.05f;
        GameInfo.FrogAiLevelData[8].quickTurn = 0.05f;

        GameInfo.FrogAiLevelData[9] = new GameInfo.FrogAiLevel_data();
        GameInfo.FrogAiLevelData[9].turnDelay = 0f;
        GameInfo.FrogAiLevelData[9].itemDelay = 0f;
        GameInfo.FrogAiLevelData[9].quickTurn = 0f;

        GameInfo.FrogAiLevelData[10] = new GameInfo.FrogAiLevel_data();
        GameInfo.FrogAiLevelData[10].turnDelay = 0f;
        GameInfo.FrogAiLevelData[10].itemDelay = 0f;
        GameInfo.FrogAiLevelData[10].quickTurn = 0f;


        // One entry per track, read as FrogAi[trackId - 1], 12 in all, with values from 1 to 9.
        // Indexes 5 to 11 use values one higher than indexes 0 to 4, and index 1's hard_single is
        // 6 where the others among 0 to 4 have 7.
        GameInfo.FrogAi = new GameInfo.FrogAi_data[12];
        GameInfo.FrogAi[0] = new GameInfo.FrogAi_data();
        GameInfo.FrogAi[0].easy_single = 2;
        GameInfo.FrogAi[0].easy_1 = 1;
        GameInfo.FrogAi[0].easy_2 = 2;
        GameInfo.FrogAi[0].easy_3 = 3;

        GameInfo.FrogAi[0].medium_single = 4;
        GameInfo.FrogAi[0].medium_1 = 3;
        GameInfo.FrogAi[0].medium_2 = 4;
        GameInfo.FrogAi[0].medium_3 = 5;

        GameInfo.FrogAi[0].hard_single = 7;
        GameInfo.FrogAi[0].hard_1 = 6;
        GameInfo.FrogAi[0].hard_2 = 7;
        GameInfo.FrogAi[0].hard_3 = 8;


        GameInfo.FrogAi[1] = new GameInfo.FrogAi_data();
        GameInfo.FrogAi[1].easy_single = 2;
        GameInfo.FrogAi[1].easy_1 = 1;
        GameInfo.FrogAi[1].easy_2 = 2;
        GameInfo.FrogAi[1].easy_3 = 3;
            
        GameInfo.FrogAi[1].medium_single = 4;
        GameInfo.FrogAi[1].medium_1 = 3;
        GameInfo.FrogAi[1].medium_2 = 4;
        GameInfo.FrogAi[1].medium_3 = 5;
        
        GameInfo.FrogAi[1].hard_single = 6;
        GameInfo.FrogAi[1].hard_1 = 6;
        GameInfo.FrogAi[1].hard_2 = 7;
        GameInfo.FrogAi[1].hard_3 = 8;

         
         GameInfo.FrogAi[2] = new GameInfo.FrogAi_data();
        GameInfo.FrogAi[2].easy_single = 2;
        GameInfo.FrogAi[2].easy_1 = 1;
        GameInfo.FrogAi[2].easy_2 = 2;
        GameInfo.FrogAi[2].easy_3 = 3;
        
        GameInfo.FrogAi[2].medium_single = 4;
        GameInfo.FrogAi[2].medium_1 = 3;
        GameInfo.FrogAi[2].medium_2 = 4;
        GameInfo.FrogAi[2].medium_3 = 5;
        
        GameInfo.FrogAi[2].hard_single = 7;
        GameInfo.FrogAi[2].hard_1 = 6;
        GameInfo.FrogAi[2].hard_2 = 7;
        GameInfo.FrogAi[2].hard_3 = 8;
         
         GameInfo.FrogAi[3] = new GameInfo.FrogAi_data();
        GameInfo.FrogAi[3].easy_single = 2;
        GameInfo.FrogAi[3].easy_1 = 1;
        GameInfo.FrogAi[3].easy_2 = 2;
        GameInfo.FrogAi[3].easy_3 = 3;
        
        GameInfo.FrogAi[3].medium_single = 4;
        GameInfo.FrogAi[3].medium_1 = 3;
        GameInfo.FrogAi[3].medium_2 = 4;
        GameInfo.FrogAi[3].medium_3 = 5;
        
        GameInfo.FrogAi[3].hard_single = 7;
        GameInfo.FrogAi[3].hard_1 = 6;
        GameInfo.FrogAi[3].hard_2 = 7;
        GameInfo.FrogAi[3].hard_3 = 8;
         
        GameInfo.FrogAi[4] = new GameInfo.FrogAi_data();
        GameInfo.FrogAi[4].easy_single = 2;
        GameInfo.FrogAi[4].easy_1 = 1;
        GameInfo.FrogAi[4].easy_2 = 2;
        GameInfo.FrogAi[4].easy_3 = 3;
        
        GameInfo.FrogAi[4].medium_single = 4;
        GameInfo.FrogAi[4].medium_1 = 3;
        GameInfo.FrogAi[4].medium_2 = 4;
        GameInfo.FrogAi[4].medium_3 = 5;
        
        GameInfo.FrogAi[4].hard_single = 7;
        GameInfo.FrogAi[4].hard_1 = 6;
        GameInfo.FrogAi[4].hard_2 = 7;
        GameInfo.FrogAi[4].hard_3 = 8;
         
         GameInfo.FrogAi[5] = new GameInfo.FrogAi_data();
        GameInfo.FrogAi[5].easy_single = 3;
        GameInfo.FrogAi[5].easy_1 = 2;
        GameInfo.FrogAi[5].easy_2 = 3;
        GameInfo.FrogAi[5].easy_3 = 4;
        
        GameInfo.FrogAi[5].medium_single = 5;
        GameInfo.FrogAi[5].medium_1 = 4;
        GameInfo.FrogAi[5].medium_2 = 5;
        GameInfo.FrogAi[5].medium_3 = 6;
        
        GameInfo.FrogAi[5].hard_single = 8;
        GameInfo.FrogAi[5].hard_1 = 7;
        GameInfo.FrogAi[5].hard_2 = 8;
        GameInfo.FrogAi[5].hard_3 = 9;
         
         GameInfo.FrogAi[6] = new GameInfo.FrogAi_data();
        GameInfo.FrogAi[6].easy_single = 3;
        GameInfo.FrogAi[6].easy_1 = 2;
        GameInfo.FrogAi[6].easy_2 = 3;
        GameInfo.FrogAi[6].easy_3 = 4;
        
        GameInfo.FrogAi[6].medium_single = 5;
        GameInfo.FrogAi[6].medium_1 = 4;
        GameInfo.FrogAi[6].medium_2 = 5;
        GameInfo.FrogAi[6].medium_3 = 6;
        
        GameInfo.FrogAi[6].hard_single = 8;
        GameInfo.FrogAi[6].hard_1 = 7;
        GameInfo.FrogAi[6].hard_2 = 8;
        GameInfo.FrogAi[6].hard_3 = 9;
         
         GameInfo.FrogAi[7] = new GameInfo.FrogAi_data();
        GameInfo.FrogAi[7].easy_single = 3;
        GameInfo.FrogAi[7].easy_1 = 2;
        GameInfo.FrogAi[7].easy_2 = 3;
        GameInfo.FrogAi[7].easy_3 = 4;
        
        GameInfo.FrogAi[7].medium_single = 5;
        GameInfo.FrogAi[7].medium_1 = 4;
        GameInfo.FrogAi[7].medium_2 = 5;
        GameInfo.FrogAi[7].medium_3 = 6;
        
        GameInfo.FrogAi[7].hard_single = 8;
        GameInfo.FrogAi[7].hard_1 = 7;
        GameInfo.FrogAi[7].hard_2 = 8;
        GameInfo.FrogAi[7].hard_3 = 9;
         
         GameInfo.FrogAi[8] = new GameInfo.FrogAi_data();
        GameInfo.FrogAi[8].easy_single = 3;
        GameInfo.FrogAi[8].easy_1 = 2;
        GameInfo.FrogAi[8].easy_2 = 3;
        GameInfo.FrogAi[8].easy_3 = 4;
        
        GameInfo.FrogAi[8].medium_single = 5;
        GameInfo.FrogAi[8].medium_1 = 4;
        GameInfo.FrogAi[8].medium_2 = 5;
        GameInfo.FrogAi[8].medium_3 = 6;
        
        GameInfo.FrogAi[8].hard_single = 8;
        GameInfo.FrogAi[8].hard_1 = 7;
        GameInfo.FrogAi[8].hard_2 = 8;
        GameInfo.FrogAi[8].hard_3 = 9;
         
         GameInfo.FrogAi[9] = new GameInfo.FrogAi_data();
        GameInfo.FrogAi[9].easy_single = 3;
        GameInfo.FrogAi[9].easy_1 = 2;
        GameInfo.FrogAi[9].easy_2 = 3;
        GameInfo.FrogAi[9].easy_3 = 4;
        
        GameInfo.FrogAi[9].medium_single = 5;
        GameInfo.FrogAi[9].medium_1 = 4;
        GameInfo.FrogAi[9].medium_2 = 5;
        GameInfo.FrogAi[9].medium_3 = 6;
        
        GameInfo.FrogAi[9].hard_single = 8;
        GameInfo.FrogAi[9].hard_1 = 7;
        GameInfo.FrogAi[9].hard_2 = 8;
        GameInfo.FrogAi[9].hard_3 = 9;
         
         GameInfo.FrogAi[10] = new GameInfo.FrogAi_data();
        GameInfo.FrogAi[10].easy_single = 3;
        GameInfo.FrogAi[10].easy_1 = 2;
        GameInfo.FrogAi[10].easy_2 = 3;
        GameInfo.FrogAi[10].easy_3 = 4;
        
        GameInfo.FrogAi[10].medium_single = 5;
        GameInfo.FrogAi[10].medium_1 = 4;
        GameInfo.FrogAi[10].medium_2 = 5;
        GameInfo.FrogAi[10].medium_3 = 6;
        
        GameInfo.FrogAi[10].hard_single = 8;
        GameInfo.FrogAi[10].hard_1 = 7;
        GameInfo.FrogAi[10].hard_2 = 8;
        GameInfo.FrogAi[10].hard_3 = 9;
         
         GameInfo.FrogAi[11] = new GameInfo.FrogAi_data();
        GameInfo.FrogAi[11].easy_single = 3;
        GameInfo.FrogAi[11].easy_1 = 2;
        GameInfo.FrogAi[11].easy_2 = 3;
        GameInfo.FrogAi[11].easy_3 = 4;
        
        GameInfo.FrogAi[11].medium_single = 5;
        GameInfo.FrogAi[11].medium_1 = 4;
        GameInfo.FrogAi[11].medium_2 = 5;
        GameInfo.FrogAi[11].medium_3 = 6;
        
        GameInfo.FrogAi[11].hard_single = 8;
        GameInfo.FrogAi[11].hard_1 = 7;
        GameInfo.FrogAi[11].hard_2 = 8;
        GameInfo.FrogAi[11].hard_3 = 9;
    }

    ////////////////////////////////////////////////////////////////
    /// <summary>
    /// putting camera's focusing target points.
    /// </summary>
    void GetCamerapoints()
    {
        // Built the same way as GetStartpoints: the container's own Transform is skipped and
        // children keep hierarchy order, which CameraMenuSwitcher's target index relies on.
        _camerapointContainer = GameObject.Find("CameraPoints");
        Component[] camerapoints = _camerapointContainer.GetComponentsInChildren(typeof(Transform));
        this.camerapoints = new Transform[camerapoints.Length - 1];

        int i = 0;
        foreach (Transform trans in camerapoints)
        {
            if (trans != _camerapointContainer.transform)
            {
                this.camerapoints[i] = trans;
                i++;
            }
        }
    }

    ////////////////////////////////////////////////////////////////
    /// <summary>
    /// firework object maker
    /// </summary>
    /// <param name="times">pop out times</param>
    public void ShootFireWork(int times)
    {
        GameObject firework = null;
        // 1, 3 and 5 select fireWorks 0, 1 and 2; the firework is placed at the main camera's
        // position and rotation.
        switch (times)
        {
            case 1:
                firework = Instantiate(fireWorks[0]) as GameObject;
                break;
            case 3:
                firework = Instantiate(fireWorks[1]) as GameObject;
                break;
            case 5:
                firework = Instantiate(fireWorks[2]) as GameObject;
                break;
        }
        firework.transform.position = _mainCamera.transform.position;
        firework.transform.rotation = _mainCamera.transform.rotation;
    }

    ////////////////////////////////////////////////////////////////
    /// <summary>
    /// for pause menu for user
    /// </summary>
    void PauseMenu()
    {
        // Moving to prosessing keeps FixedUpdate from handling the pause state again.
        GameInfo.gameState = GameInfo.GameStates.prosessing;
    }

    ////////////////////////////////////////////////////////////////
    /// <summary>
    /// Dpad changer
    /// </summary>
    public void CheckDPadStatus()
    {
        // left handing
        if (GameInfo.dPad == 0)
        {
            // Creates the left pad if missing. Its control is enabled and DPadInitialControl
            // removed only once officialTimer is above 0; otherwise it starts disabled for
            // StartRace to enable.
            if (saveDePad == null)
            {

                saveDePad = Instantiate(dePad) as GameObject;
                if (GameInfo.officialTimer <= 0)
                {
                    (saveDePad.GetComponent(typeof(DPadControl)) as DPadControl).enabled = false;
                }
                else if (GameInfo.officialTimer > 0)
                {
                    (saveDePad.GetComponent(typeof(DPadControl)) as DPadControl).enabled = true;
                    Destroy( saveDePad.GetComponent(typeof(DPadInitialControl)) as DPadInitialControl);
                }
                else if (GameInfo.RaceMode == GameInfo.RaceModes.tutorial)
                {
                    (saveDePad.GetComponent(typeof(DPadControl)) as DPadControl).enabled = true;
                    Destroy( saveDePad.GetComponent(typeof(DPadInitialControl)) as DPadInitialControl);

                }
            }
        

            // Any right pad is removed so only the chosen hand's pad stays; the rects below match
            // ReadyRace's left layout, and saveItemBox must exist.
            if (saveDePadRight != null)
            {
                Destroy(saveDePadRight);
            }
            (saveDePad.GetComponent(typeof(GUITexture)) as GUITexture).pixelInset = new Rect(0, 0, 121f * _rateX, 176f * _rateY);
            (saveItemBox.GetComponent(typeof(GUITexture)) as GUITexture).pixelInset = new Rect(170f * _rateX, -150f * _rateY, 66.58f * _rateX, 190.4f * _rateY);
        
            iic.IconRePosition();
        }

        // right handing
        else if (GameInfo.dPad == 1)
        {
            // Mirror of the left case: creates the right pad if missing and enables it only once
            // officialTimer is above 0.
            if (saveDePadRight == null)
            {
                saveDePadRight = Instantiate(dePadRight) as GameObject;
                if (GameInfo.officialTimer <= 0)
                {
                    (saveDePadRight.GetComponent(typeof(DPadControlRight)) as DPadControlRight).enabled = false;
                }
                else if (GameInfo.officialTimer > 0)
                {
                    (saveDePadRight.GetComponent(typeof(DPadControlRight)) as DPadControlRight).enabled = true;
                    Destroy( saveDePadRight.GetComponent(typeof(DPadInitialControl)) as DPadInitialControl);
                }
                else if (GameInfo.RaceMode == GameInfo.RaceModes.tutorial)
                {
                    (saveDePadRight.GetComponent(typeof(DPadControlRight)) as DPadControlRight).enabled = true;
                    Destroy( saveDePadRight.GetComponent(typeof(DPadInitialControl)) as DPadInitialControl);
                }
            }

            // Any left pad is removed; the rects below match ReadyRace's right layout, and item
            // icons are then moved to fit.
            if (saveDePad != null)
            {
                Destroy(saveDePad);
            }
            (saveDePadRight.GetComponent(typeof(GUITexture)) as GUITexture).pixelInset = new Rect(358f * _rateX, 0, 121f * _rateX, 176f * _rateY);
            (saveItemBox.GetComponent(typeof(GUITexture)) as GUITexture).pixelInset = new Rect(-230f * _rateX, -150f * _rateY, 66.58f * _rateX, 190.4f * _rateY);
        
            iic.IconRePosition();
        }
    }

    public void Optimizer_ClearAssetBundle(string id)
    {
        // Acts only with the optimizer on; it also clears the terrains reference without
        // destroying the scene object.
        if(optimizer)
        {
            _optimizer.ClearAssetBundle(id);
            terrains = null;
        }
    }
}
