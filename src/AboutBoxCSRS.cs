/*
 * Shows a fixed-size About dialog whose name, version and core-version labels are filled at
 * construction from RscSYS and CSF. OK closes it, and because that button is both AcceptButton and
 * CancelButton, Enter and Esc close it too.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CS.Base.Doc;

namespace ZALVETIA.Rescue
{
    public class AboutBoxCSRS : Form
    {
        public AboutBoxCSRS()
        {
            InitializeComponent();
            // Runs after InitializeComponent, so these texts replace the placeholder texts set
            // there; each comes from RscSYS.Get, which is given an English and a Chinese variant.
            this.Text = RscSYS.Get("About", "关于");
            lb_Name.Text = RscSYS.Get("CoSpaceRobot Studio", "酷思倍机器人工作室");
            lb_Version.Text = RscSYS.Get("Version: ", "版本：") + RscSYS.RSCVersion;
            lb_CoreVersion.Text = RscSYS.Get("Core version: ", "内核版本：") + CSF.CoreVersion;
        }

        private void bt_OK_Click(object sender, EventArgs e)
        {
            Close();
        }

        private System.Windows.Forms.Label lb_Name;
        private System.Windows.Forms.Label lb_Version;
        private System.Windows.Forms.Label lb_CoreVersion;
        private System.Windows.Forms.Button bt_OK;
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
            this.lb_Name = new System.Windows.Forms.Label();
            this.lb_Version = new System.Windows.Forms.Label();
            this.lb_CoreVersion = new System.Windows.Forms.Label();
            this.bt_OK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.lb_Name.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lb_Name.ForeColor = System.Drawing.Color.White;
            this.lb_Name.Location = new System.Drawing.Point(12, 20);
            this.lb_Name.Name = "lb_Name";
            this.lb_Name.Size = new System.Drawing.Size(376, 40);
            this.lb_Name.TabIndex = 0;
            this.lb_Name.Text = "CoSpaceRobot Studio";
            this.lb_Name.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lb_Version.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lb_Version.ForeColor = System.Drawing.Color.White;
            this.lb_Version.Location = new System.Drawing.Point(12, 72);
            this.lb_Version.Name = "lb_Version";
            this.lb_Version.Size = new System.Drawing.Size(376, 24);
            this.lb_Version.TabIndex = 1;
            this.lb_Version.Text = "Version:";
            this.lb_Version.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lb_CoreVersion.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lb_CoreVersion.ForeColor = System.Drawing.Color.White;
            this.lb_CoreVersion.Location = new System.Drawing.Point(12, 100);
            this.lb_CoreVersion.Name = "lb_CoreVersion";
            this.lb_CoreVersion.Size = new System.Drawing.Size(376, 24);
            this.lb_CoreVersion.TabIndex = 2;
            this.lb_CoreVersion.Text = "Core version:";
            this.lb_CoreVersion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.bt_OK.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
            this.bt_OK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_OK.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bt_OK.ForeColor = System.Drawing.Color.White;
            this.bt_OK.Location = new System.Drawing.Point(145, 144);
            this.bt_OK.Name = "bt_OK";
            this.bt_OK.Size = new System.Drawing.Size(110, 36);
            this.bt_OK.TabIndex = 3;
            this.bt_OK.Text = "OK";
            this.bt_OK.UseVisualStyleBackColor = false;
            this.bt_OK.Click += new System.EventHandler(this.bt_OK_Click);
            this.AcceptButton = this.bt_OK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(16)))), ((int)(((byte)(16)))));
            this.CancelButton = this.bt_OK;
            this.ClientSize = new System.Drawing.Size(400, 200);
            this.Controls.Add(this.bt_OK);
            this.Controls.Add(this.lb_CoreVersion);
            this.Controls.Add(this.lb_Version);
            this.Controls.Add(this.lb_Name);
            this.ForeColor = System.Drawing.Color.White;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutBoxCSRS";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "About";
            this.ResumeLayout(false);
        }
    }
}
