/*
 * Tests the robot's AI plug-in, the colour definition dialog and the image processor. The AI tests
 * feed sensor arrays with SetData, call ExeAI, then check the recorded wheel speeds, search state,
 * debug text and teleport count. The dialog test drives a shown ColorDefinationForm and answers
 * its message boxes. The last test traces RGB-to-HSL values and colour-codes a two-pixel bitmap.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using CS.Math3D;
using CS.Base.Doc;
using ZALVETIA.Rescue.Lib;
using ZALVETIA.Rescue.Lib.ImageProcess;
using Xunit;

namespace ZALVETIA.Rescue.Tests
{
    public class AITests
    {
        static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// Order is front, left and right distance, then left R, G, B and right R, G, B; no compass
        /// or GPS values are passed.
        /// </summary>
        static int[] Sensors(int front, int left, int right, int[] colorLeft, int[] colorRight)
        {
            return new[] { front, left, right, colorLeft[0], colorLeft[1], colorLeft[2], colorRight[0], colorRight[1], colorRight[2] };
        }

        /// <summary>
        /// Returned as a pair so that both wheel speeds are compared in one assertion.
        /// </summary>
        static int[] Speeds(DIY_WheelWithArm_RobotEntity robot)
        {
            return new[] { Ui.Field<int>(robot, "leftSpeed"), Ui.Field<int>(robot, "rightSpeed") };
        }

        [Fact]
        public void Sample_AI_drives_avoids_walls_collects_deposits_and_teleports()
        {
            int[] floor = { 232, 232, 232 }, blue = { 0, 0, 255 }, box = { 255, 0, 0 };
            DIY_WheelWithArm_RobotEntity robot = new DIY_WheelWithArm_RobotEntity();
            // Every later assertion depends on CsBot.RDI and SampleAI.dll loading; the DLL is
            // looked up beside the test binaries.
            robot.LoadDesign(CSF.Get(CSFolder.RoboLibRoot) + "CsBot.RDI");
            Assert.True(robot.LoadAI(Path.Combine(Bin, "SampleAI.dll")));

            // Open space on every side and floor under both colour sensors: the expected result is
            // straight driving at 40 on both wheels.
            robot.SetData(Sensors(100, 100, 100, floor, floor));
            robot.ExeAI(0, 0, 0);
            Assert.Equal(new[] { 40, 40 }, Speeds(robot));
            Assert.Contains("phase drive", robot.GetDebugInfo());

            // An obstacle only 5 ahead: the expected speeds spin the robot in place, with the left
            // wheel backward and the right wheel forward.
            robot.SetData(Sensors(5, 100, 30, floor, floor));
            robot.ExeAI(1, 0, 0);
            Assert.Equal(new[] { -40, 40 }, Speeds(robot));

            // Blue under the left sensor stops the robot in STATE_SEARCHING, and one call later on
            // plain floor the debug text reports one object loaded; the first ExeAI argument rises
            // with each call.
            robot.SetData(Sensors(100, 100, 100, blue, floor));
            robot.ExeAI(2, 0, 0);
            Assert.Equal(new[] { 0, 0 }, Speeds(robot));
            Assert.Equal(DIY_WheelWithArm_RobotEntity.SearchState.STATE_SEARCHING, robot.RobSearchState);
            robot.SetData(Sensors(100, 100, 100, floor, floor));
            robot.ExeAI(3, 0, 0);
            Assert.Contains("loaded 1", robot.GetDebugInfo());

            // Red under both sensors stops the robot and starts unloading; the state holds at 11,
            // becomes STATE_UNLOADED_OBJECT at 12, and only StartSearch puts it back to searching.
            robot.SetData(Sensors(100, 100, 100, box, box));
            robot.ExeAI(10, 0, 0);
            Assert.Equal(new[] { 0, 0 }, Speeds(robot));
            Assert.Equal(DIY_WheelWithArm_RobotEntity.SearchState.STATE_UNLOADING_OBJECT, robot.RobSearchState);
            robot.ExeAI(11, 0, 0);
            Assert.Equal(DIY_WheelWithArm_RobotEntity.SearchState.STATE_UNLOADING_OBJECT, robot.RobSearchState);
            robot.ExeAI(12, 0, 0);
            Assert.Equal(DIY_WheelWithArm_RobotEntity.SearchState.STATE_UNLOADED_OBJECT, robot.RobSearchState);
            robot.StartSearch();
            robot.ExeAI(12, 0, 0);
            Assert.Equal(DIY_WheelWithArm_RobotEntity.SearchState.STATE_SEARCHING, robot.RobSearchState);

            // At 200 the AI has asked for one teleport and has set the robot moving again.
            robot.SetData(Sensors(100, 100, 100, floor, floor));
            robot.ExeAI(200, 0, 0);
            Assert.Equal(1, robot.GetTeleport());
            Assert.NotEqual(new[] { 0, 0 }, Speeds(robot));

            // After UnLoadAI the teleport count is back to 0, and ExeAI leaves the 0, 0 speeds
            // from SetSpeed unchanged.
            robot.UnLoadAI();
            Assert.Equal(0, robot.GetTeleport());
            robot.SetSpeed(0, 0, false);
            robot.ExeAI(201, 0, 0);
            Assert.Equal(new[] { 0, 0 }, Speeds(robot));
        }

        [Fact]
        public void A_missing_or_wrong_library_is_refused()
        {
            DIY_WheelWithArm_RobotEntity robot = new DIY_WheelWithArm_RobotEntity();
            // Three refusals: a name that does not exist, a text file named as a DLL in the temp
            // folder, and libwin32stub.so from the test folder; afterwards ExeAI must still run
            // and leave the debug text empty.
            string text = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".dll");
            File.WriteAllText(text, "not a library");
            Assert.False(robot.LoadAI(Path.Combine(Bin, "NoSuchAI.dll")));
            Assert.False(robot.LoadAI(text));
            Assert.False(robot.LoadAI(Path.Combine(Bin, "libwin32stub.so")));
            robot.ExeAI(1, 0, 0);
            Assert.Equal("", robot.GetDebugInfo());
            File.Delete(text);
        }

        [Fact]
        public void The_colour_definition_follows_colour_space_area_and_zoom_and_Cancel_restores_the_ranges()
        {
            DIY_WheelWithArm_RobotEntity robot = new DIY_WheelWithArm_RobotEntity();
            // A fresh GUID in the name keeps each run's entity distinct. The single Red range
            // added before the form opens is the state that Cancel is checked to restore later.
            robot.Create(CSF.Get(CSFolder.CLR_FieldPack) + @"robot\CsBot.obj", "T_" + Guid.NewGuid().ToString("N"), new Vector3(), new Vector3());
            robot.ImageProc.colors.Add(new ColorRange("Red", 0, 0, 0, 255, 0, 0));
            ColorDefinationForm form = new ColorDefinationForm(robot);
            form.Show();
            try
            {
                // The radio button writes straight through to the robot's processor, without
                // waiting for any OK.
                Ui.Field<RadioButton>(form, "radio_HSL").Checked = true;
                Assert.False(robot.ImageProc.bRGBColorSpace);

                // Raising Min A above Max A (500 against the earlier 255) pulls Max A up to match.
                Ui.Field<NumericUpDown>(form, "nUD_Min_A").Value = 500;
                Assert.Equal(500, Ui.Field<NumericUpDown>(form, "nUD_Max_A").Value);

                // Cell (x, y) of the 16 x 16 image has R = x*16 and G = y*16, so the label R:192,
                // G:64 means the mouse at (133, 44) lands on cell (12, 4).
                PictureBox zoom = Ui.Field<PictureBox>(form, "pictureBox2");
                Bitmap cells = new Bitmap(16, 16);
                for (int x = 0; x < 16; x++)
                    for (int y = 0; y < 16; y++)
                        cells.SetPixel(x, y, Color.FromArgb(x * 16, y * 16, 0));
                zoom.BackgroundImage = cells;
                Ui.Call(form, "pictureBox2_MouseMove", zoom, new MouseEventArgs(MouseButtons.None, 0, 133, 44, 0));
                Assert.Equal("RGB -- R:192, G:64, B:0", Ui.Field<Label>(form, "label_RGB").Text);

                // Selecting the first colour, setting Max1 to 100 and adding a colour leaves two
                // ranges; answering No to Cancel keeps the form open and all of these changes.
                Ui.Field<ListBox>(form, "list_Colors").SelectedIndex = 0;
                Ui.Field<NumericUpDown>(form, "nUD_Max1").Value = 100;
                Ui.Call(form, "bt_Add_Color_Click", null, EventArgs.Empty);
                Task no = Ui.Answer("MessageBoxForm", "No");
                Ui.Call(form, "bt_Cancel_Click", null, EventArgs.Empty);
                no.Wait();
                Assert.True(form.Visible);
                Assert.Equal(2, robot.ImageProc.colors.Count);
                Assert.Equal(100, robot.ImageProc.colors[0].Max1);

                // Answering Yes closes the form and restores the single Red range with Max1 255.
                Task yes = Ui.Answer("MessageBoxForm", "Yes");
                Ui.Call(form, "bt_Cancel_Click", null, EventArgs.Empty);
                yes.Wait();
                Assert.False(form.Visible);
                Assert.Single(robot.ImageProc.colors);
                Assert.Equal("Red", robot.ImageProc.colors[0].Name);
                Assert.Equal(255, robot.ImageProc.colors[0].Max1);
            }
            finally
            {
                // Disposed in finally so a failed assertion does not leave the shown form open.
                form.Dispose();
            }
        }

        [Fact]
        public void RGB_converts_to_HSL_and_HSL_ranges_colour_code_the_image()
        {
            ImageProcessor ip = new ImageProcessor(null);
            int h = 0, s = 0, l = 0;
            // The expected values show hue as degrees halved (green 120 becomes 60, blue 240
            // becomes 120), with saturation and lightness in percent: 128/255 blue gives lightness
            // (128+0)/2/255, about 25.
            ip.RGB2HSI(255, 0, 0, ref h, ref s, ref l);
            Assert.Equal(new[] { 0, 100, 50 }, new[] { h, s, l });
            ip.RGB2HSI(0, 255, 0, ref h, ref s, ref l);
            Assert.Equal(new[] { 60, 100, 50 }, new[] { h, s, l });
            ip.RGB2HSI(0, 0, 128, ref h, ref s, ref l);
            Assert.Equal(new[] { 120, 100, 25 }, new[] { h, s, l });
            ip.RGB2HSI(255, 255, 255, ref h, ref s, ref l);
            Assert.Equal(new[] { 0, 0, 100 }, new[] { h, s, l });

            ip.bRGBColorSpace = false;
            // The arguments are min1..min3 then max1..max3, so this range accepts hue 110..130, S
            // 50..100 and L 20..80; the lookup table is built after both the range and the colour
            // space are set.
            ip.colors.Add(new ColorRange("blue", 110, 50, 20, 130, 100, 80));
            ip.InitLookupTable();
            Bitmap image = new Bitmap(2, 1);
            // (20, 20, 200) gives hue 240/2 = 120, S about 82 and L about 43, all inside the
            // range, so this pixel is recoloured; grey (200, 200, 200) has S 0, below 50, so it
            // stays unchanged.
            image.SetPixel(0, 0, Color.FromArgb(20, 20, 200));
            image.SetPixel(1, 0, Color.FromArgb(200, 200, 200));
            Bitmap coded = ip.ColorCode(image);
            Assert.NotEqual(image.GetPixel(0, 0), coded.GetPixel(0, 0));
            Assert.Equal(image.GetPixel(1, 0), coded.GetPixel(1, 0));
        }
    }
}
