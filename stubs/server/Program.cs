// Stand-in for the app's server: runs LeviathanServer on the --urls address (default http://127.0.0.1:5080).
var i = Array.IndexOf(args, "--urls");
var app = Leviathan.Server.LeviathanServer.Start(i >= 0 && i + 1 < args.Length ? args[i + 1] : "http://127.0.0.1:5080");
Console.WriteLine("Leviathan server stand-in listening on " + string.Join(", ", app.Urls));
app.WaitForShutdown();
