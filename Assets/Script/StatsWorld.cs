/*
 * Shows an online points ranking. Start launches two coroutines that post the login hash to the
 * server. One fetches the full list as newline-separated rows of tab-separated name and score; the
 * other fetches the player's own rank and score. OnGUI draws whatever has arrived, highlights the
 * player's row with custom styles 4 to 6, and pins the player's own entry below the list. It runs
 * the same momentum scroll as the local stats screen, here in unscaled pixels.
 */
using UnityEngine;
using System.Collections;

public class StatsWorld : MonoBehaviour {
	public GUISkin menuSkin;
	
	private string[] _list;
	private int _listCnt;
	private string[] _myData;
	
	private bool _getMyData;
	
	private GUIStyle _rankingStyle;
	private GUIStyle _usernameStyle;
	private GUIStyle _scoreStyle;
	private Vector2 scrollPosition = Vector2.zero;	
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
	
	private void Awake(){
		
	}
	
	void Start () {
		StartCoroutine(GetList());
		StartCoroutine(GetMyData());
	}
	
	public IEnumerator GetList(){
		string URL = GameInfo.urlHeader + "PointList.php";
		WWWForm form = new WWWForm();
		form.AddField( "login_hash", GameInfo.hashCode); 
		form.AddField( "login_id", "");
		WWW w = new WWW(URL, form);
	
		yield return w;
	
		if(w.error != null) {
			print(w.error);
			w.Dispose();
		} else {
			_list=w.data.Split('\n');
			// The last two lines of the response are not shown, so a 12-line reply gives 10 rows.
			// On error _listCnt stays 0 and no list is drawn.
			_listCnt = _list.Length-2;
			w.Dispose();
		}
	}
	
	public IEnumerator GetMyData(){
		_getMyData = false;
		string URL = GameInfo.urlHeader + "MyPoint.php";
		WWWForm form = new WWWForm();
		form.AddField( "login_hash", GameInfo.hashCode); 
		form.AddField( "login_id", GameInfo.myGameData.onlineId);

		WWW w = new WWW(URL, form);
	
		yield return w;
	
		if(w.error != null) {
			print(w.error);
			w.Dispose();
		} else {
			_myData=w.data.Split('\t');
			// Only a reply with at least two tab fields, rank then score, enables the player's own
			// row.
			if (_myData.Length > 1)
			{
				_myData=w.data.Split('\t');
				_getMyData = true;
			}
			
			w.Dispose();
		}
	}
	
	
	private void OnGUI(){
		GUI.skin = menuSkin;
		
		if(_listCnt > 0)
		{
			// Content height is 15 pixels per row plus 20; for example, 10 rows give 170 against a
			// 154-pixel viewport.
			int boxWidth = _listCnt * 15+20;
			scrollPosition = GUI.BeginScrollView(new Rect(65 ,85,425,154),scrollPosition,new Rect(0 , 0, 400,boxWidth));
			float curY = 0;	
			for (int i=0;i<_listCnt;i++)
			{
				string[] ar = _list[i].Split('\t');
				// The first field is compared with the stored online id to choose the highlight
				// styles.
				if(ar[0] == GameInfo.myGameData.onlineId)
				{
					_rankingStyle = menuSkin.customStyles[4];
					_usernameStyle = menuSkin.customStyles[5];
					_scoreStyle = menuSkin.customStyles[6];
				}else{
					_rankingStyle = menuSkin.customStyles[1];
					_usernameStyle = menuSkin.customStyles[2];
					_scoreStyle = menuSkin.customStyles[3];
				}
				
				GUI.Button(new Rect(0,curY,50,20), (i+1).ToString(), _rankingStyle);
				GUI.Button(new Rect(100,curY,200,20), ar[0],_usernameStyle);
				
				// Scores must parse as integers. The n format's two decimals are cut off, so 1500
				// shows as "1,500".
				string temp  =  string.Format("{0:n}", (int.Parse(ar[1])) );
				temp = temp.Substring(0, temp.Length - 3);
				
				GUI.Button(new Rect(250,curY,60,20), temp,_scoreStyle);
				
				curY+=15;
			}
			
			GUI.EndScrollView();
		}
		
		if(_getMyData)
		{
			_rankingStyle = menuSkin.customStyles[4];
			_usernameStyle = menuSkin.customStyles[5];
			_scoreStyle = menuSkin.customStyles[6];
		
			float curY = 250;
			GUI.Button(new Rect(65,curY,50,20), _myData[0], _rankingStyle);
			GUI.Button(new Rect(165,curY,100,20), GameInfo.myGameData.onlineId,_usernameStyle);
			
			string temp  =  string.Format("{0:n}", (int.Parse(_myData[1])) );
			temp = temp.Substring(0, temp.Length - 3);
			
			GUI.Button(new Rect(275,curY,100,20), temp,_scoreStyle);
		}
		
		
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
	
	private void MouseUp()
	{
		ScrollBoxMouseUp();
	}
	
	
	private void MouseDown()
	{
		// Scroll drags start only from presses inside this band, measured in pixels with y from
		// the bottom edge.
		if( _dragX > 0 && _dragX < 480 && _dragY > 58 && _dragY < 230)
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
		// Drag and release momentum follow the same rules as the skin strip, but on the y axis:
		// held velocity fades by 0.8 per call, and released velocity by 0.96.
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

}
