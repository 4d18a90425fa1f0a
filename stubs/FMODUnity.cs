// Stand-in for FMOD's Unity runtime: there is no sound device here, so a one-shot event is
// written to the console and kept in a list that tests can read.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FMODUnity;

public static class RuntimeManager
{
    public static readonly List<(string path, Vector3 position)> played = new List<(string, Vector3)>();

    public static void PlayOneShot(string path, Vector3 position)
    {
        Console.WriteLine("FMOD: " + path + " at " + position);
        played.Add((path, position));
    }
}
