/*
 * Checks the menu's message of the day end to end. MenuShows points HttpClient.DefaultProxy at a
 * loopback port, reaches the menu, then steps frames in real time until the expected text is
 * drawn. It always restores the old proxy. One test runs MotdServer on that port with a temporary
 * message file; the other leaves the port closed so the fetch fails.
 */
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class MotdTests : Play {
	static int FreePort() {
		// Port 0 lets the system choose a free port. Stopping the listener frees it for the server
		// or leaves it closed.
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}

	/// <summary>
	/// The menu with HTTP going through a proxy on that loopback port: "Fetching MOTD..." first, then the text,
	/// within 10 s of real time.
	/// </summary>
	void MenuShows(int proxyPort, string text) {
		IWebProxy before = HttpClient.DefaultProxy;
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + proxyPort);
		try {
			ToMenu();
			Assert.True(Shows("Fetching MOTD..."));
			Stopwatch clock = Stopwatch.StartNew();
			// The fetch finishes in real time, not in frame time, so frames are stepped with short
			// sleeps for at most 10 s.
			while (!Shows(text) && clock.Elapsed.TotalSeconds < 10) {
				Thread.Sleep(5);
				Host.Step(Dt);
			}
			Assert.True(Shows(text));
		} finally {
			HttpClient.DefaultProxy = before;
		}
	}

	[Fact]
	public async Task TheMenuShowsTheServersMessage() {
		int port = FreePort();
		string file = Path.GetTempFileName();
		// The server trims the trailing newline, so the menu must draw the text without it.
		File.WriteAllText(file, "Quack of the day\n");
		var server = MotdServer.Build(port, file);
		await server.StartAsync();
		try {
			MenuShows(port, "Quack of the day");
		} finally {
			await server.StopAsync();
			File.Delete(file);
		}
	}

	[Fact]
	public void NoServerShowsTheBustedLine() {
		MenuShows(FreePort(), "Your Internets are busted, son");
	}
}
