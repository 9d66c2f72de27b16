// Stand-in for the racing game (the telemetry host): a short 6-car race as the game's 2024 UDP datagrams, in the order it sends them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace GameSender
{
    /// <summary>
    /// Builds the race frame by frame (one frame is Step seconds of race time): the lobby, the
    /// session start with its start lights, then each frame's motion, lap data, telemetry,
    /// status, damage, setups, session history, tyre sets, motion ex and events, and at the end
    /// the final classification, the histories still to send and the session's end. Car 0 is the
    /// player; cars 3 and 4 stop in the pits at the start of lap 2; car 5 gets a time penalty.
    /// </summary>
    public class StandInRace
    {
        public const int Cars = 6, Laps = 3, TrackLength = 5000;
        private const float Step = 0.5f;
        private static readonly int[] Sizes = { 1349, 753, 1285, 45, 1350, 1133, 1352, 1239, 1020, 1306, 953, 1460, 231, 237 };
        private static readonly (byte driver, byte team, byte number, byte nation, string name)[] Drivers =
        {
            (255, 3, 2, 1, "Player"), (7, 0, 44, 10, "HAMILTON"), (58, 1, 16, 53, "LECLERC"),
            (9, 2, 1, 22, "VERSTAPPEN"), (54, 8, 4, 10, "NORRIS"), (3, 4, 14, 77, "ALONSO")
        };
        private readonly ulong sessionUid;
        // Lap times (ms) of each car, laps 1..Laps + 1; sectors take 30, 35 and 35 %.
        private readonly uint[,] lapMs = new uint[Cars, Laps + 2];
        private uint frame;
        private float time;

        public StandInRace(ulong sessionUid)
        {
            this.sessionUid = sessionUid;
            for (int c = 0; c < Cars; c++)
                for (int n = 1; n <= Laps + 1; n++)
                    lapMs[c, n] = (uint)(88000 + 400 * c + 300 * ((n * 7 + c * 3) % 5));
        }

        private static bool Pits(int c) => c == 3 || c == 4;

        /// <summary>
        /// The frames of the race, each the datagrams sent at one moment.
        /// </summary>
        public IEnumerable<List<byte[]>> Frames()
        {
            yield return Next(Lobby());
            yield return Next(Event("SSTA"), Session(), Participants(), Setups());
            for (byte lights = 1; lights <= 5; lights++)
                yield return Next(Event("STLG", w => w.Write(lights)));
            yield return Next(Event("LGOT"));
            int[] lapsDone = new int[Cars], historyLaps = new int[Cars];
            var order = Enumerable.Range(0, Cars).ToList();
            uint bestLap = uint.MaxValue;
            bool drs = false;
            while (lapsDone.Min() < Laps)
            {
                var packets = new List<byte[]>();
                // Progress of each car: laps done, time into the running lap and lap fraction.
                var done = new int[Cars];
                var into = new float[Cars];
                for (int c = 0; c < Cars; c++)
                {
                    float t = time;
                    while (t >= lapMs[c, done[c] + 1] / 1000f)
                        t -= lapMs[c, ++done[c]] / 1000f;
                    into[c] = t;
                }
                var frac = Enumerable.Range(0, Cars).Select(c => into[c] * 1000 / lapMs[c, done[c] + 1]).ToArray();
                var total = Enumerable.Range(0, Cars).Select(c => (done[c] + frac[c]) * TrackLength).ToArray();
                // Finished cars in the order they finished, then the others by distance.
                var finish = Enumerable.Range(0, Cars).Select(c => Enumerable.Range(1, Laps).Sum(n => (double)lapMs[c, n])).ToArray();
                var newOrder = Enumerable.Range(0, Cars).OrderByDescending(c => done[c] >= Laps).ThenBy(c => done[c] >= Laps ? finish[c] : 0).ThenByDescending(c => total[c]).ToList();
                for (int p = 0; p + 1 < Cars; p++)
                    if (order.IndexOf(newOrder[p]) > order.IndexOf(newOrder[p + 1]))
                        packets.Add(Event("OVTK", w => { w.Write((byte)newOrder[p]); w.Write((byte)newOrder[p + 1]); }));
                order = newOrder;
                for (int c = 0; c < Cars; c++)
                {
                    if (done[c] <= lapsDone[c])
                        continue;
                    uint ms = lapMs[c, done[c]];
                    packets.Add(Event("SPTP", w => { w.Write((byte)c); w.Write(310f + c); w.Write((byte)(c == Cars - 1 ? 1 : 0)); w.Write((byte)1); w.Write((byte)(Cars - 1)); w.Write(310f + Cars - 1); }));
                    if (ms < bestLap)
                    {
                        bestLap = ms;
                        packets.Add(Event("FTLP", w => { w.Write((byte)c); w.Write(ms / 1000f); }));
                    }
                    // The player presses a button at each line crossing.
                    if (c == 0)
                        packets.Add(Event("BUTN", w => w.Write(1u << done[c])));
                    if (c == 5 && done[c] == 1)
                        packets.Add(Event("PENA", w => w.Write(new byte[] { 4, 7, (byte)c, 255, 5, 1, 255 })));
                    if (!drs)
                        packets.Add(Event("DRSE"));
                    drs = true;
                    if (done[c] == Laps && c == order[0])
                        packets.Add(Event("CHQF"));
                    lapsDone[c] = done[c];
                }
                if (frame % 10 == 0)
                {
                    packets.Add(Session());
                    packets.Add(Damage(done, total));
                }
                if (frame % 20 == 0)
                {
                    packets.Add(Participants());
                    packets.Add(Setups());
                }
                packets.Add(Motion(frac));
                packets.Add(LapData(done, into, frac, total, order));
                packets.Add(Telemetry(frac, drs));
                packets.Add(Status(done, frac, total, drs));
                // Session history and tyre sets: one car per frame.
                historyLaps[frame % Cars] = done[frame % Cars];
                packets.Add(History((int)(frame % Cars), done, frac));
                packets.Add(TyreSets((int)(frame % Cars), done));
                packets.Add(MotionEx(frac[0]));
                yield return Next(packets.ToArray());
                time += Step;
            }
            yield return Next(Classification(order));
            // On the results screen the session history goes on, one car a frame, until each
            // car's last lap has gone out; then the session ends.
            var finished = Enumerable.Repeat(Laps, Cars).ToArray();
            for (int c = (int)(frame % Cars); historyLaps.Min() < Laps; c = (int)(frame % Cars))
            {
                historyLaps[c] = Laps;
                yield return Next(History(c, finished, new float[Cars]));
            }
            yield return Next(Event("SEND"));
        }

        private List<byte[]> Next(params byte[][] packets)
        {
            frame++;
            return packets.ToList();
        }

        private byte[] Packet(int id, Action<BinaryWriter> body)
        {
            var data = new byte[Sizes[id]];
            var w = new BinaryWriter(new MemoryStream(data));
            w.Write((ushort)2024); w.Write((byte)24); w.Write((byte)1); w.Write((byte)5); w.Write((byte)1); w.Write((byte)id);
            w.Write(sessionUid); w.Write(time); w.Write(frame); w.Write(frame); w.Write((byte)0); w.Write((byte)255);
            body(w);
            return data;
        }

        private byte[] Event(string code, Action<BinaryWriter> details = null)
        {
            return Packet(3, w => { w.Write(Encoding.ASCII.GetBytes(code)); details?.Invoke(w); });
        }

        private static void Name(BinaryWriter w, string name)
        {
            var bytes = new byte[48];
            Encoding.UTF8.GetBytes(name).CopyTo(bytes, 0);
            w.Write(bytes);
        }

        private static void Write(BinaryWriter w, params byte[] bytes) => w.Write(bytes);

        /// <summary>
        /// Driving at a lap fraction: three corners a lap, braking into each and steering left and
        /// right in turn.
        /// </summary>
        private static (float throttle, float brake, float steer, float speed) Drive(float frac)
        {
            float s = (1 - MathF.Cos(2 * MathF.PI * 3 * frac)) / 2;
            float throttle = s < 0.6f ? 1 : s > 0.85f ? 0 : (0.85f - s) / 0.25f;
            float brake = s > 0.85f ? (s - 0.85f) / 0.15f : 0;
            return (throttle, brake, ((int)(frac * 3) % 2 == 0 ? 0.6f : -0.6f) * s, 320 - 220 * s);
        }

        /// <summary>
        /// A point of the closed track shape (m) at a lap fraction.
        /// </summary>
        private static (float x, float y, float z) Track(float frac)
        {
            float a = 2 * MathF.PI * frac, r = TrackLength / (2 * MathF.PI) * (1 + 0.25f * MathF.Sin(3 * a));
            return (r * MathF.Cos(a), 10 * MathF.Sin(a), r * MathF.Sin(a));
        }

        private byte[] Lobby() => Packet(9, w =>
        {
            w.Write((byte)Cars);
            foreach (var d in Drivers)
            {
                w.Write((byte)(d.driver == 255 ? 0 : 1)); w.Write(d.team); w.Write(d.nation); w.Write((byte)(d.driver == 255 ? 1 : 255)); Name(w, d.name);
                w.Write(d.number); w.Write((byte)1); w.Write((byte)1); w.Write((ushort)0); w.Write((byte)1);
            }
        });

        private byte[] Session() => Packet(1, w =>
        {
            w.Write((byte)1); w.Write((sbyte)32); w.Write((sbyte)22); w.Write((byte)Laps); w.Write((ushort)TrackLength);
            w.Write((byte)15); w.Write((sbyte)7); w.Write((byte)0); w.Write((ushort)(3600 - time)); w.Write((ushort)3600); w.Write((byte)80);
            Write(w, 0, 0, 255, 0, 3);
            for (int z = 0; z < 21; z++)
            {
                w.Write(z < 3 ? z / 3f : 0); w.Write((sbyte)0);
            }
            Write(w, 0, 0, 7);
            // The race forecast: now and 5..60 minutes on.
            int[] offsets = { 0, 5, 10, 15, 30, 45, 60 };
            for (int k = 0; k < 64; k++)
                if (k < offsets.Length)
                    Write(w, 15, (byte)offsets[k], (byte)(k < 4 ? 1 : 2), 32, 0, 22, 0, (byte)(10 + 5 * k));
                else
                    w.Write(new byte[8]);
            Write(w, 0, 90); w.Write(1u); w.Write(2u); w.Write(3u);
            Write(w, 2, 3, 4, 0, 0, 1, 0, 0, 0, 0, 0, 0, 3, 0); w.Write(840u);
            Write(w, 3, 0, 0, 0, 0, 0, 0, 0);
            // Rule and assist options 708..731, then a weekend of three practices, three qualifyings and the race.
            w.Write(new byte[] { 0, 0, 0, 0, 0, 1, 1, 0, 1, 1, 1, 0, 1, 0, 1, 1, 0, 1, 0, 1, 0, 1, 0, 0 });
            w.Write((byte)7); w.Write(new byte[] { 1, 2, 3, 5, 6, 7, 15, 0, 0, 0, 0, 0 });
            w.Write(0.3f * TrackLength); w.Write(0.65f * TrackLength);
        });

        private byte[] Participants() => Packet(4, w =>
        {
            w.Write((byte)Cars);
            for (int c = 0; c < Cars; c++)
            {
                var d = Drivers[c];
                w.Write((byte)(c == 0 ? 0 : 1)); w.Write(d.driver); w.Write((byte)c); w.Write(d.team); w.Write((byte)0); w.Write(d.number); w.Write(d.nation);
                Name(w, d.name); w.Write((byte)(c % 2 == 0 ? 1 : 0)); w.Write((byte)1); w.Write((ushort)0); w.Write((byte)(c == 0 ? 1 : 255));
            }
        });

        private byte[] Setups() => Packet(5, w =>
        {
            for (int c = 0; c < Cars; c++)
            {
                w.Write(new byte[] { 30, 28, 60, 55 }); w.Write(-3.0f); w.Write(-1.5f); w.Write(0.05f); w.Write(0.2f);
                w.Write(new byte[] { 20, 10, 6, 5, 25, 60, 95, 55, 50 }); w.Write(22.5f); w.Write(22.5f); w.Write(25f); w.Write(25f);
                w.Write((byte)6); w.Write(50f);
            }
            w.Seek(29 + 22 * 50, SeekOrigin.Begin);
            w.Write(31f);
        });

        private byte[] Motion(float[] frac) => Packet(0, w =>
        {
            for (int c = 0; c < Cars; c++)
            {
                var (throttle, brake, steer, speed) = Drive(frac[c]);
                var (x, y, z) = Track(frac[c]);
                var (x2, y2, z2) = Track(frac[c] + 0.001f);
                float length = MathF.Sqrt((x2 - x) * (x2 - x) + (z2 - z) * (z2 - z)), fx = (x2 - x) / length, fz = (z2 - z) / length, v = speed / 3.6f;
                w.Write(x); w.Write(y); w.Write(z); w.Write(fx * v); w.Write(0f); w.Write(fz * v);
                w.Write((short)(fx * 32767)); w.Write((short)0); w.Write((short)(fz * 32767)); w.Write((short)(-fz * 32767)); w.Write((short)0); w.Write((short)(fx * 32767));
                w.Write(steer * 3); w.Write(throttle - 4 * brake); w.Write(1f); w.Write(MathF.Atan2(fx, fz)); w.Write(0f); w.Write(0f);
            }
        });

        private byte[] LapData(int[] done, float[] into, float[] frac, float[] total, List<int> order) => Packet(2, w =>
        {
            for (int c = 0; c < Cars; c++)
            {
                uint now = (uint)(into[c] * 1000), lap = lapMs[c, done[c] + 1];
                int pos = order.IndexOf(c);
                // Gaps in ms: the distance to the car ahead and to the leader at this car's pace.
                float pace = TrackLength / (lap / 1000f);
                uint front = pos == 0 ? 0 : (uint)(Math.Max(0, total[order[pos - 1]] - total[c]) / pace * 1000), leader = (uint)(Math.Max(0, total[order[0]] - total[c]) / pace * 1000);
                bool inPit = Pits(c) && done[c] == 1 && frac[c] < 0.04f, stopped = Pits(c) && (done[c] > 1 || done[c] == 1 && !inPit);
                w.Write(done[c] > 0 ? lapMs[c, done[c]] : 0u); w.Write(now);
                w.Write((ushort)(now > lap * 0.3 ? lap * 0.3 : 0)); w.Write((byte)0);
                w.Write((ushort)(now > lap * 0.65 ? lap * 0.35 : 0)); w.Write((byte)0);
                w.Write((ushort)(front % 60000)); w.Write((byte)(front / 60000)); w.Write((ushort)(leader % 60000)); w.Write((byte)(leader / 60000));
                w.Write(frac[c] * TrackLength); w.Write(total[c]); w.Write(0f);
                Write(w, (byte)(pos + 1), (byte)(done[c] + 1), (byte)(inPit ? 2 : 0), (byte)(stopped ? 1 : 0), (byte)(now > lap * 0.65 ? 2 : now > lap * 0.3 ? 1 : 0),
                    (byte)(c == 2 && done[c] == 1 ? 1 : 0), (byte)(c == 5 && done[c] > 0 ? 5 : 0), (byte)(c == 5 ? 1 : 0), (byte)(c == 5 ? 3 : 0), 0, 0,
                    (byte)(c + 1), (byte)(inPit ? 3 : 4), (byte)(done[c] >= Laps ? 3 : 2), (byte)(inPit ? 1 : 0));
                w.Write((ushort)(inPit ? 12000 + now : 0)); w.Write((ushort)(inPit ? Math.Min(now, 2500) : 0)); w.Write((byte)0);
                w.Write(done[c] > 0 ? 310f + c : 0f); w.Write((byte)(done[c] > 0 ? 1 : 255));
            }
            w.Seek(29 + 22 * 57, SeekOrigin.Begin);
            w.Write((byte)255); w.Write((byte)255);
        });

        private byte[] Telemetry(float[] frac, bool drs) => Packet(6, w =>
        {
            for (int c = 0; c < Cars; c++)
            {
                var (throttle, brake, steer, speed) = Drive(frac[c]);
                int gear = Math.Min(8, 1 + (int)(speed / 40));
                ushort rpm = (ushort)(7000 + speed % 40 * 150);
                w.Write((ushort)speed); w.Write(throttle); w.Write(steer); w.Write(brake); w.Write((byte)0); w.Write((sbyte)gear); w.Write(rpm);
                w.Write((byte)(drs && throttle == 1 && MathF.Abs(steer) < 0.1f ? 1 : 0)); w.Write((byte)((rpm - 7000) / 60)); w.Write((ushort)((1 << (rpm - 7000) / 400) - 1));
                foreach (float k in new[] { 400f, 400f, 500f, 500f })
                    w.Write((ushort)(300 + k * brake));
                Write(w, (byte)(88 + 10 * brake), (byte)(88 + 10 * brake), (byte)(90 + 12 * brake), (byte)(90 + 12 * brake), 96, 96, 98, 98);
                w.Write((ushort)(105 + 5 * throttle));
                foreach (float p in new[] { 21.5f, 21.5f, 23f, 23f })
                    w.Write(p + 0.5f * brake);
                Write(w, 0, 0, (byte)(brake > 0.9f ? 1 : 0), (byte)(brake > 0.9f ? 1 : 0));
            }
            w.Seek(29 + 22 * 60, SeekOrigin.Begin);
            w.Write((byte)255); w.Write((byte)255); w.Write((sbyte)0);
        });

        private byte[] Status(int[] done, float[] frac, float[] total, bool drs) => Packet(7, w =>
        {
            for (int c = 0; c < Cars; c++)
            {
                bool inPit = Pits(c) && done[c] == 1 && frac[c] < 0.04f, stopped = Pits(c) && (done[c] > 1 || done[c] == 1 && !inPit);
                byte visual = (byte)(Pits(c) ? (stopped ? 18 : 16) : 17);
                float fuel = 100 - total[c] / TrackLength * 1.6f;
                Write(w, 0, 0, 1, 55, (byte)(inPit ? 1 : 0)); w.Write(fuel); w.Write(110f); w.Write(fuel / 1.6f - (Laps - done[c]));
                w.Write((ushort)13000); w.Write((ushort)4000); Write(w, 8, (byte)(drs ? 1 : 0)); w.Write((ushort)0);
                Write(w, (byte)(visual + 2), visual, (byte)(stopped ? done[c] - 1 : done[c]), 0); w.Write(560000f); w.Write(120000f);
                w.Write(4000000f - 500000f * c - 1000000f * frac[c]); w.Write((byte)1); w.Write(100000f * frac[c]); w.Write(50000f * frac[c]); w.Write(1000000f * frac[c]); w.Write((byte)0);
            }
        });

        private byte[] Damage(int[] done, float[] total) => Packet(10, w =>
        {
            for (int c = 0; c < Cars; c++)
            {
                foreach (float k in new[] { 1f, 1f, 1.2f, 1.3f })
                    w.Write(k * total[c] / 1000);
                foreach (float k in new[] { 1f, 1f, 1.2f, 1.3f })
                    w.Write((byte)(k * total[c] / 2000));
                Write(w, (byte)(2 * done[c]), (byte)(2 * done[c]), (byte)(3 * done[c]), (byte)(3 * done[c]));
                Write(w, (byte)(c == 2 ? 15 : 0), 0, 0, (byte)(c == 2 ? 5 : 0), 0, 1, 0, 0, (byte)(3 * done[c]), (byte)(2 * done[c]));
                Write(w, (byte)(done[c] + 1), (byte)(done[c] + 2), (byte)(done[c] + 1), (byte)(2 * done[c] + 2), (byte)(done[c] + 1), (byte)(done[c] + 3), 0, 0);
            }
        });

        private byte[] History(int car, int[] done, float[] frac) => Packet(11, w =>
        {
            int n = done[car];
            bool stopped = Pits(car) && (n > 1 || n == 1 && frac[car] >= 0.04f);
            // Sectors are shares of the lap, so the best lap (lowest number on a tie) holds the best sectors too.
            byte best = (byte)(n == 0 ? 0 : Enumerable.Range(1, n).OrderBy(l => lapMs[car, l]).First());
            Write(w, (byte)car, (byte)(n + 1), (byte)(stopped ? 2 : 1), best, best, best, best);
            for (int l = 1; l <= n; l++)
            {
                uint ms = lapMs[car, l], s1 = (uint)(ms * 0.3), s2 = (uint)(ms * 0.35);
                w.Write(ms); w.Write((ushort)s1); w.Write((byte)0); w.Write((ushort)s2); w.Write((byte)0); w.Write((ushort)(ms - s1 - s2)); w.Write((byte)0); w.Write((byte)15);
            }
            w.Seek(1436, SeekOrigin.Begin);
            if (Pits(car))
                Write(w, (byte)(stopped ? 1 : 255), 18, 16, 255, 20, 18);
            else
                Write(w, 255, 19, 17);
        });

        private byte[] TyreSets(int car, int[] done) => Packet(12, w =>
        {
            w.Write((byte)car);
            for (int s = 0; s < 20; s++)
            {
                Write(w, (byte)(18 + s % 3), (byte)(16 + s % 3), (byte)(s == 0 ? done[car] * 3 : 0), 1, 15, (byte)(20 + 5 * (s % 3)), (byte)(18 + 5 * (s % 3)));
                w.Write((short)(s % 3 * 500)); w.Write((byte)(s == 0 ? 1 : 0));
            }
            w.Write((byte)0);
        });

        private byte[] MotionEx(float frac) => Packet(13, w =>
        {
            var (throttle, brake, steer, speed) = Drive(frac);
            for (int k = 0; k < 4; k++)
                w.Write(10 + 2 * MathF.Sin(time + k));
            for (int k = 0; k < 4; k++)
                w.Write(MathF.Sin(time + k) * 50);
            for (int k = 0; k < 4; k++)
                w.Write(MathF.Cos(time + k) * 200);
            for (int k = 0; k < 4; k++)
                w.Write(speed / 3.6f);
            for (int k = 0; k < 4; k++)
                w.Write(0.02f * throttle - 0.05f * brake);
            for (int k = 0; k < 4; k++)
                w.Write(0.05f * steer);
            for (int k = 0; k < 8; k++)
                w.Write(k < 4 ? 3000 * steer : 2000 * (throttle - brake));
            w.Write(0.3f); w.Write(0f); w.Write(0f); w.Write(speed / 3.6f);
            w.Write(0f); w.Write(steer); w.Write(0f); w.Write(0f); w.Write(0f); w.Write(0f);
            w.Write(0.3f * steer);
            for (int k = 0; k < 4; k++)
                w.Write(4000f);
            w.Write(0.03f); w.Write(0.06f); w.Write(0.01f * steer); w.Write(0.01f * steer); w.Write(0.02f * steer);
        });

        private byte[] Classification(List<int> order) => Packet(8, w =>
        {
            byte[] points = { 25, 18, 15, 12, 10, 8 };
            w.Write((byte)Cars);
            for (int c = 0; c < Cars; c++)
            {
                int pos = order.IndexOf(c);
                Write(w, (byte)(pos + 1), Laps, (byte)(c + 1), points[pos], (byte)(Pits(c) ? 1 : 0), 3);
                w.Write(Enumerable.Range(1, Laps).Min(n => lapMs[c, n])); w.Write(Enumerable.Range(1, Laps).Sum(n => (double)lapMs[c, n]) / 1000);
                Write(w, (byte)(c == 5 ? 5 : 0), (byte)(c == 5 ? 1 : 0), (byte)(Pits(c) ? 2 : 1));
                w.Write(Pits(c) ? new byte[] { 18, 20, 0, 0, 0, 0, 0, 0 } : new byte[] { 19, 0, 0, 0, 0, 0, 0, 0 });
                w.Write(Pits(c) ? new byte[] { 16, 18, 0, 0, 0, 0, 0, 0 } : new byte[] { 17, 0, 0, 0, 0, 0, 0, 0 });
                w.Write(Pits(c) ? new byte[] { 1, Laps, 0, 0, 0, 0, 0, 0 } : new byte[] { Laps, 0, 0, 0, 0, 0, 0, 0 });
            }
        });
    }
}
