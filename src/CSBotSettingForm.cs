/*
 * Edits one robot's settings: whether its camera window is shown, plus a button that opens
 * ColorDefinationForm for that robot. The static CameraShowState map remembers the camera state
 * for each robot, so reopening the dialog for the same robot restores the checkbox. On OK the
 * dialog also sends a camwindow message with the robot's name token and the new state. The
 * checkbox is read on OK only when the caller asked for it to be visible.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZALVETIA.Rescue.Lib;
using CS.Base.Doc;

namespace ZALVETIA.Rescue
{
    public class CSBotSettingForm : Form
    {
        /// <summary>
        /// Static, so it outlives each dialog; TryGetValue leaves bCameraShow false for a robot not
        /// seen before.
        /// </summary>
        static Dictionary<DIY_WheelWithArm_RobotEntity, bool> CameraShowState = new Dictionary<DIY_WheelWithArm_RobotEntity, bool>();

        DIY_WheelWithArm_RobotEntity robot;
        bool bCameraShow = false;

        public CSBotSettingForm(DIY_WheelWithArm_RobotEntity robot, bool cameraWindow)
        {
            this.robot = robot;
            InitializeComponent();
            if (robot != null)
                CameraShowState.TryGetValue(robot, out bCameraShow);
            cB_CameraWindow.Checked = bCameraShow;
            cB_CameraWindow.Visible = cameraWindow;
            bt_ColorDef.Enabled = robot != null;
            this.Text = RscSYS.Get("CsBot Setting", "机器人设置");
            cB_CameraWindow.Text = RscSYS.Get("Show camera window", "小窗口内显示摄像头");
            bt_ColorDef.Text = RscSYS.Get("Colour Definition", "颜色定义");
            bt_OK.Text = RscSYS.Get("OK", "确定");
            bt_Cancel.Text = RscSYS.Get("Cancel", "取消");
        }

        /// <summary>
        /// Returns the state read on OK. If the dialog was cancelled, it returns the state stored
        /// for the robot, and with a null robot it returns false.
        /// </summary>
        public bool ICameraShow()
        {
            return bCameraShow;
        }

        private void bt_ColorDef_Click(object sender, EventArgs e)
        {
            if (robot == null) return;
            ColorDefinationForm cdf = new ColorDefinationForm(robot);
            cdf.ShowDialog();
        }

        private void bt_OK_Click(object sender, EventArgs e)
        {
            // When the checkbox is hidden, bCameraShow and CameraShowState stay unchanged and no
            // message is sent.
            if (cB_CameraWindow.Visible)
            {
                bCameraShow = cB_CameraWindow.Checked;
                if (robot != null)
                {
                    CameraShowState[robot] = bCameraShow;
                    MSG_Manager.Send(MSG_Manager.Line("camwindow", MSG_Manager.Token(robot.Name), bCameraShow));
                }
            }
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        private void bt_Cancel_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }

        private System.Windows.Forms.CheckBox cB_CameraWindow;
        private System.Windows.Forms.Button bt_ColorDef;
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
            this.cB_CameraWindow = new System.Windows.Forms.CheckBox();
            this.bt_ColorDef = new System.Windows.Forms.Button();
            this.bt_OK = new System.Windows.Forms.Button();
            this.bt_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.cB_CameraWindow.AutoSize = true;
            this.cB_CameraWindow.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cB_CameraWindow.ForeColor = System.Drawing.Color.White;
            this.cB_CameraWindow.Location = new System.Drawing.Point(24, 24);
            this.cB_CameraWindow.Name = "cB_CameraWindow";
            this.cB_CameraWindow.Size = new System.Drawing.Size(170, 24);
            this.cB_CameraWindow.TabIndex = 0;
            this.cB_CameraWindow.Text = "Show camera window";
            this.cB_CameraWindow.UseVisualStyleBackColor = true;
            this.bt_ColorDef.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
            this.bt_ColorDef.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_ColorDef.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bt_ColorDef.ForeColor = System.Drawing.Color.White;
            this.bt_ColorDef.Location = new System.Drawing.Point(24, 64);
            this.bt_ColorDef.Name = "bt_ColorDef";
            this.bt_ColorDef.Size = new System.Drawing.Size(292, 36);
            this.bt_ColorDef.TabIndex = 1;
            this.bt_ColorDef.Text = "Colour Definition";
            this.bt_ColorDef.UseVisualStyleBackColor = false;
            this.bt_ColorDef.Click += new System.EventHandler(this.bt_ColorDef_Click);
            this.bt_OK.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
            this.bt_OK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_OK.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bt_OK.ForeColor = System.Drawing.Color.White;
            this.bt_OK.Location = new System.Drawing.Point(84, 124);
            this.bt_OK.Name = "bt_OK";
            this.bt_OK.Size = new System.Drawing.Size(110, 36);
            this.bt_OK.TabIndex = 2;
            this.bt_OK.Text = "OK";
            this.bt_OK.UseVisualStyleBackColor = false;
            this.bt_OK.Click += new System.EventHandler(this.bt_OK_Click);
            this.bt_Cancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
            this.bt_Cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_Cancel.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bt_Cancel.ForeColor = System.Drawing.Color.White;
            this.bt_Cancel.Location = new System.Drawing.Point(206, 124);
            this.bt_Cancel.Name = "bt_Cancel";
            this.bt_Cancel.Size = new System.Drawing.Size(110, 36);
            this.bt_Cancel.TabIndex = 3;
            this.bt_Cancel.Text = "Cancel";
            this.bt_Cancel.UseVisualStyleBackColor = false;
            this.bt_Cancel.Click += new System.EventHandler(this.bt_Cancel_Click);
            this.AcceptButton = this.bt_OK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(16)))), ((int)(((byte)(16)))));
            this.CancelButton = this.bt_Cancel;
            this.ClientSize = new System.Drawing.Size(340, 180);
            this.Controls.Add(this.bt_Cancel);
            this.Controls.Add(this.bt_OK);
            this.Controls.Add(this.bt_ColorDef);
            this.Controls.Add(this.cB_CameraWindow);
            this.ForeColor = System.Drawing.Color.White;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CSBotSettingForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "CsBot Setting";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
