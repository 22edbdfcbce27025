// The legacy network transport: this process is the server, the test speaks the wire as a client.
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

public class RpcProbe : MonoBehaviour
{
	public readonly List<string> seen = new List<string>();
	void OnPlayerConnected(NetworkPlayer p) { seen.Add("connected " + p + " " + p.ipAddress); }
	void OnPlayerDisconnected(NetworkPlayer p) { seen.Add("disconnected " + p); }
	void OnFailedToConnect(NetworkConnectionError e) { seen.Add("failed " + e); }
	[RPC] void Hop(string anim, int frog, Vector3 at, NetworkMessageInfo info) { seen.Add(anim + " " + frog + " " + at.y + " from " + info.sender); }
}

public class NetworkTransportTests
{
	// Runs frames until the probe has seen the line, for at most two seconds.
	static void WaitFor(RpcProbe probe, string line)
	{
		for (int n = 0; n < 200 && !probe.seen.Contains(line); n++) { EngineLoop.Step(0.02f); System.Threading.Thread.Sleep(10); }
		Assert.Contains(line, probe.seen);
	}

	[Fact]
	public void Rpc_travels_both_ways_by_object_name_and_the_server_sees_the_client_come_and_go()
	{
		EngineLoop.Reset();
		GameObject box = new GameObject("Box");
		box.AddComponent<NetworkView>();
		RpcProbe probe = box.AddComponent<RpcProbe>();
		int port = Game.FreePort();
		try
		{
			Assert.Equal(NetworkConnectionError.NoError, Network.InitializeServer(3, port));
			Assert.True(Network.isServer);
			using (TcpClient c = new TcpClient("127.0.0.1", port))
			{
				BinaryWriter w = new BinaryWriter(c.GetStream());
				BinaryReader r = new BinaryReader(c.GetStream());
				w.Write("hello"); w.Write("10.9.8.7");
				Assert.Equal("welcome", r.ReadString());
				Assert.Equal(1, r.ReadInt32());
				WaitFor(probe, "connected 1 10.9.8.7");

				w.Write("rpc"); w.Write(-1); w.Write((int)RPCMode.Others); w.Write(1); w.Write("10.9.8.7");
				w.Write("Box"); w.Write("Hop"); w.Write(3);
				w.Write('s'); w.Write("press"); w.Write('i'); w.Write(2); w.Write('v'); w.Write(1f); w.Write(5f); w.Write(0f);
				WaitFor(probe, "press 2 5 from 1");

				box.networkView.RPC("Hop", RPCMode.All, "landing", 0, new Vector3(0, 7, 0));
				Assert.Contains("landing 0 7 from 0", probe.seen);
				Assert.Equal("rpc", r.ReadString());
				Assert.Equal(new[] { -1, (int)RPCMode.All, 0 }, new[] { r.ReadInt32(), r.ReadInt32(), r.ReadInt32() });
				r.ReadString();
				Assert.Equal(new[] { "Box", "Hop" }, new[] { r.ReadString(), r.ReadString() });
				Assert.Equal(3, r.ReadInt32());
				Assert.Equal('s', r.ReadChar());
				Assert.Equal("landing", r.ReadString());
			}
			WaitFor(probe, "disconnected 1");
		}
		finally { Network.Disconnect(); }
	}

	[Fact]
	public void Connect_starts_at_once_and_a_refused_dial_reports_OnFailedToConnect()
	{
		EngineLoop.Reset();
		RpcProbe probe = new GameObject("Box").AddComponent<RpcProbe>();
		Assert.Equal(NetworkConnectionError.NoError, Network.Connect("127.0.0.1", Game.FreePort()));
		Assert.Equal(NetworkPeerType.Connecting, Network.peerType);
		WaitFor(probe, "failed ConnectionFailed");
		Assert.Equal(NetworkPeerType.Disconnected, Network.peerType);
	}
}
