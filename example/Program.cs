// The host's part, playing Unity's role: a GameObject with Main, the player loop at about 60 frames a
// second for the seconds given, then OnApplicationQuit.
using System;
using System.Threading;
using UnityEngine;

double seconds = args.Length > 0 ? double.Parse(args[0]) : 1;
new GameObject("Main").AddComponent<Main>();
for (int frame = 0; frame < seconds * 60; frame++)
{
    EngineLoop.RunFrame(1f / 60);
    Thread.Sleep(1000 / 60);
}
EngineLoop.SendQuit();
Console.WriteLine("quit after {0} s", seconds);
