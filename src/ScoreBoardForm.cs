/*
 * Draws a borderless score bar laid out for a 1366×96 design and scaled to any size. MoveResize
 * pins the form just below a menu of the given height and rescales each control's bounds and pixel
 * font by the ratio to that design size. UpdateInfo refreshes the time, both team scores from
 * GameInfo and each side's latest status line from the given items, and writes a label only when
 * its text changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZALVETIA.Rescue
{
    public class ScoreBoardForm : Form
    {
        const float BaseWidth = 1366f;
        const float BaseHeight = 96f;

        public ScoreBoardForm()
        {
            InitializeComponent();
        }

        public void MoveResize(Size size, int menuHeight)
        {
            this.Location = new Point(0, menuHeight);
            this.Size = size;
            // The scale factors are measured against the design size; e.g. a 1920×120 bar gives
            // sx≈1.406 and sy=1.25.
            float sx = size.Width / BaseWidth;
            float sy = size.Height / BaseHeight;
            Place(pB_BlueBot, 20, 8, 80, 80, 0, sx, sy);
            Place(lb_BlueScore, 110, 4, 260, 52, 40, sx, sy);
            Place(lb_BlueInfo, 110, 58, 420, 34, 18, sx, sy);
            Place(lb_Time, 533, 8, 300, 80, 52, sx, sy);
            Place(lb_RedScore, 996, 4, 260, 52, 40, sx, sy);
            Place(lb_RedInfo, 836, 58, 420, 34, 18, sx, sy);
            Place(pB_RedBot, 1266, 8, 80, 80, 0, sx, sy);
        }

        static void Place(Control c, int x, int y, int w, int h, float fontPx, float sx, float sy)
        {
            c.SetBounds((int)(x * sx), (int)(y * sy), Math.Max(1, (int)(w * sx)), Math.Max(1, (int)(h * sy)));
            // A fontPx of 0 marks the picture boxes, which only get new bounds.
            if (fontPx <= 0) return;
            // Bounds scale per axis, but fonts scale by the smaller factor so text fits both ways.
            // With the example above, a 40px score font becomes 50px, and no font goes below 6px.
            float px = Math.Max(6f, fontPx * Math.Min(sx, sy));
            // The Font is not rebuilt while its size is within half a pixel of the target and
            // already in pixel units.
            if (Math.Abs(c.Font.Size - px) < 0.5f && c.Font.Unit == GraphicsUnit.Pixel) return;
            c.Font = new Font(c.Font.FontFamily, px, c.Font.Style, GraphicsUnit.Pixel);
        }

        public void UpdateInfo(string remaining, List<RCJ_ControlForm.SBInfoItem> items)
        {
            SetText(lb_Time, remaining == null ? "" : remaining.Trim());
            SetText(lb_BlueScore, GameInfo.BlueTeam.Score.ToString());
            SetText(lb_RedScore, GameInfo.RedTeam.Score.ToString());
            string blueInfo = "";
            string redInfo = "";
            if (items != null)
            {
                bool bBlue = false;
                bool bRed = false;
                // The walk runs from the end, so the last Blue1 and Red1 entries win, and it stops
                // once both are found. A side with no entry gets empty text.
                for (int i = items.Count - 1; i >= 0 && !(bBlue && bRed); i--)
                {
                    if (!bBlue && items[i].robID == RobotID.Blue1)
                    {
                        blueInfo = items[i].ShowInfo ?? "";
                        bBlue = true;
                    }
                    else if (!bRed && items[i].robID == RobotID.Red1)
                    {
                        redInfo = items[i].ShowInfo ?? "";
                        bRed = true;
                    }
                }
            }
            SetText(lb_BlueInfo, blueInfo);
            SetText(lb_RedInfo, redInfo);
        }

        static void SetText(Label lb, string text)
        {
            if (lb.Text != text)
                lb.Text = text;
        }

        private System.Windows.Forms.PictureBox pB_BlueBot;
        private System.Windows.Forms.PictureBox pB_RedBot;
        private System.Windows.Forms.Label lb_BlueScore;
        private System.Windows.Forms.Label lb_RedScore;
        private System.Windows.Forms.Label lb_BlueInfo;
        private System.Windows.Forms.Label lb_RedInfo;
        private System.Windows.Forms.Label lb_Time;
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pB_BlueBot = new System.Windows.Forms.PictureBox();
            this.pB_RedBot = new System.Windows.Forms.PictureBox();
            this.lb_BlueScore = new System.Windows.Forms.Label();
            this.lb_RedScore = new System.Windows.Forms.Label();
            this.lb_BlueInfo = new System.Windows.Forms.Label();
            this.lb_RedInfo = new System.Windows.Forms.Label();
            this.lb_Time = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pB_BlueBot)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pB_RedBot)).BeginInit();
            this.SuspendLayout();
            this.pB_BlueBot.BackColor = System.Drawing.Color.Transparent;
            this.pB_BlueBot.Image = global::ZALVETIA.Rescue.Properties.Resources.SB_BlueBot;
            this.pB_BlueBot.Location = new System.Drawing.Point(20, 8);
            this.pB_BlueBot.Name = "pB_BlueBot";
            this.pB_BlueBot.Size = new System.Drawing.Size(80, 80);
            this.pB_BlueBot.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pB_BlueBot.TabIndex = 0;
            this.pB_BlueBot.TabStop = false;
            this.pB_RedBot.BackColor = System.Drawing.Color.Transparent;
            this.pB_RedBot.Image = global::ZALVETIA.Rescue.Properties.Resources.SB_RedBot;
            this.pB_RedBot.Location = new System.Drawing.Point(1266, 8);
            this.pB_RedBot.Name = "pB_RedBot";
            this.pB_RedBot.Size = new System.Drawing.Size(80, 80);
            this.pB_RedBot.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pB_RedBot.TabIndex = 1;
            this.pB_RedBot.TabStop = false;
            this.lb_BlueScore.BackColor = System.Drawing.Color.Transparent;
            this.lb_BlueScore.Font = new System.Drawing.Font("Segoe UI", 40F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lb_BlueScore.ForeColor = System.Drawing.Color.DeepSkyBlue;
            this.lb_BlueScore.Location = new System.Drawing.Point(110, 4);
            this.lb_BlueScore.Name = "lb_BlueScore";
            this.lb_BlueScore.Size = new System.Drawing.Size(260, 52);
            this.lb_BlueScore.TabIndex = 2;
            this.lb_BlueScore.Text = "0";
            this.lb_BlueScore.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lb_RedScore.BackColor = System.Drawing.Color.Transparent;
            this.lb_RedScore.Font = new System.Drawing.Font("Segoe UI", 40F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lb_RedScore.ForeColor = System.Drawing.Color.Tomato;
            this.lb_RedScore.Location = new System.Drawing.Point(996, 4);
            this.lb_RedScore.Name = "lb_RedScore";
            this.lb_RedScore.Size = new System.Drawing.Size(260, 52);
            this.lb_RedScore.TabIndex = 3;
            this.lb_RedScore.Text = "0";
            this.lb_RedScore.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lb_BlueInfo.AutoEllipsis = true;
            this.lb_BlueInfo.BackColor = System.Drawing.Color.Transparent;
            this.lb_BlueInfo.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lb_BlueInfo.ForeColor = System.Drawing.Color.White;
            this.lb_BlueInfo.Location = new System.Drawing.Point(110, 58);
            this.lb_BlueInfo.Name = "lb_BlueInfo";
            this.lb_BlueInfo.Size = new System.Drawing.Size(420, 34);
            this.lb_BlueInfo.TabIndex = 4;
            this.lb_BlueInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lb_RedInfo.AutoEllipsis = true;
            this.lb_RedInfo.BackColor = System.Drawing.Color.Transparent;
            this.lb_RedInfo.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lb_RedInfo.ForeColor = System.Drawing.Color.White;
            this.lb_RedInfo.Location = new System.Drawing.Point(836, 58);
            this.lb_RedInfo.Name = "lb_RedInfo";
            this.lb_RedInfo.Size = new System.Drawing.Size(420, 34);
            this.lb_RedInfo.TabIndex = 5;
            this.lb_RedInfo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lb_Time.BackColor = System.Drawing.Color.Transparent;
            this.lb_Time.Font = new System.Drawing.Font("Segoe UI", 52F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lb_Time.ForeColor = System.Drawing.Color.White;
            this.lb_Time.Location = new System.Drawing.Point(533, 8);
            this.lb_Time.Name = "lb_Time";
            this.lb_Time.Size = new System.Drawing.Size(300, 80);
            this.lb_Time.TabIndex = 6;
            this.lb_Time.Text = "00:00";
            this.lb_Time.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(16)))), ((int)(((byte)(16)))));
            this.BackgroundImage = global::ZALVETIA.Rescue.Properties.Resources.Rescue_UI_SCORE_BAR;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(1366, 96);
            this.Controls.Add(this.lb_Time);
            this.Controls.Add(this.lb_RedInfo);
            this.Controls.Add(this.lb_BlueInfo);
            this.Controls.Add(this.lb_RedScore);
            this.Controls.Add(this.lb_BlueScore);
            this.Controls.Add(this.pB_RedBot);
            this.Controls.Add(this.pB_BlueBot);
            this.DoubleBuffered = true;
            this.ForeColor = System.Drawing.Color.White;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ScoreBoardForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Scoreboard";
            ((System.ComponentModel.ISupportInitialize)(this.pB_BlueBot)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pB_RedBot)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
