/*
 * Single-checkbox dialog for showing the global camera window. The state lives in a static field,
 * so each new instance starts from the last value confirmed with OK. OK stores the checkbox and
 * sends a camwindow message with 1000 where CSBotSettingForm passes a robot token; Cancel changes
 * nothing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CS.Base.Doc;
using ZALVETIA.Rescue.Lib;

namespace ZALVETIA.Rescue
{
    public class GlobalCameraWinForm : Form
    {
        /// <summary>
        /// Starts false, so the first dialog opens unchecked.
        /// </summary>
        static bool bCameraShow = false;

        public GlobalCameraWinForm()
        {
            InitializeComponent();
            cB_CameraWindow.Checked = bCameraShow;
            this.Text = RscSYS.Get("Global Camera", "全局摄像头");
            cB_CameraWindow.Text = RscSYS.Get("Show global camera window", "小窗口内显示全局摄像头");
            bt_OK.Text = RscSYS.Get("OK", "确定");
            bt_Cancel.Text = RscSYS.Get("Cancel", "取消");
        }

        /// <summary>
        /// Reads the shared static, so it returns the last value confirmed with OK in any instance,
        /// not only in this one.
        /// </summary>
        public bool ICameraShow()
        {
            return bCameraShow;
        }

        private void bt_OK_Click(object sender, EventArgs e)
        {
            bCameraShow = cB_CameraWindow.Checked;
            MSG_Manager.Send(MSG_Manager.Line("camwindow", 1000, bCameraShow));
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        private void bt_Cancel_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }

        private System.Windows.Forms.CheckBox cB_CameraWindow;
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
            this.bt_OK = new System.Windows.Forms.Button();
            this.bt_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.cB_CameraWindow.AutoSize = true;
            this.cB_CameraWindow.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cB_CameraWindow.ForeColor = System.Drawing.Color.White;
            this.cB_CameraWindow.Location = new System.Drawing.Point(24, 24);
            this.cB_CameraWindow.Name = "cB_CameraWindow";
            this.cB_CameraWindow.Size = new System.Drawing.Size(214, 24);
            this.cB_CameraWindow.TabIndex = 0;
            this.cB_CameraWindow.Text = "Show global camera window";
            this.cB_CameraWindow.UseVisualStyleBackColor = true;
            this.bt_OK.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
            this.bt_OK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_OK.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bt_OK.ForeColor = System.Drawing.Color.White;
            this.bt_OK.Location = new System.Drawing.Point(84, 72);
            this.bt_OK.Name = "bt_OK";
            this.bt_OK.Size = new System.Drawing.Size(110, 36);
            this.bt_OK.TabIndex = 1;
            this.bt_OK.Text = "OK";
            this.bt_OK.UseVisualStyleBackColor = false;
            this.bt_OK.Click += new System.EventHandler(this.bt_OK_Click);
            this.bt_Cancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
            this.bt_Cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_Cancel.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bt_Cancel.ForeColor = System.Drawing.Color.White;
            this.bt_Cancel.Location = new System.Drawing.Point(206, 72);
            this.bt_Cancel.Name = "bt_Cancel";
            this.bt_Cancel.Size = new System.Drawing.Size(110, 36);
            this.bt_Cancel.TabIndex = 2;
            this.bt_Cancel.Text = "Cancel";
            this.bt_Cancel.UseVisualStyleBackColor = false;
            this.bt_Cancel.Click += new System.EventHandler(this.bt_Cancel_Click);
            this.AcceptButton = this.bt_OK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(16)))), ((int)(((byte)(16)))));
            this.CancelButton = this.bt_Cancel;
            this.ClientSize = new System.Drawing.Size(340, 128);
            this.Controls.Add(this.bt_Cancel);
            this.Controls.Add(this.bt_OK);
            this.Controls.Add(this.cB_CameraWindow);
            this.ForeColor = System.Drawing.Color.White;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GlobalCameraWinForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Global Camera";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
