// Stand-in for the iOS Bluetooth (GameKit peer picker) plugin that the Bluetooth samples and BlueToothEntry call.
// No device is rebuilt: two player processes on this machine pair over a loopback TCP port.
// The one started with --bluetooth-listen PORT waits for its peer and is the leader; the one
// started with --bluetooth-connect PORT dials it. A message runs the named method on the object
// of the same name in the other process. Callbacks (OnBluetoothConnected, OnBluetoothDisconnected,
// OnBluetoothPickerCancel) go to every active object, on the main thread.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;

public static class BluetoothManager
{
	public static int ListenPort;
	public static int ConnectPort;
	// How long the picker waits for a peer before it is cancelled.
	public static float PickerSeconds = 5f;

	static TcpClient link;
	static StreamWriter writer;
	static bool leader, picking;
	static int generation;
	static readonly object gate = new object();

	// A new scene: forget the link and any picker still waiting.
	public static void Reset()
	{
		CloseSession();
		lock (gate) { generation++; picking = false; }
	}

	public static bool IsLeader() { return leader; }

	public static void ShowPicker()
	{
		lock (gate) { if (picking || link != null) return; picking = true; }
		int g = generation;
		new Thread(() => Pick(g)) { IsBackground = true }.Start();
	}

	static void Pick(int g)
	{
		TcpClient client = null;
		bool asLeader = ListenPort > 0;
		DateTime until = DateTime.UtcNow.AddSeconds(PickerSeconds);
		try
		{
			if (asLeader)
			{
				TcpListener listener = new TcpListener(IPAddress.Loopback, ListenPort);
				listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
				listener.Start();
				try
				{
					while (DateTime.UtcNow < until && client == null && g == generation)
						if (listener.Pending()) client = listener.AcceptTcpClient(); else Thread.Sleep(20);
				}
				finally { listener.Stop(); }
			}
			else if (ConnectPort > 0)
			{
				while (DateTime.UtcNow < until && client == null && g == generation)
				{
					try { client = new TcpClient(); client.Connect(IPAddress.Loopback, ConnectPort); }
					catch (SocketException) { client = null; Thread.Sleep(200); }
				}
			}
			else while (DateTime.UtcNow < until && g == generation) Thread.Sleep(20);
		}
		catch (ThreadAbortException) { return; }
		catch (Exception e) { Debug.LogWarning("Bluetooth: " + e.Message); client = null; }

		lock (gate)
		{
			if (g != generation) { if (client != null) client.Close(); return; }
			picking = false;
			if (client == null) { EngineLoop.Post(() => EngineLoop.SendToAll("OnBluetoothPickerCancel", null)); return; }
			client.NoDelay = true;
			link = client;
			leader = asLeader;
			writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
		}
		EngineLoop.Post(() => EngineLoop.SendToAll("OnBluetoothConnected", null));
		Read(client);
	}

	static void Read(TcpClient client)
	{
		try
		{
			StreamReader reader = new StreamReader(client.GetStream(), Encoding.UTF8);
			string line;
			while ((line = reader.ReadLine()) != null)
			{
				string[] p = line.Split('\t');
				if (p[0] == "BYE") break;
				if (p[0] != "MSG" || p.Length < 4) continue;
				string target = Unescape(p[1]), method = Unescape(p[2]);
				string param = p[3] == "1" && p.Length > 4 ? Unescape(p[4]) : null;
				EngineLoop.Post(() =>
				{
					GameObject go = GameObject.Find(target);
					if (go != null) go.SendMessage(method, param, SendMessageOptions.DontRequireReceiver);
				});
			}
		}
		catch (IOException) { }
		catch (ObjectDisposedException) { }
		Drop(client);
	}

	static void Drop(TcpClient client)
	{
		lock (gate)
		{
			if (link != client) return;
			link = null; writer = null; leader = false;
		}
		client.Close();
		EngineLoop.Post(() => EngineLoop.SendToAll("OnBluetoothDisconnected", null));
	}

	/// <summary>
	/// The reliable flag is ignored and every message goes over the one TCP stream, so none is
	/// dropped or reordered, unlike GameKit's unreliable mode.
	/// </summary>
	public static void SendMessage(string objectName, string methodName, bool reliable) { Send(objectName, methodName, false, null); }
	public static void SendMessage(string objectName, string methodName, string param, bool reliable) { Send(objectName, methodName, true, param); }

	static void Send(string objectName, string methodName, bool hasParam, string param)
	{
		lock (gate)
		{
			if (writer == null) return;
			try { writer.WriteLine("MSG\t" + Escape(objectName) + "\t" + Escape(methodName) + "\t" + (hasParam ? "1\t" + Escape(param) : "0")); }
			catch (IOException) { }
		}
	}

	// Ends the link on both sides.
	public static void CloseSession()
	{
		TcpClient client;
		lock (gate)
		{
			client = link;
			if (writer != null) try { writer.WriteLine("BYE"); } catch (IOException) { }
		}
		if (client != null) Drop(client);
	}

	static string Escape(string s) { return (s ?? "").Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
	static string Unescape(string s)
	{
		StringBuilder b = new StringBuilder();
		for (int i = 0; i < s.Length; i++)
		{
			if (s[i] == '\\' && i + 1 < s.Length) { i++; b.Append(s[i] == 't' ? '\t' : s[i] == 'n' ? '\n' : s[i]); }
			else b.Append(s[i]);
		}
		return b.ToString();
	}
}
