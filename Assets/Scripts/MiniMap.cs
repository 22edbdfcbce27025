/*
 * Draws a GUITexture dot for each racer on a minimap. Start reads the map scale for the track and
 * the screen scale against a 480×320 reference. It stores each lane dot's inspector position as a
 * lane origin, then places each racer's dot at its lane origin and records the frog's starting
 * world x and z. Once gameState reaches play, FrogsOnMap moves each dot every 0.2 s by the frog's
 * displacement from its start multiplied by _scale. frogs is indexed in the same way as
 * GameInfo.gamePlayers.
 */
using UnityEngine;
using System;
using System.Collections;

public class MiniMap : MonoBehaviour 
{
	public frog_default[] frogs;
	public Texture2D[] dots;
	
	//-小地圖轉換倍率，針對不同賽道有不同數值
	private float _rateX;
	private float _rateY;
	
	//-依賴pixelInset參數
	private int _width = 5;
	private int _height = 5;
	
	//控制小地圖變速及動力的縮放倍率
	private float _scale = 9.5f;

	private lane_data[] lanes;
	
	//-針對所有賽道的寬、高做比例換算，僅能用於初始化，不確定Unity是否會全域改變畫面解析度。
	private float _defaultWidth = 480f;
	private float _defaultHeight = 320f;

	void Start () 
	{
		//-針對不同賽道的大小，對應不同的縮放倍率。
		GameEngine ge = (GameEngine)GameObject.Find("_GameEngine").GetComponent(typeof(GameEngine));
		// trackId is one-based, so track 1 reads Tracks[0].
		_scale = ge.Tracks[GameInfo.trackId-1].mapScale;
		
		// On a 960×640 screen, both rates are 2.
		_rateX = Screen.width / _defaultWidth;
		_rateY = Screen.height / _defaultHeight;
		
		//讀取各賽道的地圖起始位置
		lanes = new lane_data[frogs.Length];
		for(int i = 0; i < frogs.Length; i++)
		{
			lanes[i] = new lane_data();
			// The lane origins are copied before the loop below overwrites the same pixelInset
			// values.
			lanes[i]._lanex = frogs[i].lane.pixelInset.x;
			lanes[i]._laney = frogs[i].lane.pixelInset.y;
		}
		
		//初始化設定
		for(int i = 0; i < GameInfo.gamePlayers.Length; i++)
		{
			if(GameInfo.gamePlayers[i].inGame)
			{
				//-保存比賽時起始點
				frogs[i]._px = GameInfo.gamePlayers[i].frog.transform.position.x;
				frogs[i]._pz = GameInfo.gamePlayers[i].frog.transform.position.z;
				
				//-按照起始點，設定小地圖的起始位置
				int currl = GameInfo.gamePlayers[i].lane;
				frogs[i]._x = lanes[currl]._lanex;
				frogs[i]._y = lanes[currl]._laney;
				
				// Width and height are both scaled by _rateY so the dot stays square on any aspect
				// ratio.
				frogs[i].lane.pixelInset = new Rect(frogs[i]._x * _rateX,
				                                    frogs[i]._y * _rateY,
				                                    _width * _rateY,_height * _rateY);

				//-按照角色名稱，更換所代表角色的小點。
				if(GameInfo.gamePlayers[i].rule == "player")
				{
					// dots[1] marks the local player.
					frogs[i].lane.texture = dots[1];
				}
			}
			else
			{	
				frogs[i].lane.gameObject.active = false;
			}
		}
		// For 5- players in testing mode
		for(int i = 0; i < 4; i++)
		{
			if(i >= GameInfo.gamePlayers.Length)
			{
				// Hides the dots in the first four slots that have no matching player.
				frogs[i].lane.gameObject.active = false;
			}
		}
		StartCoroutine(WaitingToStart());
	}

	//比賽開始前，小地圖的移動
	IEnumerator WaitingToStart ()
	{
		// while (this) ends the loop once the component has been destroyed.
		while (this)
		{
			if (GameInfo.gameState == GameInfo.GameStates.play)
			{
				StartCoroutine(FrogsOnMap());
				break;
			}
			//-固定更新畫面的速度為0.2秒一次
			yield return new WaitForSeconds(0.2f);
		}
	}
	
	//-假設：角色自列隊開始已設定為可控制。
	//	     障礙的路徑離線路非常遠，因此不予以考慮。
	IEnumerator FrogsOnMap()
	{
		//小地圖邏輯
		//-位置是二維（index + 起始），因為當前引擎使用浮點數做計算，
		//	 因此頻繁更新極易出現小數點誤差，因此採用位置差。
		while (this)
		{
			for(int i = 0;i < GameInfo.gamePlayers.Length;i++)
			{
				if(GameInfo.gamePlayers[i].inGame)
				{
					// The difference is start minus current position, so the dot position becomes
					// origin + displacement × _scale. With a start x of 10, a current x of 12 and
					// a scale of 9.5, the dot moves 19 units right. World z drives the map's y.
					float diffx = frogs[i]._px - GameInfo.gamePlayers[i].frog.transform.position.x;
					float diffy = frogs[i]._pz - GameInfo.gamePlayers[i].frog.transform.position.z;
					
					//-若兩禎差高於0.01
					if(Mathf.Abs(diffx) > 0.01 || Mathf.Abs(diffy) > 0.01)
					{
						//-原始位置 – 現在位置差
						float mapx = frogs[i]._x - diffx * _scale;
						float mapy = frogs[i]._y - diffy * _scale;

						frogs[i].lane.pixelInset = new Rect(mapx * _rateX,
						                                    mapy * _rateY,
						                                    _width * _rateY,_height * _rateY);
					}
				}
				else
				{
					// Racers that leave the game have their dots hidden on the next update.
					frogs[i].lane.gameObject.active = false;
				}
			}
			yield return new WaitForSeconds(0.2f);
		}
	}
	
	[Serializable]
	public class frog_default
	{
		/// <summary>
		/// lane is the dot's GUITexture. _px/_pz and _x/_y are filled in Start.
		/// </summary>
		public GUITexture lane;
		
		//-比賽時小地圖座標（起始點）
		public float _px,_pz;
		//-User Inteface 小地圖座標
		public float _x,_y;
	}
	
	//-各賽道地圖初始點
	class lane_data
	{
		/// <summary>
		/// Lane origin in 480×320 reference units, before screen scaling.
		/// </summary>
		public float _lanex,_laney;
	}
}
