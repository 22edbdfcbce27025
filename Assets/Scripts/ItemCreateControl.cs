/*
 * Places collectible items on spawn points taken from the children of the GameEngine's
 * saveItemPoint object, and respawns them after they are eaten. ResetCreateItem lays out a full
 * set of items. In single player it spawns them directly. In multiplayer only the server rolls the
 * layout: it serializes the layout to a string, sends it through SetupItemsNet or BTSetupItemsNet,
 * and builds its own copy with CreateItemsMultiplayer. A peer that has not read the points yet
 * rebuilds the same layout from that string with serverORclient false. Points after the parent at
 * index 0 form groups of three, and each respawn picks another slot in the eaten item's group; in
 * multiplayer that choice travels as "item|slot" to CreateOnlyOneItem.
 */
using UnityEngine;
using System.Collections;

/*
 		취식하는 이벤트에 따라 아이템이 생성됨.
 */

public class ItemCreateControl : MonoBehaviour
{
	/// <summary>
	/// Single-player prefabs; any index below uniNum.Length can be chosen, so the array needs at
	/// least that many entries.
	/// </summary>
	public GameObject[] items;
	/// <summary>
	/// Multiplayer prefabs, indexed by the item numbers carried in the layout and respawn strings.
	/// </summary>
	public GameObject[] itemsMulti;
	private GameEngine ge;
	
	/// <summary>
	/// Slot index of the latest multiplayer respawn; every running respawn coroutine writes this
	/// same field.
	/// </summary>
	int saveItemPosition;
	/// <summary>
	/// Index of the eaten item's point; if no point matches, the value from the previous call
	/// remains.
	/// </summary>
	int oldItemPosition;
	GameObject tmpObj;
	/// <summary>
	/// Parent object whose Transform children become spawn points; it is reread from the GameEngine
	/// before each full layout.
	/// </summary>
	GameObject instantiateItemObj;
	
	// 멀티플레이어시에 사용할 변수
	public ArrayList stackFrogId = new ArrayList();
	
	/// <summary>
	/// Static, so it is shared by every instance; ResetCreateItem sets it back to true in single
	/// player.
	/// </summary>
	public static bool canEatItem = true;
	/// <summary>
	/// Ids of frogs competing for an item, stored boxed; GetFirstFrogId reads at most three of
	/// them.
	/// </summary>
	public static ArrayList attackFrog = new ArrayList();
	/// <summary>
	/// Static result of GetEatItemInfo, shared by every instance.
	/// </summary>
	public static bool canEatItemCheck = true;

	// itemPoints의 길이가 몇인지 알아야 하기 때문에 public으로 처리함.
	public Transform[] itemPoints;
	private Component[] points;
	
	/// <summary>
	/// Network helpers cached by GetGameObjectSin; methods that use them without calling it first
	/// depend on an earlier call having set them.
	/// </summary>
	SetupItemsNet sin;
	BTSetupItemsNet BTsin;
	
	GameObject objItem;
	GameObject[] getObj;	// 멀티인 경우 변수 분기가 너무 많이 보여 선언 만으로 처리하기 위해 이렇게 바꿈.
	
	private void Start()
	{
		// Requires an object named "_GameEngine" with a GameEngine component, since
		// ResetCreateItem reads saveItemPoint from it.
		ge = GameObject.Find ("_GameEngine").GetComponent (typeof(GameEngine)) as GameEngine;
	}
	
	/// <summary>
	/// Returns the id whose player has the smallest ranking value among one to three entries of
	/// attackFrog. Example: ids {2, 0} with rankings 3 and 1 return 0. With two entries a tie
	/// selects the second. With three entries, a tie for the smallest leaves the result at 0, as
	/// does an empty list or one with more than three entries.
	/// </summary>
	public int GetFirstFrogId ()
	{
		int frogId = 0;
		
		if (attackFrog.Count == 1)
		{
			frogId = ( int )attackFrog [0];
		}
		else if (attackFrog.Count == 2)
		{
			if (GameInfo.gamePlayers [( int )attackFrog [0]].ranking < GameInfo.gamePlayers [( int )attackFrog [1]].ranking)
			{
				frogId = ( int )attackFrog [0];
			}
			else
			{
				frogId = ( int )attackFrog [1];
			}
		}
		else if (attackFrog.Count == 3)
		{
			int rankingOne = GameInfo.gamePlayers [( int )attackFrog [0]].ranking;
			int rankingTwo = GameInfo.gamePlayers [( int )attackFrog [1]].ranking;
			int rankingThree = GameInfo.gamePlayers [( int )attackFrog [2]].ranking;
			
			if (rankingOne < rankingTwo && rankingOne < rankingThree)
			{
				frogId = ( int )attackFrog [0];
			}
			else if (rankingTwo < rankingOne && rankingTwo < rankingThree)
			{
				frogId = ( int )attackFrog [1];
			}
			else if (rankingThree < rankingOne && rankingThree < rankingTwo)
			{
				frogId = ( int )attackFrog [2];
			}
			
		}
		
		return frogId;
	}
	
	/// <summary>
	/// Looks up the network component for the current multiplayer mode by the name of its spawned
	/// object and caches it in sin or BTsin. It returns true only in multiplayer with the wifi,
	/// online or Bluetooth mode, and it repeats the lookup on every call.
	/// </summary>
	private bool GetGameObjectSin ()
	{
		bool b = false;
		
		if (GameInfo.RaceMode == GameInfo.RaceModes.multiPlayer)
		{
			switch (GameInfo.MultiPlayerMode)
			{
				case GameInfo.MultiPlayerModes.wifi:
					sin = GameObject.Find ("WiFi_UDP(Clone)").GetComponent (typeof(SetupItemsNet)) as SetupItemsNet;
					b = true;
					break;
				case GameInfo.MultiPlayerModes.online:
					sin = GameObject.Find ("Online(Clone)").GetComponent (typeof(SetupItemsNet)) as SetupItemsNet;
					b = true;
					break;
				case GameInfo.MultiPlayerModes.blueTooth:
					BTsin = GameObject.Find ("BlueTooth(Clone)").GetComponent (typeof(BTSetupItemsNet)) as BTSetupItemsNet;
					b = true;
					break;
				default:
					b = false;
					break;
			}
			
		}
		
		return b;
	}
	
	/// <summary>
	/// 아이템 생성
	/// 아이템 위치 정보를 다시 읽고 아이템을 새로 생성한다.
	/// 멀티플레이어에서는 서버만 아이템 배치 정보를 만들어 전송한 뒤 생성한다.
	/// </summary>
	public void ResetCreateItem ()
	{
		bool b = false;
		
		// Both branches below build points from this parent, so it is read before either path.
		instantiateItemObj = ge.saveItemPoint;

		if (GetGameObjectSin() && GameInfo.RaceMode == GameInfo.RaceModes.multiPlayer)
		{
			switch (GameInfo.MultiPlayerMode)
			{
				case GameInfo.MultiPlayerModes.wifi:
				case GameInfo.MultiPlayerModes.online:
					// Only the server rolls a layout; a client leaves this method without spawning
					// anything.
					b = sin.isServerORnot ();
					break;
				case GameInfo.MultiPlayerModes.blueTooth:
					b = BTsin.BTisServerORnot ();
					break;
				default:
					break;
			}
			
			if (b)
			{
				// uniNum becomes a permutation, and that permutation is written first into the
				// string.
				UniqueRandomNumber (uniNum.Length);
				GetItemPoints ();
				
				string rndStr = null;
				
				// 1st
				for (int i = 0; i < uniNum.Length; i++)
				{
					// rndStr starts as null and C# concatenation treats null as empty, so the
					// string opens with a space, e.g. " 3 0 5 ..." for uniNum {3, 0, 5, ...}.
					rndStr = rndStr + " " + uniNum [i];
				}
				
				// 2nd
				for (int i = 0; i < itemPoints.Length - 1; i++)
				{
					// Uses the same grouping and random ranges as CreateItems: for each group, a
					// slot offset from 0 to 2 and an item number below uniNum.Length. Values from
					// 10 to 99 are appended with no separating space; all others get one.
					if (i % 3 == 0)
					{
						int rndNum1 = Random.Range (0, 3);
						int rndNum2 = Random.Range (0, uniNum.Length);
						
						if (rndNum1 >= 10 && rndNum1 < 100)
						{
							rndStr = rndStr + rndNum1;
						}
						else
						{
							rndStr = rndStr + " " + rndNum1;
						}
						
						if (rndNum2 >= 10 && rndNum2 < 100)
						{
							rndStr = rndStr + rndNum2;
						}
						else
						{
							rndStr = rndStr + " " + rndNum2;
						}
					}
				}
				
				Vector3 rndPos = new Vector3 ();
				
				// 1st
				switch (GameInfo.MultiPlayerMode)
				{
					case GameInfo.MultiPlayerModes.wifi:
					case GameInfo.MultiPlayerModes.online:
						// The server sends the layout first, then builds its own copy from the
						// same string so both sides read identical values.
						sin.ItemsStates (rndStr, rndPos);
						break;
					case GameInfo.MultiPlayerModes.blueTooth:
						BTsin.BTItemsStates (rndStr, 6, rndPos);
						break;
					default:
						break;
				}

				// 2nd
				CreateItemsMultiplayer (rndStr, true);
			}
		}
		else
		{
			// Single player resets the shared flag and spawns locally without building a string.
			canEatItem = true;
			
			UniqueRandomNumber (uniNum.Length);
			
			GetItemPoints ();
			
			CreateItems ();
		}
		
	}

	private void GetItemPoints ()
	{
		// GetComponentsInChildren includes the parent's own Transform at index 0; the loops below
		// step past it by offsetting indexes by one.
		points = instantiateItemObj.GetComponentsInChildren (typeof(Transform));
		itemPoints = new Transform[points.Length];
		
		int idx = 0;
		foreach (Transform tr in points)
		{
			itemPoints [idx] = tr;
			idx++;
		}
	}

	private void CreateItems ()
	{
		int n;
		
		// Visits n = 0, 3, 6, ... and places one item in each group of three at index n + num1 +
		// 1. Example: n = 3 with num1 = 2 places the item at index 6, the last point of the group
		// 4 to 6.
		for (n = 0; n < itemPoints.Length - 1; n++)
		{
			if (n % 3 == 0)
			{
				int num1 = Random.Range (0, 3);
				int num2 = Random.Range (0, uniNum.Length);
				
				GameObject item = Instantiate (items [num2]) as GameObject;
				item.transform.position = itemPoints [n + num1 + 1].position;
			}
		}
	}

	/// <summary>
	/// Builds the layout from a string produced by ResetCreateItem, reading the slot offset (field
	/// 0) and item number (field 1) of the cnt-th group through the network helper. serverORclient
	/// true means the caller has already read the points, so they are reread only when it is false.
	/// </summary>
	public void CreateItemsMultiplayer (string rcvItems, bool serverORclient)
	{
		if (GetGameObjectSin ())
		{
			
			if (!serverORclient)
			{
				instantiateItemObj = ge.saveItemPoint;
				GetItemPoints ();
			}

			int cnt = 0;
			
			for (int i = 0; i < itemPoints.Length - 1; i++)
			{
				if (i % 3 == 0)
				{
					int num1 = 0;
					// Defaults used when the mode matches no case.
					int num2 = 1;

					switch (GameInfo.MultiPlayerMode)
					{
						case GameInfo.MultiPlayerModes.wifi:
						case GameInfo.MultiPlayerModes.online:
							num1 = sin.GetDetailItem (rcvItems, 0, cnt);
							num2 = sin.GetDetailItem (rcvItems, 1, cnt);
							break;
						case GameInfo.MultiPlayerModes.blueTooth:
							num1 = BTsin.BTGetDetailItem (rcvItems, 0, cnt);
							num2 = BTsin.BTGetDetailItem (rcvItems, 1, cnt);
							break;
						default:
							break;
					}

					GameObject item = Instantiate (itemsMulti [num2]) as GameObject;

					// An out-of-range index leaves the instantiated item at its prefab position
					// instead of on a spawn point.
					if (i + num1 + 1 >= 0 && i + num1 + 1 <= itemPoints.Length - 1)
					{
						item.transform.position = itemPoints [i + num1 + 1].position;
					}

					cnt++;
				}
			}
		}
	}
	
	/// <summary>
	/// Routes a respawn by race mode; pos is the eaten item's position, which both coroutines use
	/// to find its point.
	/// </summary>
	public void ItemReCreate (GameObject obj, Vector3 pos, string strName, int idx)
	{
		if (GameInfo.RaceMode == GameInfo.RaceModes.multiPlayer)
		{
			StartCoroutine (ItemReCreateDetailMultiPlayer (obj, pos, strName, idx));
		}
		else
		{
			StartCoroutine (ItemReCreateDetail (obj, pos));
		}
	}
	
	/// <summary>
	/// After 1.5 seconds, if the game is still in play, spawns a random item at another point of
	/// the eaten item's group of three.
	/// </summary>
	private IEnumerator ItemReCreateDetail (GameObject obj, Vector3 pos)
	{
		yield return new WaitForSeconds(1.5f);

		if (GameInfo.gameState == GameInfo.GameStates.play)
		{
			int rndItemNum = Random.Range (0, uniNum.Length);

			int saveItemNewIndex = 0;
			
			for (int i = 0; i < itemPoints.Length - 1; i++)
			{
				// i is the point index minus one, so i % 3 tells where pos sits in its group: 0 is
				// first, 1 is middle, 2 is last.
				if (itemPoints [i + 1].position == pos)
				{
					if (i % 3 == 0)
					{
						// Random.Range with ints excludes the maximum, so this yields 1 or 2 and
						// moves to one of the other two points. Example: pos at index 4 gives i =
						// 3, so the new index is 5 or 6.
						int rndNum1 = Random.Range (1, 3);
						saveItemNewIndex = i + rndNum1 + 1;
					}
					
					if (i % 3 == 1)
					{
						// Yields 0 or 1, mapped to -1 or +1 so the middle point moves to a
						// neighbour. Example: index 5 gives i = 4, so the new index is 4 or 6.
						int temp = Random.Range (0, 2);
						int rndNum2 = 0;

						if (temp == 0)
						{
							rndNum2 = -1;
						}
						else
						{
							if (temp == 1)
							{
								rndNum2 = 1;
							}
						}
						
						saveItemNewIndex = i + rndNum2 + 1;
					}
					
					if (i % 3 == 2)
					{
						// Yields -2 or -1, moving from the last point back to the first or the
						// middle.
						int rndNum3 = Random.Range (-2, 0);
						saveItemNewIndex = i + rndNum3 + 1;
					}
					
					break;
				}
			}
			
			// 2010.02.01 조건문 추가
			// 메뉴에 갔는데 생성되는 버그가 있어.
			if (GameInfo.gameState != GameInfo.GameStates.menu)
			{
				GameObject objItem = Instantiate (items [rndItemNum]) as GameObject;
				// If pos matched no point, saveItemNewIndex stays 0 and the item appears at the
				// parent's own position.
				objItem.transform.position = itemPoints [saveItemNewIndex].position;
			}
		}
	}
	
	/// <summary>
	/// Reports the eaten item's point index to the network helper at once. After 1.5 seconds it
	/// rolls a replacement slot the same way as ItemReCreateDetail, spawns the item locally and
	/// sends "item|slot" to the other side.
	/// </summary>
	private IEnumerator ItemReCreateDetailMultiPlayer (GameObject obj, Vector3 pos, string strName, int idx)
	{
		// This scan also covers index 0, and it compares against obj's current position rather
		// than pos.
		if (itemPoints.Length != 0)
		{
			for (int i = 0; i < itemPoints.Length; i++)
			{
				if (itemPoints [i].position == obj.transform.position)
				{
					oldItemPosition = i;
					break;
				}
			}
		}

		switch (GameInfo.MultiPlayerMode)
		{
			case GameInfo.MultiPlayerModes.wifi:
			case GameInfo.MultiPlayerModes.online:
				sin.ItemExistCheck (oldItemPosition);
				break;
			case GameInfo.MultiPlayerModes.blueTooth:
				BTsin.ItemExistCheck (oldItemPosition);
				break;
			default:
				break;
		}
		
		yield return new WaitForSeconds(1.5f);
		
		// GetGameObjectSin runs only after the wait; the ItemExistCheck calls above use sin or
		// BTsin as already cached.
		if (GetGameObjectSin() && GameInfo.gameState != GameInfo.GameStates.menu)
		{			
			int rndItemNum = Random.Range (0, uniNum.Length);
			tmpObj = Instantiate (itemsMulti [rndItemNum]) as GameObject;
			
			string getItemsInf = null;
			
			getItemsInf = " " + rndItemNum;
			
			for (int i = 0; i < itemPoints.Length - 1; i++)
			{
				if (itemPoints [i + 1].position == pos)
				{
					if (i % 3 == 0)
					{
						int rndNum1 = Random.Range (1, 3);
						getItemsInf = getItemsInf + " " + rndNum1;
						tmpObj.transform.position = itemPoints [i + rndNum1 + 1].position;
						saveItemPosition = i + rndNum1 + 1;
					}
					
					if (i % 3 == 1)
					{
						int temp = Random.Range (0, 2);
						int rndNum2 = 0;
						
						if (temp == 0)
						{
							rndNum2 = -1;
						}
						else
						{
							if (temp == 1)
							{
								rndNum2 = 1;
							}
						}
						
						if (rndNum2 == -1)
						{
							getItemsInf = getItemsInf + "-1";
						}
						else
						{
							getItemsInf = getItemsInf + " " + rndNum2;
						}
						
						tmpObj.transform.position = itemPoints [i + rndNum2 + 1].position;
						saveItemPosition = i + rndNum2 + 1;
					}
					
					if (i % 3 == 2)
					{
						int rndNum3 = Random.Range (-2, 0);
						
						if (rndNum3 == -2)
						{
							getItemsInf = getItemsInf + "-2";
						}
						else if (rndNum3 == -1)
						{
							getItemsInf = getItemsInf + "-1";
						}
						else
						{
							getItemsInf = getItemsInf + " " + rndNum3;
						}
						
						tmpObj.transform.position = itemPoints [i + rndNum3 + 1].position;
						saveItemPosition = i + rndNum3 + 1;
					}
					
					// Replaces the string built above with the item number and the absolute slot
					// index, e.g. "3|6". CreateOnlyOneItem and CreateNewAllOneItem split this
					// format on '|'.
					getItemsInf = rndItemNum + "|" + saveItemPosition;
					
					break;
				}
			}
			
			switch (GameInfo.MultiPlayerMode)
			{
				case GameInfo.MultiPlayerModes.wifi:
				case GameInfo.MultiPlayerModes.online:
					sin.ItemsStatesOnlyOne (getItemsInf);
					break;
				case GameInfo.MultiPlayerModes.blueTooth:
					BTsin.BTItemsStatesOnlyOne (getItemsInf);
					break;
				default:
					break;
			}

		}
	}
	
	/// <summary>
	/// Handles an "item|slot" message by destroying any item already in the slot's group of three.
	/// If none was there, the new item is spawned. If one was, a multiplayer server passes the
	/// message on, and only in Bluetooth mode does it also spawn the item locally; a peer that is
	/// not the server spawns nothing in that case.
	/// </summary>
	public void CreateOnlyOneItem (string str)
	{
		// 2010.02.01 수정조건문 추가
		if (GameInfo.gameState != GameInfo.GameStates.menu)
		{
			string[] temp = str.Split ("|".ToCharArray ());
			int newOneNum = System.Convert.ToInt32 (temp [0]);
			int newOneIndex = System.Convert.ToInt32 (temp [1]);
			
			// Unity's Vector3 == compares with a small tolerance, so items are matched to points
			// by position, not by identity.
			getObj = GameObject.FindGameObjectsWithTag ("Item");
			
			bool b = false;
		 
			if (getObj.Length != 0)
			{
				foreach (GameObject obj in getObj)
				{
					// newOneIndex % 3 gives the slot's place within groups 1-3, 4-6 and so on: 0
					// is the last point, 1 the first, 2 the middle. Each branch tests the three
					// points of that group. Index 0 is the parent and belongs to no group.
					if (newOneIndex % 3 == 0)
					{
						if (newOneIndex == 0)
						{
							continue;
						}
						else if (obj.transform.position == itemPoints [newOneIndex - 2].position || 
								 obj.transform.position == itemPoints [newOneIndex - 1].position || 
								 obj.transform.position == itemPoints [newOneIndex].position)
						{
							Destroy (obj);
							b = true;
						}
					}
					else if (newOneIndex % 3 == 1)
					{
						if (obj.transform.position == itemPoints [newOneIndex + 1].position ||
							obj.transform.position == itemPoints [newOneIndex + 2].position ||
							obj.transform.position == itemPoints [newOneIndex].position)
						{
							Destroy (obj);
							b = true;
						}
					}
					else if (newOneIndex % 3 == 2)
					{
						if (obj.transform.position == itemPoints [newOneIndex - 1].position ||
							obj.transform.position == itemPoints [newOneIndex + 1].position || 
							obj.transform.position == itemPoints [newOneIndex].position)
						{
							Destroy (obj);
							b = true;
						}
					}
				}
				
				if (!b)
				{
					objItem = Instantiate (itemsMulti [newOneNum]) as GameObject;
					objItem.transform.position = itemPoints [newOneIndex].position;
				}
				else
				{
					if (GameInfo.RaceMode == GameInfo.RaceModes.multiPlayer)
					{
						bool bb = false;
						switch (GameInfo.MultiPlayerMode)
						{
							case GameInfo.MultiPlayerModes.wifi:
							case GameInfo.MultiPlayerModes.online:
								bb = sin.isServerORnot ();
								break;
							case GameInfo.MultiPlayerModes.blueTooth:
								bb = BTsin.BTisServerORnot ();
								break;
							default:
								break;
						}
						
						if (bb)
						{
							switch (GameInfo.MultiPlayerMode)
							{
								case GameInfo.MultiPlayerModes.wifi:
								case GameInfo.MultiPlayerModes.online:
									sin.CreateNewOneItem (str);
									break;
								case GameInfo.MultiPlayerModes.blueTooth:
									objItem = Instantiate (itemsMulti [newOneNum]) as GameObject;
									objItem.transform.position = itemPoints [newOneIndex].position;
									BTsin.CreateNewOneItem (str);
									break;
								default:
									break;
							}
						}
					}
				}
			}
			else
			{
				// With no tagged items at all there is nothing to conflict with, so the item is
				// spawned directly.
				objItem = Instantiate (itemsMulti [newOneNum]) as GameObject;
				objItem.transform.position = itemPoints [newOneIndex].position;
			}
		}
	}
	
	/// <summary>
	/// Spawns the item from an "item|slot" message without checking whether the group is occupied.
	/// </summary>
	public void CreateNewAllOneItem (string str)
	{
		// 2010.02.01 수정조건문 추가
		if (GameInfo.gameState != GameInfo.GameStates.menu)
		{
			// idx를 받았다면 이미 동일 위치에 아이템이 있는지 판단할 필요가 없다.
			string[] temp = str.Split ("|".ToCharArray ());
			int newOneNum = System.Convert.ToInt32 (temp [0]);
			int newOneIndex = System.Convert.ToInt32 (temp [1]);
			
			objItem = Instantiate (itemsMulti [newOneNum]) as GameObject;
			objItem.transform.position = itemPoints [newOneIndex].position;
		}
	}
	
	/// <summary>
	/// Destroys the first item found at point pos; only one is removed even if several share that
	/// position.
	/// </summary>
	public void CheckItem (int pos)
	{
		// 2010.02.01 수정조건문 추가
		if (GameInfo.gameState != GameInfo.GameStates.menu)
		{
			getObj = GameObject.FindGameObjectsWithTag ("Item");
			if (getObj.Length != 0)
			{
				foreach (GameObject obj in getObj)
				{
					if (obj.transform.position == itemPoints [pos].position)
					{
						if (obj != null)
						{
							Destroy (obj);
						}
						
						break;
					}
				}
			}
		}
	}
	
	public int frogIdForMulti;
	
	/// <summary>
	/// Remembers the local frog id for GetEatItemInfo, then forwards it through the cached network
	/// helper.
	/// </summary>
	public void SendEatItemInfo (int idx)
	{
		frogIdForMulti = idx;
		
		switch (GameInfo.MultiPlayerMode)
		{
			case GameInfo.MultiPlayerModes.wifi:
			case GameInfo.MultiPlayerModes.online:
				sin.SendEatItemInfoMulti (idx);
				break;
			case GameInfo.MultiPlayerModes.blueTooth:
				BTsin.SendEatItemInfoMulti (idx);
				break;
			default:
				break;
		}
		
	}
	
	/// <summary>
	/// Records each reported id in stackFrogId and sets canEatItemCheck. For the same id the flag
	/// is true. For another frog's id it is true only when the remembered frog's ranking value is
	/// smaller; for example, rankings 1 and 2 give true. frogIdForMulti is 0 until SendEatItemInfo
	/// runs.
	/// </summary>
	public void GetEatItemInfo (int idx)
	{
		Debug.Log ("idx: " + idx);
		
		stackFrogId.Add(idx);
		
		if (frogIdForMulti != idx)
		{
			if (GameInfo.gamePlayers [frogIdForMulti].ranking < GameInfo.gamePlayers [idx].ranking)
			{
				canEatItemCheck = true;
			}
			else
			{
				canEatItemCheck = false;
			}
		}
		else
		{
			canEatItemCheck = true;
		}
	}
	
	public int[] uniNum = new int[8];

	/// <summary>
	/// Fills the first num entries of uniNum with a permutation of 0 to num - 1; num must not
	/// exceed uniNum.Length. A duplicate draw decrements i, so the loop redraws that slot. Example:
	/// with num = 3, the draws 2, 2 (redrawn), 0, 1 give {2, 0, 1}.
	/// </summary>
	private void UniqueRandomNumber (int num)
	{
		uniNum [0] = Random.Range (0, num);
		
		for (int i = 1; i < num; i++)
		{
			uniNum [i] = Random.Range (0, num);
			
			for (int j = i - 1; j >= 0; j--)
			{
				if (uniNum [j] == uniNum [i])
				{
					i = i - 1;
					break;
				}
			}
		}
	}

}
