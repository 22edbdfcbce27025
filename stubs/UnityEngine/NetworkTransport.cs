// Stand-in for Unity's legacy network transport. (Filled in with the Wi-Fi multiplayer work.)
using System;

namespace UnityEngine
{
	public static partial class Network
	{
		public static NetworkPeerType peerType { get { return NetworkPeerType.Disconnected; } }
		public static bool isServer { get { return false; } }
		public static bool isClient { get { return false; } }
		public static NetworkPlayer player { get { return new NetworkPlayer(0, "127.0.0.1"); } }
		public static NetworkPlayer[] connections { get { return new NetworkPlayer[0]; } }
		public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat) { return NetworkConnectionError.CreateSocketOrThreadFailure; }
		public static NetworkConnectionError InitializeServer(int connections, int listenPort) { return InitializeServer(connections, listenPort, false); }
		public static NetworkConnectionError Connect(string ip, int remotePort) { return NetworkConnectionError.ConnectionFailed; }
		public static NetworkConnectionError Connect(string[] ips, int remotePort) { return NetworkConnectionError.ConnectionFailed; }
		public static NetworkConnectionError Connect(HostData host) { return NetworkConnectionError.ConnectionFailed; }
		public static NetworkConnectionError Connect(string guid) { return NetworkConnectionError.ConnectionFailed; }
		public static void Disconnect() { }
		public static void Disconnect(int timeout) { }
		public static void CloseConnection(NetworkPlayer target, bool sendDisconnectionNotification) { }
		public static NetworkViewID AllocateViewID() { return NetworkViewID.unassigned; }
		public static void RemoveRPCs(NetworkPlayer p) { }
		public static void RemoveRPCs(NetworkViewID id) { }
		public static void RemoveRPCs(NetworkPlayer p, int group) { }
		public static void RemoveRPCsInGroup(int group) { }
		public static void DestroyPlayerObjects(NetworkPlayer p) { }
		public static ConnectionTesterStatus TestConnection() { return ConnectionTesterStatus.PublicIPIsConnectable; }
		public static ConnectionTesterStatus TestConnection(bool forceTest) { return TestConnection(); }
		public static ConnectionTesterStatus TestConnectionNAT() { return ConnectionTesterStatus.PublicIPIsConnectable; }
		public static bool HavePublicAddress() { return false; }
		internal static void SendRPC(NetworkView view, string name, RPCMode mode, object[] args) { }
		internal static void SendRPC(NetworkView view, string name, NetworkPlayer target, object[] args) { }
	}

	public static partial class MasterServer
	{
		public static void RegisterHost(string gameTypeName, string gameName) { RegisterHost(gameTypeName, gameName, ""); }
		public static void RegisterHost(string gameTypeName, string gameName, string comment) { }
		public static void UnregisterHost() { }
		public static void RequestHostList(string gameTypeName) { }
		public static HostData[] PollHostList() { return new HostData[0]; }
		public static void ClearHostList() { }
	}
}
