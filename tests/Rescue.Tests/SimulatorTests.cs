/*
 * Starts the external simulator, messaging and the two treasure-hunt fields before each test, then
 * kills and cleans them up afterwards, since xUnit builds a new instance of the class for every
 * test. The fields come from the unpacked RWA map, one at Z 0 and one at Z 10. Each test creates a
 * CsBot robot and then either drives it or opens the colour definition form on its camera. Until
 * fails the test when the simulator reports nothing within 10 seconds.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using CLR;
using CS.Base.Doc;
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
            // The test configuration path with its ".config" suffix cut off, for example
            // "Rescue.Tests.dll.config" becoming "Rescue.Tests.dll", is passed quoted after
            // -parentHWND 0.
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
            // Messaging is closed before the simulator is killed, and the unpacked map is removed
            // last.
            MSG_Manager.Close();
            sim.Kill();
            sim.WaitForExit();
            Directory.Delete(pack, true);
        }

        /// <summary>
        /// Waits for a first reading, drives both wheels at 30 until Z passes 0.1, then stops. X
        /// must stay at 0.3 and heading at 0 to three decimals, with one value per sensor
        /// component.
        /// </summary>
        [Fact]
        public void A_driven_robot_takes_its_reported_pose_and_a_sensor_reading_for_each_panel_row()
        {
            DIY_WheelWithArm_RobotEntity robot = NewRobot();
            int[] before = null;
            Until(() => robot.GetData(out before));
            robot.SetSpeed(30, 30, false);
            Until(() => robot.Position.Z > 0.1f);
            robot.SetSpeed(0, 0, false);
            Thread.Sleep(200);
            Assert.Equal(0.3f, robot.Position.X, 3);
            Assert.Equal(0f, robot.Rotation.Y, 3);
            int[] values;
            Assert.True(robot.GetData(out values));
            Assert.Equal(DIY_WheelWithArm_RobotEntity.SensorComponents(robot.Get_RE_Interface()).Length, values.Length);
            // xUnit compares the arrays element by element, so the readings must differ from the
            // first report.
            Assert.NotEqual(before, values);
        }

        [Fact]
        public void The_colour_definition_reads_the_camera_image_to_its_corner_and_zooms_a_clicked_spot()
        {
            ColorDefinationForm form = new ColorDefinationForm(NewRobot());
            form.Show();
            try
            {
                PictureBox image = Ui.Field<PictureBox>(form, "pB_SimuImage");
                // DoEvents pumps this thread's messages, since the form runs on the test thread
                // and the image arrives through them.
                Until(() => { Application.DoEvents(); return image.BackgroundImage != null; });
                Bitmap shown = (Bitmap)image.BackgroundImage;
                Label rgb = Ui.Field<Label>(form, "label_RGB");
                Ui.Call(form, "pictureBox1_MouseMove", image, new MouseEventArgs(MouseButtons.None, 0, 400, 300, 0));
                // (400, 300) lies past the image, so the coordinates clamp to the last column and
                // row. The label shows Y 0 for pixel row 239, so it counts rows from the bottom.
                Assert.Equal("(X:319, Y:0);", Ui.Field<Label>(form, "label_XY").Text);
                Assert.Equal(Rgb(shown.GetPixel(319, 239)), rgb.Text);
                Ui.Call(form, "pictureBox1_MouseClick", image, new MouseEventArgs(MouseButtons.Left, 1, 400, 300, 0));
                // After the click, hovering at (170, 157) on the zoom box must report pixel (318,
                // 238) of the same image.
                Ui.Call(form, "pictureBox2_MouseMove", null, new MouseEventArgs(MouseButtons.None, 0, 170, 157, 0));
                Assert.Equal(Rgb(shown.GetPixel(318, 238)), rgb.Text);
            }
            finally
            {
                form.Dispose();
            }
        }

        static string Rgb(Color c)
        {
            return "RGB -- R:" + c.R + ", G:" + c.G + ", B:" + c.B;
        }

        static DIY_WheelWithArm_RobotEntity NewRobot()
        {
            DIY_WheelWithArm_RobotEntity robot = new DIY_WheelWithArm_RobotEntity();
            // A GUID without hyphens gives each robot a distinct entity name.
            robot.Create(CSF.Get(CSFolder.CLR_FieldPack) + @"robot\CsBot.obj", "T_" + Guid.NewGuid().ToString("N"), new Vector3(0.3f, 0.06f, 0), new Vector3(0, 0, 0));
            robot.LoadDesign(CSF.Get(CSFolder.RoboLibRoot) + "CsBot.RDI");
            return robot;
        }

        /// <summary>
        /// Polls every 20 ms and fails with a message after 10 seconds, instead of returning false.
        /// </summary>
        static void Until(Func<bool> condition)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(clock.ElapsedMilliseconds < 10000, "no report from the simulator");
                Thread.Sleep(20);
            }
        }
    }
}
