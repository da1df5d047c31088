/*
 * Shows a robot's debug text in a dark, read-only, monospaced text box that fills the form.
 * Callers push text through UpdateDebugInfo, which retitles the window by team colour, ignores
 * text equal to the last shown and normalises line breaks.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CS.Base.Doc;

namespace ZALVETIA.Rescue
{
    public class RobotDebugInfoForm : Form
    {
        string lastInfo = null;

        public int DebugRobot { get; set; }

        public RobotDebugInfoForm()
        {
            InitializeComponent();
            this.Text = RscSYS.Get("Robot debug", "机器人调试");
        }

        public void UpdateDebugInfo(string info, bool blue)
        {
            string title = blue ? RscSYS.Get("Blue robot debug", "蓝色机器人调试") : RscSYS.Get("Red robot debug", "红色机器人调试");
            if (this.Text != title)
                this.Text = title;
            if (info == null)
                info = "";
            if (info == lastInfo)
                return;
            lastInfo = info;
            // Bare \n and \r\n are first folded to \n, then all become \r\n, which a multiline
            // TextBox needs to break lines; e.g. "a\nb\r\nc" becomes "a\r\nb\r\nc".
            tb_Info.Text = info.Replace("\r\n", "\n").Replace("\n", "\r\n");
        }

        private System.Windows.Forms.TextBox tb_Info;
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
            this.tb_Info = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            this.tb_Info.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(16)))), ((int)(((byte)(16)))));
            this.tb_Info.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tb_Info.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_Info.Font = new System.Drawing.Font("Consolas", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tb_Info.ForeColor = System.Drawing.Color.White;
            this.tb_Info.Location = new System.Drawing.Point(0, 0);
            this.tb_Info.Multiline = true;
            this.tb_Info.Name = "tb_Info";
            this.tb_Info.ReadOnly = true;
            this.tb_Info.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tb_Info.Size = new System.Drawing.Size(400, 500);
            this.tb_Info.TabIndex = 0;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(16)))), ((int)(((byte)(16)))));
            this.ClientSize = new System.Drawing.Size(400, 500);
            this.Controls.Add(this.tb_Info);
            this.ForeColor = System.Drawing.Color.White;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RobotDebugInfoForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Robot debug";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
