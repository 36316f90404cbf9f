using UnityEngine;

/// <summary>
/// The start: creates the persistent objects, registers the scene builders, loads the main menu and
/// runs the frames on the input commands read from standard input.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Engine.Run(System.Console.In);
	}
}
