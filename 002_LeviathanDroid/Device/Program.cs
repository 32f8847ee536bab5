// Starts the app on the stand-in device: commands from standard input, one a line; the screen after each on standard output.
// The app's videos go to Azurite, started here unless LEVIATHAN_AZURE_SAS_URL points elsewhere.
using var azurite = System.Environment.GetEnvironmentVariable("LEVIATHAN_AZURE_SAS_URL") == null ? new Leviathan.Device.Azurite() : null;
using var device = new Android.Device.Device(typeof(Leviathan.Droid.MainActivity).Assembly);
device.Run(System.Console.In, System.Console.Out);
