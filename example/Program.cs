// Starts the game as the engine would: the persistent objects, level selection, a click at
// level 1, then the loop until the level has started; prints what the screen shows.
using System;
using UnityEngine;

public static class Program
{
	public static int Main()
	{
		Scenes.Setup();
		Engine.LoadLevelNow("level_selection");
		Engine.Frames(2);
		Scenes.Click("LevelButton_1");
		Engine.Frames(1);
		var car = GameObject.Find("Car").GetComponent<MainCarScript>();
		bool started = Engine.RunUntil(() => car.HasCar && !car.StartSwitch && !Scenes.Saves.Pause);
		Console.WriteLine("Loaded level:        " + Application.loadedLevelName);
		Console.WriteLine("LevelLabel:          " + Text("LevelLabel"));
		Console.WriteLine("MoneyLabel:          " + Text("MoneyLabel"));
		Console.WriteLine("CollectedStarsLabel: " + Text("CollectedStarsLabel"));
		Console.WriteLine("Car:                 " + car.TempCar.name + " at " + car.TempCar.transform.position + " (start spot parking_spot_1_0)");
		foreach (string error in Debug.errors) Console.WriteLine("Error: " + error);
		Console.WriteLine(started ? "Level " + Scenes.Saves.current_lvl + " started after " + Time.frameCount + " frames." : "Level did not start.");
		return started && Debug.errors.Count == 0 ? 0 : 1;
	}

	static string Text(string label) { return GameObject.Find(label).GetComponent<UILabel>().text; }
}
