// The start: boots the game, lets the intro play to the menu, then reads one command a line.
using System;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Host.log = TextWriter(args);
		Session session = new Session();
		Console.WriteLine(session.Report());
		// The boot and the intro play by themselves, as on the device.
		if (session.RunUntil("storyboard", 10)) Console.WriteLine(session.Report());
		if (session.RunUntil("test", 15)) Console.WriteLine(session.Do("wait 0.5"));
		else Console.WriteLine(session.Report());
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			Console.WriteLine(session.Do(line));
		}
	}

	/// <summary>The scripts' debug lines go to standard error, or nowhere with --quiet.</summary>
	static System.IO.TextWriter TextWriter(string[] args)
	{
		return Array.IndexOf(args, "--quiet") >= 0 ? System.IO.TextWriter.Null : Console.Error;
	}
}
