// Starts the app on the stand-in device: commands from standard input, one a line; the screen after each on standard output.
using var device = new Android.Device.Device(typeof(Leviathan.Droid.MainActivity).Assembly);
device.Run(System.Console.In, System.Console.Out);
