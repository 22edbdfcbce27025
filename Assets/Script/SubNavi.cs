/*
 * Pages through Imgs: "start" resets to the first page, and "next" and "prev" step forward and
 * back. The index is clamped to the array, and the prev or next button is hidden at either end.
 */
using UnityEngine;

public class SubNavi : MonoBehaviour {
	
	public Texture2D[] Imgs;
	public GameObject next;
	public GameObject prev;
	private int _cnt;
	
	
	void Start () {
	
	}
	
	public void RulesSwitcher(string id)
	{
		switch(id)
		{
			case "start":
				_cnt = 0;
			break;
			
			case "next":
			_cnt++;
			break;
			
			case "prev":
			_cnt--;
			break;
		}
		
		if (_cnt <= 0)
		{
			_cnt = 0;
			prev.active = false;
		}else{
			prev.active = true;
		}
		
		if (_cnt >= Imgs.Length-1)
		{
			_cnt = Imgs.Length-1;
			next.active = false;		
		}else{
			next.active = true;
		}
		guiTexture.texture = Imgs[_cnt];
	}
	
}
