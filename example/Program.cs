// Starts the game in the host: the scene is built, then each line of standard input is a command.
using System;

public static class Program
{
	public static void Main()
	{
		var host = new Host("prefs.txt");
		Console.WriteLine("ready: click BUTTON, wait SECONDS, touch NAME, steer X, tap, gui LABEL, seed N, state, quit");
		string line;
		while (!host.Quitting && (line = Console.ReadLine()) != null) Console.Write(host.Do(line));
	}
}
