// Stand-in for the game: built by stubs/start under the file name that Main.EXE_NAME holds.
// Started by the launcher, it appends one line to game.log beside it: the option values of the
// settings.cfg it finds beside it (the part of each line before '#'), separated by " | ".
using System;
using System.IO;

class Game
{
    static void Main()
    {
        string dir = AppDomain.CurrentDomain.BaseDirectory;
        string[] lines = File.ReadAllLines(Path.Combine(dir, "settings.cfg"));
        for (int i = 0; i < lines.Length; i++)
            lines[i] = lines[i].Split('#')[0].Trim();
        File.AppendAllText(Path.Combine(dir, "game.log"), string.Join(" | ", lines) + Environment.NewLine);
    }
}
