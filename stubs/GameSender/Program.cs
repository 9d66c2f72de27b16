// Stand-in for the racing game (the telemetry host): sends a short race of its 2023 UDP packets to 127.0.0.1.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

int port = args.Length > 0 ? int.Parse(args[0]) : 20777;
const int Cars = 6, Laps = 3, TrackLength = 5000;
const float Step = 0.5f;
ulong sessionUid = (ulong)DateTime.UtcNow.Ticks;
int[] sizes = { 1349, 644, 1131, 45, 1306, 1107, 1352, 1239, 1020, 1218, 953, 1460, 231, 217 };
(byte driver, byte team, byte number, byte nation, string name)[] drivers =
{
    (255, 3, 2, 1, "Player"), (7, 0, 44, 10, "HAMILTON"), (58, 1, 16, 53, "LECLERC"),
    (9, 2, 1, 22, "VERSTAPPEN"), (54, 8, 4, 10, "NORRIS"), (3, 4, 14, 77, "ALONSO")
};
// Lap times (ms) of each car, laps 1..Laps + 1; sectors take 30, 35 and 35 %.
uint[,] lapMs = new uint[Cars, Laps + 2];
for (int c = 0; c < Cars; c++)
    for (int n = 1; n <= Laps + 1; n++)
        lapMs[c, n] = (uint)(88000 + 400 * c + 300 * ((n * 7 + c * 3) % 5));

using var udp = new UdpClient();
var target = new IPEndPoint(IPAddress.Loopback, port);
uint frame = 0;
float time = 0;

void Send(int id, Action<BinaryWriter> body)
{
    var data = new byte[sizes[id]];
    var w = new BinaryWriter(new MemoryStream(data));
    w.Write((ushort)2023); w.Write((byte)23); w.Write((byte)1); w.Write((byte)18); w.Write((byte)1); w.Write((byte)id);
    w.Write(sessionUid); w.Write(time); w.Write(frame); w.Write(frame); w.Write((byte)0); w.Write((byte)255);
    body(w);
    udp.Send(data, data.Length, target);
}

void Event(string code, byte car = 0, float speed = 0)
{
    Send(3, w => { w.Write(Encoding.ASCII.GetBytes(code)); w.Write(car); w.Write(speed); });
}

void Name(BinaryWriter w, string name)
{
    var bytes = new byte[48];
    Encoding.UTF8.GetBytes(name).CopyTo(bytes, 0);
    w.Write(bytes);
}

// Lobby, then the race: one frame is Step seconds of race time.
Send(9, w =>
{
    w.Write((byte)Cars);
    foreach (var d in drivers)
    {
        w.Write((byte)(d.driver == 255 ? 0 : 1)); w.Write(d.team); w.Write(d.nation); w.Write((byte)1); Name(w, d.name); w.Write(d.number); w.Write((byte)1);
    }
});
Event("SSTA");
int[] lapsDone = new int[Cars];
while (lapsDone.Min() < Laps)
{
    // Progress of each car: laps done, time into the running lap and lap fraction.
    var done = new int[Cars];
    var into = new float[Cars];
    for (int c = 0; c < Cars; c++)
    {
        float t = time;
        while (t >= lapMs[c, done[c] + 1] / 1000f)
            t -= lapMs[c, ++done[c]] / 1000f;
        into[c] = t;
        if (done[c] > lapsDone[c])
            Event("SPTP", (byte)c, 310 + c);
        lapsDone[c] = done[c];
    }
    float[] total = Enumerable.Range(0, Cars).Select(c => (done[c] + into[c] * 1000 / lapMs[c, done[c] + 1]) * TrackLength).ToArray();
    if (frame % 10 == 0)
    {
        Send(1, w =>
        {
            w.Write((byte)1); w.Write((sbyte)32); w.Write((sbyte)22); w.Write((byte)Laps); w.Write((ushort)TrackLength);
            w.Write((byte)15); w.Write((sbyte)7); w.Write((byte)0); w.Write((ushort)(3600 - time)); w.Write((ushort)3600);
            w.Seek(155, SeekOrigin.Begin);
            w.Write((byte)2);
            foreach (int offset in new[] { 0, 5 })
            {
                w.Write((byte)15); w.Write((byte)offset); w.Write((byte)1); w.Write((sbyte)32); w.Write((sbyte)0); w.Write((sbyte)22); w.Write((sbyte)0); w.Write((byte)10);
            }
            w.Seek(604, SeekOrigin.Begin);
            w.Write((byte)0); w.Write((byte)90); w.Write(1u); w.Write(2u); w.Write(3u);
            w.Seek(636, SeekOrigin.Begin);
            w.Write((byte)3);
        });
        Send(10, w =>
        {
            for (int c = 0; c < Cars; c++)
            {
                w.Seek(29 + c * 42, SeekOrigin.Begin);
                foreach (float k in new[] { 1f, 1f, 1.2f, 1.3f })
                    w.Write(k * total[c] / 1000);
                w.Seek(8, SeekOrigin.Current);
                w.Write((byte)(c == 2 ? 15 : 0)); w.Write((byte)0); w.Write((byte)0);
            }
        });
    }
    if (frame % 20 == 0)
    {
        Send(4, w =>
        {
            w.Write((byte)Cars);
            for (int c = 0; c < Cars; c++)
            {
                var d = drivers[c];
                w.Write((byte)(c == 0 ? 0 : 1)); w.Write(d.driver); w.Write((byte)c); w.Write(d.team); w.Write((byte)0); w.Write(d.number); w.Write(d.nation);
                Name(w, d.name); w.Write((byte)1); w.Write((byte)1); w.Write((byte)1);
            }
        });
        Send(5, w =>
        {
            for (int c = 0; c < Cars; c++)
            {
                w.Write(new byte[] { 30, 28, 60, 55 }); w.Write(-3.0f); w.Write(-1.5f); w.Write(0.05f); w.Write(0.2f);
                w.Write(new byte[] { 20, 10, 6, 5, 25, 60, 95, 55 }); w.Write(22.5f); w.Write(22.5f); w.Write(25f); w.Write(25f);
                w.Write((byte)6); w.Write(50f);
            }
        });
    }
    var order = Enumerable.Range(0, Cars).OrderByDescending(c => total[c]).ToList();
    Send(2, w =>
    {
        for (int c = 0; c < Cars; c++)
        {
            uint now = (uint)(into[c] * 1000), lap = lapMs[c, done[c] + 1];
            w.Seek(29 + c * 50, SeekOrigin.Begin);
            w.Write(done[c] > 0 ? lapMs[c, done[c]] : 0u); w.Write(now);
            w.Write((ushort)(now > lap * 0.3 ? lap * 0.3 : 0)); w.Write((byte)0);
            w.Write((ushort)(now > lap * 0.65 ? lap * 0.35 : 0)); w.Write((byte)0);
            w.Write((ushort)0); w.Write((ushort)0);
            w.Write(total[c] - done[c] * TrackLength); w.Write(total[c]); w.Write(0f);
            w.Write((byte)(order.IndexOf(c) + 1)); w.Write((byte)(done[c] + 1)); w.Write((byte)0); w.Write((byte)0);
            w.Write((byte)(now > lap * 0.65 ? 2 : now > lap * 0.3 ? 1 : 0)); w.Write((byte)0);
            w.Write((byte)(c == 5 ? 5 : 0)); w.Write((byte)(c == 5 ? 1 : 0)); w.Write((byte)(c == 5 ? 3 : 0)); w.Write((byte)0); w.Write((byte)0);
            w.Write((byte)(c + 1)); w.Write((byte)4); w.Write((byte)2);
        }
        w.Seek(29 + 22 * 50, SeekOrigin.Begin);
        w.Write((byte)255); w.Write((byte)255);
    });
    Send(6, w =>
    {
        for (int c = 0; c < Cars; c++)
        {
            w.Seek(29 + c * 60, SeekOrigin.Begin);
            w.Write((ushort)(200 + (total[c] % 1000) / 10)); w.Write(0.9f); w.Write(0f); w.Write(0f); w.Write((byte)0); w.Write((sbyte)7); w.Write((ushort)11000);
        }
    });
    Send(7, w =>
    {
        for (int c = 0; c < Cars; c++)
        {
            w.Seek(29 + c * 55 + 2, SeekOrigin.Begin);
            w.Write((byte)1); w.Write((byte)55); w.Write((byte)0); w.Write(100 - total[c] / 5000f * 1.6f); w.Write(110f); w.Write(0.5f);
            w.Write((ushort)13000); w.Write((ushort)4000); w.Write((byte)8); w.Write((byte)0); w.Write((ushort)0);
            w.Write((byte)18); w.Write((byte)17); w.Write((byte)(done[c] + 2)); w.Write((sbyte)0); w.Write(560000f); w.Write(120000f);
            w.Write(4000000f - 500000f * c); w.Write((byte)1);
        }
    });
    // Session history and tyre sets: one car per frame.
    int car = (int)(frame % Cars);
    Send(11, w =>
    {
        int n = done[car];
        // Sectors are shares of the lap, so the best lap (lowest number on a tie) holds the best sectors too.
        byte best = (byte)(n == 0 ? 0 : Enumerable.Range(1, n).OrderBy(l => lapMs[car, l]).First());
        w.Write((byte)car); w.Write((byte)(n + 1)); w.Write((byte)1); w.Write(best); w.Write(best); w.Write(best); w.Write(best);
        for (int l = 1; l <= n; l++)
        {
            uint ms = lapMs[car, l], s1 = (uint)(ms * 0.3), s2 = (uint)(ms * 0.35);
            w.Write(ms); w.Write((ushort)s1); w.Write((byte)0); w.Write((ushort)s2); w.Write((byte)0); w.Write((ushort)(ms - s1 - s2)); w.Write((byte)0); w.Write((byte)15);
        }
        w.Seek(1436, SeekOrigin.Begin);
        w.Write((byte)255); w.Write((byte)18); w.Write((byte)17);
    });
    Send(12, w =>
    {
        w.Write((byte)car);
        for (int s = 0; s < 20; s++)
        {
            w.Write((byte)(16 + s % 3)); w.Write((byte)(16 + s % 3)); w.Write((byte)(s == 0 ? done[car] * 3 : 0)); w.Write((byte)1); w.Write((byte)15);
            w.Write((byte)(20 + 5 * (s % 3))); w.Write((byte)(18 + 5 * (s % 3))); w.Write((short)(s % 3 * 500)); w.Write((byte)(s == 0 ? 1 : 0));
        }
        w.Write((byte)0);
    });
    Send(13, w =>
    {
        w.Seek(45, SeekOrigin.Begin);
        for (int k = 0; k < 4; k++)
            w.Write(MathF.Sin(time + k) * 50);
    });
    frame++;
    time += Step;
    Thread.Sleep(30);
}
Event("SEND");
Console.WriteLine($"Sent {frame} frames of a {Laps}-lap race of {Cars} cars to 127.0.0.1:{port}.");
