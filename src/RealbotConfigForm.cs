/*
 * A dialog that shows whether the blue and red real robots are connected and lets the user connect
 * each one. Texts come from RscSYS.Get with English and Chinese strings. OK is enabled only while
 * both robots report a connection.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZALVETIA.Rescue.Lib;
using CS.Base.Doc;

namespace ZALVETIA.Rescue
{
    public class RealbotConfigForm : Form
    {
        public RealbotConfigForm()
        {
            InitializeComponent();
            this.Text = RscSYS.Get("Real Robots", "实体机器人");
            bt_OK.Text = RscSYS.Get("OK", "确定");
            bt_Cancel.Text = RscSYS.Get("Cancel", "取消");
            bt_ConnectBlue.Text = RscSYS.Get("Connect", "连接");
            bt_ConnectRed.Text = bt_ConnectBlue.Text;
            // The status is shown before the form is first displayed.
            UpdateStatus();
        }

        void UpdateStatus()
        {
            bool bBlue = ShowStatus(lb_Blue, RscSYS.Get("Blue robot", "蓝色机器人"), AllEntities.Real_Blue);
            bool bRed = ShowStatus(lb_Red, RscSYS.Get("Red robot", "红色机器人"), AllEntities.Real_Red);
            bt_OK.Enabled = bBlue && bRed;
        }

        void ConnectRobot(WheelBot_Real robot)
        {
            // Connecting requires the registration flag; without it a message is shown and nothing
            // changes.
            if (!RscSYS.bRegRCJ)
            {
                MessageBox.Show("Please active your platfrom to enable this function");
                return;
            }
            RCJ_ControlForm.ConectRealRobot(ref robot);
            // The status is read again from AllEntities afterwards, so the labels and OK follow
            // the outcome.
            UpdateStatus();
        }

        private void bt_ConnectBlue_Click(object sender, EventArgs e)
        {
            ConnectRobot(AllEntities.Real_Blue);
        }

        private void bt_ConnectRed_Click(object sender, EventArgs e)
        {
            ConnectRobot(AllEntities.Real_Red);
        }

        static bool ShowStatus(Label lb, string name, WheelBot_Real robot)
        {
            // A null robot counts as not connected. A nickname, when set, is added in brackets, as
            // in "Blue robot (Alpha): connected".
            bool bConnected = robot != null && robot.bConnected;
            string text = name;
            if (robot != null && !string.IsNullOrEmpty(robot.nickname))
                text += " (" + robot.nickname + ")";
            text += ": " + (bConnected ? RscSYS.Get("connected", "已连接") : RscSYS.Get("not connected", "未连接"));
            lb.Text = text;
            lb.ForeColor = bConnected ? Color.LightGreen : Color.Tomato;
            return bConnected;
        }

        private void bt_OK_Click(object sender, EventArgs e)
        {
            // DialogResult is set before Close so the caller of ShowDialog receives it.
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        private void bt_Cancel_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }

        private System.Windows.Forms.Label lb_Blue;
        private System.Windows.Forms.Label lb_Red;
        private System.Windows.Forms.Button bt_ConnectBlue;
        private System.Windows.Forms.Button bt_ConnectRed;
        private System.Windows.Forms.Button bt_OK;
        private System.Windows.Forms.Button bt_Cancel;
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
            this.lb_Blue = new System.Windows.Forms.Label();
            this.lb_Red = new System.Windows.Forms.Label();
            this.bt_ConnectBlue = new System.Windows.Forms.Button();
            this.bt_ConnectRed = new System.Windows.Forms.Button();
            this.bt_OK = new System.Windows.Forms.Button();
            this.bt_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.lb_Blue.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lb_Blue.ForeColor = System.Drawing.Color.White;
            this.lb_Blue.Location = new System.Drawing.Point(24, 20);
            this.lb_Blue.Name = "lb_Blue";
            this.lb_Blue.Size = new System.Drawing.Size(372, 24);
            this.lb_Blue.TabIndex = 0;
            this.lb_Blue.Text = "Blue robot";
            this.lb_Red.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lb_Red.ForeColor = System.Drawing.Color.White;
            this.lb_Red.Location = new System.Drawing.Point(24, 52);
            this.lb_Red.Name = "lb_Red";
            this.lb_Red.Size = new System.Drawing.Size(372, 24);
            this.lb_Red.TabIndex = 2;
            this.lb_Red.Text = "Red robot";
            this.bt_ConnectBlue.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
            this.bt_ConnectBlue.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_ConnectBlue.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bt_ConnectBlue.ForeColor = System.Drawing.Color.White;
            this.bt_ConnectBlue.Location = new System.Drawing.Point(408, 18);
            this.bt_ConnectBlue.Name = "bt_ConnectBlue";
            this.bt_ConnectBlue.Size = new System.Drawing.Size(98, 28);
            this.bt_ConnectBlue.TabIndex = 1;
            this.bt_ConnectBlue.Text = "Connect";
            this.bt_ConnectBlue.UseVisualStyleBackColor = false;
            this.bt_ConnectBlue.Click += new System.EventHandler(this.bt_ConnectBlue_Click);
            this.bt_ConnectRed.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
            this.bt_ConnectRed.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_ConnectRed.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bt_ConnectRed.ForeColor = System.Drawing.Color.White;
            this.bt_ConnectRed.Location = new System.Drawing.Point(408, 50);
            this.bt_ConnectRed.Name = "bt_ConnectRed";
            this.bt_ConnectRed.Size = new System.Drawing.Size(98, 28);
            this.bt_ConnectRed.TabIndex = 3;
            this.bt_ConnectRed.Text = "Connect";
            this.bt_ConnectRed.UseVisualStyleBackColor = false;
            this.bt_ConnectRed.Click += new System.EventHandler(this.bt_ConnectRed_Click);
            this.bt_OK.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
            this.bt_OK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_OK.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bt_OK.ForeColor = System.Drawing.Color.White;
            this.bt_OK.Location = new System.Drawing.Point(274, 96);
            this.bt_OK.Name = "bt_OK";
            this.bt_OK.Size = new System.Drawing.Size(110, 36);
            this.bt_OK.TabIndex = 4;
            this.bt_OK.Text = "OK";
            this.bt_OK.UseVisualStyleBackColor = false;
            this.bt_OK.Click += new System.EventHandler(this.bt_OK_Click);
            this.bt_Cancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
            this.bt_Cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_Cancel.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bt_Cancel.ForeColor = System.Drawing.Color.White;
            this.bt_Cancel.Location = new System.Drawing.Point(396, 96);
            this.bt_Cancel.Name = "bt_Cancel";
            this.bt_Cancel.Size = new System.Drawing.Size(110, 36);
            this.bt_Cancel.TabIndex = 5;
            this.bt_Cancel.Text = "Cancel";
            this.bt_Cancel.UseVisualStyleBackColor = false;
            this.bt_Cancel.Click += new System.EventHandler(this.bt_Cancel_Click);
            this.AcceptButton = this.bt_OK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(16)))), ((int)(((byte)(16)))));
            this.CancelButton = this.bt_Cancel;
            this.ClientSize = new System.Drawing.Size(530, 152);
            this.Controls.Add(this.bt_Cancel);
            this.Controls.Add(this.bt_OK);
            this.Controls.Add(this.bt_ConnectRed);
            this.Controls.Add(this.lb_Red);
            this.Controls.Add(this.bt_ConnectBlue);
            this.Controls.Add(this.lb_Blue);
            this.ForeColor = System.Drawing.Color.White;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RealbotConfigForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Real Robots";
            this.ResumeLayout(false);
        }
    }
}
