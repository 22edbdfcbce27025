/*
 * Shows the player's local statistics: per-track best times plus track and tour record icons in a
 * vertically scrolling table, and race totals written into GUIText fields. Start reloads the saved
 * data and splits each pipe-separated record string once. OnGUI then draws from those arrays on
 * each GUI event. Unless a pop-up is open, it also updates a momentum scroll driven by mouse
 * presses inside the table area.
 */
using UnityEngine;

public class StatsLocal : MonoBehaviour {
	public GUIText[] txt;
	public GUISkin menuSkin;
	public GUISkin menuSkin2;
	public Texture2D[] imgs;

	private GameEngine _gameEngine;
	private GUIStyle _textStyle;
	private Vector2 scrollPosition = Vector2.zero;	

	private int _trackCnt;
	private string[] _bestTime;
	private string[] _trackRecord;
	private string[] _tourRecord;
	
	private bool _mouseDown;
	private float _velocity;
	private float _mouseDownY;
	private float _decay = 0.96f;
	private float _mouseDownDecay = 0.8f;
	private float _speedSpringess = 0.4f;
	private Vector2 _mouseDownPoint = new Vector2();
	private Vector2 _lastMouseDownPoint = new Vector2();
	
	private float _dragX;
	private float _dragY;
	private float _defaultWidth = 480.0f;
	private float _defaultHeight = 320.0f;
	private float _rateX;
	private float _rateY;
	
	private void Awake(){
	}
	
	void Start () {
		// Records are read after this reload. Each split array must hold at least as many entries
		// as GameEngine has tracks, since OnGUI indexes them by track.
		PlayerPrefsX.GetMyGameData();
		
		_rateX = Screen.width / _defaultWidth;
		_rateY = Screen.height / _defaultHeight;
		
		GameObject _object = GameObject.Find ("_GameEngine");
		_gameEngine = _object.GetComponent(typeof(GameEngine)) as GameEngine;
		
		_trackCnt = _gameEngine.Tracks.Length;
		
		_bestTime = GameInfo.myGameData.bestTime.Split('|');
		_trackRecord = GameInfo.myGameData.trackRecord.Split('|');
		_tourRecord = GameInfo.myGameData.tourRecord.Split('|');
		
		ViewRecord();
	}
	
	private void OnGUI(){
		// Screens wider than the 480-pixel layout use the second skin.
		if (Screen.width > 480)
		{
			GUI.skin = menuSkin2;
		}else{
			GUI.skin = menuSkin;
		}
		
		
		if(_trackCnt > 0 && !GameInfo.popUpWin)
		{
			// Content height is 25 units per track; for example, 12 tracks give 300 against a
			// 140-unit viewport.
			int boxWidth = _trackCnt * 25;
			scrollPosition = GUI.BeginScrollView(new Rect((15*_rateX) ,(140*_rateY),(440*_rateX),(140*_rateY)),scrollPosition,new Rect(0 , 0,(440*_rateX),(boxWidth*_rateY)));
			float curY = 0;	
			for (int i=0;i<_trackCnt;i++)
			{
				int num = i+1;
				
				Texture2D _getTxt;
				string btnName = num.ToString () + ". " + _gameEngine.Tracks[i].name.ToString();
				_textStyle = menuSkin.button;				
				GUI.Button(new Rect(4*_rateX,(curY*_rateY),(200*_rateX),(20*_rateY)),btnName, _textStyle);
				string timeTemp = _bestTime[i];
				// A best time of "0" is drawn as blanks.
				if(timeTemp == "0")
				{
					timeTemp = "   ";
				}
				GUI.Button(new Rect(132*_rateX,(curY*_rateY),(100*_rateX),(20*_rateY)),timeTemp, _textStyle);
				
				// The stored record value is an index into imgs, so it must parse as an integer
				// within that array.
				_getTxt = imgs[int.Parse(_trackRecord[i])];
				GUI.Label(new Rect(238*_rateX,(curY+2)*_rateY,(64*_rateX),(20*_rateY)), _getTxt);
				
				_getTxt = imgs[int.Parse(_tourRecord[i])];
				GUI.Label(new Rect(350*_rateX,(curY+2)*_rateY,(64*_rateX),(20*_rateY)), _getTxt);
				
				curY+=25;
			}
			
			GUI.EndScrollView();
		}
		
		if(!GameInfo.popUpWin)
		{			
			if(_mouseDown)
			{
				ScrollBoxMouseMove();
			}
			ScrollBoxDrag();
		
			if(Input.GetMouseButtonDown(0))
			{
				_dragX= Input.mousePosition.x;
				_dragY= Input.mousePosition.y;
				MouseDown();
			}	

			if(Input.GetMouseButtonUp(0))
			{
				MouseUp();			
			}
		}
	}
	
	
	private void MouseUp()
	{
		ScrollBoxMouseUp();
	}
	
	
	private void MouseDown()
	{
		// The press must start inside the table band, scaled from 480×320 with y measured from the
		// bottom.
		if( _dragX > 0 && _dragX < (480*_rateX) && _dragY > 50*_rateY && _dragY < 200*_rateY)
		{
			ScrollBoxMouseDown();			
		}
	}
	
	
	private void ScrollBoxMouseUp()
	{
		_mouseDown = false;
		
	}
	
	private void ScrollBoxMouseDown()
	{
		if(!_mouseDown)
		{
			_mouseDownPoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			_lastMouseDownPoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			_mouseDown = true;
			_mouseDownY = scrollPosition.y;
		}
	}
	
	private void ScrollBoxMouseMove()
	{
		Vector2 mousePos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		// Input y grows upward, so dragging up raises the scroll y. Velocity gathers 0.4 of each
		// step's movement with the opposite sign, so after release the scroll keeps moving in the
		// same direction.
		float newY = _mouseDownY+(mousePos.y-_mouseDownPoint.y);
		scrollPosition = new Vector2(0 , newY);
		
		_velocity+=(_lastMouseDownPoint.y - mousePos.y) * _speedSpringess;
		_lastMouseDownPoint=mousePos;
	}
	
	private void ScrollBoxDrag()
	{
		if(_mouseDown)
		{
			_velocity*=_mouseDownDecay;
		}else{
			_velocity*=_decay;	
		}
		
		float newY = scrollPosition.y-_velocity;
		scrollPosition = new Vector2(0, newY);
	}
	
	
	private void ViewRecord()
	{	
		// A two-field record such as "3|2" is padded with zero ties and perfects. The n format
		// adds two decimals, which Substring trims: a total of 5 gives "5.00" → "5", and 1234
		// gives "1,234.00" → "1,234".
		string[] str = GameInfo.myGameData.raceRecord.Split('|');
		
		if (str.Length == 2)
		{
			str = new string[] { str[0], str[1], "0", "0" };
		}
		
		int wins  =  int.Parse(str[0]);
		int losses  =  int.Parse(str[1]);
		int ties  =  int.Parse(str[2]);
		int perfect  =  int.Parse(str[3]);
		
		string winsTemp  =  string.Format("{0:n}", wins);
		string lossesTemp  =  string.Format("{0:n}", losses);
		string tiesTemp  =  string.Format("{0:n}", ties);
		string perfectTemp  =  string.Format("{0:n}", perfect);
		
		string totalTemp  =  string.Format("{0:n}", (wins + losses + ties +perfect) );
		
		txt[0].text = totalTemp.Substring(0, totalTemp.Length - 3);
		txt[1].text = winsTemp.Substring(0, winsTemp.Length - 3);
		txt[2].text = lossesTemp.Substring(0, lossesTemp.Length - 3);
		txt[3].text = tiesTemp.Substring(0, tiesTemp.Length - 3);				
		txt[4].text = perfectTemp.Substring(0, perfectTemp.Length - 3);
	}

}
