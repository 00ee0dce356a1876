// Stand-in servers' shared part: a small HTTP/1.1 server on 127.0.0.1 at a free port; it also answers requests sent to it as a proxy.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public abstract class StubServer
{
	TcpListener m_listener;
	public int port { get; private set; }
	public string url { get { return "http://127.0.0.1:" + port + "/"; } }

	public StubServer Start()
	{
		m_listener = new TcpListener(IPAddress.Loopback, 0);
		m_listener.Start();
		port = ((IPEndPoint)m_listener.LocalEndpoint).Port;
		new Thread(() =>
		{
			while (true)
			{
				TcpClient client;
				try { client = m_listener.AcceptTcpClient(); }
				catch (SocketException) { return; }
				ThreadPool.QueueUserWorkItem(_ => serve(client));
			}
		}) { IsBackground = true }.Start();
		return this;
	}

	public void Stop() { m_listener.Stop(); }

	void serve(TcpClient client)
	{
		using (client)
		using (NetworkStream stream = client.GetStream())
		{
			StreamReader reader = new StreamReader(stream, Encoding.ASCII);
			string[] request = (reader.ReadLine() ?? "").Split(' ');
			while (!string.IsNullOrEmpty(reader.ReadLine())) { }
			if (request.Length < 2) return;
			Uri uri = new Uri(new Uri("http://127.0.0.1/"), request[1]);
			Dictionary<string, string> query = new Dictionary<string, string>();
			foreach (string pair in uri.Query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries))
			{
				string[] kv = pair.Split('=', 2);
				query[Uri.UnescapeDataString(kv[0])] = kv.Length > 1 ? Uri.UnescapeDataString(kv[1]) : "";
			}
			byte[] body;
			string type;
			lock (this) body = answer(uri.AbsolutePath, query, out type);
			string head = body == null ? "404 Not Found" : "200 OK";
			body ??= Encoding.UTF8.GetBytes("not found");
			byte[] header = Encoding.ASCII.GetBytes("HTTP/1.1 " + head + "\r\nContent-Type: " + (type ?? "text/plain") + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
			stream.Write(header, 0, header.Length);
			stream.Write(body, 0, body.Length);
		}
	}

	/// <summary>The reply's body to a GET of path, or null for 404.</summary>
	protected abstract byte[] answer(string path, Dictionary<string, string> query, out string contentType);

	protected static byte[] json(object value, out string contentType)
	{
		contentType = "application/json";
		return Encoding.UTF8.GetBytes(System.Text.Json.JsonSerializer.Serialize(value));
	}
}
