// Plays Unity's part: one frame a line of standard input, one line of what the scripts did a frame.
using System;
using ProjectAsteroid.Host;

Scene scene = new Scene();
Console.WriteLine(scene.Describe());
string line;
// Runs until standard input closes, when ReadLine returns null.
while ((line = Console.ReadLine()) != null)
{
    Console.WriteLine(scene.Run(line));
}
