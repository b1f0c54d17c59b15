using System;
using UnityEngine;

/// <summary>
/// Plays the game from typed commands, one a line; the saved progress goes to the folder given
/// as the first argument, or to the stand-in's persistent data path.
/// </summary>
public static class Program {

	public static void Main (string[] args) {
		GameScene.Build(args.Length > 0 ? args[0] : null);
		Host host = new Host();
		host.Frame();
		string line;
		while(!Engine.quitRequested && (line = Console.ReadLine()) != null){
			if(line.Trim().Length > 0){
				Console.WriteLine(host.Run(line));
			}
		}
	}
}
