/*
 * Draws the multiplayer room list for the transport named by GameInfo.MultiPlayerMode, reading
 * room data from the Wi-Fi, online or Bluetooth component found in Start and writing the player's
 * choice into MultiPlayerController.selectGame. Wi-Fi and online rooms arrive as "|"-separated
 * strings, while Bluetooth shows one room read from GameInfo.blueToothList. The Wi-Fi and online
 * lists sit in a scroll view the player can drag and fling: each pass applies the drag, then
 * decays a shared velocity into scrollPosition. A click on a row counts only if the pointer has
 * not moved vertically since the press, so dragging the list picks no room.
 */
using UnityEngine;

public class GameLobby : MonoBehaviour {
	public GUISkin menuSkin;
	public Texture2D[] skins;
	public Texture2D bgLine;
	public GameObject arrows;
	
	//---
	private GameEngine _gameEngine;
	private MultiPlayerController _multiPlayerController;
	//Multi
	private UDPConnectionGUI _UDPConnectionGUI;
	private BlueToothEntry _BlueToothEntry;
	private OnLine_MasterServer _OnLine_MasterServer;
	
	//---
	private GUIStyle _listStyle;
	private GUIStyle _notAvailableStyle; 
	/// <summary>
	/// Id of the chosen room as a string; "0" means none, and it falls back to "0" when the chosen
	/// room becomes full or starts.
	/// </summary>
	private string _selectId;
	
	private EffectSounds _effectSounds;
	
	//ScrollBox
	private bool _mouseDown;
	/// <summary>
	/// Amount subtracted from scrollPosition.y on each pass; built up in ScrollBoxMouseMove and
	/// decayed in ScrollBoxDrag.
	/// </summary>
	private float _velocity;
	/// <summary>
	/// scrollPosition.y at the moment of the press, the base that the drag offset is added to.
	/// </summary>
	private float _mouseDownY;
	/// <summary>
	/// After release the velocity keeps 96% per pass so a fling coasts; while held it keeps only
	/// 80%, so the list follows the finger closely.
	/// </summary>
	private float _decay = 0.96f;					//96%
    private float _mouseDownDecay = 0.8f;
    /// <summary>
    /// Fraction of each move's vertical pointer change added to the velocity: a 10 px upward move
    /// adds -4.
    /// </summary>
    private float _speedSpringess = 0.4f;
    private Vector2 _mouseDownPoint = new Vector2();
    private Vector2 _lastMouseDownPoint = new Vector2();
    /// <summary>
    /// Pointer position at the last press; SelectGame compares _dragY with the current pointer to
    /// tell a tap from a drag.
    /// </summary>
    private float _dragX, _dragY;
	
	Vector2 scrollPosition = Vector2.zero;
	//end--
	
	//inti BT.
	private int BTcntOnGui;
	/// <summary>
	/// Bluetooth checkbox state, flipped by every click on the room row.
	/// </summary>
	private bool sltFlag = false;
	//end BT.
	
	
	void Awake () {
	}
	
	void Start () {
		// The arrows stay hidden until a list has more than four rows.
		arrows.SetActiveRecursively(false);
		GameObject go = GameObject.Find("_GameEngine");
		_gameEngine = go.GetComponent( typeof(GameEngine) ) as GameEngine;
		_multiPlayerController = go.GetComponent( typeof(MultiPlayerController) ) as MultiPlayerController;
		_effectSounds = go.GetComponent(typeof(EffectSounds)) as EffectSounds;
		// Only the component for the current mode is looked up, so the other two references stay
		// null; each OnGUI branch uses only its own.
		if( GameInfo.RaceMode == GameInfo.RaceModes.multiPlayer ) {
			switch (GameInfo.MultiPlayerMode)
			{
				case GameInfo.MultiPlayerModes.wifi:
					_UDPConnectionGUI = GameObject.Find("WiFi_UDP(Clone)").GetComponent( typeof(UDPConnectionGUI) ) as UDPConnectionGUI;
					break;
				case GameInfo.MultiPlayerModes.online:
					_OnLine_MasterServer = GameObject.Find("Online(Clone)").GetComponent( typeof(OnLine_MasterServer) ) as OnLine_MasterServer;
					break;
				case GameInfo.MultiPlayerModes.blueTooth:
					_BlueToothEntry = GameObject.Find("BlueTooth(Clone)").GetComponent( typeof(BlueToothEntry) ) as BlueToothEntry;
					break;
			}
		}
		_selectId = "0";
		_multiPlayerController.selectGame = _selectId;
		
		//Init BT
		BTcntOnGui = 0; //Set cnt onGUI == 0
		sltFlag = false;
	}
	
	void OnGUI () {
		//situation gameLobby start .
		if(!GameInfo.popUpWin) {
		if( GameInfo.RaceMode == GameInfo.RaceModes.multiPlayer ) {
			switch (GameInfo.MultiPlayerMode)
			{
				case GameInfo.MultiPlayerModes.wifi:
					OnGUIWiFi();
					break;
				case GameInfo.MultiPlayerModes.online:
					OnGUIOnLine();
					break;
				case GameInfo.MultiPlayerModes.blueTooth:
					OnGUIBlueTooth();
					break;
			}
		}
		} //end situation gameLobby start .
	}
	private void OnGUIWiFi() {
		int numServer = 0;
		GUI.skin = menuSkin;
		string[] serverInformation = _UDPConnectionGUI.getServerInformation();
		//count server number.
		for(int i=0; i<100; i++){
			if( serverInformation[i] != null && serverInformation[i] != string.Empty ){
				string[] split = serverInformation[i].ToString().Split(char.Parse("|"));
				if(split.Length < 6 ){
					continue;
				}
				numServer++;
			}
		}	
		if (numServer <= 0){
			return;
		}
		if(numServer > 4){
			arrows.SetActiveRecursively(true);
		}
		else{
			arrows.SetActiveRecursively(false);
		}	
		// Each row is 40 high: five rooms give content 200 tall inside the 150-high view.
		int contentHeight =  numServer * 40;
		scrollPosition = GUI.BeginScrollView(new Rect(36,110,435,150), scrollPosition, new Rect(0,0,400,contentHeight));
			
		int displayY = 0;
		for(int i=0; i<100; i++){
			if( serverInformation[i] != null && serverInformation[i] != string.Empty ){
				// Fields used: 0 is the room id, 2 fills the first column, 3 is the player count,
				// 4 the track number and 5 the status, where "0" means waiting.
				string[] split = serverInformation[i].ToString().Split(char.Parse("|"));
				if(split.Length < 6 ){
					continue;
				}
				string trackName = null;
				int tmpTrask = int.Parse(split[4]);
				// Track 3 shows as "3. " plus Tracks[2].name; a number above totalTracks shows
				// blanks, and one below 1 leaves the label null.
				if(tmpTrask >=1){
					if(tmpTrask > GameInfo.totalTracks){
						trackName = "               ";
					}else{
						trackName = tmpTrask + ". " + _gameEngine.Tracks[tmpTrask-1].name;
					}
				}
				if(GUI.Button(new Rect(20,displayY,50,40), split[2] )){
					SelectGame(split[0], split[5]);
				}
				if(GUI.Button(new Rect(60,displayY,150,40), trackName )){
					SelectGame(split[0], split[5]);
				}
				string numPlayer = split[3] + " / 4";
				if(GUI.Button(new Rect(235,displayY,40,40), numPlayer)){
					SelectGame(split[0], split[5]);
				}
				string roomStatus;
				bool full = false;
				// A waiting room with 4 players is shown as Full; a full or started room cannot
				// stay chosen, so if it was selected the selection falls back to "0".
				if(split[5] == "0"){
					roomStatus = "Waiting";
					_listStyle = menuSkin.button;
					if(split[3] == "4"){
						roomStatus = "Full";
						_listStyle = menuSkin.customStyles[0];
						if(_selectId == split[0]){
							_selectId = "0";
							_multiPlayerController.selectGame = _selectId;
						}
						full = true;
					}
				}else{
					roomStatus = "In Game";
					_listStyle = menuSkin.customStyles[0];
					if(_selectId == split[0]){
						_selectId = "0";
						_multiPlayerController.selectGame = _selectId;
					}
				}
				if(GUI.Button(new Rect(315,displayY,60,40), roomStatus, _listStyle)){
					SelectGame(split[0], split[5]);
				}
				// The select icon appears only for joinable rooms; skins[1] marks the chosen one,
				// skins[0] the rest.
				if(split[5] == "0" && !full){
					Texture2D statusTex;
					if(_selectId == split[0]){
						statusTex = skins[1];
					}else{
						statusTex = skins[0];
					}
					if(GUI.Button(new Rect(385,displayY +10,16,16), statusTex)){
						SelectGame(split[0], split[5]);
					}
				}
				displayY += 40;
				GUI.Label(new Rect( 0, displayY -2, 411, 2), bgLine);
			}
		}
		GUI.EndScrollView(); 
		
		
		//ScrollBox
		if(_mouseDown)
		{
			ScrollBoxMouseMove();
		}
		ScrollBoxDrag();
	
		if(Input.GetMouseButtonDown(0)){
			_dragX = Input.mousePosition.x;
			_dragY = Input.mousePosition.y;
			MouseDown();
		}
		if(Input.GetMouseButtonUp(0)){
			MouseUp();
		}
	}
	//** BT_Ref
	private void OnGUIBlueTooth() {
		GUI.skin = menuSkin;
		
		//Check List
		if(BTcntOnGui++ >= 150)
		{
			GameObject isBT = GameObject.Find("BlueTooth(Clone)");
			if(isBT != null){ _BlueToothEntry.BTINeedOwnerInformation();}
			else{Debug.Log("Thanks GOD ............");}
			BTcntOnGui = 0; //Clear cnt.
		}
		
		if(GameInfo.blueToothList.UserName != null && GameInfo.blueToothList.playerNo > 0)
		{
		//** Display OnGUI.BT
		arrows.SetActiveRecursively(false);
		int displayY = 110;
		string trackName = null;
		int tmpTrask = GameInfo.blueToothList.trackId;
		if(tmpTrask >= 1){
			if(tmpTrask > GameInfo.totalTracks){
				trackName = "               ";
			}else{
				trackName = tmpTrask + ". " + _gameEngine.Tracks[tmpTrask-1].name;
			}
		}
		// Every button on the row toggles the checkbox before BTSelectGame reads it, so alternate
		// clicks select and deselect.
		if(GUI.Button(new Rect(56,displayY,50,40), GameInfo.blueToothList.roomNo.ToString() )){
			checkCheckBox();
			BTSelectGame(GameInfo.blueToothList.roomStatus);
		}
		if(GUI.Button(new Rect(96,displayY,150,40), trackName )){
			checkCheckBox();
			BTSelectGame(GameInfo.blueToothList.roomStatus);
		}
		string numPlayer = GameInfo.blueToothList.playerNo + " / 2";
		if(GUI.Button(new Rect(271,displayY,40,40), numPlayer)){
			checkCheckBox();
			BTSelectGame(GameInfo.blueToothList.roomStatus);
		}
		string roomStatus;
		bool full = false;
		if(GameInfo.blueToothList.roomStatus == 0){
			roomStatus = "Waiting";
			_listStyle = menuSkin.button;
			// Bluetooth rooms hold two players, and here the selection is cleared on every pass
			// while the room is full or started, whether or not it was chosen.
			if(GameInfo.blueToothList.playerNo == 2){
				roomStatus = "Full";
				_listStyle = menuSkin.customStyles[0];
				_selectId = "0";
				_multiPlayerController.selectGame = _selectId;
				full = true;
			}
		}else{
			roomStatus = "In Game";
			_listStyle = menuSkin.customStyles[0];
				_selectId = "0";
				_multiPlayerController.selectGame = _selectId;
		}
		if(GUI.Button(new Rect(351,displayY,60,40), roomStatus, _listStyle)){
			checkCheckBox();
			BTSelectGame(GameInfo.blueToothList.roomStatus);
		}
		if(GameInfo.blueToothList.roomStatus == 0 && !full){
			Texture2D statusTex;
			if(sltFlag){
				statusTex = skins[1];
			}else{
				statusTex = skins[0];
			}
			if(GUI.Button(new Rect(421,displayY +10,16,16), statusTex)){
				checkCheckBox();
				BTSelectGame(GameInfo.blueToothList.roomStatus);
			}
		}
		displayY += 40;
		GUI.Label(new Rect( 36, displayY -2, 411, 2), bgLine);
		} //end display track if
	} //end BT
	//** BT_end
	
	/* Start call GetServerMaster */
	private void OnGUIOnLine() {
		string getUseNAT = string.Empty;
		GUI.skin = menuSkin;
		int numServerMaster = _OnLine_MasterServer.OLgetNumServer();
		//display server group
		if (numServerMaster > 0){
			if(numServerMaster > 4){
				arrows.SetActiveRecursively(true);
			}
			else{
				arrows.SetActiveRecursively(false);
			}	
			int contentHeight =  numServerMaster * 40;
			scrollPosition = GUI.BeginScrollView(new Rect(36,110,435,150), scrollPosition, new Rect(0,0,400,contentHeight));
			string[] serverMasterInformation = _OnLine_MasterServer.OLgetMasterServerInformation();
			int displayY = 0;
			// The loop is bounded by both the reported count and the array length.
			for(int i=0; i<numServerMaster && i < serverMasterInformation.Length; i++){
				if( serverMasterInformation[i] != null && serverMasterInformation[i] != string.Empty ){
					string[] split = serverMasterInformation[i].ToString().Split(char.Parse("|"));
					if(split.Length < 10 ){
						continue;
					}
					getUseNAT = string.Empty;
					// Fields from index 9 on are rejoined with "|", skipping empty ones: "a", "b",
					// "" from index 9 give "a|b".
					for(int j=9; j<split.Length; j++){
						if(split[j] != null && split[j] != string.Empty){
							getUseNAT += split[j];
						}
						if(j+1 < split.Length && split[j+1] != null && split[j+1] != string.Empty){
							getUseNAT += "|";
						}
					}
					string trackName = null;
					int tmpTrask = int.Parse(split[4]);
					if(tmpTrask >=1){
						if(tmpTrask > GameInfo.totalTracks){
							trackName = "               ";
						}else{
							trackName = tmpTrask + ". " + _gameEngine.Tracks[tmpTrask-1].name;
						}
					}
					if(GUI.Button(new Rect(20,displayY,50,40), split[2] )){
						// Field 6 goes in as the port, the rejoined fields as the IP argument and
						// field 7 as useNAT.
						OLSelectGame(split[0], split[5], split[6], getUseNAT, split[7]);
					}
					if(GUI.Button(new Rect(60,displayY,150,40), trackName )){
						OLSelectGame(split[0], split[5], split[6], getUseNAT, split[7]);
					}
					string numPlayer = split[3] + " / 4";
					if(GUI.Button(new Rect(235,displayY,40,40), numPlayer)){
						OLSelectGame(split[0], split[5], split[6], getUseNAT, split[7]);
					}
					string roomStatus;
					bool full = false;
					if(split[5] == "0"){
						roomStatus = "Waiting";
						_listStyle = menuSkin.button;
						if(split[3] == "4"){
							roomStatus = "Full";
							_listStyle = menuSkin.customStyles[0];
							if(_selectId == split[0]){
								_selectId = "0";
								_multiPlayerController.selectGame = _selectId;
							}
							//add flag full
							full = true;
						}
					}else{
						roomStatus = "In Game";
						_listStyle = menuSkin.customStyles[0];
						if(_selectId == split[0]){
							_selectId = "0";
							_multiPlayerController.selectGame = _selectId;
						}
					}
					if(GUI.Button(new Rect(315,displayY,60,40), roomStatus, _listStyle)){
						OLSelectGame(split[0], split[5], split[6], getUseNAT, split[7]);
					}
					if(split[5] == "0" && !full){
						Texture2D statusTex;
						if(_selectId == split[0]){
							statusTex = skins[1];
						}else{
							statusTex = skins[0];
						}
						if(GUI.Button(new Rect(385,displayY +10,16,16), statusTex)){
							OLSelectGame(split[0], split[5], split[6], getUseNAT, split[7]);
						}
					}
					displayY += 40;
					GUI.Label(new Rect( 0, displayY -2, 411, 2), bgLine);
				}
			}
			GUI.EndScrollView(); 
		}
		//ScrollBox
		if(_mouseDown)
		{
			ScrollBoxMouseMove();
		}
		ScrollBoxDrag();
	
		if(Input.GetMouseButtonDown(0)){
			_dragX = Input.mousePosition.x;
			_dragY = Input.mousePosition.y;
			MouseDown();
		}
		if(Input.GetMouseButtonUp(0)){
			MouseUp();
		}
	}
	/* End call GetMaster */
	
	//checkbox selector
	private void checkCheckBox()
	{
		if(sltFlag){
			sltFlag = false;
		}else{
			sltFlag = true;
		}
	}
	//event
	void MouseUp(){
		ScrollBoxMouseUp();
	}
	
	/// <summary>
	/// These bounds are in Input.mousePosition coordinates, whose y grows upward from the screen
	/// bottom, unlike GUI rects; a press outside this box starts no drag.
	/// </summary>
	void MouseDown(){
		//x 0 ~ 480
		//y 53 ~ 256
		if(_dragX > 0 && _dragX < 480 && _dragY > 53 && _dragY < 256)
		{
			ScrollBoxMouseDown();
		}
	}
	
	
	void ScrollBoxMouseUp()
	{
		
		_mouseDown = false;
	}
	
	void ScrollBoxMouseDown()
	{
		// Further presses while already dragging keep the first anchor.
		if(!_mouseDown){
			_mouseDownPoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			_lastMouseDownPoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			_mouseDown = true;
			_mouseDownY = scrollPosition.y;
		}	
	}
	
	void ScrollBoxMouseMove()
	{
		Vector2 newPoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		// The position follows the pointer directly from the anchor: a pointer 30 px above the
		// press point puts scrollPosition.y 30 above _mouseDownY.
		float newY = _mouseDownY + (newPoint.y - _mouseDownPoint.y);
		
		scrollPosition = new Vector2(0, newY);

				
			//trigger scroller		
			_velocity += (_lastMouseDownPoint.y - newPoint.y) * _speedSpringess; //velocity + offset
		_lastMouseDownPoint = newPoint;
		
	}
	
	
	/// <summary>
	/// Runs on every pass, held or not: a velocity of -4 while held becomes -3.2 and
	/// scrollPosition.y grows by 3.2; after release it keeps 96% per pass, so -3.2 becomes about
	/// -3.07.
	/// </summary>
	void ScrollBoxDrag()
	{
		//velocity = scrollbar trigger value.
		if (_mouseDown)
        {
			 //start scrollbox touchslide
            _velocity *= _mouseDownDecay;
        }else{
			_velocity *= _decay;
        }
		
		float newY = scrollPosition.y - _velocity;
		scrollPosition = new Vector2(0, newY);
	}
	
	void SelectGame(string id, string status)
	{
		// Only a tap counts: if the pointer's y differs from the y stored at the press, the click
		// is ignored as part of a drag.
		if(_dragY == Input.mousePosition.y){
			if(status == "0"){
				_selectId = id;
				_multiPlayerController.selectGame = _selectId;
				// Sound 21 confirms a pick; sound 12 plays when the room is not waiting and
				// nothing is selected.
				_effectSounds.AudioPlayer("effect", 21);
			}else{
				_effectSounds.AudioPlayer("effect", 12);
			}
		}
	}
	/***
	 BT_Ref
	 selectGame formula
	 */
	void BTSelectGame(byte status)
	{
		// selectGame becomes "1" only for a waiting room with the checkbox now on; in any other
		// case it becomes "0".
		if(status == 0 && sltFlag)
		{
			_multiPlayerController.selectGame = "1";
			_effectSounds.AudioPlayer("effect", 21);
		}else{
			_multiPlayerController.selectGame = "0";
			_effectSounds.AudioPlayer("effect", 12);
		}
	}
	
	/*
	 OnLine_U.C
	 //param id, status, port, IP, useNAT
	 */
	void OLSelectGame(string id, string status, string port, string IP, string useNAT)
	{
		// Same tap check as SelectGame; a pick also copies the port, address and NAT values into
		// MultiPlayerController.
		if(_dragY == Input.mousePosition.y){
			if(status == "0"){
				_selectId = id;
				_multiPlayerController.selectGame = _selectId;
				_multiPlayerController.TCPIPport = port;
				_multiPlayerController.ServerIP = IP;
				_multiPlayerController.useNAT = useNAT;
				_effectSounds.AudioPlayer("effect", 21);
			}else{
				_effectSounds.AudioPlayer("effect", 12);
			}
		}
	}
}
