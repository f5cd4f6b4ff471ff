// Reads the player's commands (see ../shared/JOBS.md or README.md), one a line, and prints the scene's status after each.
using System;
using UnityEngine;

Scenes.Register();
for (string line; (line = Console.ReadLine()) != null;)
	if (line.Trim().Length > 0) Console.WriteLine(Player.Do(line));
PlayerPrefs.Save();
