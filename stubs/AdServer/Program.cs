// Plain stand-in for the house-ad server that houseadnew.cs asks: HTTP on 127.0.0.1, used as the proxy HTTP_PROXY names.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace AdServer
{
	/// <summary>
	/// md.request.php?s=ID answers "ok-vg-CLICKURL-vg-IMAGEURL" built from ID; the image URL gives a
	/// blank PNG; the click URL with &amp;givelink=1 answers a landing address.
	/// </summary>
	public static class Program
	{
		/// <summary>A blank 1 x 1 PNG: the placeholder banner.</summary>
		static readonly byte[] blankPng = Convert.FromBase64String(
			"iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4//8/AAX+Av4N70a4AAAAAElFTkSuQmCC");

		public static void Main(string[] args)
		{
			TcpListener listener = Start(args.Length > 0 ? int.Parse(args[0]) : 8080);
			Console.WriteLine("AdServer listening on " + listener.LocalEndpoint);
			Thread.Sleep(Timeout.Infinite);
		}

		/// <summary>Listens on 127.0.0.1 at the port (0: any free one) and answers in the background.</summary>
		public static TcpListener Start(int port)
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			new Thread(() => {
				while (true) {
					TcpClient client = listener.AcceptTcpClient();
					Task.Run(() => Answer(client));
				}
			}) { IsBackground = true }.Start();
			return listener;
		}

		static void Answer(TcpClient client)
		{
			using (client) {
				NetworkStream stream = client.GetStream();
				StreamReader reader = new StreamReader(stream, Encoding.ASCII);
				string[] request = (reader.ReadLine() ?? "").Split(' ');
				while (!string.IsNullOrEmpty(reader.ReadLine())) {
				}
				string target = request.Length > 1 ? request[1] : "/";
				Uri uri = new Uri(new Uri("http://ads.example/"), target);
				string id = Query(uri, "s");
				string site = uri.GetLeftPart(UriPartial.Authority);
				byte[] body;
				string type = "text/plain", status = "200 OK";
				if (uri.AbsolutePath.EndsWith("/md.request.php")) {
					body = Encoding.UTF8.GetBytes("ok-vg-" + site + "/click.php?s=" + id + "-vg-" + site + "/banner.png?s=" + id);
				} else if (uri.AbsolutePath.EndsWith("/banner.png")) {
					body = blankPng;
					type = "image/png";
				} else if (uri.AbsolutePath.EndsWith("/click.php") && Query(uri, "givelink") == "1") {
					body = Encoding.UTF8.GetBytes(site + "/landing?s=" + id);
				} else {
					body = Encoding.UTF8.GetBytes("not found");
					status = "404 Not Found";
				}
				byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: " + type + "\r\nContent-Length: "
					+ body.Length + "\r\nConnection: close\r\n\r\n");
				stream.Write(head, 0, head.Length);
				stream.Write(body, 0, body.Length);
			}
		}

		static string Query(Uri uri, string key)
		{
			foreach (string pair in uri.Query.TrimStart('?').Split('&'))
				if (pair.StartsWith(key + "="))
					return Uri.UnescapeDataString(pair.Substring(key.Length + 1));
			return "";
		}
	}
}
