// Stand-in for Unity's master server (the online lobby's host list). Listens on 127.0.0.1
// (`--port N` or a first bare argument N, default 23466; `--address A` to listen elsewhere). A host's connection sends
// "REGISTER\ttype\tname\tcomment\tip\tport\tplayers\tlimit\tuseNat" lines (the last one counts) and
// the host stays listed until that connection closes. "LIST\ttype" is answered with one
// "HOST\t..." line per host of that type (the same fields) and "END".
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public static class MasterServer
{
	static readonly Dictionary<TcpClient, string> hosts = new Dictionary<TcpClient, string>();

	public static int Main(string[] args)
	{
		int port = 23466;
		string address = "127.0.0.1";
		int first = args.Length > 0 && int.TryParse(args[0], out port) ? 1 : 0;
		if (first == 0) port = 23466;
		for (int i = first; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--port") port = int.Parse(args[i + 1]);
			else if (args[i] == "--address") address = args[i + 1];
			else { Console.Error.WriteLine("usage: MasterServer.exe [N | --port N] [--address A]"); return 2; }
		}
		TcpListener listener = new TcpListener(IPAddress.Parse(address), port);
		listener.Start();
		Console.WriteLine("master server on " + address + ":" + port);
		while (true)
		{
			TcpClient c = listener.AcceptTcpClient();
			new Thread(() => Serve(c)) { IsBackground = true }.Start();
		}
	}

	static void Serve(TcpClient c)
	{
		try
		{
			StreamReader r = new StreamReader(c.GetStream(), Encoding.UTF8);
			StreamWriter w = new StreamWriter(c.GetStream(), new UTF8Encoding(false)) { NewLine = "\n", AutoFlush = true };
			string line;
			while ((line = r.ReadLine()) != null)
			{
				string[] f = line.Split('\t');
				if (f[0] == "REGISTER" && f.Length >= 9)
				{
					lock (hosts) hosts[c] = line.Substring(9);
					Console.WriteLine("host " + f[2] + " at " + f[4] + ":" + f[5] + ", " + f[6] + " players");
				}
				else if (f[0] == "LIST" && f.Length >= 2)
				{
					lock (hosts) foreach (string h in hosts.Values) if (h.Split('\t')[0] == f[1]) w.WriteLine("HOST\t" + h);
					w.WriteLine("END");
				}
			}
		}
		catch (IOException) { }
		lock (hosts) hosts.Remove(c);
		c.Close();
	}
}
