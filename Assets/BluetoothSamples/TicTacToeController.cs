/*
 * A two-player tic-tac-toe game played over Bluetooth, where each device keeps its own 3x3 board
 * and applies every move through PlacePiece. A local tap applies the move at once and then sends
 * the same "piece|slot" string to the peer's object of the same name, so both boards run the same
 * checks and turn switch. The leader plays x and moves first, and the other device plays o. OnGUI
 * draws the board every frame and shows buttons over empty slots only on our turn. The Bluetooth
 * callbacks reset the board, hand out the first turn or reopen the peer picker.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Unused is the empty state. ResetGame sets every slot to it explicitly, because a fresh array
/// would default to X, the first member.
/// </summary>
public enum SlotStatus {X,O,Unused};

public class TicTacToeController : MonoBehaviour
{
	public GUISkin skin;
	public Texture2D pieceX;
	public Texture2D pieceO;
	public Texture2D grid;
	public AudioClip pieceSetSound;
	
	/// <summary>
	/// Flipped in PlacePiece after each move that doesn't end the game, so the two devices
	/// alternate as long as they apply moves in the same order.
	/// </summary>
	private bool myTurn = false;
	/// <summary>
	/// Nine cells in row-major order, index = row*3 + col. For example, slot 5 is row 1, column 2.
	/// </summary>
	private SlotStatus[] slots;
	private bool isGameOver = false;
	private bool isWinner = false;
	private bool isDraw = false;
	
	public void Start()
	{
		ResetGame();
		// The picker is opened right after the reset, so the board is empty before any connection
		// can hand out the first turn.
		BluetoothManager.ShowPicker();
	}
	
	
	/// <summary>
	/// Each cell is a 100 px square offset -160, -50 or +60 from the screen centre, a 110 px pitch.
	/// For example, slot 5 (row 1, col 2) is drawn at x = centre+60, y = centre-50. The same
	/// rectangles are reused for the input buttons in OnGUI.
	/// </summary>
	public void DrawFilledSlotImages()
	{
		if (slots[0] == SlotStatus.X)
        	GUI.DrawTexture(new Rect(Screen.width*0.5f-160, Screen.height*0.5f-160, 100, 100), pieceX);
		else if (slots[0] == SlotStatus.O)
        	GUI.DrawTexture(new Rect(Screen.width*0.5f-160, Screen.height*0.5f-160, 100, 100), pieceO);

		if (slots[1] == SlotStatus.X)
        	GUI.DrawTexture(new Rect(Screen.width*0.5f-50, Screen.height*0.5f-160, 100, 100), pieceX);
		else if (slots[1] == SlotStatus.O)
        	GUI.DrawTexture(new Rect(Screen.width*0.5f-50, Screen.height*0.5f-160, 100, 100), pieceO);

		if (slots[2] == SlotStatus.X)
        	GUI.DrawTexture(new Rect(Screen.width*0.5f+60, Screen.height*0.5f-160, 100, 100), pieceX);
		else if (slots[2] == SlotStatus.O)
        	GUI.DrawTexture(new Rect(Screen.width*0.5f+60, Screen.height*0.5f-160, 100, 100), pieceO);

		if (slots[3] == SlotStatus.X)
        	GUI.DrawTexture(new Rect(Screen.width*0.5f-160, Screen.height*0.5f-50, 100, 100), pieceX);
		else if (slots[3] == SlotStatus.O)
        	GUI.DrawTexture(new Rect(Screen.width*0.5f-160, Screen.height*0.5f-50, 100, 100), pieceO);

		if (slots[4] == SlotStatus.X)
        	GUI.DrawTexture(new Rect(Screen.width*0.5f-50, Screen.height*0.5f-50, 100, 100), pieceX);
		else if (slots[4] == SlotStatus.O)
        	GUI.DrawTexture(new Rect(Screen.width*0.5f-50, Screen.height*0.5f-50, 100, 100), pieceO);

		if (slots[5] == SlotStatus.X)
        	GUI.DrawTexture(new Rect(Screen.width*0.5f+60,Screen.height*0.5f-50, 100, 100), pieceX);
		else if (slots[5] == SlotStatus.O)
        	GUI.DrawTexture(new Rect(Screen.width*0.5f+60,Screen.height*0.5f-50, 100, 100), pieceO);

		if (slots[6] == SlotStatus.X)
        	GUI.DrawTexture(new Rect(Screen.width*0.5f-160,Screen.height*0.5f+60, 100, 100), pieceX);
		else if (slots[6] == SlotStatus.O)
        	GUI.DrawTexture(new Rect(Screen.width*0.5f-160,Screen.height*0.5f+60, 100, 100), pieceO);

		if (slots[7] == SlotStatus.X)
        	GUI.DrawTexture(new Rect(Screen.width*0.5f-50,Screen.height*0.5f+60, 100, 100), pieceX);
		else if (slots[7] == SlotStatus.O)
        	GUI.DrawTexture(new Rect(Screen.width*0.5f-50,Screen.height*0.5f+60, 100, 100), pieceO);

		if (slots[8] == SlotStatus.X)
        	GUI.DrawTexture(new Rect(Screen.width*0.5f+60,Screen.height*0.5f+60, 100, 100), pieceX);
		else if (slots[8] == SlotStatus.O)
        	GUI.DrawTexture(new Rect(Screen.width*0.5f+60,Screen.height*0.5f+60, 100, 100), pieceO);
	}
	
	public void OnGUI()
	{
		GUI.skin = skin;
		
		// The grid texture is centred at its own pixel size, while pieces use fixed offsets, so
		// the two line up only if the texture matches that 330 px layout.
		GUI.DrawTexture(new Rect(Screen.width*0.5f-grid.width*0.5f, Screen.height*0.5f-grid.height*0.5f, grid.width, grid.height),grid);
		DrawFilledSlotImages();
		
		// isDraw is tested before isWinner, so a draw shows "Draw!" whatever isWinner still holds.
		if (isGameOver)
		{
			if (isDraw)
				GUI.Label(new Rect(Screen.width*0.5f, 35, 0, 0), "Draw!", "Title");
			else if (isWinner)
				GUI.Label(new Rect(Screen.width*0.5f, 35, 0, 0), "Your Win!", "Title");
			else
				GUI.Label(new Rect(Screen.width*0.5f, 35, 0, 0), "Your Lose!", "Title");
			
			if (GUI.Button(new Rect(Screen.width*0.5f-75, Screen.height-30, 150, 25),"Play Again"))
			{
				// The peer is reset before the local board. Both resets come before
				// StartNewSession, because ResetGame clears myTurn and StartNewSession must run
				// after it to give the leader the first move.
				BluetoothManager.SendMessage(gameObject.name, "ResetGame", true);
				ResetGame();
				
				BluetoothManager.SendMessage(gameObject.name, "StartNewSession", true);
				StartNewSession();
			}
		}
		else
		{
			if (myTurn)
			{
				GUI.Label(new Rect(Screen.width*0.5f, 35, 0, 0), "Your Turn", "Title");

				// A button exists only over an empty slot, so a filled cell can't be clicked.
				// PlacePiece still rejects occupied slots coming from the peer.
				if (slots[0] == SlotStatus.Unused)
				{
					if (GUI.Button(new Rect(Screen.width*0.5f-160, Screen.height*0.5f-160, 100, 100), string.Empty,"Clear"))
					{
						// The local copy is applied first. This flips myTurn, and the next OnGUI
						// frame then hides the buttons until the peer's move arrives.
						PlacePiece((BluetoothManager.IsLeader()?"x":"o")+"|0");
						BluetoothManager.SendMessage(gameObject.name,"PlacePiece",(BluetoothManager.IsLeader()?"x":"o")+"|0", true);
					}
				}
				if (slots[1] == SlotStatus.Unused)
				{
					if (GUI.Button(new Rect(Screen.width*0.5f-50, Screen.height*0.5f-160, 100, 100), string.Empty,"Clear"))
					{
						PlacePiece((BluetoothManager.IsLeader()?"x":"o")+"|1");
						BluetoothManager.SendMessage(gameObject.name,"PlacePiece",(BluetoothManager.IsLeader()?"x":"o")+"|1", true);
					}
				}
				if (slots[2] == SlotStatus.Unused)
				{
					if (GUI.Button(new Rect(Screen.width*0.5f+60, Screen.height*0.5f-160, 100, 100), string.Empty,"Clear"))
					{
						PlacePiece((BluetoothManager.IsLeader()?"x":"o")+"|2");
						BluetoothManager.SendMessage(gameObject.name,"PlacePiece",(BluetoothManager.IsLeader()?"x":"o")+"|2", true);
					}
				}
				if (slots[3] == SlotStatus.Unused)
				{
					if (GUI.Button(new Rect(Screen.width*0.5f-160, Screen.height*0.5f-50, 100, 100), string.Empty,"Clear"))
					{
						PlacePiece((BluetoothManager.IsLeader()?"x":"o")+"|3");
						BluetoothManager.SendMessage(gameObject.name,"PlacePiece",(BluetoothManager.IsLeader()?"x":"o")+"|3", true);
					}
				}
				if (slots[4] == SlotStatus.Unused)
				{
					if (GUI.Button(new Rect(Screen.width*0.5f-50, Screen.height*0.5f-50, 100, 100), string.Empty,"Clear"))
					{
						PlacePiece((BluetoothManager.IsLeader()?"x":"o")+"|4");
						BluetoothManager.SendMessage(gameObject.name,"PlacePiece",(BluetoothManager.IsLeader()?"x":"o")+"|4", true);
					}
				}
				if (slots[5] == SlotStatus.Unused)
				{
					if (GUI.Button(new Rect(Screen.width*0.5f+60,Screen.height*0.5f-50, 100, 100), string.Empty,"Clear"))
					{
						PlacePiece((BluetoothManager.IsLeader()?"x":"o")+"|5");
						BluetoothManager.SendMessage(gameObject.name,"PlacePiece",(BluetoothManager.IsLeader()?"x":"o")+"|5", true);
					}
				}
				if (slots[6] == SlotStatus.Unused)
				{
					if (GUI.Button(new Rect(Screen.width*0.5f-160,Screen.height*0.5f+60, 100, 100), string.Empty,"Clear"))
					{
						PlacePiece((BluetoothManager.IsLeader()?"x":"o")+"|6");
						BluetoothManager.SendMessage(gameObject.name,"PlacePiece",(BluetoothManager.IsLeader()?"x":"o")+"|6", true);
					}
				}
				if (slots[7] == SlotStatus.Unused)
				{
					if (GUI.Button(new Rect(Screen.width*0.5f-50,Screen.height*0.5f+60, 100, 100), string.Empty,"Clear"))
					{
						PlacePiece((BluetoothManager.IsLeader()?"x":"o")+"|7");
						BluetoothManager.SendMessage(gameObject.name,"PlacePiece",(BluetoothManager.IsLeader()?"x":"o")+"|7", true);
					}
				}
				if (slots[8] == SlotStatus.Unused)
				{
					if (GUI.Button(new Rect(Screen.width*0.5f+60,Screen.height*0.5f+60, 100, 100), string.Empty,"Clear"))
					{
						PlacePiece((BluetoothManager.IsLeader()?"x":"o")+"|8");
						BluetoothManager.SendMessage(gameObject.name,"PlacePiece",(BluetoothManager.IsLeader()?"x":"o")+"|8", true);
					}
				}
			}
			else
				GUI.Label(new Rect(Screen.width*0.5f, 35, 0, 0), "Please wait...", "Title");
		}
	}
	
	public void ResetGame()
	{
		// A new array is allocated rather than cleared, so any reference to the old board no
		// longer tracks the game.
		slots = new SlotStatus[9];
		slots[0] = SlotStatus.Unused;
		slots[1] = SlotStatus.Unused;
		slots[2] = SlotStatus.Unused;
		slots[3] = SlotStatus.Unused;
		slots[4] = SlotStatus.Unused;
		slots[5] = SlotStatus.Unused;
		slots[6] = SlotStatus.Unused;
		slots[7] = SlotStatus.Unused;
		slots[8] = SlotStatus.Unused;

		isGameOver = false;
		// No side has the turn after a reset until StartNewSession runs on the leader.
		myTurn = false;
		isDraw = false;
	}
	
	
	public void OnBluetoothConnected()
	{
		StartNewSession();
	}
	
	/// <summary>
	/// This only grants the turn and never clears it. The non-leader stays waiting, relying on the
	/// earlier ResetGame to have set myTurn to false.
	/// </summary>
	public void StartNewSession()
	{
		if (BluetoothManager.IsLeader()) myTurn = true;
	}

	/// <summary>
	/// This answers a cancelled picker by reopening it after one second, so the game keeps asking
	/// for a peer until one connects.
	/// </summary>
	public IEnumerator OnBluetoothPickerCancel()
	{
		yield return new WaitForSeconds(1);
		BluetoothManager.ShowPicker();
	}


	public void OnBluetoothDisconnected()
	{
		// The board and turn are cleared before the picker reopens, so a new connection starts
		// from an empty board.
		ResetGame();
		BluetoothManager.ShowPicker();
	}
	
	
	/// <summary>
	/// Applies a move given as "piece|slot", for example "o|4". It is called for local taps and for
	/// moves received from the peer, and it silently ignores anything malformed, out of range, on
	/// an occupied slot, out of turn or after game over.
	/// </summary>
	public void PlacePiece(string message)
	{
		if (message == null || isGameOver)
			return;
		
		// Splits on the single character '|'. So "x|10" yields ["x", "10"] and is then rejected by
		// the range check, while "x|1|2" gives three parts and is dropped.
		string[] parts = message.Split("|"[0]);
		if (parts.Length != 2)
			return;
		
		string piece = parts[0];
		int slot;
		if (!int.TryParse(parts[1], out slot) || slot < 0 || slot >= slots.Length)
			return;
		if (slots[slot] != SlotStatus.Unused)
			return;
		
		// The piece to move is ours on our turn and the other player's otherwise
		string expectedPiece = (myTurn == BluetoothManager.IsLeader()) ? "x" : "o";
		// Truth table: the leader on its turn expects x, and the leader off turn expects o. The
		// peer on its turn expects o, and the peer off turn expects x.
		if (piece != expectedPiece)
			return;
		
		if(piece == "x")
			slots[slot] = SlotStatus.X;
		else if(piece == "o")
			slots[slot] = SlotStatus.O;
		
		if(pieceSetSound)
			AudioSource.PlayClipAtPoint(pieceSetSound, Vector3.zero);
		
		// Win checks run before the draw check, so a move that fills the last slot and completes a
		// line counts as a win, not a draw.
		if (IsGameComplete(SlotStatus.X))
		{
			isGameOver = true;
					
			// CHECK IF WE'RE THE LEADER WHO WINS WITH THE "X" PIECE
			if (BluetoothManager.IsLeader()) 
				isWinner = true;
			else
				isWinner = false; // we lose, too bad....
		}
		else if (IsGameComplete(SlotStatus.O))
		{
			isGameOver = true;
					
			// CHECK IF WE'RE THE PEER WHO WINS WITH THE "O" PIECE
			if (BluetoothManager.IsLeader()) 
				isWinner = false; // we lose, too bad....
			else
				isWinner = true;
		}
		else if (AreAllSlotsUsed())
		{
			// The turn is not flipped once the game ends, so OnGUI shows only the result and the
			// Play Again button.
			isGameOver = true;
			isDraw = true;
		}
		else
			myTurn = !myTurn;
	}
	
	/// <summary>
	/// True when statusType fills any of the eight lines: three rows, three columns and the two
	/// diagonals.
	/// </summary>
	public bool IsGameComplete(SlotStatus statusType)
	{
		return (
			(slots[0] == statusType && slots[1] == statusType && slots[2] == statusType) ||
			(slots[3] == statusType && slots[4] == statusType && slots[5] == statusType) ||
			(slots[6] == statusType && slots[7] == statusType && slots[8] == statusType) ||
			(slots[0] == statusType && slots[3] == statusType && slots[6] == statusType) ||
			(slots[1] == statusType && slots[4] == statusType && slots[7] == statusType) ||
			(slots[2] == statusType && slots[5] == statusType && slots[8] == statusType) ||
			(slots[0] == statusType && slots[4] == statusType && slots[8] == statusType) ||
			(slots[2] == statusType && slots[4] == statusType && slots[6] == statusType)
		);
	}
	
	/// <summary>
	/// Returns false at the first empty slot and true only when all nine are X or O.
	/// </summary>
	public bool AreAllSlotsUsed()
	{
		foreach(SlotStatus ss in slots)
		{
			if(ss == SlotStatus.Unused)
				return false;
		}
		
		return true;
	}
}
