/*
 * Drives the frog customization screen: an IMGUI name field, a horizontally scrolling strip of
 * skin buttons with momentum, and a preview plane that spins by itself or follows a drag. The
 * layout is authored for 480×320 and scaled by _rateX and _rateY. OnGUI draws, then updates the
 * plane and the scroll. It routes each mouse press by screen region into _dragObj, which selects
 * scrolling (1) or spinning (2) until release.
 */
using UnityEngine;

public class MyFrog : MonoBehaviour {
	public GameObject[] frogs;
	public GameObject plane;
	public GameObject frogWire;
	public GameObject next;
	public Texture2D[] wireImg;
	public Texture2D[] lightMap;
	public Texture2D[] skins;
	public Texture2D[] nextImg;
	public Texture2D skinOver;

	public GUISkin menuSkin;
	MenuController _menuController;
	

	private Vector2 scrollPosition = Vector2.zero;	
	
	private int _dragObj;
	private float _dragX;
	private float _dragY;
	private float _prevX;
	private float _boxWidth;
	
	private int _skinId;
	private int _skinWidth = 60;
	
	private bool _mouseDown;
	private float _velocity;
	private float _mouseDownX;
	private float _decay = 0.96f;
	private float _mouseDownDecay = 0.8f;
	private float _speedSpringess = 0.4f;
	private Vector2 _mouseDownPoint = new Vector2();
	private Vector2 _lastMouseDownPoint = new Vector2();
	
	private float _defaultWidth = 480.0f;
	private float _defaultHeight = 320.0f;
	private float _rateX;
	private float _rateY;
	
	private void Awake(){
		foreach (GameObject go in frogs)
		{
			go.SetActiveRecursively(false);	
		}
		GameObject _gameEngine = GameObject.Find ("_GameEngine");	
		_menuController = _gameEngine.GetComponent(typeof(MenuController)) as MenuController;
		
		
		
		// Skin ids are 1-based here. The strip starts with the selected skin three slots from the
		// left: saved skin 5 gives _skinId 6 and 6×60 − 180 = 180, and saved skins 0 to 2 give 0.
		_skinId = GameInfo.myGameData.skin+1;
		_boxWidth = _skinWidth * skins.Length;
		
		float curPos = (_skinId*_skinWidth) - (_skinWidth*3);
		if (curPos < 0)
		{
			curPos = 0;
		}
		
		scrollPosition = new Vector2(curPos, 0);	
		
		// Scale factors against the 480×320 layout; for example, a 960-pixel-wide screen gives
		// _rateX 2.
		_rateX = Screen.width / _defaultWidth;
		_rateY = Screen.height / _defaultHeight;
	}		


	private void OnGUI(){
		
		GUI.skin = menuSkin;	
		
		_menuController.frogName = GUI.TextField(new Rect((20*_rateX),(52*_rateY),(150*_rateX),(35*_rateY)), _menuController.frogName, GameInfo.nameMax);
		
		scrollPosition = GUI.BeginScrollView(new Rect((25*_rateX),(246*_rateY),(430*_rateX),(90*_rateY)),scrollPosition,new Rect(0 , -5*_rateY,(_boxWidth*_rateX),(60*_rateY)));
		{
			float xPos;
			for (int i=0;i<skins.Length;i++)
			{
				xPos = ((i*60)+5) * _rateX;
				if(GUI.Button(new Rect( xPos, 0, (44*_rateX),(44*_rateY)), skins[i])){
					// A click counts only if the pointer's x has not moved since the press, so
					// drag-scrolling the strip does not change the skin.
					if (_dragX == Input.mousePosition.x)
					{
						_skinId = i+1;
						_menuController.SkinSwitcher(_skinId.ToString());
					}
				}
			}
			
		}
		
		// Highlight frame drawn around the selected skin's slot, inside the scroll view so it
		// moves with the strip.
		GUI.Button(new Rect((((_skinId - 1) * 60)-8) * _rateX, -14*_rateY, 70*_rateX, 70*_rateY), skinOver);
		
		GUI.EndScrollView();
		
		// OnGUI can run several times per frame, once per GUI event, so the automatic spin and the
		// velocity decay advance per event rather than per frame.
		PlaneSplin();
		
		if(_mouseDown)
		{
			ScrollBoxMouseMove();
		}
		ScrollBoxDrag();
	
		if(Input.GetMouseButtonDown(0))
		{
			_dragX = Input.mousePosition.x;
			_dragY =Input.mousePosition.y;
			MouseDown();
		}	
		
		if(Input.GetMouseButtonUp(0))
		{
			MouseUp();			
		}
	}
	
	private void MouseUp()
	{
		_dragObj = 0;
		ScrollBoxMouseUp();
		next.guiTexture.texture = nextImg[0];
	}
	
	
	private void MouseDown()
	{
		// Regions are in scaled screen pixels from Input.mousePosition, whose y grows upward from
		// the bottom edge.
		if( _dragX > 25*_rateX && _dragX < 470*_rateX && _dragY > (5*_rateY) && _dragY < (85*_rateY))
		{
			_dragObj = 1;
			ScrollBoxMouseDown();			
		}
		
		if (_dragX > 10*_rateX && _dragX < 110*_rateX && _dragY > 110*_rateY && _dragY < 205*_rateY)
		{
			next.guiTexture.texture = nextImg[1];
		}
		
		
		if (_dragX > 151*_rateX && _dragX < 382*_rateX && _dragY > 126*_rateY && _dragY < 246*_rateY)
		{
			_dragObj = 2;
			_prevX = Input.mousePosition.x;			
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
			_mouseDownX = scrollPosition.x;
		}
	}
	
	private void ScrollBoxMouseMove()
	{
		Vector2 mousePos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		// Dragging left increases the scroll x, so the content moves with the finger; velocity
		// gathers 0.4 of each step's movement.
		float newX = _mouseDownX+(_mouseDownPoint.x-mousePos.x);
		scrollPosition = new Vector2(newX , 0);
		
		_velocity+=(mousePos.x - _lastMouseDownPoint.x) * _speedSpringess;
		_lastMouseDownPoint=mousePos;
	}
	
	private void ScrollBoxDrag()
	{
		if(_mouseDown)
		{
			// Velocity fades by 0.8 per call while held and by 0.96 after release, which gives
			// momentum: 10 becomes 9.6, then 9.216.
			_velocity*=_mouseDownDecay;
		}else{
			_velocity*=_decay;	
		}
		
		float newX = scrollPosition.x-_velocity;
		scrollPosition = new Vector2(newX, 0);
	}
	
	private void PlaneSplin()
	{
		if (_dragObj == 2)
		{
			// Dragging the plane turns it about y by the negative of the pointer's x movement;
			// otherwise it turns 0.5 degrees per call.
			float spin = (Input.mousePosition.x - _prevX) * -1;
			plane.transform.localEulerAngles = new Vector3(90 , plane.transform.localEulerAngles.y + spin, 0);
			_prevX = Input.mousePosition.x;
		}else{
			plane.transform.localEulerAngles = new Vector3(90 , plane.transform.localEulerAngles.y + 0.5f, 0);			
		}
	}
	
}
