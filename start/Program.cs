using System;
using UnityEngine;

/// <summary>
/// The start: builds the scene from the game's own classes, as Unity would load it, and hands it to
/// the stand-in's player loop, which takes the typed commands from standard input.
/// </summary>
public static class Program {
	public static void Main() {
		EngineLoop.BeginScene();
		Scene.Build();
		EngineLoop.EndScene();
		CommandRunner.Run(Console.In, Console.Out);
	}
}
