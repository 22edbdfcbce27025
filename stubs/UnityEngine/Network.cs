// Stand-in for Unity's legacy networking (Network, NetworkView, RPC, MasterServer): the API the scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class RPC : Attribute { }

	public enum RPCMode { Server = 0, Others = 1, OthersBuffered = 5, All = 2, AllBuffered = 6 }
	public enum NetworkPeerType { Disconnected, Server, Client, Connecting }
	public enum NetworkDisconnection { LostConnection = 20, Disconnected = 19 }
	public enum NetworkConnectionError
	{
		InternalDirectConnectFailed = -5, EmptyConnectTarget = -4, IncorrectParameters = -3, CreateSocketOrThreadFailure = -2,
		AlreadyConnectedToAnotherServer = -1, NoError = 0, ConnectionFailed = 15, AlreadyConnectedToServer = 16, TooManyConnectedPlayers = 18,
		RSAPublicKeyMismatch = 21, ConnectionBanned = 22, InvalidPassword = 23, NATTargetNotConnected = 69, NATTargetConnectionLost = 71,
		NATPunchthroughFailed = 73
	}
	public enum ConnectionTesterStatus
	{
		Error = -2, Undetermined = -1, PrivateIPNoNATPunchthrough = 0, PrivateIPHasNATPunchThrough = 1, PublicIPIsConnectable = 2,
		PublicIPPortBlocked = 3, PublicIPNoServerStarted = 4, LimitedNATPunchthroughPortRestricted = 5, LimitedNATPunchthroughSymmetric = 6,
		NATpunchthroughFullCone = 7, NATpunchthroughAddressRestrictedCone = 8
	}
	public enum MasterServerEvent { RegistrationFailedGameName, RegistrationFailedGameType, RegistrationFailedNoServer, RegistrationSucceeded, HostListReceived }
	public enum NetworkStateSynchronization { Off, ReliableDeltaCompressed, Unreliable }

	public struct NetworkPlayer
	{
		internal int index, portNo;
		internal string address;
		internal NetworkPlayer(int index, string address, int port) { this.index = index; this.address = address; portNo = port; }
		public string ipAddress { get { return address ?? "0.0.0.0"; } }
		public int port { get { return portNo; } }
		public string externalIP { get { return ipAddress; } }
		public static bool operator ==(NetworkPlayer a, NetworkPlayer b) { return a.index == b.index; }
		public static bool operator !=(NetworkPlayer a, NetworkPlayer b) { return a.index != b.index; }
		public override bool Equals(object o) { return o is NetworkPlayer && ((NetworkPlayer)o).index == index; }
		public override int GetHashCode() { return index; }
		public override string ToString() { return index.ToString(); }
	}

	public struct NetworkMessageInfo
	{
		public NetworkPlayer sender;
		public double timestamp;
		public NetworkView networkView;
	}

	public class NetworkView : Behaviour
	{
		public NetworkViewID viewID;
		public int group;
		/// <summary>
		/// The transport here carries only RPCs, so the observed component's state is not streamed
		/// to peers as Unity does.
		/// </summary>
		public Component observed;
		public NetworkStateSynchronization stateSynchronization;
		// A scene's views belong to the server.
		public bool isMine { get { return !Network.isClient; } }
		public NetworkPlayer owner { get { return Network.isClient ? Network.connections[0] : Network.player; } }
		public void RPC(string name, RPCMode mode, params object[] args) { Network.SendRPC(this, name, mode, args); }
		public void RPC(string name, NetworkPlayer target, params object[] args) { Network.SendRPC(this, name, target, args); }
	}

	public class HostData
	{
		public bool useNat;
		public string gameType = "", gameName = "", comment = "", guid = "";
		public int connectedPlayers, playerLimit, port;
		public string[] ip = new string[0];
		public bool passwordProtected;
	}

	public static partial class Network
	{
		public static bool useNat;
		public static string natFacilitatorIP = "127.0.0.1";
		public static int natFacilitatorPort = 50005;
		public static int sendRate = 15;
		/// <summary>
		/// Clearing this does not hold back incoming RPCs in this stub; Unity pauses message
		/// processing until it is set again.
		/// </summary>
		public static bool isMessageQueueRunning = true;
	}

	public static partial class MasterServer
	{
		/// <summary>
		/// Unity's default points at its hosted master server; here it is the local machine.
		/// </summary>
		public static string ipAddress = "127.0.0.1";
		public static int port = 23466;
		public static int updateRate;
		public static bool dedicatedServer;
	}
}
