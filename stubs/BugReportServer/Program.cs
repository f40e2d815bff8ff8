// A small working replacement for the game's bug report server (http://www.game.example/BugReport.php), written from
// BugReport.cs's side of it: it takes the posted form (name, email, message), appends each report to a file and
// answers with a short text built from what it received, which the game's form shows.
// Start: dotnet run --project stubs/BugReportServer -- [PORT [FILE]]  (default 8081 and bugreports.txt);
// the game reaches it through http_proxy=http://127.0.0.1:PORT.
using System;
using System.IO;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;

public static class BugReportServer
{
    static readonly object fileLock = new object();

    public static WebApplication Start(int port, string file)
    {
        WebApplication app = WebApplication.Create();
        app.Urls.Add("http://127.0.0.1:" + port);
        app.MapPost("/BugReport.php", (HttpRequest request) =>
        {
            IFormCollection form = request.ReadFormAsync().Result;
            string name = form["name"], email = form["email"], message = form["message"];
            lock (fileLock) File.AppendAllText(file, DateTime.UtcNow.ToString("o") + "\t" + name + "\t" + email + "\t" + message.Replace("\n", " ") + "\n");
            return "Thank you " + name + ", your report (" + message.Length + " characters) is received. We will answer to " + email;
        });
        app.Start();
        return app;
    }

    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? int.Parse(args[0]) : 8081, args.Length > 1 ? args[1] : "bugreports.txt").WaitForShutdown();
    }
}
