// Reads the player's commands (listed in README.md), one a line, and prints the scene's status after each. At the end
// of input it quits as the engine does: every object is destroyed, then the preferences are written.
using System;
using UnityEngine;

Scenes.Register();
for (string line; (line = Console.ReadLine()) != null;)
	if (line.Trim().Length > 0) Console.WriteLine(Player.Do(line));
Host.Quit();
PlayerPrefs.Save();
