// Stands in for the 3D simulator that CSRSimForm starts and embeds in its window.
//
// Channel: one text line per UDP datagram on loopback. CSRSimForm passes "-parentHWND <handle>" and then the
// program's command line; SimPort (default 20510) and InstallRoot (default "..") are read from that program's
// own "<exe>.config". Commands arrive on SimPort and each is logged as one line to Sim.log beside this file;
// replies go to SimPort + 1, and "hello" is answered with "ready" once it listens.
// Entities: "create <name> <model file> x y z rx ry rz" keeps an entity, "pose", "speed", "frontcam" and
// "blindarea" change it, "unload" drops them all; other commands are only logged.
// Robots: entities whose model has a design <InstallRoot>/RoboLib/<model name>.RDI. Differential drive: each
// wheel moves at speed * 0.003 m/s, wheels 0.1 m apart; Rotation.Y is the heading in degrees, forward is
// (sin, cos) on x/z and turning left adds to it. A robot inside its field stays within the walls.
// Fields: a "FieldN.obj" model is a 2.4 x 1.8 m field centred at its position (none created: one at 0,0); its
// floor is Field<A + N - 1>/Background.bmp beside the model's folder, under the non-white pixels of the other
// bitmaps there, pixel px = (0.5 - x/2.4) * W, py = (0.5 - z/1.8) * H of the field's x/z. A robot is in the
// field whose centre is nearest.
// Every 50 ms, for each robot: "pose <name> x y z rx ry rz" and "sensor <name> v..." with one value per sensor
// component of its design, in component order (UltrasonicFront .. GPSY; others are not simulated), each clamped
// to the component's Min..Max:
// ultrasonic front/left/right = cm from the robot centre to the wall ahead/left/right; colour left/right R G B =
// the floor pixel 0.066 m from the centre at heading +45/-45 degrees (black off the floor); compass = heading
// 0..359; GPS x/y = cm from the field's -x/-z corner, 0 while the robot is in a blind area.
// Camera: after "frontcam <name> 1", every 200 ms "frontcam <name> <base64 PNG>": a 320 x 240 view of the
// floor seen from above, 0.05 to 0.35 m ahead of the robot and 0.4 m wide, turned with its heading.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace Sim
{
    /// <summary>
    /// Main reads the port and the RoboLib folder from the program's config file, then Run loops
    /// with no exit. Run waits on the socket until the next 50 ms tick and passes each received
    /// line to Handle, which updates the shared entity and field tables. On each tick, Drive moves
    /// every robot that has a design and Report sends its pose and sensor values, plus a camera
    /// image on every fourth tick.
    /// </summary>
    public static class Program
    {
        private const double FieldWidth = 2.4;
        private const double FieldDepth = 1.8;
        private const double SpeedScale = 0.003;
        private const double WheelBase = 0.1;
        private const double RobotRadius = 0.07;
        private const double ColorSensorRadius = 0.066;
        private const int TickMs = 50;
        private const int CameraTicks = 4;
        private const int CameraWidth = 320;
        private const int CameraHeight = 240;
        private const int NearWhite = 240;
        private const int OffFloor = unchecked((int)0xFF000000);

        private static readonly string[] SensorNames =
        {
            "UltrasonicFront", "UltrasonicLeft", "UltrasonicRight",
            "ColorLeftR", "ColorLeftG", "ColorLeftB", "ColorRightR", "ColorRightG", "ColorRightB",
            "Compass", "GPSX", "GPSY",
        };

        private static readonly Dictionary<string, Entity> entities = new Dictionary<string, Entity>();
        private static readonly Dictionary<int, Field> fields = new Dictionary<int, Field>();
        private static readonly Field noField = new Field();
        private static string roboLib;
        private static StreamWriter log;
        private static UdpClient sender;
        private static IPEndPoint programEndPoint;

        public static void Main(string[] args)
        {
            string folder = Path.GetDirectoryName(typeof(Program).Assembly.Location);
            log = new StreamWriter(new FileStream(Path.Combine(folder, "Sim.log"), FileMode.Append, FileAccess.Write, FileShare.ReadWrite));
            log.AutoFlush = true;
            string exe = args.Length > 2 ? args[2] : Path.Combine(folder, "..", "Bin", "Rescue.exe");
            int port;
            if (!int.TryParse(Setting(exe, "SimPort"), NumberStyles.Integer, CultureInfo.InvariantCulture, out port))
            {
                port = 20510;
            }
            roboLib = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(exe)), Setting(exe, "InstallRoot") ?? "..", "RoboLib");
            UdpClient listener = new UdpClient(new IPEndPoint(IPAddress.Loopback, port));
            sender = new UdpClient();
            programEndPoint = new IPEndPoint(IPAddress.Loopback, port + 1);
            Log("listening on " + port + " for " + exe + " with arguments: " + string.Join(" ", args));
            Run(listener);
        }

        private static void Run(UdpClient listener)
        {
            IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
            Stopwatch clock = Stopwatch.StartNew();
            long last = 0;
            long tick = 0;
            while (true)
            {
                long wait = last + TickMs - clock.ElapsedMilliseconds;
                if (wait > 0 && listener.Client.Poll((int)wait * 1000, SelectMode.SelectRead))
                {
                    try
                    {
                        byte[] data = listener.Receive(ref from);
                        foreach (string line in Encoding.UTF8.GetString(data).Split('\n'))
                        {
                            Handle(line.TrimEnd('\r'));
                        }
                    }
                    catch (SocketException)
                    {
                    }
                    continue;
                }
                long now = clock.ElapsedMilliseconds;
                if (now - last < TickMs)
                {
                    continue;
                }
                tick++;
                foreach (KeyValuePair<string, Entity> pair in entities)
                {
                    if (pair.Value.Sensors != null)
                    {
                        Drive(pair.Value, (now - last) / 1000.0);
                        Report(pair.Key, pair.Value, tick % CameraTicks == 0);
                    }
                }
                last = now;
            }
        }

        private static void Handle(string line)
        {
            if (line.Length == 0)
            {
                return;
            }
            Log(line);
            string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0)
            {
                return;
            }
            if (w[0] == "hello")
            {
                Send("ready");
                return;
            }
            if (w[0] == "unload")
            {
                entities.Clear();
                fields.Clear();
                return;
            }
            if (w[0] == "create" && w.Length >= 9)
            {
                Create(w);
                return;
            }
            Entity e;
            if (w.Length < 3 || !entities.TryGetValue(w[1], out e))
            {
                return;
            }
            double[] n = Numbers(w, 2);
            switch (w[0])
            {
                case "pose":
                    if (n != null && n.Length == 6)
                    {
                        e.Pose = n;
                    }
                    break;
                case "speed":
                    if (n != null && n.Length == 2)
                    {
                        e.Left = n[0];
                        e.Right = n[1];
                    }
                    break;
                case "frontcam":
                    e.FrontCam = w[2] == "1";
                    break;
                case "blindarea":
                    e.Blind = w[2] == "1";
                    break;
            }
        }

        private static void Create(string[] w)
        {
            double[] pose = Numbers(w, w.Length - 6);
            if (pose == null)
            {
                return;
            }
            string model = string.Join(" ", w, 2, w.Length - 8).Replace('\\', '/');
            Entity e = new Entity();
            e.Pose = pose;
            e.Sensors = LoadDesign(Path.Combine(roboLib, Path.GetFileNameWithoutExtension(model) + ".RDI"));
            entities[w[1]] = e;
            Match m = Regex.Match(Path.GetFileName(model), @"^Field(\d)\.obj$", RegexOptions.IgnoreCase);
            if (m.Success)
            {
                int id = m.Groups[1].Value[0] - '0';
                string dir = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(Path.GetFullPath(model))), "Field" + (char)('A' + id - 1));
                Field field = new Field();
                field.X = pose[0];
                field.Z = pose[2];
                field.Layers = LoadLayers(dir);
                fields[id] = field;
            }
        }

        private static List<int[]> LoadDesign(string file)
        {
            if (!File.Exists(file))
            {
                return null;
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            List<int[]> sensors = new List<int[]>();
            for (int kind = 0; kind < SensorNames.Length; kind++)
            {
                foreach (XmlNode c in doc.SelectNodes("//RE_Component[Component='" + SensorNames[kind] + "']"))
                {
                    sensors.Add(new[] { kind, XmlConvert.ToInt32(c["Min"].InnerText), XmlConvert.ToInt32(c["Max"].InnerText) });
                }
            }
            return sensors;
        }

        private static List<Layer> LoadLayers(string dir)
        {
            List<Layer> layers = new List<Layer>();
            if (!Directory.Exists(dir))
            {
                return layers;
            }
            List<string> files = new List<string>(Directory.GetFiles(dir, "*.bmp"));
            files.Sort((a, b) => IsBackground(a) != IsBackground(b) ? (IsBackground(a) ? -1 : 1) : string.CompareOrdinal(a, b));
            foreach (string file in files)
            {
                using (FileStream stream = File.OpenRead(file))
                using (Bitmap bmp = new Bitmap(stream))
                {
                    layers.Add(new Layer(bmp));
                }
            }
            return layers;
        }

        private static bool IsBackground(string file)
        {
            return Path.GetFileNameWithoutExtension(file).Equals("Background", StringComparison.OrdinalIgnoreCase);
        }

        private static void Drive(Entity e, double seconds)
        {
            double[] p = e.Pose;
            Field field = FieldOf(p);
            bool inside = Math.Abs(p[0] - field.X) < FieldWidth / 2 && Math.Abs(p[2] - field.Z) < FieldDepth / 2;
            double forward = (e.Left + e.Right) / 2 * SpeedScale * seconds;
            double turn = (e.Right - e.Left) * SpeedScale / WheelBase * seconds * 180 / Math.PI;
            double heading = (p[4] + turn / 2) * Math.PI / 180;
            double x = p[0] + forward * Math.Sin(heading);
            double z = p[2] + forward * Math.Cos(heading);
            if (inside)
            {
                x = Clamp(x, field.X - FieldWidth / 2 + RobotRadius, field.X + FieldWidth / 2 - RobotRadius);
                z = Clamp(z, field.Z - FieldDepth / 2 + RobotRadius, field.Z + FieldDepth / 2 - RobotRadius);
            }
            e.Pose = new[] { x, p[1], z, p[3], ((p[4] + turn) % 360 + 360) % 360, p[5] };
        }

        private static void Report(string name, Entity e, bool bCamera)
        {
            double[] p = e.Pose;
            Field field = FieldOf(p);
            StringBuilder line = new StringBuilder("pose " + name);
            foreach (double v in p)
            {
                line.Append(' ').Append(v.ToString("0.#####", CultureInfo.InvariantCulture));
            }
            Send(line.ToString());
            int left = Floor(field, Ahead(p, 45, ColorSensorRadius, 0));
            int right = Floor(field, Ahead(p, -45, ColorSensorRadius, 0));
            line = new StringBuilder("sensor " + name);
            foreach (int[] s in e.Sensors)
            {
                line.Append(' ').Append(Clamp(Reading(s[0], e, field, left, right), s[1], s[2]));
            }
            Send(line.ToString());
            if (bCamera && e.FrontCam)
            {
                Send("frontcam " + name + " " + Camera(p, field));
            }
        }

        private static int Reading(int kind, Entity e, Field field, int left, int right)
        {
            double[] p = e.Pose;
            if (kind < 3)
            {
                return WallDistance(p, field, new[] { 0, 90, -90 }[kind]);
            }
            if (kind < 9)
            {
                return ((kind < 6 ? left : right) >> (16 - 8 * ((kind - 3) % 3))) & 0xFF;
            }
            if (kind == 9)
            {
                return ((int)Math.Round(p[4]) % 360 + 360) % 360;
            }
            if (e.Blind)
            {
                return 0;
            }
            return kind == 10 ? Cm(p[0] - field.X + FieldWidth / 2) : Cm(p[2] - field.Z + FieldDepth / 2);
        }

        private static int WallDistance(double[] p, Field field, double angle)
        {
            double a = (p[4] + angle) * Math.PI / 180;
            double dx = Math.Sin(a);
            double dz = Math.Cos(a);
            double t = double.MaxValue;
            if (Math.Abs(dx) > 1e-9)
            {
                t = Math.Min(t, ((dx > 0 ? FieldWidth : -FieldWidth) / 2 - (p[0] - field.X)) / dx);
            }
            if (Math.Abs(dz) > 1e-9)
            {
                t = Math.Min(t, ((dz > 0 ? FieldDepth : -FieldDepth) / 2 - (p[2] - field.Z)) / dz);
            }
            return Cm(Math.Max(0, t));
        }

        private static string Camera(double[] p, Field field)
        {
            int[] pixels = new int[CameraWidth * CameraHeight];
            for (int v = 0; v < CameraHeight; v++)
            {
                double ahead = 0.05 + (CameraHeight - v - 0.5) / CameraHeight * 0.3;
                for (int u = 0; u < CameraWidth; u++)
                {
                    double side = (CameraWidth / 2 - u - 0.5) / CameraWidth * 0.4;
                    pixels[v * CameraWidth + u] = Floor(field, Ahead(p, 0, ahead, side));
                }
            }
            using (Bitmap bmp = new Bitmap(CameraWidth, CameraHeight, PixelFormat.Format32bppArgb))
            using (MemoryStream png = new MemoryStream())
            {
                BitmapData data = bmp.LockBits(new Rectangle(0, 0, CameraWidth, CameraHeight), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
                for (int v = 0; v < CameraHeight; v++)
                {
                    Marshal.Copy(pixels, v * CameraWidth, new IntPtr(data.Scan0.ToInt64() + (long)v * data.Stride), CameraWidth);
                }
                bmp.UnlockBits(data);
                bmp.Save(png, ImageFormat.Png);
                return Convert.ToBase64String(png.ToArray());
            }
        }

        private static double[] Ahead(double[] p, double angle, double distance, double left)
        {
            double a = (p[4] + angle) * Math.PI / 180;
            double l = (p[4] + 90) * Math.PI / 180;
            return new[] { p[0] + distance * Math.Sin(a) + left * Math.Sin(l), p[2] + distance * Math.Cos(a) + left * Math.Cos(l) };
        }

        private static int Floor(Field field, double[] xz)
        {
            if (field.Layers == null || field.Layers.Count == 0)
            {
                return OffFloor;
            }
            double x = 0.5 - (xz[0] - field.X) / FieldWidth;
            double y = 0.5 - (xz[1] - field.Z) / FieldDepth;
            if (!(x >= 0 && x < 1 && y >= 0 && y < 1))
            {
                return OffFloor;
            }
            for (int i = field.Layers.Count - 1; i > 0; i--)
            {
                int c = field.Layers[i].At(x, y);
                if (!IsBlank(c))
                {
                    return c;
                }
            }
            return field.Layers[0].At(x, y);
        }

        private static bool IsBlank(int argb)
        {
            return (argb >> 24 & 0xFF) == 0 || ((argb >> 16 & 0xFF) >= NearWhite && (argb >> 8 & 0xFF) >= NearWhite && (argb & 0xFF) >= NearWhite);
        }

        private static Field FieldOf(double[] p)
        {
            Field nearest = noField;
            double best = double.MaxValue;
            foreach (Field f in fields.Values)
            {
                double d = (p[0] - f.X) * (p[0] - f.X) + (p[2] - f.Z) * (p[2] - f.Z);
                if (d < best)
                {
                    best = d;
                    nearest = f;
                }
            }
            return nearest;
        }

        private static double[] Numbers(string[] w, int start)
        {
            double[] n = new double[w.Length - start];
            for (int i = 0; i < n.Length; i++)
            {
                if (!double.TryParse(w[start + i], NumberStyles.Float, CultureInfo.InvariantCulture, out n[i]))
                {
                    return null;
                }
            }
            return n;
        }

        private static string Setting(string exe, string key)
        {
            string config = exe + ".config";
            if (!File.Exists(config))
            {
                return null;
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(config);
            XmlElement add = (XmlElement)doc.SelectSingleNode("/configuration/appSettings/add[@key='" + key + "']");
            return add == null ? null : add.GetAttribute("value");
        }

        private static int Cm(double metres)
        {
            return (int)Math.Round(metres * 100);
        }

        private static double Clamp(double v, double min, double max)
        {
            return v < min ? min : v > max ? max : v;
        }

        private static int Clamp(int v, int min, int max)
        {
            return v < min ? min : v > max ? max : v;
        }

        private static void Send(string line)
        {
            byte[] data = Encoding.UTF8.GetBytes(line);
            try
            {
                sender.Send(data, data.Length, programEndPoint);
            }
            catch (SocketException)
            {
            }
        }

        private static void Log(string text)
        {
            log.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) + " " + text);
        }

        private sealed class Entity
        {
            public double[] Pose;
            public double Left;
            public double Right;
            public bool FrontCam;
            public bool Blind;
            public List<int[]> Sensors;
        }

        private sealed class Field
        {
            public double X;
            public double Z;
            public List<Layer> Layers;
        }

        private sealed class Layer
        {
            private readonly int width;
            private readonly int height;
            private readonly int[] pixels;

            public Layer(Bitmap source)
            {
                width = source.Width;
                height = source.Height;
                pixels = new int[width * height];
                using (Bitmap argb = new Bitmap(width, height, PixelFormat.Format32bppArgb))
                {
                    using (Graphics g = Graphics.FromImage(argb))
                    {
                        g.CompositingMode = CompositingMode.SourceCopy;
                        g.InterpolationMode = InterpolationMode.NearestNeighbor;
                        g.PixelOffsetMode = PixelOffsetMode.Half;
                        g.DrawImage(source, new Rectangle(0, 0, width, height));
                    }
                    BitmapData data = argb.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                    for (int y = 0; y < height; y++)
                    {
                        Marshal.Copy(new IntPtr(data.Scan0.ToInt64() + (long)y * data.Stride), pixels, y * width, width);
                    }
                    argb.UnlockBits(data);
                }
            }

            public int At(double x, double y)
            {
                return pixels[(int)(y * height) * width + (int)(x * width)];
            }
        }
    }
}
