// Plays the game from typed commands, one a line, and prints the status after each (see README.md).
using System;

var host = new Host();
Console.WriteLine(host.Status());
string line;
while ((line = Console.ReadLine()) != null)
{
    Console.WriteLine(host.Run(line));
}
