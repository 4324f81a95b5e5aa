// The start: does the phone's part. It initialises the stand-in, creates the app that the phone would have
// loaded and runs the console device on standard input and output.
Xamarin.Forms.Forms.Init();
new Xamarin.Forms.ConsoleDevice(new Gears.App()).Run(System.Console.In, System.Console.Out);
