/*
 * Models scene objects that live in an external simulator and are driven by space-separated text
 * lines sent through MSG_Manager. CLR_Entity is the base: it keeps name, position and rotation
 * locally and prefixes every command with its verb and tokenised name.
 * DIY_WheelWithArm_RobotEntity adds sensor, pose and camera updates parsed from simulator lines,
 * and runs a native AI library on each tick. WheelBot_Real talks to a physical robot over a serial
 * port or terminal device, using a handshake and a listener thread. IAgent wanders the field while
 * avoiding other moving objects, and the remaining classes send activation and camera commands.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Runtime.InteropServices;
using System.Text;
using CS.Base.Doc;
using CS.Base.RobotDesign;
using CS.Math3D;
using ZALVETIA.Rescue.Lib.ImageProcess;

namespace ZALVETIA.Rescue.Lib
{
    /// <summary>
    /// Several names share a value, so Super_Copper and GREENSUPERGEM are both 3, and ToString on
    /// such a value may give either name.
    /// </summary>
    public enum GemType
    {
        REDGEM = 0,
        GREENGEM = 1,
        BLUEGEM = 2,
        GREENSUPERGEM = 3,
        Super_Copper = 3,
        REDSUPERGEM = 4,
        Super_Silver = 4,
        GREENGEMS = 5,
        Super_Diamond = 5,
        REDGEMS = 6,
        Super_Gold = 6,
    }

    public class CLR_Entity
    {
        /// <summary>
        /// Never null: the setter turns null into an empty string before WireName tokenises it.
        /// </summary>
        private string name = "";
        private bool bCreated;
        /// <summary>
        /// Show times given before Create are kept and sent right after the create command; show
        /// times given after Create are sent at once.
        /// </summary>
        private bool bShowTimeSet;
        private int appearTime;
        private int disappearTime;

        public string Name
        {
            get { return name; }
            set { name = value ?? ""; }
        }

        public Vector3 Position { get; protected set; }

        public Vector3 Rotation { get; protected set; }

        /// <summary>
        /// The name as MSG_Manager.Token renders it for the wire; robots are looked up by this form
        /// when simulator lines come back.
        /// </summary>
        protected string WireName
        {
            get { return MSG_Manager.Token(name); }
        }

        /// <summary>
        /// Local state is set before the create line goes out, and OnCreated runs last, so
        /// subclasses see the final Name and pose.
        /// </summary>
        public void Create(string objFile, string name, Vector3 pos, Vector3 rot)
        {
            Name = name;
            Position = pos;
            Rotation = rot;
            bCreated = true;
            SendCommand("create", objFile, pos, rot);
            if (bShowTimeSet)
            {
                SendShowTime();
            }
            OnCreated();
        }

        public void SetShowTime(int appear, int disappear)
        {
            appearTime = appear;
            disappearTime = disappear;
            bShowTimeSet = true;
            if (bCreated)
            {
                SendShowTime();
            }
        }

        /// <summary>
        /// Updates the local pose before sending, so Position and Rotation reflect the request; for
        /// robots, the next pose line from the simulator overwrites them.
        /// </summary>
        public virtual void SetPose(Vector3 pos, Vector3 rot)
        {
            Position = pos;
            Rotation = rot;
            SendCommand("pose", pos, rot);
        }

        public void SetRobots(DIY_WheelWithArm_RobotEntity blue, DIY_WheelWithArm_RobotEntity red)
        {
            // A missing robot is sent as "-".
            string blueName = blue == null ? "-" : MSG_Manager.Token(blue.Name);
            string redName = red == null ? "-" : MSG_Manager.Token(red.Name);
            SendCommand("robots", blueName, redName);
        }

        protected virtual void OnCreated()
        {
        }

        /// <summary>
        /// Every line has the shape verb, wire name, values; SendCommand("pose", p, r) passes
        /// "pose", the name, p and r to MSG_Manager.Line.
        /// </summary>
        protected void SendCommand(string command, params object[] values)
        {
            object[] parts = new object[values.Length + 2];
            parts[0] = command;
            parts[1] = WireName;
            Array.Copy(values, 0, parts, 2, values.Length);
            MSG_Manager.Send(MSG_Manager.Line(parts));
        }

        private void SendShowTime()
        {
            SendCommand("showtime", appearTime, disappearTime);
        }
    }

    public class RulePos
    {
        public RulePos(Vector3 left, Vector3 right)
        {
            Left_CS_Pos = left;
            Right_CS_Pos = right;
        }

        public Vector3 Left_CS_Pos { get; private set; }

        public Vector3 Right_CS_Pos { get; private set; }
    }

    public class BotPara
    {
        public BotPara()
        {
            Name = "";
            SpeedRatio = 1f;
        }

        public string Name { get; set; }

        public float SpeedRatio { get; set; }
    }

    public class DIY_WheelWithArm_RobotEntity : CLR_Entity
    {
        /// <summary>
        /// Stages of the deposit cycle that ExeAI moves through.
        /// </summary>
        public enum SearchState
        {
            STATE_SEARCHING,
            STATE_UNLOADING_OBJECT,
            STATE_UNLOADED_OBJECT,
        }

        /// <summary>
        /// The unload points lie this far from the centre, at 45 degrees on either side of the
        /// heading, as computed by Corner.
        /// </summary>
        private const double CornerRadius = 0.066;
        private const double CornerAngle = 45.0;
        private const string AIEntryPoint = "AI_Run";
        /// <summary>
        /// Length of the inline arrays in AIInput; SizeConst reuses this constant, so the two stay
        /// in step.
        /// </summary>
        private const int AIMaxSensors = 32;
        private const int AIDebugSize = 1024;
        /// <summary>
        /// Action codes the AI returns. The deposit completes after the AI has asked for
        /// AIDepositSeconds seconds while stopped.
        /// </summary>
        private const int AIActionCollect = 1;
        private const int AIActionDeposit = 2;
        private const int AIDepositSeconds = 2;

        /// <summary>
        /// Created robots keyed by wire name, so the one shared simulator handler can route each
        /// line; every access locks the dictionary itself.
        /// </summary>
        private static readonly Dictionary<string, DIY_WheelWithArm_RobotEntity> robots = new Dictionary<string, DIY_WheelWithArm_RobotEntity>();

        /// <summary>
        /// Guards sensorData, which the simulator handler writes and GetData reads.
        /// </summary>
        private readonly object dataSync = new object();
        private int[] sensorData;
        /// <summary>
        /// Written by ExeAI and read through GetTeleport; volatile so a read from another thread
        /// sees the latest value.
        /// </summary>
        private volatile int teleport;
        private bool bBlindArea;
        private bool bFrontCam;
        private Bitmap frontCam;
        private Bitmap frontCamCoded;
        /// <summary>
        /// Remembers which raw frame frontCamCoded was made from, so colour coding runs once per
        /// new frame.
        /// </summary>
        private Bitmap frontCamCodedFrom;
        private float speedRatio = 1f;
        private int leftSpeed;
        private int rightSpeed;
        /// <summary>
        /// 0 gives the AI no pose, any positive value gives its own pose, and 2 also gives the
        /// opponent and super object.
        /// </summary>
        private int aiPoseUpdateMode;
        private int superObjX;
        private int superObjZ;
        private Vector3 fieldOffset;
        private DIY_WheelWithArm_RobotEntity opponent;
        private bool bUpdateInfoForOpponent;
        private RE_Interface design;
        /// <summary>
        /// Component IDs found in the loaded design, in ascending order, passed to the AI beside
        /// the sensor values.
        /// </summary>
        private int[] sensorComponents = new int[0];
        private IntPtr aiModule = IntPtr.Zero;
        private AIRun aiRun;
        private string aiDebugInfo = "";
        private int depositStart;
        private bool bDeposited;

        /// <summary>
        /// Signature of the AI_Run export: input is passed by reference and read-only, output is
        /// filled by the library, using the cdecl convention.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void AIRun([In] ref AIInput input, ref AIOutput output);

        /// <summary>
        /// The layout must match the native struct field for field. Both arrays are inline and must
        /// hold exactly AIMaxSensors ints when marshalled, which ExeAI provides.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct AIInput
        {
            public int Time;
            public int World;
            public int SensorCount;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = AIMaxSensors)]
            public int[] SensorID;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = AIMaxSensors)]
            public int[] Sensor;
            public int PoseValid;
            public int PositionX;
            public int PositionY;
            public int Heading;
            public int OpponentValid;
            public int OpponentX;
            public int OpponentY;
            public int SuperObjX;
            public int SuperObjY;
        }

        /// <summary>
        /// Debug is an inline ANSI buffer of AIDebugSize bytes, turned back into a string after the
        /// call.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private struct AIOutput
        {
            public int LeftSpeed;
            public int RightSpeed;
            public int Action;
            public int Teleport;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = AIDebugSize)]
            public string Debug;
        }

        /// <summary>
        /// Windows loader functions used to load the AI library, find its entry point and release
        /// it.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern IntPtr LoadLibrary(string file);

        [DllImport("kernel32.dll")]
        private static extern IntPtr GetProcAddress(IntPtr module, string name);

        [DllImport("kernel32.dll")]
        private static extern bool FreeLibrary(IntPtr module);

        /// <summary>
        /// Registered once per process, so every simulator line passes through OnSimulatorLine
        /// however many robots exist.
        /// </summary>
        static DIY_WheelWithArm_RobotEntity()
        {
            MSG_Manager.Received += OnSimulatorLine;
        }

        public DIY_WheelWithArm_RobotEntity()
        {
            // Starts without a colour-range file; OnCreated replaces this processor with one named
            // after the robot.
            ImageProc = new ImageProcessor(null);
        }

        public SearchState RobSearchState { get; private set; }

        public ImageProcessor ImageProc { get; private set; }

        /// <summary>
        /// With colour coding on, the coded image is built lazily and cached per raw frame;
        /// otherwise the raw frame is returned.
        /// </summary>
        public Bitmap FrontCamBMP
        {
            get
            {
                // Read once into a local so a frame arriving from the simulator handler during
                // this getter does not change which bitmap is coded.
                Bitmap bmp = frontCam;
                if (bmp == null || !ImageProc.bColorCodedImage)
                {
                    return bmp;
                }
                if (frontCamCodedFrom != bmp)
                {
                    frontCamCoded = ImageProc.ColorCode(bmp);
                    frontCamCodedFrom = bmp;
                }
                return frontCamCoded;
            }
            private set
            {
                frontCam = value;
            }
        }

        public float SpeedRatio
        {
            get
            {
                return speedRatio;
            }
            set
            {
                // A new ratio is sent at once only while the robot is moving, since a zero speed
                // stays zero when scaled.
                if (value == speedRatio)
                {
                    return;
                }
                speedRatio = value;
                if (leftSpeed != 0 || rightSpeed != 0)
                {
                    SendSpeed();
                }
            }
        }

        public bool bShowFrontCam
        {
            set
            {
                // The frontcam command is sent only on an actual change; the same holds for
                // bInBlindArea below.
                if (value == bFrontCam)
                {
                    return;
                }
                bFrontCam = value;
                SendCommand("frontcam", value);
            }
        }

        public bool bInBlindArea
        {
            get
            {
                return bBlindArea;
            }
            set
            {
                if (value == bBlindArea)
                {
                    return;
                }
                bBlindArea = value;
                SendCommand("blindarea", value);
            }
        }

        public RulePos RulePos_Unload
        {
            // Two points to the left and right of the heading, each CornerRadius from the centre.
            get { return new RulePos(Corner(CornerAngle), Corner(-CornerAngle)); }
        }

        public RE_Interface Get_RE_Interface()
        {
            return design;
        }

        public void LoadDesign(string file)
        {
            // Sensor IDs are recomputed from the new design straight away.
            design = (RE_Interface)CLR.Archive.Load_XMLObj(file, typeof(RE_Interface));
            sensorComponents = SensorComponents(design);
        }

        /// <summary>
        /// Scans component IDs 25 through 52 and keeps those present in the design, so a design
        /// holding only 30 and 41 gives {30, 41}. WheelBot_Real shares this method.
        /// </summary>
        internal static int[] SensorComponents(RE_Interface design)
        {
            List<int> ids = new List<int>();
            for (int id = 25; id < 53; id++)
            {
                if (DIY_Helper.FindComponent(design, (COMPONENT_ENUM)id) != null)
                {
                    ids.Add(id);
                }
            }
            return ids.ToArray();
        }

        /// <summary>
        /// Returns a copy taken under the lock; until the first sensor line arrives it returns
        /// false with an empty array.
        /// </summary>
        public bool GetData(out int[] values)
        {
            lock (dataSync)
            {
                if (sensorData == null)
                {
                    values = new int[0];
                    return false;
                }
                values = (int[])sensorData.Clone();
                return true;
            }
        }

        public void SetData(int[] values)
        {
            lock (dataSync)
            {
                // Stores a copy, so the caller may reuse its array; null clears the data.
                sensorData = values == null ? null : (int[])values.Clone();
            }
        }

        public void StartSearch()
        {
            RobSearchState = SearchState.STATE_SEARCHING;
            SendCommand("search");
        }

        public int GetTeleport()
        {
            return teleport;
        }

        /// <summary>
        /// Stores the unscaled speeds and sends them scaled by SpeedRatio.
        /// </summary>
        public void SetSpeed(int left, int right, bool b)
        {
            leftSpeed = left;
            rightSpeed = right;
            SendSpeed();
        }

        /// <summary>
        /// Any loaded AI is released first, so a failed load leaves the robot with none. The
        /// library must export AI_Run; if it does not, it is freed again and false is returned.
        /// </summary>
        public bool LoadAI(string file)
        {
            UnLoadAI();
            if (string.IsNullOrEmpty(file) || !File.Exists(file))
            {
                return false;
            }
            // Backslashes become the platform separator, and the path is made absolute before
            // loading.
            IntPtr module = LoadLibrary(Path.GetFullPath(file.Replace('\\', Path.DirectorySeparatorChar)));
            if (module == IntPtr.Zero)
            {
                return false;
            }
            IntPtr entry = GetProcAddress(module, AIEntryPoint);
            if (entry == IntPtr.Zero)
            {
                FreeLibrary(module);
                return false;
            }
            aiModule = module;
            aiRun = (AIRun)Marshal.GetDelegateForFunctionPointer(entry, typeof(AIRun));
            aiDebugInfo = "";
            return true;
        }

        /// <summary>
        /// Does nothing until LoadAI has succeeded. It builds AIInput from the latest sensors and
        /// pose, calls the library, then applies speed, deposit state, teleport and debug text from
        /// the output.
        /// </summary>
        public void ExeAI(int seconds, int a, int world)
        {
            if (aiRun == null)
            {
                return;
            }
            int[] values;
            GetData(out values);
            AIInput input = new AIInput();
            input.Time = seconds;
            input.World = world;
            input.SensorID = new int[AIMaxSensors];
            input.Sensor = new int[AIMaxSensors];
            // At most 32 sensor values and IDs are passed; extra ones are dropped and unused slots
            // stay zero.
            input.SensorCount = Math.Min(values.Length, AIMaxSensors);
            Array.Copy(values, input.Sensor, input.SensorCount);
            Array.Copy(sensorComponents, input.SensorID, Math.Min(sensorComponents.Length, AIMaxSensors));
            // Inside a blind area the pose is withheld and PoseValid stays 0.
            if (aiPoseUpdateMode > 0 && !bBlindArea)
            {
                input.PoseValid = 1;
                // Converts to centimetres relative to the field offset, with X mirrored: offset X
                // 1.0 and position X 0.25 give PositionX 75, and position Z 0.4 against offset Z
                // 0.1 gives PositionY 30.
                input.PositionX = (int)Math.Round((fieldOffset.X - Position.X) * 100);
                input.PositionY = (int)Math.Round((Position.Z - fieldOffset.Z) * 100);
                // Keeps the heading in 0..359: Rotation.Y -90 rounds to -90, -90 % 360 is -90,
                // adding 360 gives 270, and 270 % 360 stays 270.
                input.Heading = ((int)Math.Round(Rotation.Y) % 360 + 360) % 360;
                if (aiPoseUpdateMode == 2)
                {
                    if (opponent != null && bUpdateInfoForOpponent)
                    {
                        input.OpponentValid = 1;
                        input.OpponentX = (int)Math.Round((fieldOffset.X - opponent.Position.X) * 100);
                        input.OpponentY = (int)Math.Round((opponent.Position.Z - fieldOffset.Z) * 100);
                    }
                    // The stored z value goes into SuperObjY.
                    input.SuperObjX = superObjX;
                    input.SuperObjY = superObjZ;
                }
            }
            AIOutput output = new AIOutput();
            aiRun(ref input, ref output);
            // Only changes are sent, so the same speed line is not repeated every tick.
            if (output.LeftSpeed != leftSpeed || output.RightSpeed != rightSpeed)
            {
                SetSpeed(output.LeftSpeed, output.RightSpeed, false);
            }
            // A deposit takes two steps. The first tick with the deposit action while stopped
            // enters UNLOADING_OBJECT and stores the time. Once the AI is still asking
            // AIDepositSeconds later, the state becomes UNLOADED_OBJECT and bDeposited blocks a
            // repeat; starting at 10 s, it completes on the first tick at or after 12 s.
            if (output.Action == AIActionDeposit && leftSpeed == 0 && rightSpeed == 0 && !bDeposited)
            {
                if (RobSearchState == SearchState.STATE_SEARCHING)
                {
                    RobSearchState = SearchState.STATE_UNLOADING_OBJECT;
                    depositStart = seconds;
                }
                else if (RobSearchState == SearchState.STATE_UNLOADING_OBJECT && seconds - depositStart >= AIDepositSeconds)
                {
                    RobSearchState = SearchState.STATE_UNLOADED_OBJECT;
                    bDeposited = true;
                }
            }
            else if (output.Action == AIActionCollect || RobSearchState == SearchState.STATE_UNLOADING_OBJECT)
            {
                StartSearch();
            }
            // Any other action clears bDeposited, so a later deposit request can start a new
            // cycle.
            if (output.Action != AIActionDeposit)
            {
                bDeposited = false;
            }
            teleport = output.Teleport;
            aiDebugInfo = output.Debug ?? "";
        }

        /// <summary>
        /// Also resets teleport and the deposit cycle, and sends a search command if the robot was
        /// not already searching.
        /// </summary>
        public void UnLoadAI()
        {
            if (aiModule != IntPtr.Zero)
            {
                FreeLibrary(aiModule);
            }
            aiModule = IntPtr.Zero;
            aiRun = null;
            teleport = 0;
            bDeposited = false;
            if (RobSearchState != SearchState.STATE_SEARCHING)
            {
                StartSearch();
            }
        }

        public string GetDebugInfo()
        {
            return aiDebugInfo;
        }

        public void SetAIPoseUpdate(int mode)
        {
            aiPoseUpdateMode = mode;
        }

        public void SetSuperObj(int x, int y, int z)
        {
            // Only x and z are stored; ExeAI passes them as SuperObjX and SuperObjY in mode 2.
            superObjX = x;
            superObjZ = z;
        }

        public void SetFieldOffset(Vector3 offset)
        {
            fieldOffset = offset;
        }

        public BotPara GetBotPara()
        {
            BotPara para = new BotPara();
            para.Name = Name;
            para.SpeedRatio = SpeedRatio;
            return para;
        }

        public void SetOpponentRob(DIY_WheelWithArm_RobotEntity robot)
        {
            opponent = robot;
        }

        public void SetUpdateInfo_ForOppoRob(bool bUpdate)
        {
            bUpdateInfoForOpponent = bUpdate;
        }

        protected override void OnCreated()
        {
            // Registering here rather than in the constructor means only created robots receive
            // simulator lines; a later robot with the same wire name replaces the earlier one in
            // the lookup.
            ImageProc = new ImageProcessor(CSF.Get(CSFolder.CurUser) + MSG_Manager.Token(Name) + "_ColorRanges.xml");
            lock (robots)
            {
                robots[WireName] = this;
            }
        }

        /// <summary>
        /// Lines read "verb name values...". Lines with fewer than three parts or an unknown name
        /// are ignored, and the lookup lock is released before the robot handles the line.
        /// </summary>
        private static void OnSimulatorLine(string line)
        {
            string[] parts = line.Split(' ');
            DIY_WheelWithArm_RobotEntity robot;
            lock (robots)
            {
                if (parts.Length < 3 || !robots.TryGetValue(parts[1], out robot))
                {
                    return;
                }
            }
            switch (parts[0])
            {
                case "pose":
                    robot.ReportedPose(parts);
                    break;
                case "sensor":
                    robot.ReportedData(parts);
                    break;
                case "frontcam":
                    robot.ReportedFrontCam(parts[2]);
                    break;
            }
        }

        /// <summary>
        /// Needs exactly six invariant-culture numbers: position x y z, then rotation x y z. A
        /// wrong count or any parse failure drops the whole line and keeps the last pose.
        /// </summary>
        private void ReportedPose(string[] parts)
        {
            float[] v = new float[6];
            if (parts.Length != v.Length + 2)
            {
                return;
            }
            for (int i = 0; i < v.Length; i++)
            {
                if (!float.TryParse(parts[i + 2], NumberStyles.Float, CultureInfo.InvariantCulture, out v[i]))
                {
                    return;
                }
            }
            Position = new Vector3(v[0], v[1], v[2]);
            Rotation = new Vector3(v[3], v[4], v[5]);
        }

        private void ReportedData(string[] parts)
        {
            // Every value after the name must parse, or the whole reading is dropped and the
            // previous data kept.
            int[] values = new int[parts.Length - 2];
            for (int i = 0; i < values.Length; i++)
            {
                if (!int.TryParse(parts[i + 2], NumberStyles.Integer, CultureInfo.InvariantCulture, out values[i]))
                {
                    return;
                }
            }
            SetData(values);
        }

        /// <summary>
        /// The image arrives base64-encoded in one token. A copy is made so the kept bitmap does
        /// not depend on the disposed stream; bad base64 or image data is ignored and the last
        /// frame stays.
        /// </summary>
        private void ReportedFrontCam(string base64)
        {
            try
            {
                using (MemoryStream stream = new MemoryStream(Convert.FromBase64String(base64)))
                using (Bitmap png = new Bitmap(stream))
                {
                    FrontCamBMP = new Bitmap(png);
                }
            }
            catch (FormatException)
            {
            }
            catch (ArgumentException)
            {
            }
        }

        private void SendSpeed()
        {
            // Speeds are multiplied by SpeedRatio as floats, so 100 with ratio 0.5 is sent as 50.
            SendCommand("speed", leftSpeed * speedRatio, rightSpeed * speedRatio);
        }

        /// <summary>
        /// Offsets the centre by CornerRadius along angle plus heading in degrees, using sin for X
        /// and cos for Z; at heading 0 and angle 45 this adds about 0.0467 to both X and Z.
        /// </summary>
        private Vector3 Corner(double angle)
        {
            double radians = (angle + Rotation.Y) * Math.PI / 180.0;
            return new Vector3(
                Position.X + (float)(CornerRadius * Math.Sin(radians)),
                Position.Y,
                Position.Z + (float)(CornerRadius * Math.Cos(radians)));
        }
    }

    public class WheelBot_Real : CLR_Entity
    {
        /// <summary>
        /// The read and write timeouts keep Listen and Write from blocking indefinitely,
        /// AnswerTimeoutMs bounds the handshake, and MaxLineLength caps the characters kept per
        /// incoming line.
        /// </summary>
        private const int WriteTimeoutMs = 200;
        private const int ReadTimeoutMs = 200;
        private const int AnswerTimeoutMs = 2000;
        private const int MaxLineLength = 512;

        /// <summary>
        /// Set by the listener when the handshake reply arrives; Connect waits on it.
        /// </summary>
        private readonly System.Threading.ManualResetEvent answered = new System.Threading.ManualResetEvent(false);
        private SerialPort port;
        /// <summary>
        /// Non-null while connected. A listener keeps running only while this still refers to the
        /// stream it was started for, so clearing it in Close stops the listener.
        /// </summary>
        private volatile Stream link;
        private Stream input;
        private string portName = "";
        private int robotID;
        private string lastSpeedLine;
        /// <summary>
        /// Replaced whole by the listener on each D line; volatile so readers see the newest array.
        /// </summary>
        private volatile int[] sensorValues;
        private volatile int teleport;
        private RE_Interface design;
        private int[] sensorComponents;

        public WheelBot_Real(string nickname, int myID)
        {
            this.nickname = nickname;
            MyID = myID;
            Name = nickname;
        }

        public string nickname { get; private set; }

        public int MyID { get; private set; }

        public bool bConnected
        {
            get { return link != null; }
        }

        /// <summary>
        /// Closes any previous link, then tries a SerialPort and falls back to a Unix device file.
        /// It starts the listener, writes "I &lt;robotID&gt;" and waits up to AnswerTimeoutMs for
        /// "OK I &lt;robotID&gt;"; with no answer the link is closed and false returned.
        /// </summary>
        public bool Connect(CS.Device.ComPortPara p, int robotID)
        {
            Close();
            if (p == null || string.IsNullOrEmpty(p.PortName))
            {
                return false;
            }
            Stream output = OpenSerialPort(p) ?? OpenTerminalDevice(p.PortName, FileAccess.Write);
            if (output == null)
            {
                return false;
            }
            // port is set only by a successful OpenSerialPort. A SerialPort stream serves both
            // directions, while a device file needs a second, read-only stream.
            input = port != null ? output : OpenTerminalDevice(p.PortName, FileAccess.Read);
            link = output;
            if (input == null)
            {
                Close();
                return false;
            }
            portName = p.PortName;
            this.robotID = robotID;
            // Sensor IDs come from a fixed design file in the robot library; without that file,
            // GetData returns the raw received values.
            design = (RE_Interface)CLR.Archive.Load_XMLObj(CSF.Get(CSFolder.RoboLibRoot) + "CsBot.RDI", typeof(RE_Interface));
            sensorComponents = design == null ? null : DIY_WheelWithArm_RobotEntity.SensorComponents(design);
            string hello = "I " + robotID.ToString(CultureInfo.InvariantCulture);
            // Captured locally so the listener keeps its own stream even after Close clears input.
            Stream source = input;
            answered.Reset();
            // The listener starts before the greeting is written, so the reply cannot arrive
            // unread.
            System.Threading.Thread listener = new System.Threading.Thread(() => Listen(source, output, hello));
            listener.IsBackground = true;
            listener.Start();
            Write(hello + "\n");
            if (!answered.WaitOne(AnswerTimeoutMs))
            {
                Close();
                return false;
            }
            // Can still be false if the listener or a failed write closed the link right after the
            // answer.
            return bConnected;
        }

        /// <summary>
        /// Clears the fields first so Write and the listener stop using the link, then closes the
        /// underlying objects. It returns 0 when there was nothing to close or closing worked, and
        /// 1 when closing threw an IOException.
        /// </summary>
        public int Close()
        {
            Stream closingLink = link;
            Stream closingInput = input;
            SerialPort closingPort = port;
            link = null;
            input = null;
            port = null;
            lastSpeedLine = null;
            sensorValues = null;
            teleport = 0;
            if (closingLink == null)
            {
                return 0;
            }
            try
            {
                // Closing the SerialPort closes its BaseStream, which serves as both link and
                // input in that case.
                if (closingPort != null)
                {
                    closingPort.Close();
                }
                else
                {
                    if (closingInput != null)
                    {
                        closingInput.Close();
                    }
                    closingLink.Close();
                }
                return 0;
            }
            catch (IOException)
            {
                return 1;
            }
        }

        public string GetID()
        {
            return portName + " ID " + robotID.ToString(CultureInfo.InvariantCulture);
        }

        public void SetSpeed(int left, int right)
        {
            // Kept so ReSendCmd can repeat it; SetSpeed(50, -50) sends "S 50 -50".
            lastSpeedLine = "S " + left.ToString(CultureInfo.InvariantCulture) + " " + right.ToString(CultureInfo.InvariantCulture) + "\n";
            Write(lastSpeedLine);
        }

        public void Play()
        {
            // Play and Stop both clear any teleport reported earlier.
            teleport = 0;
            Write("P\n");
        }

        public void Pause()
        {
            Write("H\n");
        }

        public void Stop()
        {
            teleport = 0;
            Write("T\n");
        }

        public void ReSendCmd()
        {
            if (lastSpeedLine != null)
            {
                Write(lastSpeedLine);
            }
        }

        public int GetTeleport()
        {
            return teleport;
        }

        public bool GetData(out int[] values)
        {
            int[] received = sensorValues;
            if (received == null)
            {
                values = new int[0];
                return false;
            }
            int[] ids = sensorComponents;
            if (ids == null)
            {
                values = (int[])received.Clone();
                return true;
            }
            // Values are arranged by the design's sensor IDs, with ID 25 at received index 0. For
            // IDs {30, 41} the result is received[5] and received[16], or 0 where the robot sent
            // fewer values.
            values = new int[ids.Length];
            for (int i = 0; i < ids.Length; i++)
            {
                values[i] = ids[i] - 25 < received.Length ? received[ids[i] - 25] : 0;
            }
            return true;
        }

        public RE_Interface Get_RE_Interface()
        {
            return design;
        }

        /// <summary>
        /// port is assigned only after Open succeeds. On any caught failure the half-made port is
        /// disposed and null returned, so Connect can try the device file.
        /// </summary>
        private Stream OpenSerialPort(CS.Device.ComPortPara p)
        {
            SerialPort candidate = null;
            try
            {
                candidate = new SerialPort(p.PortName, p.BaudRate);
                candidate.WriteTimeout = WriteTimeoutMs;
                candidate.ReadTimeout = ReadTimeoutMs;
                candidate.Open();
                port = candidate;
                return candidate.BaseStream;
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
            catch (ArgumentException)
            {
            }
            catch (InvalidOperationException)
            {
            }
            if (candidate != null)
            {
                candidate.Dispose();
            }
            return null;
        }

        /// <summary>
        /// Only on Unix and for an existing path; FileShare.ReadWrite lets the separate read and
        /// write streams open the same device.
        /// </summary>
        private static Stream OpenTerminalDevice(string name, FileAccess access)
        {
            if (Environment.OSVersion.Platform != PlatformID.Unix || !File.Exists(name))
            {
                return null;
            }
            try
            {
                return new FileStream(name, FileMode.Open, access, FileShare.ReadWrite);
            }
            catch (IOException)
            {
                return null;
            }
            catch (UnauthorizedAccessException)
            {
                return null;
            }
        }

        /// <summary>
        /// Builds lines ending at "\n", drops "\r" and keeps at most MaxLineLength characters of
        /// each. Until the handshake reply arrives, all other lines are ignored; after that each
        /// line goes to Take. Read timeouts retry, while end of stream or a read error ends the
        /// loop. The link is closed only if it still belongs to this listener, so a newer Connect
        /// is not disturbed.
        /// </summary>
        private void Listen(Stream source, Stream owner, string hello)
        {
            byte[] buffer = new byte[256];
            StringBuilder line = new StringBuilder();
            bool bAnswered = false;
            while (link == owner)
            {
                int count;
                try
                {
                    count = source.Read(buffer, 0, buffer.Length);
                }
                catch (TimeoutException)
                {
                    continue;
                }
                catch (IOException)
                {
                    count = 0;
                }
                catch (InvalidOperationException)
                {
                    count = 0;
                }
                catch (ArgumentNullException)
                {
                    // Mono's FileStream, closed by Close() while this read waits, fails so once data arrives.
                    count = 0;
                }
                if (count <= 0)
                {
                    break;
                }
                for (int i = 0; i < count; i++)
                {
                    // Each byte becomes one character, so only ASCII text arrives intact.
                    char c = (char)buffer[i];
                    if (c != '\n')
                    {
                        if (c != '\r' && line.Length < MaxLineLength)
                        {
                            line.Append(c);
                        }
                        continue;
                    }
                    string text = line.ToString();
                    line.Length = 0;
                    if (bAnswered)
                    {
                        Take(text);
                    }
                    else if (text == "OK " + hello)
                    {
                        bAnswered = true;
                        answered.Set();
                    }
                }
            }
            if (link == owner)
            {
                Close();
            }
        }

        /// <summary>
        /// Lines are a letter code followed by integers, and any non-integer drops the line. "D"
        /// replaces the sensor values, "TP n" with n above 0 sets teleport, and other codes are
        /// ignored.
        /// </summary>
        private void Take(string text)
        {
            string[] parts = text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length < 2)
            {
                return;
            }
            int[] numbers = new int[parts.Length - 1];
            for (int i = 1; i < parts.Length; i++)
            {
                if (!int.TryParse(parts[i], NumberStyles.Integer, CultureInfo.InvariantCulture, out numbers[i - 1]))
                {
                    return;
                }
            }
            if (parts[0] == "D")
            {
                sensorValues = numbers;
            }
            else if (parts[0] == "TP" && numbers.Length == 1 && numbers[0] > 0)
            {
                teleport = numbers[0];
            }
        }

        /// <summary>
        /// A timeout drops only this line; IO or state errors close the link, which also stops the
        /// listener.
        /// </summary>
        private void Write(string line)
        {
            Stream target = link;
            if (target == null)
            {
                return;
            }
            // ASCII matches the one-byte-per-character parsing in Listen.
            byte[] data = Encoding.ASCII.GetBytes(line);
            try
            {
                target.Write(data, 0, data.Length);
                target.Flush();
            }
            catch (TimeoutException)
            {
            }
            catch (IOException)
            {
                Close();
            }
            catch (InvalidOperationException)
            {
                Close();
            }
        }
    }

    public class IAgent : CLR_Entity
    {
        /// <summary>
        /// Distance moved per Move call, the margin kept from the field edge, the clearance from
        /// other moving objects, and how many random start points are tried.
        /// </summary>
        private const float Step = 0.004f;
        private const float Margin = 0.1f;
        private const float AvoidDistance = 0.2f;
        private const int PlacingTries = 50;

        /// <summary>
        /// Shared by all agents, so agents created in quick succession do not draw the same random
        /// sequence.
        /// </summary>
        private static readonly Random random = new Random();

        private readonly FieldDesigner field;
        private readonly Vector3 startPos;
        private readonly Vector3 startRot;
        private List<CLR_Entity> movingObjs;

        /// <summary>
        /// The start pose is chosen before Create so the object appears there, with a random
        /// heading and a unique IA_ name; ResetPose returns to it.
        /// </summary>
        public IAgent(string objFile, FieldDesigner field, List<CLR_Entity> movingObjs)
        {
            this.field = field;
            this.movingObjs = movingObjs;
            startPos = FindStartPosition();
            startRot = new Vector3(0, (float)(random.NextDouble() * 360.0), 0);
            Create(objFile, "IA_" + Guid.NewGuid().ToString("N"), startPos, startRot);
        }

        public void SetMovingObjs(List<CLR_Entity> movingObjs)
        {
            this.movingObjs = movingObjs;
        }

        /// <summary>
        /// Tries one step along the heading. If the step would leave the field, the heading is
        /// reflected instead: an X crossing mirrors 30 to 330, and a Z crossing turns 30 into 150.
        /// A step that would close in on another object within AvoidDistance turns the agent 90
        /// degrees. In both cases the agent does not move that call.
        /// </summary>
        public void Move()
        {
            float heading = Rotation.Y;
            Vector3 next = Ahead(heading);
            float halfX = HalfWidth();
            float halfZ = HalfDepth();
            bool bOutX = Math.Abs(next.X - field.Position.X) > halfX;
            bool bOutZ = Math.Abs(next.Z - field.Position.Z) > halfZ;
            if (bOutX || bOutZ)
            {
                if (bOutX)
                {
                    heading = -heading;
                }
                if (bOutZ)
                {
                    heading = 180f - heading;
                }
                SetPose(Position, new Vector3(Rotation.X, Normalize(heading), Rotation.Z));
                return;
            }
            if (IsBlocked(next))
            {
                SetPose(Position, new Vector3(Rotation.X, Normalize(heading + 90f), Rotation.Z));
                return;
            }
            SetPose(next, Rotation);
        }

        public void ResetPose()
        {
            SetPose(startPos, startRot);
        }

        private Vector3 Ahead(float heading)
        {
            double radians = heading * Math.PI / 180.0;
            return new Vector3(
                Position.X + (float)(Step * Math.Sin(radians)),
                Position.Y,
                Position.Z + (float)(Step * Math.Cos(radians)));
        }

        private bool IsBlocked(Vector3 next)
        {
            if (movingObjs == null)
            {
                return false;
            }
            foreach (CLR_Entity other in movingObjs)
            {
                if (other == null || ReferenceEquals(other, this))
                {
                    continue;
                }
                float now = Vector3.Distance(Flat(Position), Flat(other.Position));
                float then = Vector3.Distance(Flat(next), Flat(other.Position));
                // Blocked only when the step ends within AvoidDistance and nearer than now, so an
                // agent already close to something can still move away.
                if (then < AvoidDistance && then < now)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Tries up to PlacingTries random points inside the margin; if none is clear, the last
        /// point tried is returned.
        /// </summary>
        private Vector3 FindStartPosition()
        {
            Vector3 centre = field.Position;
            Vector3 candidate = centre;
            for (int i = 0; i < PlacingTries; i++)
            {
                candidate = new Vector3(
                    centre.X + (float)((random.NextDouble() * 2.0 - 1.0) * HalfWidth()),
                    centre.Y,
                    centre.Z + (float)((random.NextDouble() * 2.0 - 1.0) * HalfDepth()));
                if (IsClear(candidate))
                {
                    break;
                }
            }
            return candidate;
        }

        private bool IsClear(Vector3 pos)
        {
            if (movingObjs == null)
            {
                return true;
            }
            foreach (CLR_Entity other in movingObjs)
            {
                if (other != null && Vector3.Distance(Flat(pos), Flat(other.Position)) < AvoidDistance)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Half the field's X size less the margin, floored at 0; HalfDepth uses Dimension.Y as the
        /// extent along Z.
        /// </summary>
        private float HalfWidth()
        {
            return Math.Max(0f, field.field_info.Dimension.X / 2f - Margin);
        }

        private float HalfDepth()
        {
            return Math.Max(0f, field.field_info.Dimension.Y / 2f - Margin);
        }

        private static Vector3 Flat(Vector3 v)
        {
            return new Vector3(v.X, 0, v.Z);
        }

        /// <summary>
        /// Maps any angle into [0, 360), so -30 becomes 330.
        /// </summary>
        private static float Normalize(float degrees)
        {
            float d = degrees % 360f;
            return d < 0 ? d + 360f : d;
        }
    }

    public class RE_GEM : CLR_Entity
    {
        private bool bIsActive = true;

        public bool bActive
        {
            get
            {
                return bIsActive;
            }
            // Each set sends the active command, even when the value is unchanged.
            set
            {
                bIsActive = value;
                SendCommand("active", value);
            }
        }

        /// <summary>
        /// Moves the gem while keeping its current rotation.
        /// </summary>
        public void SetPose(Vector3 pos)
        {
            SetPose(pos, Rotation);
        }
    }

    public class TreasureHuntField : CLR_Entity
    {
        public bool bActive
        {
            set { SendCommand("active", value); }
        }

        public void CreateFixEntity(int id)
        {
            SendCommand("fixentity", id);
        }
    }

    public class ViewUpdateEntity : CLR_Entity
    {
        /// <summary>
        /// Amount each Look method moves the look-at point along X or Y.
        /// </summary>
        private const float LookStep = 0.1f;

        private Vector3 mcPosition;
        private Vector3 mcLookAt;

        public int Category { get; set; }

        public int FieldID { get; set; }

        public void UpdateCameraView()
        {
            SendCommand("view", FieldID, Category);
        }

        /// <summary>
        /// Every change is sent to the simulator and also recorded in CSRS_Help, so the main camera
        /// parameters stay in step with this view.
        /// </summary>
        public void SetOverheadCamView(Vector3 pos, Vector3 lookAt)
        {
            mcPosition = pos;
            mcLookAt = lookAt;
            SendOverhead();
        }

        public Vector3 GetMCPosition()
        {
            return mcPosition;
        }

        public Vector3 GetMCLookAt()
        {
            return mcLookAt;
        }

        public void LookXP()
        {
            MoveLookAt(new Vector3(LookStep, 0, 0));
        }

        public void LookXN()
        {
            MoveLookAt(new Vector3(-LookStep, 0, 0));
        }

        public void LookYP()
        {
            MoveLookAt(new Vector3(0, LookStep, 0));
        }

        public void LookYN()
        {
            MoveLookAt(new Vector3(0, -LookStep, 0));
        }

        private void MoveLookAt(Vector3 delta)
        {
            mcLookAt = mcLookAt + delta;
            SendOverhead();
        }

        private void SendOverhead()
        {
            SendCommand("overhead", mcPosition, mcLookAt);
            CSRS_Help.NoteOverheadView(mcPosition, mcLookAt);
        }
    }
}
