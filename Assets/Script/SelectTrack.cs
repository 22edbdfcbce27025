/*
 * Turns horizontal swipes into track navigation after all sub-objects are hidden on wake. A
 * release more than 10 pixels right of the press requests the previous track, and more than 10
 * pixels left requests the next. Each request is made only while subs[4] or subs[3], respectively,
 * is active.
 */
using UnityEngine;

public class SelectTrack : MonoBehaviour {
	public GameObject[] subs;
	public Texture2D[] mapImg;
	public Texture2D[] starImg;

	private MenuController _menuController;
		
	private float _fromX;
	
	private void Awake(){
		foreach (GameObject go in subs)
		{
			go.SetActiveRecursively(false);
		}
	}
	private void Start() {
		GameObject _gameEngine = GameObject.Find ("_GameEngine");
		_menuController = _gameEngine.GetComponent(typeof(MenuController)) as MenuController;
		
		_fromX = Input.mousePosition.x;
	}
	private void Update() {
		if(Input.GetMouseButtonDown(0))
		{
			_fromX = Input.mousePosition.x;
		}
		
		if(Input.GetMouseButtonUp(0))
		{
			float _dragX= Input.mousePosition.x - _fromX;
			if (_dragX > 10)
			{
				if(subs[4].active)
				{
					_menuController.MenuSwitcher("prevTrack");	
				}
			}
			else if (_dragX < -10)
			{
				if(subs[3].active)
				{
					_menuController.MenuSwitcher("nextTrack");
				}
			}
		}
	}	
}
