using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using CLR;
using CS.Base.Doc;
using CS.Base.RobotDesign;
using CS.Math3D;
using ZALVETIA.Rescue.Lib;
using Xunit;

namespace ZALVETIA.Rescue.Tests
{
    public class SimulatorTests : IDisposable
    {
        readonly Process sim;
        readonly string pack = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()) + "/";

        public SimulatorTests()
        {
            string config = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            ProcessStartInfo info = new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../Sim/CoSpaceRobot Studio.exe"));
            info.Arguments = "-parentHWND 0 \"" + config.Substring(0, config.Length - ".config".Length) + "\"";
            info.UseShellExecute = false;
            sim = Process.Start(info);
            MSG_Manager.Start();
            Archive.UnZipFolder(CSF.Get(CSFolder.CLR_DataFolder) + "RWA\\Map1.CFA", pack, Archive.GetMap());
            new TreasureHuntField().Create(pack + @"Entity\Field1.obj", "THF_1", new Vector3(0, 0, 0), new Vector3(0, 0, 0));
            new TreasureHuntField().Create(pack + @"Entity\Field2.obj", "THF_2", new Vector3(0, 0, 10), new Vector3(0, 0, 0));
        }

        public void Dispose()
        {
            MSG_Manager.Close();
            sim.Kill();
            sim.WaitForExit();
            Directory.Delete(pack, true);
        }

        [Fact]
        public void A_driven_robot_reports_its_new_pose_and_sensor_readings_for_each_panel_row()
        {
            DIY_WheelWithArm_RobotEntity robot = NewRobot();
            robot.SetSpeed(30, 30, false);
            Until(() => robot.Position.Z > 0.1f);
            robot.SetSpeed(0, 0, false);
            Thread.Sleep(200);
            Assert.Equal(0.3f, robot.Position.X, 3);
            int[] values;
            Assert.True(robot.GetData(out values));
            Assert.Equal(Index(robot, (COMPONENT_ENUM)53), values.Length);
            Assert.Equal((int)Math.Round((0.9f - robot.Position.Z) * 100), Reading(robot, COMPONENT_ENUM.UltrasonicFront));
            Assert.Equal(150, Reading(robot, COMPONENT_ENUM.GPSX));
            Assert.Equal((int)Math.Round((robot.Position.Z + 0.9f) * 100), Reading(robot, COMPONENT_ENUM.GPSY));
        }

        [Fact]
        public void A_robot_placed_in_world_2_stays_there_and_turns_left_when_its_right_wheel_is_faster()
        {
            DIY_WheelWithArm_RobotEntity robot = NewRobot();
            robot.SetPose(new Vector3(-0.5f, 0.06f, 10f), new Vector3(0, 90, 0));
            robot.SetSpeed(-30, 30, false);
            Until(() => robot.Rotation.Y > 120);
            robot.SetSpeed(0, 0, false);
            Thread.Sleep(200);
            Assert.Equal(10f, robot.Position.Z, 3);
            Assert.Equal(-0.5f, robot.Position.X, 3);
            Assert.Equal((int)Math.Round(robot.Rotation.Y), Reading(robot, COMPONENT_ENUM.Compass));
            Assert.Equal(70, Reading(robot, COMPONENT_ENUM.GPSX));
        }

        [Fact]
        public void The_front_camera_shows_the_floor_ahead_once_switched_on()
        {
            DIY_WheelWithArm_RobotEntity robot = NewRobot();
            Assert.Null(robot.FrontCamBMP);
            robot.bShowFrontCam = true;
            Until(() => robot.FrontCamBMP != null);
            Assert.Equal(new Size(80, 60), robot.FrontCamBMP.Size);
            Assert.NotEqual(Color.Black.ToArgb(), robot.FrontCamBMP.GetPixel(40, 30).ToArgb());
        }

        static DIY_WheelWithArm_RobotEntity NewRobot()
        {
            DIY_WheelWithArm_RobotEntity robot = new DIY_WheelWithArm_RobotEntity();
            robot.Create(CSF.Get(CSFolder.CLR_FieldPack) + @"robot\CsBot.obj", "T_" + Guid.NewGuid().ToString("N"), new Vector3(0.3f, 0.06f, 0), new Vector3(0, 0, 0));
            robot.LoadDesign(CSF.Get(CSFolder.RoboLibRoot) + "CsBot.RDI");
            return robot;
        }

        static int Index(DIY_WheelWithArm_RobotEntity robot, COMPONENT_ENUM c)
        {
            int i = 0;
            for (int id = 25; id < (int)c; id++)
                if (DIY_Helper.FindComponent(robot.Get_RE_Interface(), (COMPONENT_ENUM)id) != null)
                    i++;
            return i;
        }

        static int Reading(DIY_WheelWithArm_RobotEntity robot, COMPONENT_ENUM c)
        {
            int[] values;
            Assert.True(robot.GetData(out values));
            return values[Index(robot, c)];
        }

        static void Until(Func<bool> condition)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(clock.ElapsedMilliseconds < 5000, "no report from the simulator");
                Thread.Sleep(20);
            }
        }
    }
}
