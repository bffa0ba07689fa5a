using System;
using System.Globalization;
using UnityEngine;

// Starts the game at the main menu and reads typed lines: "NAME [SECONDS]" presses the shown
// button NAME and holds it (a tenth of a second when no time is given), "wait SECONDS" runs frames.
// After each line it prints the screen. Debug.Log, Unity's player log, goes to standard error.
Game.Register();
Engine.Load(0);
Engine.Frame();
Console.Write(Game.Screen());
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    float seconds = words.Length > 1 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float s) ? s : 0.1f;
    if (words[0] == "wait") Engine.Run(seconds);
    else if (!Game.Press(words[0], seconds)) Console.WriteLine("no shown button " + words[0]);
    Console.Write(Game.Screen());
}
PlayerPrefs.Save();
