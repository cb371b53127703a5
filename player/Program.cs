// The start of the game: the player plays the host's part, reading one command a line.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        AudioSource.played += (source, clip, volume) => Console.WriteLine("sound " + clip.name + " at volume " + volume.ToString("0.##"));
        Host.Start();
        Host host = new Host(Console.Out);
        string line;
        while ((line = Console.ReadLine()) != null)
            if (!host.Do(line)) return;
        host.Do("quit");
    }
}
