/*
 * A dialog for editing the robot's colour ranges, each made of three channel min/max pairs plus an
 * area min/max, that its image processing matches against. The constructor keeps clones of the
 * robot's ranges in `colors` so Cancel can restore them, while the list box holds the robot's own
 * objects, so edits take effect immediately. Each numeric box change goes through UpdateColorRange
 * into `curColor`, then rebuilds the robot's lookup table. A timer refreshes the camera preview,
 * mouse moves show pixel values, a click copies a 16x16 crop into a zoom box, and the C button
 * writes the ranges as a C header.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using ZALVETIA.Rescue.Lib.ImageProcess;
using ZALVETIA.Rescue.Lib;
using CS.Base.Doc;

namespace ZALVETIA.Rescue
{
    public class ColorDefinationForm : Form
    {
        private PictureBox pB_SimuImage;
        private ListBox list_Colors;
        private RadioButton radio_RGB;
        private RadioButton radio_HSL;
        private Button bt_Add_Color;
        private Button bt_Del_Color;
        private Button bt_Save;
        private RadioButton radio_Origin;
        private RadioButton radio_ColorCoded;
        private Button bt_Cancel;
        private Label label1;
        private Label label2;
        private Label label_R;
        private Label label_G;
        private Label label_B;
        private NumericUpDown nUD_Min1;
        private NumericUpDown nUD_Max1;
        private NumericUpDown nUD_Min2;
        private NumericUpDown nUD_Max2;
        private NumericUpDown nUD_Min3;
        private NumericUpDown nUD_Max3;
        private Timer Image_Update;
        /// <summary>
        /// Robot whose ImageProc ranges and flags this form reads and writes directly.
        /// </summary>
        private DIY_WheelWithArm_RobotEntity rob = null;

        /// <summary>
        /// Clones taken when the form opens; Cancel puts these back into the robot.
        /// </summary>
        private List<ColorRange> colors = new List<ColorRange>();
        private TextBox textBox_Name;
        /// <summary>
        /// Position of `curColor` in the list box, used to refresh its text on rename; -1 after a
        /// delete.
        /// </summary>
        private int selected_idx;
        /// <summary>
        /// Range the boxes write into; the same instance held by the list box and the robot's list,
        /// or null when none is selected.
        /// </summary>
        private ColorRange curColor = null;
        private Label label6;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private Label label_RGB;
        private Label label_HSL;
        private PictureBox pictureBox2;
        private Button bt_C_Code;
        private Label label_XY;
        /// <summary>
        /// Raised while a list selection loads values into the boxes, so their ValueChanged
        /// handlers neither clamp nor write half-loaded values back.
        /// </summary>
        private bool bColors_Selected_Update = false;
        private Label label3;
        private NumericUpDown nUD_Min_A;
        private NumericUpDown nUD_Max_A;

        private IContainer components = null;
        public ColorDefinationForm(DIY_WheelWithArm_RobotEntity csbot)
        {
            rob = csbot;
            InitializeComponent();

            // The list shows the live objects while `colors` gets copies, so edits made in the
            // dialog do not reach the Cancel snapshot.
            if (rob.ImageProc.colors != null)
            {
                foreach (ColorRange c in rob.ImageProc.colors)
                {
                    colors.Add(c.Clone());
                    list_Colors.Items.Add(c);
                }
            }
            // Setting Checked may raise the radio CheckedChanged handlers, which at this point
            // only write the same flags back and rebuild the lookup table, because no range is
            // selected yet.
            radio_RGB.Checked = rob.ImageProc.bRGBColorSpace;
            radio_HSL.Checked =! rob.ImageProc.bRGBColorSpace;
            radio_ColorCoded.Checked = rob.ImageProc.bColorCodedImage;
            radio_Origin.Checked = !rob.ImageProc.bColorCodedImage;
            rob.bShowFrontCam = true;
        }

        /// <summary>
        /// Shared by every box and colour-space handler: relabels the channels, pushes the colour
        /// space to the robot, copies the name and all eight box values into the selected range,
        /// then rebuilds the lookup table.
        /// </summary>
        void UpdateColorRange()
        {
            if (radio_RGB.Checked == true)
            {
                label_R.Text = "R";
                label_G.Text = "G";
                label_B.Text = "B";
                nUD_Min1.Maximum = 255;
                nUD_Max1.Maximum = 255;
            }
            else
            {
                label_R.Text = "H";
                label_G.Text = "S";
                label_B.Text = "L";
            }
            // The channel labels, the robot's colour space and its lookup table follow the radio
            // buttons even when nothing is selected. Values are copied into a range only when one
            // is selected.
            rob.ImageProc.bRGBColorSpace = radio_RGB.Checked;
            if (curColor == null)
            {
                rob.ImageProc.InitLookupTable();
                return;
            }
            curColor.Name = textBox_Name.Text;
            curColor.Min1 = (int)nUD_Min1.Value;
            curColor.Min2 = (int)nUD_Min2.Value;
            curColor.Min3 = (int)nUD_Min3.Value;
            curColor.AMin = (int)nUD_Min_A.Value;
            curColor.Max1 = (int)nUD_Max1.Value;
            curColor.Max2 = (int)nUD_Max2.Value;
            curColor.Max3 = (int)nUD_Max3.Value;
            curColor.AMax = (int)nUD_Max_A.Value;

            rob.ImageProc.InitLookupTable();
        }

        #region Color range value
        /// <summary>
        /// Also wired to nUD_Max_A, so it clamps both the third-channel pair and the area pair. For
        /// example, lowering Max3 to 40 while Min3 is 60 sets Min3 to 40; that raises the Min3
        /// handler, which finds 40 &gt; 40 false and runs UpdateColorRange itself.
        /// </summary>
        private void nUD_Max3_ValueChanged(object sender, EventArgs e)
        {
            if (bColors_Selected_Update) return;
            if (nUD_Max3.Value < nUD_Min3.Value) nUD_Min3.Value = nUD_Max3.Value;
            if (nUD_Max_A.Value < nUD_Min_A.Value) nUD_Min_A.Value = nUD_Max_A.Value;
            UpdateColorRange();
        }

        private void nUD_Max2_ValueChanged(object sender, EventArgs e)
        {
            if (bColors_Selected_Update) return;
            if (nUD_Max2.Value < nUD_Min2.Value) nUD_Min2.Value = nUD_Max2.Value;
            UpdateColorRange();
        }

        private void nUD_Max1_ValueChanged(object sender, EventArgs e)
        {
            if (bColors_Selected_Update) return;
            if (nUD_Max1.Value < nUD_Min1.Value) nUD_Min1.Value = nUD_Max1.Value;
            UpdateColorRange();
        }

        /// <summary>
        /// Min handlers push the max up rather than refusing the value, which keeps Min &lt;= Max
        /// in each pair.
        /// </summary>
        private void nUD_Min1_ValueChanged(object sender, EventArgs e)
        {
            if (bColors_Selected_Update) return;
            if (nUD_Min1.Value > nUD_Max1.Value) nUD_Max1.Value = nUD_Min1.Value;
            UpdateColorRange();
        }

        private void nUD_Min2_ValueChanged(object sender, EventArgs e)
        {
            if (bColors_Selected_Update) return;
            if (nUD_Min2.Value > nUD_Max2.Value) nUD_Max2.Value = nUD_Min2.Value;
            UpdateColorRange();
        }

        /// <summary>
        /// Also wired to nUD_Min_A, so an area minimum above its maximum drags the maximum up.
        /// </summary>
        private void nUD_Min3_ValueChanged(object sender, EventArgs e)
        {
            if (bColors_Selected_Update) return;
            if (nUD_Min3.Value > nUD_Max3.Value) nUD_Max3.Value = nUD_Min3.Value;
            if (nUD_Min_A.Value > nUD_Max_A.Value) nUD_Max_A.Value = nUD_Min_A.Value;
            UpdateColorRange();
        }
        #endregion

        private void ColorDefinationForm_Load(object sender, EventArgs e)
        {
            // Fixes the preview at 320x240, the size the mouse handlers clamp their coordinates
            // to.
            pB_SimuImage.Size = new System.Drawing.Size(320, 240);
        }

        /// <summary>
        /// The new range gets an empty name and zeros. It becomes `curColor`, but the list
        /// selection does not move, so the boxes keep their old values until it is selected and the
        /// next box change writes those values into it.
        /// </summary>
        private void bt_Add_Color_Click(object sender, EventArgs e)
        {
            ColorRange c = new ColorRange("", 0, 0, 0, 0, 0,0);
            rob.ImageProc.colors.Add(c);
            list_Colors.Items.Add(c);
            curColor = c;
            selected_idx = list_Colors.Items.Count - 1;
        }

        /// <summary>
        /// Clearing `curColor` stops later box edits from writing into the removed range.
        /// </summary>
        private void bt_Del_Color_Click(object sender, EventArgs e)
        {
            if (list_Colors.SelectedItem == null)
            {
                RscSYS.Show("Please select a Color", "请选择一个颜色r");
            }
            else
            {
                rob.ImageProc.colors.Remove((ColorRange)list_Colors.SelectedItem);
                list_Colors.Items.Remove(list_Colors.SelectedItem);
                curColor = null;
                selected_idx = -1;
            }
        }

        //update color name
        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            if (curColor != null)
            {
                curColor.Name = textBox_Name.Text;
                list_Colors.Items[selected_idx] = curColor;
            }

            list_Colors.Invalidate();
        }

        #region List selected
        /// <summary>
        /// A cleared selection (null) returns early and leaves the boxes showing the last range.
        /// NumericUpDown.Value throws when given a value outside Minimum..Maximum, so stored
        /// channels must lie in 0..255 and areas in 0..1000.
        /// </summary>
        private void list_Colors_SelectedIndexChanged(object sender, EventArgs e)
        {
            curColor = (ColorRange)list_Colors.SelectedItem;
            if (curColor == null) return;
            bColors_Selected_Update = true;

            selected_idx = list_Colors.SelectedIndex;
            textBox_Name.Text = curColor.Name;
            nUD_Min1.Value = curColor.Min1;
            nUD_Min2.Value = curColor.Min2;
            nUD_Min3.Value = curColor.Min3;
            nUD_Min_A.Value = curColor.AMin;
            nUD_Max1.Value = curColor.Max1;
            nUD_Max2.Value = curColor.Max2;
            nUD_Max3.Value = curColor.Max3;
            nUD_Max_A.Value = curColor.AMax;

            bColors_Selected_Update = false;
        }
        #endregion
        #region Change Color Space
        /// <summary>
        /// Switching buttons in the group raises CheckedChanged on both radios, so UpdateColorRange
        /// runs twice for one switch.
        /// </summary>
        private void radio_RGB_CheckedChanged(object sender, EventArgs e)
        {
            UpdateColorRange();

        }

        private void radio_HSL_CheckedChanged(object sender, EventArgs e)
        {
            UpdateColorRange();
        }
        /// <summary>
        /// Only this button has a handler; radio_Origin shares groupBox1, so its state is always
        /// the opposite one.
        /// </summary>
        private void radio_ColorCoded_CheckedChanged(object sender, EventArgs e)
        {
            rob.ImageProc.bColorCodedImage = radio_ColorCoded.Checked;
        }
        #endregion

        /// <summary>
        /// Each tick shows whatever bitmap the robot currently exposes as FrontCamBMP.
        /// </summary>
        private void Image_Update_Tick(object sender, EventArgs e)
        {
            pB_SimuImage.BackgroundImage = rob.FrontCamBMP;
        }


        private void bt_Save_Click(object sender, EventArgs e)
        {
            rob.ImageProc.SaveColorRanges();
        }

        /// <summary>
        /// Mouse coordinates are clamped to 0..319 and 0..239 and used directly as bitmap pixels,
        /// which lines up with the stretched image only when the bitmap is 320x240. The Y label is
        /// flipped, so e.Y = 0 shows Y:239.
        /// </summary>
        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            if (pB_SimuImage.BackgroundImage == null) return;
            int x = e.X > (320 - 1) ? 320 - 1 : e.X < 0 ? 0 : e.X;
            int y = e.Y > (240 - 1) ? 240 - 1 : e.Y < 0 ? 0 : e.Y;

            Bitmap imageBitmp = (Bitmap)pB_SimuImage.BackgroundImage;
            Color c = imageBitmp.GetPixel(x, y);
            int h = 0, s = 0, l = 0;
            rob.ImageProc.RGB2HSI(c.R, c.G, c.B, ref h, ref s, ref l);

            label_RGB.Text = "RGB -- R:" + c.R.ToString() + ", G:" + c.G.ToString() + ", B:" + c.B.ToString();
            label_HSL.Text = "HSL -- H:" + h.ToString() + ", S:" + s.ToString() + ", L:" + l.ToString();
            label_XY.Text = "(X:" + x.ToString() + ", Y:" + (239 - y).ToString() + ");";
        }

        /// <summary>
        /// Draws the section of the source at the origin of a new bitmap of the section's size. The
        /// caller owns the result and must dispose it.
        /// </summary>
        Bitmap BMPCopy(Bitmap srcBitmap, Rectangle section)
        {
            //// Create the new bitmap and associated graphics object

            Bitmap cutBitmap = new Bitmap(section.Width, section.Height);
            Graphics g = Graphics.FromImage(cutBitmap);
            g.DrawImage(srcBitmap, 0, 0, section, GraphicsUnit.Pixel);
            g.Dispose();
            return cutBitmap;
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Centres a 16x16 window on the click and clamps its top-left corner to 0..303
        /// horizontally and 0..223 vertically. For example, a click at (315, 5) gives (307, -3),
        /// which is clamped to (303, 0).
        /// </summary>
        private void pictureBox1_MouseClick(object sender, MouseEventArgs e)
        {
            if (pB_SimuImage.BackgroundImage == null) return;
            int x = e.X - 8;
            int y = e.Y - 8;

            x = x > (320 - 1) - 16 ? (320 - 1) - 16 : x < 0 ? 0 : x;
            y = y > (240 - 1) - 16 ? (240 - 1) - 16 : y < 0 ? 0 : y;
            // The previous crop is disposed before it is replaced so each click does not keep an
            // extra bitmap alive.
            if (pictureBox2.BackgroundImage != null) pictureBox2.BackgroundImage.Dispose();
            pictureBox2.BackgroundImage = BMPCopy((Bitmap)(pB_SimuImage.BackgroundImage), new Rectangle(x, y, 16, 16));
        }

        private void pictureBox2_MouseMove(object sender, MouseEventArgs e)
        {
            if (pictureBox2.BackgroundImage == null) return;
            int x = e.X > (pictureBox2.ClientSize.Width - 1) ? (pictureBox2.ClientSize.Width - 1) : e.X < 0 ? 0 : e.X;
            int y = e.Y > (pictureBox2.ClientSize.Height - 1) ? (pictureBox2.ClientSize.Height - 1) : e.Y < 0 ? 0 : e.Y;
            // The 16x16 crop is stretched over the whole box, so the mouse position is scaled by
            // 16 over the box's size to find its cell 0..15.
            x = x * 16 / pictureBox2.ClientSize.Width;
            // For example, with the 171x158 box, x = 170 gives 2720 / 171 = 15 and y = 79 gives
            // 1264 / 158 = 8. Clamping to ClientSize - 1 keeps both indices at most 15.
            y = y * 16 / pictureBox2.ClientSize.Height;
            Bitmap imageBitmp = (Bitmap)(pictureBox2.BackgroundImage);
            Color c = imageBitmp.GetPixel(x, y);
            int h = 0, s = 0, l = 0;
            rob.ImageProc.RGB2HSI(c.R, c.G, c.B, ref h, ref s, ref l);

            label_RGB.Text = "RGB -- R:" + c.R.ToString() + ", G:" + c.G.ToString() + ", B:" + c.B.ToString();
            label_HSL.Text = "HSL -- H:" + h.ToString() + ", S:" + s.ToString() + ", L:" + l.ToString();
        }

        /// <summary>
        /// On Yes the robot's list and the list box are refilled from the open-time clones and the
        /// lookup table is rebuilt before the form closes. On No nothing changes.
        /// </summary>
        private void bt_Cancel_Click(object sender, EventArgs e)
        {
            if (RscSYS.Show("Quit without save changes?", "不保存退出？", RscSYS.Get("Confirm", "确认"), MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                rob.ImageProc.colors.Clear();
                list_Colors.Items.Clear();
                foreach (ColorRange c in colors)
                {
                    rob.ImageProc.colors.Add(c);
                    list_Colors.Items.Add(c);
                }
                rob.ImageProc.InitLookupTable();
                Close();
            }
        }

        private void bt_C_Code_Click(object sender, EventArgs e)
        {
            //generate c code;
            String color_c = "";

            color_c += "//////////////////////////\r\n";
            color_c += "//Color Defination\r\n\r\n";
            if (rob.ImageProc.bRGBColorSpace)
                color_c += "#define RGB_COLOR\r\n\r\n";
            else
                color_c += "//#define RGB_COLOR\r\n\r\n";
            color_c += "//if RGB_COLOR is defined,  Color Range is { R-Min, R-Max, G-Min, G-Max, B-Min, B-Max, Area-Min, Area-Max};\r\n";
            color_c += "//if RGB_COLOR isn't defined,  Color Range is { H-Min, H-Max, S-Min, S-Max, L-Min, L-Max,Area-Min, Area-Max};\r\n";
            color_c += "//The unit of area is cm2, the red color patch should be no less than 9 cm2 and no larger than 76 cm2\r\n\r\n";

            // With no ranges it emits one full-range row with a zero area and max_color 0.
            if (rob.ImageProc.colors.Count == 0)
            {
                color_c += "unsigned char Color_Range[1][8] = {{0,255,0,255,0,255,0,0}};\r\n";
            }
            else
            {            
                // The array is declared with Count + 1 rows but only Count initialisers; C fills
                // the extra row with zeros. Each row is Min1, Max1, Min2, Max2, Min3, Max3, AMin,
                // AMax.
                color_c += "unsigned char Color_Range[" + (rob.ImageProc.colors.Count + 1).ToString() + "][8] = {\r\n";
                foreach (ColorRange c in rob.ImageProc.colors)
                {
                    color_c += "    {" + c.Min1.ToString() + "," + c.Max1.ToString() + "," + c.Min2.ToString() + "," + c.Max2.ToString() + "," +
                        c.Min3.ToString() + "," + c.Max3.ToString() + "," + c.AMin.ToString()+ "," + c.AMax.ToString() + "},\r\n";
                }
                color_c += "};\r\n";
            }
            color_c += "int max_color = " + rob.ImageProc.colors.Count.ToString() + ";\r\n\r\n";

            color_c += "//End   Color Defination\r\n";
            color_c += "//////////////////////////\r\n";

            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.RestoreDirectory = true;
            saveFileDialog.FileName = "Color.h";
            saveFileDialog.AddExtension = true;
            saveFileDialog.Filter = "Head File|*.h|ALL File|*.*";
            saveFileDialog.Title = "Save";

            // Nothing is written unless the dialog returns OK; WriteAllText replaces any existing
            // file.
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                File.WriteAllText(saveFileDialog.FileName, color_c);
            }
        }


        /// <summary>
        /// Disposes the designer container, which owns the Image_Update timer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// radio_RGB is checked before its handler is attached, so that initial state raises no
        /// event. Image_Update is enabled here, so preview refresh needs no further call. The area
        /// boxes reuse the third-channel handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.list_Colors = new System.Windows.Forms.ListBox();
            this.radio_RGB = new System.Windows.Forms.RadioButton();
            this.radio_HSL = new System.Windows.Forms.RadioButton();
            this.bt_Add_Color = new System.Windows.Forms.Button();
            this.bt_Del_Color = new System.Windows.Forms.Button();
            this.bt_Save = new System.Windows.Forms.Button();
            this.radio_Origin = new System.Windows.Forms.RadioButton();
            this.radio_ColorCoded = new System.Windows.Forms.RadioButton();
            this.bt_Cancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label_R = new System.Windows.Forms.Label();
            this.label_G = new System.Windows.Forms.Label();
            this.label_B = new System.Windows.Forms.Label();
            this.nUD_Min1 = new System.Windows.Forms.NumericUpDown();
            this.nUD_Max1 = new System.Windows.Forms.NumericUpDown();
            this.nUD_Min2 = new System.Windows.Forms.NumericUpDown();
            this.nUD_Max2 = new System.Windows.Forms.NumericUpDown();
            this.nUD_Min3 = new System.Windows.Forms.NumericUpDown();
            this.nUD_Max3 = new System.Windows.Forms.NumericUpDown();
            this.pB_SimuImage = new System.Windows.Forms.PictureBox();
            this.Image_Update = new System.Windows.Forms.Timer(this.components);
            this.textBox_Name = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label_RGB = new System.Windows.Forms.Label();
            this.label_HSL = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.bt_C_Code = new System.Windows.Forms.Button();
            this.label_XY = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.nUD_Min_A = new System.Windows.Forms.NumericUpDown();
            this.nUD_Max_A = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.nUD_Min1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUD_Max1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUD_Min2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUD_Max2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUD_Min3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUD_Max3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pB_SimuImage)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUD_Min_A)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUD_Max_A)).BeginInit();
            this.SuspendLayout();
            // 
            // list_Colors
            // 
            this.list_Colors.FormattingEnabled = true;
            this.list_Colors.Location = new System.Drawing.Point(16, 465);
            this.list_Colors.Margin = new System.Windows.Forms.Padding(4);
            this.list_Colors.Name = "list_Colors";
            this.list_Colors.Size = new System.Drawing.Size(169, 173);
            this.list_Colors.TabIndex = 1;
            this.list_Colors.SelectedIndexChanged += new System.EventHandler(this.list_Colors_SelectedIndexChanged);
            // 
            // radio_RGB
            // 
            this.radio_RGB.AutoSize = true;
            this.radio_RGB.Checked = true;
            this.radio_RGB.Location = new System.Drawing.Point(77, 22);
            this.radio_RGB.Margin = new System.Windows.Forms.Padding(4);
            this.radio_RGB.Name = "radio_RGB";
            this.radio_RGB.Size = new System.Drawing.Size(51, 17);
            this.radio_RGB.TabIndex = 2;
            this.radio_RGB.TabStop = true;
            this.radio_RGB.Text = "RGB ";
            this.radio_RGB.UseVisualStyleBackColor = true;
            this.radio_RGB.CheckedChanged += new System.EventHandler(this.radio_RGB_CheckedChanged);
            // 
            // radio_HSL
            // 
            this.radio_HSL.AutoSize = true;
            this.radio_HSL.Location = new System.Drawing.Point(8, 23);
            this.radio_HSL.Margin = new System.Windows.Forms.Padding(4);
            this.radio_HSL.Name = "radio_HSL";
            this.radio_HSL.Size = new System.Drawing.Size(46, 17);
            this.radio_HSL.TabIndex = 2;
            this.radio_HSL.TabStop = true;
            this.radio_HSL.Text = "HSL";
            this.radio_HSL.UseVisualStyleBackColor = true;
            this.radio_HSL.CheckedChanged += new System.EventHandler(this.radio_HSL_CheckedChanged);
            // 
            // bt_Add_Color
            // 
            this.bt_Add_Color.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bt_Add_Color.Location = new System.Drawing.Point(112, 434);
            this.bt_Add_Color.Margin = new System.Windows.Forms.Padding(4);
            this.bt_Add_Color.Name = "bt_Add_Color";
            this.bt_Add_Color.Size = new System.Drawing.Size(75, 28);
            this.bt_Add_Color.TabIndex = 3;
            this.bt_Add_Color.Text = "Add";
            this.bt_Add_Color.UseVisualStyleBackColor = true;
            this.bt_Add_Color.Click += new System.EventHandler(this.bt_Add_Color_Click);
            // 
            // bt_Del_Color
            // 
            this.bt_Del_Color.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bt_Del_Color.Location = new System.Drawing.Point(13, 434);
            this.bt_Del_Color.Margin = new System.Windows.Forms.Padding(4);
            this.bt_Del_Color.Name = "bt_Del_Color";
            this.bt_Del_Color.Size = new System.Drawing.Size(75, 28);
            this.bt_Del_Color.TabIndex = 3;
            this.bt_Del_Color.Text = "Delete";
            this.bt_Del_Color.UseVisualStyleBackColor = true;
            this.bt_Del_Color.Click += new System.EventHandler(this.bt_Del_Color_Click);
            // 
            // bt_Save
            // 
            this.bt_Save.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bt_Save.Location = new System.Drawing.Point(340, 606);
            this.bt_Save.Margin = new System.Windows.Forms.Padding(4);
            this.bt_Save.Name = "bt_Save";
            this.bt_Save.Size = new System.Drawing.Size(91, 39);
            this.bt_Save.TabIndex = 3;
            this.bt_Save.Text = "Save";
            this.bt_Save.UseVisualStyleBackColor = true;
            this.bt_Save.Click += new System.EventHandler(this.bt_Save_Click);
            // 
            // radio_Origin
            // 
            this.radio_Origin.AutoSize = true;
            this.radio_Origin.Checked = true;
            this.radio_Origin.Location = new System.Drawing.Point(135, 20);
            this.radio_Origin.Margin = new System.Windows.Forms.Padding(4);
            this.radio_Origin.Name = "radio_Origin";
            this.radio_Origin.Size = new System.Drawing.Size(52, 17);
            this.radio_Origin.TabIndex = 2;
            this.radio_Origin.TabStop = true;
            this.radio_Origin.Text = "Origin";
            this.radio_Origin.UseVisualStyleBackColor = true;
            // 
            // radio_ColorCoded
            // 
            this.radio_ColorCoded.AutoSize = true;
            this.radio_ColorCoded.Location = new System.Drawing.Point(20, 20);
            this.radio_ColorCoded.Margin = new System.Windows.Forms.Padding(4);
            this.radio_ColorCoded.Name = "radio_ColorCoded";
            this.radio_ColorCoded.Size = new System.Drawing.Size(83, 17);
            this.radio_ColorCoded.TabIndex = 2;
            this.radio_ColorCoded.Text = "Color Coded";
            this.radio_ColorCoded.UseVisualStyleBackColor = true;
            this.radio_ColorCoded.CheckedChanged += new System.EventHandler(this.radio_ColorCoded_CheckedChanged);
            // 
            // bt_Cancel
            // 
            this.bt_Cancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bt_Cancel.Location = new System.Drawing.Point(210, 606);
            this.bt_Cancel.Margin = new System.Windows.Forms.Padding(4);
            this.bt_Cancel.Name = "bt_Cancel";
            this.bt_Cancel.Size = new System.Drawing.Size(91, 39);
            this.bt_Cancel.TabIndex = 3;
            this.bt_Cancel.Text = "Cancel";
            this.bt_Cancel.UseVisualStyleBackColor = true;
            this.bt_Cancel.Click += new System.EventHandler(this.bt_Cancel_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(264, 462);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(31, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Min ";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(372, 462);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(30, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Max";
            // 
            // label_R
            // 
            this.label_R.AutoSize = true;
            this.label_R.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_R.Location = new System.Drawing.Point(229, 483);
            this.label_R.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label_R.Name = "label_R";
            this.label_R.Size = new System.Drawing.Size(19, 16);
            this.label_R.TabIndex = 4;
            this.label_R.Text = "R";
            // 
            // label_G
            // 
            this.label_G.AutoSize = true;
            this.label_G.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_G.Location = new System.Drawing.Point(228, 514);
            this.label_G.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label_G.Name = "label_G";
            this.label_G.Size = new System.Drawing.Size(19, 16);
            this.label_G.TabIndex = 4;
            this.label_G.Text = "G";
            // 
            // label_B
            // 
            this.label_B.AutoSize = true;
            this.label_B.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_B.Location = new System.Drawing.Point(229, 545);
            this.label_B.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label_B.Name = "label_B";
            this.label_B.Size = new System.Drawing.Size(18, 16);
            this.label_B.TabIndex = 4;
            this.label_B.Text = "B";
            // 
            // nUD_Min1
            // 
            this.nUD_Min1.Location = new System.Drawing.Point(252, 481);
            this.nUD_Min1.Margin = new System.Windows.Forms.Padding(4);
            this.nUD_Min1.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.nUD_Min1.Name = "nUD_Min1";
            this.nUD_Min1.Size = new System.Drawing.Size(67, 20);
            this.nUD_Min1.TabIndex = 5;
            this.nUD_Min1.ValueChanged += new System.EventHandler(this.nUD_Min1_ValueChanged);
            // 
            // nUD_Max1
            // 
            this.nUD_Max1.Location = new System.Drawing.Point(353, 481);
            this.nUD_Max1.Margin = new System.Windows.Forms.Padding(4);
            this.nUD_Max1.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.nUD_Max1.Name = "nUD_Max1";
            this.nUD_Max1.Size = new System.Drawing.Size(67, 20);
            this.nUD_Max1.TabIndex = 5;
            this.nUD_Max1.ValueChanged += new System.EventHandler(this.nUD_Max1_ValueChanged);
            // 
            // nUD_Min2
            // 
            this.nUD_Min2.Location = new System.Drawing.Point(252, 511);
            this.nUD_Min2.Margin = new System.Windows.Forms.Padding(4);
            this.nUD_Min2.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.nUD_Min2.Name = "nUD_Min2";
            this.nUD_Min2.Size = new System.Drawing.Size(67, 20);
            this.nUD_Min2.TabIndex = 5;
            this.nUD_Min2.ValueChanged += new System.EventHandler(this.nUD_Min2_ValueChanged);
            // 
            // nUD_Max2
            // 
            this.nUD_Max2.Location = new System.Drawing.Point(353, 511);
            this.nUD_Max2.Margin = new System.Windows.Forms.Padding(4);
            this.nUD_Max2.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.nUD_Max2.Name = "nUD_Max2";
            this.nUD_Max2.Size = new System.Drawing.Size(67, 20);
            this.nUD_Max2.TabIndex = 5;
            this.nUD_Max2.ValueChanged += new System.EventHandler(this.nUD_Max2_ValueChanged);
            // 
            // nUD_Min3
            // 
            this.nUD_Min3.Location = new System.Drawing.Point(252, 542);
            this.nUD_Min3.Margin = new System.Windows.Forms.Padding(4);
            this.nUD_Min3.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.nUD_Min3.Name = "nUD_Min3";
            this.nUD_Min3.Size = new System.Drawing.Size(67, 20);
            this.nUD_Min3.TabIndex = 5;
            this.nUD_Min3.ValueChanged += new System.EventHandler(this.nUD_Min3_ValueChanged);
            // 
            // nUD_Max3
            // 
            this.nUD_Max3.Location = new System.Drawing.Point(353, 542);
            this.nUD_Max3.Margin = new System.Windows.Forms.Padding(4);
            this.nUD_Max3.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.nUD_Max3.Name = "nUD_Max3";
            this.nUD_Max3.Size = new System.Drawing.Size(67, 20);
            this.nUD_Max3.TabIndex = 5;
            this.nUD_Max3.ValueChanged += new System.EventHandler(this.nUD_Max3_ValueChanged);
            // 
            // pB_SimuImage
            // 
            this.pB_SimuImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pB_SimuImage.Location = new System.Drawing.Point(58, 182);
            this.pB_SimuImage.Margin = new System.Windows.Forms.Padding(4);
            this.pB_SimuImage.Name = "pB_SimuImage";
            this.pB_SimuImage.Size = new System.Drawing.Size(320, 240);
            this.pB_SimuImage.TabIndex = 0;
            this.pB_SimuImage.TabStop = false;
            this.pB_SimuImage.Click += new System.EventHandler(this.pictureBox1_Click);
            this.pB_SimuImage.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseClick);
            this.pB_SimuImage.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
            // 
            // Image_Update
            // 
            this.Image_Update.Enabled = true;
            this.Image_Update.Tick += new System.EventHandler(this.Image_Update_Tick);
            // 
            // textBox_Name
            // 
            this.textBox_Name.Location = new System.Drawing.Point(285, 430);
            this.textBox_Name.Margin = new System.Windows.Forms.Padding(4);
            this.textBox_Name.Name = "textBox_Name";
            this.textBox_Name.Size = new System.Drawing.Size(132, 20);
            this.textBox_Name.TabIndex = 7;
            this.textBox_Name.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(225, 434);
            this.label6.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(39, 13);
            this.label6.TabIndex = 4;
            this.label6.Text = "Name";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radio_ColorCoded);
            this.groupBox1.Controls.Add(this.radio_Origin);
            this.groupBox1.Location = new System.Drawing.Point(9, 57);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox1.Size = new System.Drawing.Size(211, 50);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Image Type";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.radio_HSL);
            this.groupBox2.Controls.Add(this.radio_RGB);
            this.groupBox2.Location = new System.Drawing.Point(12, 7);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox2.Size = new System.Drawing.Size(153, 50);
            this.groupBox2.TabIndex = 9;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Color Space";
            // 
            // label_RGB
            // 
            this.label_RGB.AutoSize = true;
            this.label_RGB.Font = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_RGB.ForeColor = System.Drawing.Color.Navy;
            this.label_RGB.Location = new System.Drawing.Point(9, 111);
            this.label_RGB.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label_RGB.Name = "label_RGB";
            this.label_RGB.Size = new System.Drawing.Size(165, 15);
            this.label_RGB.TabIndex = 4;
            this.label_RGB.Text = "RGB -- R:100, G:100, B:100 ";
            // 
            // label_HSL
            // 
            this.label_HSL.AutoSize = true;
            this.label_HSL.Font = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_HSL.ForeColor = System.Drawing.Color.Navy;
            this.label_HSL.Location = new System.Drawing.Point(9, 132);
            this.label_HSL.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label_HSL.Name = "label_HSL";
            this.label_HSL.Size = new System.Drawing.Size(157, 15);
            this.label_HSL.TabIndex = 4;
            this.label_HSL.Text = "HSL -- H:100, S:100, L:100";
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.pictureBox2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBox2.Location = new System.Drawing.Point(264, 7);
            this.pictureBox2.Margin = new System.Windows.Forms.Padding(4);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(171, 158);
            this.pictureBox2.TabIndex = 10;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox2_MouseMove);
            // 
            // bt_C_Code
            // 
            this.bt_C_Code.Location = new System.Drawing.Point(195, 11);
            this.bt_C_Code.Margin = new System.Windows.Forms.Padding(4);
            this.bt_C_Code.Name = "bt_C_Code";
            this.bt_C_Code.Size = new System.Drawing.Size(53, 44);
            this.bt_C_Code.TabIndex = 11;
            this.bt_C_Code.Text = "C";
            this.bt_C_Code.UseVisualStyleBackColor = true;
            this.bt_C_Code.Click += new System.EventHandler(this.bt_C_Code_Click);
            // 
            // label_XY
            // 
            this.label_XY.AutoSize = true;
            this.label_XY.Font = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_XY.ForeColor = System.Drawing.Color.Navy;
            this.label_XY.Location = new System.Drawing.Point(9, 150);
            this.label_XY.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label_XY.Name = "label_XY";
            this.label_XY.Size = new System.Drawing.Size(84, 15);
            this.label_XY.TabIndex = 4;
            this.label_XY.Text = "(X:100,Y:100)";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(197, 575);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 16);
            this.label3.TabIndex = 4;
            this.label3.Text = "Area";
            // 
            // nUD_Min_A
            // 
            this.nUD_Min_A.Location = new System.Drawing.Point(252, 573);
            this.nUD_Min_A.Margin = new System.Windows.Forms.Padding(4);
            this.nUD_Min_A.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nUD_Min_A.Name = "nUD_Min_A";
            this.nUD_Min_A.Size = new System.Drawing.Size(67, 20);
            this.nUD_Min_A.TabIndex = 5;
            this.nUD_Min_A.ValueChanged += new System.EventHandler(this.nUD_Min3_ValueChanged);
            // 
            // nUD_Max_A
            // 
            this.nUD_Max_A.Location = new System.Drawing.Point(353, 573);
            this.nUD_Max_A.Margin = new System.Windows.Forms.Padding(4);
            this.nUD_Max_A.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nUD_Max_A.Name = "nUD_Max_A";
            this.nUD_Max_A.Size = new System.Drawing.Size(67, 20);
            this.nUD_Max_A.TabIndex = 5;
            this.nUD_Max_A.ValueChanged += new System.EventHandler(this.nUD_Max3_ValueChanged);
            // 
            // ColorDefinationForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(445, 653);
            this.Controls.Add(this.bt_C_Code);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.textBox_Name);
            this.Controls.Add(this.nUD_Max2);
            this.Controls.Add(this.nUD_Max_A);
            this.Controls.Add(this.nUD_Max3);
            this.Controls.Add(this.nUD_Min_A);
            this.Controls.Add(this.nUD_Min3);
            this.Controls.Add(this.nUD_Min2);
            this.Controls.Add(this.nUD_Max1);
            this.Controls.Add(this.nUD_Min1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label_B);
            this.Controls.Add(this.label_G);
            this.Controls.Add(this.label_R);
            this.Controls.Add(this.label_XY);
            this.Controls.Add(this.label_HSL);
            this.Controls.Add(this.label_RGB);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.bt_Del_Color);
            this.Controls.Add(this.bt_Cancel);
            this.Controls.Add(this.bt_Save);
            this.Controls.Add(this.bt_Add_Color);
            this.Controls.Add(this.list_Colors);
            this.Controls.Add(this.pB_SimuImage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ColorDefinationForm";
            this.Text = "Color Defination";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.ColorDefinationForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nUD_Min1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUD_Max1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUD_Min2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUD_Max2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUD_Min3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUD_Max3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pB_SimuImage)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUD_Min_A)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUD_Max_A)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }



    }
}
