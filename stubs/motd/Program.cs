// Replacement for the game's message-of-the-day server: answers GET /api/motd.php with the text of a message file.
// Listens on 127.0.0.1 only; the game reaches it through the http_proxy setting. Arguments: port, message file.
using System.IO;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

public static class MotdServer {
	public static WebApplication Build(int port, string messageFile) {
		WebApplication app = WebApplication.CreateBuilder().Build();
		app.Urls.Add("http://127.0.0.1:" + port);
		app.MapGet("/api/motd.php", () => Results.Text(File.ReadAllText(messageFile).TrimEnd('\n')));
		return app;
	}

	public static void Main(string[] args) {
		Build(args.Length > 0 ? int.Parse(args[0]) : 8089, args.Length > 1 ? args[1] : "motd.txt").Run();
	}
}
