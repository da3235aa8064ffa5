// The start: `dotnet run --project Player`, then one line a click (see README.md).
using System;
using UnityEngine;

static class Program {
	static void Main() {
		Game.Start();
		Console.Write(Game.Show());
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			if (line.Trim().Length == 0)
				continue;
			try {
				if (!Game.Do(line))
					Console.WriteLine("No " + line + " to click here.");
			} catch (Exception e) {
				Console.WriteLine(e);
			}
			Console.Write(Game.Show());
		}
	}
}
