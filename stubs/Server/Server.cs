// Stand-in for the game's web servers (the install-referrer and e-mail addresses in GameConfigs2015):
// on 127.0.0.1, port as its argument, it answers every GET with 200 and prints its path and query.
// The game reaches it as its HTTP proxy: http_proxy=http://127.0.0.1:PORT.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

public static class Server
{
	public static void Main(string[] args) => Serve(new TcpListener(IPAddress.Loopback, int.Parse(args[0])));

	public static void Serve(TcpListener listener)
	{
		listener.Start();
		Console.WriteLine("server listening on " + listener.LocalEndpoint);
		while (true)
		{
			using var client = listener.AcceptTcpClient();
			using var stream = client.GetStream();
			var reader = new StreamReader(stream, Encoding.ASCII);
			string[] request = (reader.ReadLine() ?? "").Split(' ');
			while (!string.IsNullOrEmpty(reader.ReadLine()))
			{
			}
			if (request.Length > 1)
				Console.WriteLine("server got " + request[0] + " " + (Uri.TryCreate(request[1], UriKind.Absolute, out var url) ? url.PathAndQuery : request[1]));
			stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 2\r\nConnection: close\r\n\r\nok"));
		}
	}
}
