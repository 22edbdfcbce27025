// Stand-in for Unity's legacy network transport: player processes joined over TCP. The server
// (player 0) listens, clients (1, 2, ...) dial it; an RPC travels as its view's GameObject name,
// method name and arguments and runs on the object of that name on the other side; the server
// relays Others / All to its other clients. The connect / disconnect messages go to every active
// object on the main thread. MasterServer talks a line protocol to stubs/MasterServer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	public static partial class Network
	{
		class Peer { public NetworkPlayer player; public TcpClient tcp; public Stream stream; }

		static readonly object gate = new object();
		static readonly List<Peer> peers = new List<Peer>();
		static NetworkPeerType state = NetworkPeerType.Disconnected;
		static TcpListener listener;
		static int session, maxConnections, nextIndex, myIndex, myPort, lastViewID;
		static bool serverUseNat;
		static string localIP;

		public static NetworkPeerType peerType { get { return state; } }
		public static bool isServer { get { return state == NetworkPeerType.Server; } }
		public static bool isClient { get { return state == NetworkPeerType.Client; } }
		public static NetworkPlayer player { get { return new NetworkPlayer(myIndex, LocalIP(), myPort); } }
		public static NetworkPlayer[] connections
		{
			get { lock (gate) return peers.ConvertAll(p => p.player).ToArray(); }
		}

		// The machine's first IPv4 address that is not loopback.
		static string LocalIP()
		{
			if (localIP != null) return localIP;
			foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
				foreach (UnicastIPAddressInformation a in ni.GetIPProperties().UnicastAddresses)
					if (a.Address.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(a.Address))
						return localIP = a.Address.ToString();
			return localIP = "127.0.0.1";
		}

		// ---- server ----
		public static NetworkConnectionError InitializeServer(int connections, int listenPort) { return InitializeServer(connections, listenPort, useNat); }
		public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat)
		{
			if (state != NetworkPeerType.Disconnected) return NetworkConnectionError.AlreadyConnectedToAnotherServer;
			TcpListener l = new TcpListener(IPAddress.Any, listenPort);
			try { l.Start(); }
			catch (SocketException) { return NetworkConnectionError.CreateSocketOrThreadFailure; }
			int s;
			lock (gate)
			{
				s = ++session;
				listener = l;
				state = NetworkPeerType.Server;
				// useNat is only kept for the master-server listing; no NAT punchthrough is set
				// up, as Unity does when it is true.
				maxConnections = connections; nextIndex = 1; myIndex = 0; myPort = listenPort; serverUseNat = useNat;
			}
			Start(() => Accept(l, s));
			return NetworkConnectionError.NoError;
		}

		static void Accept(TcpListener l, int s)
		{
			try { while (true) { TcpClient c = l.AcceptTcpClient(); Start(() => Serve(c, s)); } }
			catch (SocketException) { }
			catch (ObjectDisposedException) { }
		}

		static void Serve(TcpClient c, int s)
		{
			Peer p = new Peer { tcp = c, stream = c.GetStream() };
			BinaryReader r = new BinaryReader(p.stream);
			try
			{
				if (r.ReadString() != "hello") return;
				string ip = r.ReadString();
				lock (gate)
				{
					if (s != session) return;
					if (peers.Count >= maxConnections) { Send(p, Message("full")); return; }
					p.player = new NetworkPlayer(nextIndex++, ip, ((IPEndPoint)c.Client.RemoteEndPoint).Port);
					peers.Add(p);
					Send(p, Message("welcome", p.player.index));
				}
				MasterServer.Register();
				Post(s, () => EngineLoop.SendToAll("OnPlayerConnected", p.player));
				while (r.ReadString() == "rpc") Received(r, p, s);
			}
			catch (IOException) { }
			catch (ObjectDisposedException) { }
			finally
			{
				bool was;
				lock (gate) was = peers.Remove(p);
				c.Close();
				if (was)
				{
					MasterServer.Register();
					Post(s, () => EngineLoop.SendToAll("OnPlayerDisconnected", p.player));
				}
			}
		}

		// ---- client ----
		public static NetworkConnectionError Connect(string ip, int remotePort) { return Connect(new string[] { ip }, remotePort); }
		public static NetworkConnectionError Connect(string[] ips, int remotePort)
		{
			if (state != NetworkPeerType.Disconnected) return NetworkConnectionError.AlreadyConnectedToAnotherServer;
			int s;
			lock (gate) { s = ++session; state = NetworkPeerType.Connecting; }
			Start(() => Dial(ips, remotePort, s));
			return NetworkConnectionError.NoError;
		}
		public static NetworkConnectionError Connect(HostData host) { return Connect(host.ip, host.port); }
		/// <summary>
		/// Here the guid is matched against the last polled host list, where it is the host's ip
		/// and port, then dialled directly; Unity connects by guid through its NAT facilitator.
		/// </summary>
		public static NetworkConnectionError Connect(string guid)
		{
			foreach (HostData h in MasterServer.PollHostList()) if (h.guid == guid) return Connect(h);
			return NetworkConnectionError.ConnectionFailed;
		}

		static void Dial(string[] ips, int remotePort, int s)
		{
			TcpClient c = null;
			foreach (string ip in ips)
			{
				try { c = new TcpClient(); c.Connect(ip, remotePort); break; }
				catch (SocketException) { c.Close(); c = null; }
			}
			if (c == null) { Fail(s, NetworkConnectionError.ConnectionFailed); return; }
			c.NoDelay = true;
			Peer p = new Peer { tcp = c, stream = c.GetStream(), player = new NetworkPlayer(0, ips[0], remotePort) };
			BinaryReader r = new BinaryReader(p.stream);
			NetworkDisconnection how = NetworkDisconnection.LostConnection;
			try
			{
				Send(p, Message("hello", LocalIP()));
				if (r.ReadString() != "welcome") { c.Close(); Fail(s, NetworkConnectionError.TooManyConnectedPlayers); return; }
				int index = r.ReadInt32();
				lock (gate)
				{
					if (s != session) { c.Close(); return; }
					peers.Add(p);
				}
				Post(s, () => { state = NetworkPeerType.Client; myIndex = index; myPort = ((IPEndPoint)c.Client.LocalEndPoint).Port; EngineLoop.SendToAll("OnConnectedToServer", null); });
				string op;
				while ((op = r.ReadString()) == "rpc") Received(r, p, s);
				if (op == "bye") how = NetworkDisconnection.Disconnected;
			}
			catch (IOException) { }
			catch (ObjectDisposedException) { }
			c.Close();
			Post(s, () => { Reset(); EngineLoop.SendToAll("OnDisconnectedFromServer", how); });
		}

		static void Fail(int s, NetworkConnectionError error)
		{
			Post(s, () => { Reset(); EngineLoop.SendToAll("OnFailedToConnect", error); });
		}

		// ---- both ----
		public static void Disconnect() { Disconnect(200); }
		/// <summary>
		/// The timeout is not used: the goodbye is written at once and each socket closed, whereas
		/// Unity waits up to that many milliseconds for the notices to go out.
		/// </summary>
		public static void Disconnect(int timeout)
		{
			NetworkPeerType was = state;
			List<Peer> left;
			lock (gate) { left = new List<Peer>(peers); if (listener != null) listener.Stop(); }
			foreach (Peer p in left) { try { Send(p, Message("bye")); } catch (IOException) { } catch (ObjectDisposedException) { } p.tcp.Close(); }
			MasterServer.UnregisterHost();
			Reset();
			if (was == NetworkPeerType.Server || was == NetworkPeerType.Client)
				EngineLoop.Post(() => EngineLoop.SendToAll("OnDisconnectedFromServer", NetworkDisconnection.Disconnected));
		}

		static void Reset()
		{
			lock (gate) { session++; peers.Clear(); listener = null; state = NetworkPeerType.Disconnected; myIndex = 0; myPort = 0; }
		}

		/// <summary>
		/// sendDisconnectionNotification is ignored and no goodbye is sent, so a client whose
		/// socket is closed here reports LostConnection; Unity sends the notice when it is true.
		/// </summary>
		public static void CloseConnection(NetworkPlayer target, bool sendDisconnectionNotification)
		{
			lock (gate) foreach (Peer p in peers) if (p.player == target) p.tcp.Close();
		}

		/// <summary>
		/// IDs count up within this process only; Unity hands out IDs unique across the session.
		/// </summary>
		public static NetworkViewID AllocateViewID() { return new NetworkViewID(++lastViewID); }

		// Nothing is buffered and nothing is made by Network.Instantiate, so there is nothing to remove.
		public static void RemoveRPCs(NetworkPlayer p) { }
		public static void RemoveRPCs(NetworkViewID id) { }
		public static void RemoveRPCs(NetworkPlayer p, int group) { }
		public static void RemoveRPCsInGroup(int group) { }
		public static void DestroyPlayerObjects(NetworkPlayer p) { }

		// The machine is on a LAN where every peer is reached directly.
		public static ConnectionTesterStatus TestConnection() { return ConnectionTesterStatus.PublicIPIsConnectable; }
		public static ConnectionTesterStatus TestConnection(bool forceTest) { return TestConnection(); }
		public static ConnectionTesterStatus TestConnectionNAT() { return ConnectionTesterStatus.PublicIPIsConnectable; }
		/// <summary>
		/// Fixed false here; Unity checks whether this machine has a public address.
		/// </summary>
		public static bool HavePublicAddress() { return false; }

		// ---- RPC ----
		internal static void SendRPC(NetworkView view, string name, RPCMode mode, object[] args)
		{
			if (mode == RPCMode.All || mode == RPCMode.AllBuffered || (mode == RPCMode.Server && isServer)) Run(view.gameObject.name, name, args, player);
			// Buffered modes travel like Others and All; unlike Unity, nothing is kept to replay
			// to players who connect later.
			if (state == NetworkPeerType.Client || (isServer && mode != RPCMode.Server)) Forward(Message(-1, (int)mode, player, view.gameObject.name, name, args), null);
		}

		internal static void SendRPC(NetworkView view, string name, NetworkPlayer target, object[] args)
		{
			if (target == player) Run(view.gameObject.name, name, args, player);
			else Forward(Message(target.index, 0, player, view.gameObject.name, name, args), isServer ? (int?)target.index : null);
		}

		// To the server from a client; from the server to one client, or to every client but one.
		static void Forward(byte[] message, int? only, Peer except = null)
		{
			List<Peer> to;
			lock (gate) to = peers.FindAll(p => p != except && (only == null || p.player.index == only));
			foreach (Peer p in to) { try { Send(p, message); } catch (IOException) { } catch (ObjectDisposedException) { } }
		}

		static void Received(BinaryReader r, Peer from, int s)
		{
			int target = r.ReadInt32(), mode = r.ReadInt32();
			NetworkPlayer sender = new NetworkPlayer(r.ReadInt32(), r.ReadString(), 0);
			string objectName = r.ReadString(), method = r.ReadString();
			object[] args = new object[r.ReadInt32()];
			for (int i = 0; i < args.Length; i++) args[i] = ReadArg(r);
			if (state == NetworkPeerType.Server && target > 0) { Forward(Message(target, mode, sender, objectName, method, args), target); return; }
			if (state == NetworkPeerType.Server && target < 0 && mode != (int)RPCMode.Server) Forward(Message(target, mode, sender, objectName, method, args), null, from);
			Post(s, () => Run(objectName, method, args, sender));
		}

		// Runs the [RPC] method on the scripts of the object of that name (an optional last parameter gets the NetworkMessageInfo).
		static void Run(string objectName, string method, object[] args, NetworkPlayer sender)
		{
			GameObject go = null;
			// Unity finds an RPC's target by its NetworkViewID; this stub takes a live object with
			// the matching name, the first one with a NetworkView, else the last of that name.
			foreach (GameObject o in EngineLoop.AllObjects()) if (!o.destroyed && o.name == objectName && (go == null || go.networkView == null)) go = o;
			bool found = false;
			if (go != null)
				foreach (Component c in go.GetComponents(typeof(MonoBehaviour)))
					for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
						foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						{
							ParameterInfo[] ps = m.GetParameters();
							if (m.Name != method || !m.IsDefined(typeof(RPC), true)) continue;
							object[] call = args;
							if (ps.Length == args.Length + 1 && ps[args.Length].ParameterType == typeof(NetworkMessageInfo))
							{
								call = new object[ps.Length];
								args.CopyTo(call, 0);
								// timestamp is the receiver's realtimeSinceStartup when the call
								// runs; in Unity it is the time the message was sent.
								call[args.Length] = new NetworkMessageInfo { sender = sender, timestamp = Time.realtimeSinceStartup, networkView = go.networkView };
							}
							else if (ps.Length != args.Length) continue;
							found = true;
							try { m.Invoke(c, call); }
							catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
						}
			if (!found) Debug.LogError("RPC call failed because the function '" + method + "' does not exist in any script attached to'" + objectName + "'");
		}

		// ---- the wire: BinaryWriter strings and numbers, one message after another ----
		static byte[] Message(string op, params object[] fields)
		{
			MemoryStream m = new MemoryStream();
			BinaryWriter w = new BinaryWriter(m);
			w.Write(op);
			foreach (object f in fields) if (f is int) w.Write((int)f); else w.Write((string)f);
			return m.ToArray();
		}

		static byte[] Message(int target, int mode, NetworkPlayer sender, string objectName, string method, object[] args)
		{
			MemoryStream m = new MemoryStream();
			BinaryWriter w = new BinaryWriter(m);
			w.Write("rpc"); w.Write(target); w.Write(mode); w.Write(sender.index); w.Write(sender.ipAddress);
			w.Write(objectName); w.Write(method); w.Write(args.Length);
			foreach (object a in args) WriteArg(w, a);
			return m.ToArray();
		}

		static void WriteArg(BinaryWriter w, object a)
		{
			// Unity's RPCs also carry NetworkPlayer and NetworkViewID arguments; this stub throws
			// ArgumentException for those and any other type.
			if (a is string) { w.Write('s'); w.Write((string)a); }
			else if (a is int) { w.Write('i'); w.Write((int)a); }
			else if (a is float) { w.Write('f'); w.Write((float)a); }
			else if (a is Vector3) { Vector3 v = (Vector3)a; w.Write('v'); w.Write(v.x); w.Write(v.y); w.Write(v.z); }
			else if (a is Quaternion) { Quaternion q = (Quaternion)a; w.Write('q'); w.Write(q.x); w.Write(q.y); w.Write(q.z); w.Write(q.w); }
			else throw new ArgumentException("RPC argument of type " + a.GetType().Name + " is not supported");
		}

		static object ReadArg(BinaryReader r)
		{
			switch (r.ReadChar())
			{
				case 's': return r.ReadString();
				case 'i': return r.ReadInt32();
				case 'f': return r.ReadSingle();
				case 'v': return new Vector3(r.ReadSingle(), r.ReadSingle(), r.ReadSingle());
				default: return new Quaternion(r.ReadSingle(), r.ReadSingle(), r.ReadSingle(), r.ReadSingle());
			}
		}

		static void Send(Peer p, byte[] message) { lock (p) p.stream.Write(message, 0, message.Length); }

		static void Start(ThreadStart work) { new Thread(work) { IsBackground = true }.Start(); }

		// Runs on the main thread, unless the connection it came from has ended since.
		static void Post(int s, Action action) { EngineLoop.Post(() => { if (s == session) action(); }); }

		internal static string RegisteredAddress() { return LocalIP() + "\t" + myPort + "\t" + (peers.Count + 1) + "\t" + (maxConnections + 1) + "\t" + serverUseNat; }
	}

	// The MasterServer client: a line protocol over TCP to the master-server stand-in.
	public static partial class MasterServer
	{
		static readonly object gate = new object();
		static TcpClient registration;
		static string registered;
		static HostData[] hosts = new HostData[0];

		public static void RegisterHost(string gameTypeName, string gameName) { RegisterHost(gameTypeName, gameName, ""); }
		public static void RegisterHost(string gameTypeName, string gameName, string comment)
		{
			lock (gate) registered = gameTypeName + "\t" + gameName + "\t" + comment;
			SendRegistration();
		}

		// The host's line, sent again when its player count changes; the host stays listed while this link is open.
		internal static void SendRegistration() { new Thread(Register) { IsBackground = true }.Start(); }

		internal static void Register()
		{
			lock (gate)
			{
				if (registered == null || !Network.isServer) return;
				byte[] line = System.Text.Encoding.UTF8.GetBytes("REGISTER\t" + registered + "\t" + Network.RegisteredAddress() + "\n");
				try
				{
					if (registration == null) registration = new TcpClient(ipAddress, port);
					registration.GetStream().Write(line, 0, line.Length);
				}
				catch (SocketException e) { Debug.LogWarning("MasterServer: " + e.Message); }
				catch (IOException e) { Debug.LogWarning("MasterServer: " + e.Message); }
			}
		}

		public static void UnregisterHost()
		{
			lock (gate)
			{
				registered = null;
				if (registration != null) registration.Close();
				registration = null;
			}
		}

		// Asks for the hosts of that game type; PollHostList has them once the answer is in.
		public static void RequestHostList(string gameTypeName)
		{
			new Thread(() =>
			{
				List<HostData> list = new List<HostData>();
				try
				{
					using (TcpClient c = new TcpClient(ipAddress, port))
					{
						StreamWriter w = new StreamWriter(c.GetStream()) { NewLine = "\n" };
						w.WriteLine("LIST\t" + gameTypeName);
						w.Flush();
						StreamReader r = new StreamReader(c.GetStream());
						string line;
						while ((line = r.ReadLine()) != null && line != "END")
						{
							string[] f = line.Split('\t');
							list.Add(new HostData { gameType = f[1], gameName = f[2], comment = f[3], ip = new string[] { f[4] }, port = int.Parse(f[5]),
								connectedPlayers = int.Parse(f[6]), playerLimit = int.Parse(f[7]), useNat = bool.Parse(f[8]), guid = f[4] + ":" + f[5] });
						}
					}
				}
				catch (SocketException e) { Debug.LogWarning("MasterServer: " + e.Message); return; }
				catch (IOException e) { Debug.LogWarning("MasterServer: " + e.Message); return; }
				// No OnMasterServerEvent is sent here, on the list's arrival or on registration,
				// nor OnFailedToConnectToMasterServer on failure; Unity sends all of these.
				lock (gate) hosts = list.ToArray();
			}) { IsBackground = true }.Start();
		}

		public static HostData[] PollHostList() { lock (gate) return (HostData[])hosts.Clone(); }
		public static void ClearHostList() { lock (gate) hosts = new HostData[0]; }
	}
}
