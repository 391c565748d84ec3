// Starts the game in the console, then takes the player's presses from standard input, one a line.
using System;

foreach (string change in Scene.Load()) Console.WriteLine(change);
string line;
while ((line = Console.ReadLine()) != null)
    foreach (string change in Scene.Do(line)) Console.WriteLine(change);
