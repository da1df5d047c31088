// Stands in for a real robot on a USB serial port: run by socat behind a pseudo-terminal, it answers the program's robot protocol on standard input and output.
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;

namespace RobotSerial
{
    public static class Program
    {
        const double Width = 240;
        const double Depth = 180;
        const double WheelBase = 12;
        const double BorderBand = 15;
        const int TickMs = 100;

        static readonly object sync = new object();
        static Stream output;
        static double x = 40;
        static double y = 40;
        static double heading;
        static int left;
        static int right;
        static string lastSpeed;
        static bool bAnswered;
        static bool bPlaying;
        static bool bHeld;
        static bool bTeleportSent;
        static double playSeconds;
        static double teleportAfter;
        static int teleportPosition;

        public static void Main(string[] args)
        {
            teleportAfter = args.Length > 0 ? double.Parse(args[0], CultureInfo.InvariantCulture) : 200;
            teleportPosition = args.Length > 1 ? int.Parse(args[1], CultureInfo.InvariantCulture) : 1;
            output = Console.OpenStandardOutput();
            Log("robot stand-in ready; teleport request after " + teleportAfter.ToString(CultureInfo.InvariantCulture) + " s of play, to position " + teleportPosition);
            Thread ticker = new Thread(Tick);
            ticker.IsBackground = true;
            ticker.Start();
            StreamReader input = new StreamReader(Console.OpenStandardInput(), Encoding.ASCII);
            string line;
            while ((line = input.ReadLine()) != null)
            {
                line = line.Trim();
                lock (sync)
                {
                    Send((Obey(line) ? "OK " : "ER ") + line);
                }
            }
            Log("input closed");
        }

        static bool Obey(string line)
        {
            string[] parts = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
            {
                return false;
            }
            int a;
            int b;
            if (parts[0].Length == 1 && "PHT".Contains(parts[0]) && parts.Length != 1)
            {
                return false;
            }
            switch (parts[0])
            {
                case "I":
                    if (parts.Length != 2 || !int.TryParse(parts[1], out a))
                    {
                        return false;
                    }
                    bAnswered = true;
                    Log(line);
                    return true;
                case "S":
                    if (parts.Length != 3 || !int.TryParse(parts[1], out a) || !int.TryParse(parts[2], out b))
                    {
                        return false;
                    }
                    if (line != lastSpeed)
                    {
                        Log(line);
                    }
                    lastSpeed = line;
                    left = a;
                    right = b;
                    return true;
                case "P":
                    if (!bPlaying || bHeld)
                    {
                        Log(line);
                    }
                    bPlaying = true;
                    bHeld = false;
                    return true;
                case "H":
                    Log(line);
                    bHeld = true;
                    left = 0;
                    right = 0;
                    return true;
                case "T":
                    Log(line);
                    bPlaying = false;
                    bHeld = false;
                    bTeleportSent = false;
                    playSeconds = 0;
                    left = 0;
                    right = 0;
                    return true;
            }
            return false;
        }

        static void Tick()
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (true)
            {
                Thread.Sleep(TickMs);
                double dt = clock.Elapsed.TotalSeconds;
                clock.Restart();
                lock (sync)
                {
                    if (!bHeld)
                    {
                        Move(dt);
                    }
                    if (bPlaying && !bHeld)
                    {
                        playSeconds += dt;
                        if (!bTeleportSent && playSeconds >= teleportAfter)
                        {
                            bTeleportSent = true;
                            Send("TP " + teleportPosition);
                            Log("teleport requested after " + playSeconds.ToString("0.0", CultureInfo.InvariantCulture) + " s of play");
                        }
                    }
                    if (bAnswered)
                    {
                        Send(Readings());
                    }
                }
            }
        }

        static void Move(double dt)
        {
            double v = (left + right) / 2.0;
            heading += (right - left) / WheelBase * dt;
            x = Math.Max(10, Math.Min(Width - 10, x + v * Math.Cos(heading) * dt));
            y = Math.Max(10, Math.Min(Depth - 10, y + v * Math.Sin(heading) * dt));
        }

        static string Readings()
        {
            int[] l = Floor(8, 5);
            int[] r = Floor(8, -5);
            int compass = ((int)Math.Round(-heading * 180 / Math.PI) % 360 + 360) % 360;
            int[] values =
            {
                Sonar(0), Sonar(Math.PI / 2), Sonar(-Math.PI / 2),
                l[0], l[1], l[2], r[0], r[1], r[2],
                compass, (int)Math.Round(x), (int)Math.Round(y),
                0, 0, 0, 0
            };
            StringBuilder line = new StringBuilder("D");
            foreach (int value in values)
            {
                line.Append(' ').Append(value.ToString(CultureInfo.InvariantCulture));
            }
            return line.ToString();
        }

        static int Sonar(double angle)
        {
            double dx = Math.Cos(heading + angle);
            double dy = Math.Sin(heading + angle);
            double tx = dx > 1e-9 ? (Width - x) / dx : dx < -1e-9 ? -x / dx : double.MaxValue;
            double ty = dy > 1e-9 ? (Depth - y) / dy : dy < -1e-9 ? -y / dy : double.MaxValue;
            return (int)Math.Round(Math.Min(255, Math.Min(tx, ty)));
        }

        static int[] Floor(double forward, double side)
        {
            double px = x + forward * Math.Cos(heading) - side * Math.Sin(heading);
            double py = y + forward * Math.Sin(heading) + side * Math.Cos(heading);
            bool bBorder = px < BorderBand || py < BorderBand || px > Width - BorderBand || py > Depth - BorderBand;
            int shade = bBorder ? 30 : 230;
            return new int[] { shade, shade, shade };
        }

        static void Send(string line)
        {
            byte[] data = Encoding.ASCII.GetBytes(line + "\n");
            try
            {
                output.Write(data, 0, data.Length);
                output.Flush();
            }
            catch (IOException)
            {
                Environment.Exit(0);
            }
        }

        static void Log(string text)
        {
            Console.Error.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + text);
        }
    }
}
