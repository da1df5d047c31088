/*
 * Tests WheelBot_Real against serial ports that socat emulates as pseudo-terminals, each wired to
 * a child process: the RobotSerial stub, cat, or a shell script. Plug starts socat and waits for
 * the port link to appear. PlugRobot points Plug at the stub, and Unplug kills socat so that a
 * later port scan sees the port gone. These three helpers are internal so the CoSpace game tests
 * can plug their robots the same way. Every test plugs before connecting and unplugs in finally.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using CS.Device;
using ZALVETIA.Rescue.Lib;
using Xunit;

namespace ZALVETIA.Rescue.Tests
{
    public class RealRobotTests
    {
        /// <summary>
        /// The port is the first semicolon-separated entry of the ExtraComPorts app setting, and
        /// Port wraps it for Connect.
        /// </summary>
        static readonly string PortName = ConfigurationManager.AppSettings["ExtraComPorts"].Split(';')[0];
        static readonly ComPortPara Port = new ComPortPara { PortName = PortName };

        internal static Process Plug(string port, string command, List<string> log = null)
        {
            // socat opens a raw pseudo-terminal with echo off, links it at port, and runs command
            // on its other end.
            ProcessStartInfo info = new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + port + " \"EXEC:" + command + "\"");
            info.UseShellExecute = false;
            info.RedirectStandardError = log != null;
            Process socat = Process.Start(info);
            if (log != null)
            {
                // The handler runs on another thread, hence the lock. Each line loses everything
                // up to its first space; a line with no space gives IndexOf -1 and is kept whole.
                socat.ErrorDataReceived += (sender, e) => { if (e.Data != null) lock (log) log.Add(e.Data.Substring(e.Data.IndexOf(' ') + 1)); };
                socat.BeginErrorReadLine();
            }
            Assert.True(Until(() => File.Exists(port)));
            return socat;
        }

        internal static Process PlugRobot(string port, string teleportAfter, List<string> log = null)
        {
            // The stub is resolved two folders above the base directory under Stubs, and receives
            // teleportAfter and "1" as its arguments.
            return Plug(port, "mono " + Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "Stubs", "RobotSerial.exe")) + " " + teleportAfter + " 1", log);
        }

        internal static void Unplug(Process socat)
        {
            // kill sends its default signal, and the test then gives socat up to 5 seconds to
            // exit.
            Process.Start("kill", socat.Id.ToString()).WaitForExit();
            socat.WaitForExit(5000);
        }

        /// <summary>
        /// Polls up to 100 times at 50 ms, about 5 seconds, then checks once more so a condition
        /// that turns true during the last sleep still passes.
        /// </summary>
        static bool Until(Func<bool> check)
        {
            for (int i = 0; i < 100 && !check(); i++)
                Thread.Sleep(50);
            return check();
        }

        static int[] Data(WheelBot_Real robot)
        {
            int[] values;
            Assert.True(robot.GetData(out values));
            Assert.NotEmpty(values);
            return values;
        }

        /// <summary>
        /// The first DetectUnplug result is ignored. While the robot is connected the call returns
        /// 0. After the unplug and a rescan it returns -1 once, then 0, and the robot must end up
        /// disconnected.
        /// </summary>
        [Fact]
        public void An_unplugged_robot_port_is_detected()
        {
            WheelBot_Real robot = new WheelBot_Real("Real Red", 0);
            Process socat = PlugRobot(PortName, "200");
            try
            {
                ComPortInfo.Update_COMPortsInfo();
                Assert.Contains(PortName, ComPortInfo.GetUSBComPort().Select(p => p.PortName));
                CsDevManager.DetectUnplug();
                Assert.True(robot.Connect(Port, 1));
                Assert.Equal(0, CsDevManager.DetectUnplug());
            }
            finally
            {
                Unplug(socat);
            }
            ComPortInfo.Update_COMPortsInfo();
            Assert.Equal(-1, CsDevManager.DetectUnplug());
            Assert.Equal(0, CsDevManager.DetectUnplug());
            Assert.True(Until(() => !robot.bConnected));
        }

        [Fact]
        public void A_robot_closed_while_it_sends_data_ends_its_reader_without_an_error()
        {
            object error = null;
            // Records an unhandled exception from any thread, so a failure in the reader thread
            // after Close shows up as a non-null error after the 500 ms wait.
            UnhandledExceptionEventHandler record = (sender, e) => error = e.ExceptionObject;
            AppDomain.CurrentDomain.UnhandledException += record;
            Process socat = PlugRobot(PortName, "200");
            try
            {
                WheelBot_Real robot = new WheelBot_Real("Real Blue", 0);
                Assert.True(robot.Connect(Port, 1));
                Assert.True(Until(() => { int[] v; return robot.GetData(out v); }));
                robot.Close();
                Thread.Sleep(500);
                Assert.Null(error);
            }
            finally
            {
                AppDomain.CurrentDomain.UnhandledException -= record;
                Unplug(socat);
            }
        }

        /// <summary>
        /// Both a path that does not exist and a port where cat echoes back every byte must be
        /// refused.
        /// </summary>
        [Fact]
        public void A_port_without_a_robot_is_refused()
        {
            WheelBot_Real robot = new WheelBot_Real("Real Blue", 0);
            Assert.False(robot.Connect(new ComPortPara { PortName = PortName + ".missing" }, 1));
            Process socat = Plug(PortName, "cat");
            try
            {
                Assert.False(robot.Connect(Port, 1));
                Assert.False(robot.bConnected);
            }
            finally
            {
                Unplug(socat);
            }
        }

        [Fact]
        public void Stale_split_and_malformed_robot_lines_are_handled()
        {
            // Fourteen values of 5. The script sends a data line and "TP 4" before any command,
            // answers each command with OK plus the line it read, and splits one data line around
            // a 0.3 s pause. It then sends lines with a non-number, a zero, a negative, an extra
            // field and an empty D, and sends "TP 2" only after the next command.
            string fives = string.Concat(Enumerable.Repeat(" 5", 14));
            string script = Path.GetTempFileName();
            File.WriteAllText(script, "printf 'D 8 8 8\\nTP 4\\n'\nread l; echo \"OK $l\"\nprintf 'D" + fives + "'; sleep 0.3; echo '" + fives +
                "'\necho 'D 9 9 x 9'; echo 'TP 0'; echo 'TP -3'; echo 'TP 2 2'; echo 'D'\nread l; echo \"OK $l\"; echo 'TP 2'\nsleep 10\n");
            Process socat = Plug(PortName, "sh " + script);
            try
            {
                WheelBot_Real robot = new WheelBot_Real("Real Blue", 0);
                Assert.True(robot.Connect(Port, 3));
                Assert.True(Until(() => { int[] v; return robot.GetData(out v) && v.Length > 0 && v.All(x => x == 5); }));
                // By now the malformed lines have arrived. The data must still be all fives, and
                // the early and malformed TP lines must leave the teleport at 0 until Play brings
                // "TP 2".
                Thread.Sleep(500);
                Assert.All(Data(robot), v => Assert.Equal(5, v));
                Assert.Equal(0, robot.GetTeleport());
                robot.Play();
                Assert.True(Until(() => robot.GetTeleport() == 2));
                robot.Close();
            }
            finally
            {
                Unplug(socat);
                File.Delete(script);
            }
        }
    }
}
