// Stand-in for the racing game (the telemetry host): sends the stand-in race (StandInRace.cs) of its 2024 UDP packets to 127.0.0.1.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using GameSender;

int port = args.Length > 0 ? int.Parse(args[0]) : 20777;
using var udp = new UdpClient();
var target = new IPEndPoint(IPAddress.Loopback, port);
int frames = 0;
foreach (var frame in new StandInRace((ulong)DateTime.UtcNow.Ticks).Frames())
{
    foreach (byte[] data in frame)
        udp.Send(data, data.Length, target);
    frames++;
    Thread.Sleep(30);
}
Console.WriteLine($"Sent {frames} frames of a {StandInRace.Laps}-lap race of {StandInRace.Cars} cars to 127.0.0.1:{port}.");
