using UnityEngine;

public class BackControl : MonoBehaviour {
	private MenuController _menuController;
	public string act;
	
	// Use this for initialization
	void Start () {
		_menuController = GameObject.Find("_GameEngine").GetComponent(typeof(MenuController)) as MenuController;
	}
	
	// Update is called once per frame
	void Update () {
		// Escape does nothing while a popup is open or when act is unset.
		if(Input.GetKeyUp (KeyCode.Escape) && act != null && !GameInfo.showPopup){
			_menuController.MenuSwitcher(act);
		}
	}
}
