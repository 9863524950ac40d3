// Starts the stand-in game server on 127.0.0.1 and the port given; it ends when its input closes.
using System;

using (new GameServer(int.Parse(args[0])))
{
    Console.WriteLine("GameServer listening on 127.0.0.1:{0}", args[0]);
    Console.In.ReadToEnd();
}
