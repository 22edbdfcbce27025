using UnityEngine;

public class SuperSimple : MonoBehaviour
{
	bool isConnected = false;
	string textToSend = string.Empty;
	string text = string.Empty;
	void OnGUI()
	{
		if (isConnected)
		{
			// T: send and receive control (public)
			textToSend = GUI.TextField(new Rect(5, 5, 100, 25), textToSend);
			if (GUI.Button(new Rect(5, 30, 100, 25), "Send"))
				// Send a parameter to the specified target.
				BluetoothManager.SendMessage(gameObject.name, "SetTextVariable", textToSend, true);
			GUI.Label(new Rect(5, 60, 100, 50), text);
			// T: close connection (public)
			if (GUI.Button(new Rect(5, 115, 100, 25), "Close Connection"))
				BluetoothManager.CloseSession(); // T: close the connection and the session
		}
		// T: status: not connected
		else if (GUI.Button(new Rect(5,5,100,25),"Show Picker"))
			BluetoothManager.ShowPicker(); // T: show the peer picker
	}
	/// <summary>
	/// Called through the name string "SetTextVariable" passed to BluetoothManager.SendMessage, so
	/// renaming it means changing that string too.
	/// </summary>
	public void SetTextVariable(string newText)
	{
		text = newText; // T: set the existing string to the new text that was received
	}
	public void OnBluetoothConnected()
	{
		isConnected = true;
	}
	/// <summary>
	/// Clearing both strings means a reconnect starts with an empty field and no text left from the
	/// last session.
	/// </summary>
	public void OnBluetoothDisconnected()
	{
		isConnected = false; // T: boolean reset
		textToSend = string.Empty; // T: wipe out the text to send on a used GUI.TextField
		text = string.Empty; // T: reset the string variable
	}
}
