/*
 * Lets the user pick a serial port and a robot ID for a real robot, and returns them through
 * PortPara and RobotID when the dialog ends with OK. The port list merges the USB ports reported
 * by ComPortInfo, kept with their ComPortPara in USBPorts, with the names from
 * SerialPort.GetPortNames, and skips duplicates. On OK, a port found in USBPorts reuses its stored
 * parameters; any other name gets a new ComPortPara that holds only the name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;
using CS.Base.Doc;
using CS.Device;

namespace ZALVETIA.Rescue
{
    public class AddRealRobotForm : Form
    {
        /// <summary>
        /// Holds only the USB entries, keyed by port name, so a selected name that is missing here
        /// came from GetPortNames alone.
        /// </summary>
        Dictionary<string, ComPortPara> USBPorts = new Dictionary<string, ComPortPara>();

        public ComPortPara PortPara { get; private set; }
        /// <summary>
        /// Keeps the ID passed to the constructor until OK replaces it with the spinner value, so
        /// after Cancel callers still read the original ID.
        /// </summary>
        public int RobotID { get; private set; }

        public AddRealRobotForm(string nickname, int myID)
        {
            InitializeComponent();
            RobotID = myID;
            this.Text = RscSYS.Get("Connect Real Robot", "连接实体机器人") + " - " + nickname;
            label1.Text = RscSYS.Get("Serial port", "串口");
            label2.Text = RscSYS.Get("Robot ID", "机器人编号");
            bt_OK.Text = RscSYS.Get("OK", "确定");
            bt_Cancel.Text = RscSYS.Get("Cancel", "取消");
            // Clamps the ID into the spinner's range of 0 to 255, because assigning an
            // out-of-range Value throws; for example, 300 shows as 255 and -1 shows as 0.
            nud_RobotID.Value = Math.Max(nud_RobotID.Minimum, Math.Min(nud_RobotID.Maximum, myID));
            FillPorts();
        }

        void FillPorts()
        {
            try
            {
                List<ComPortPara> usb = ComPortInfo.GetUSBComPort();
                if (usb != null)
                {
                    foreach (ComPortPara para in usb)
                    {
                        // Skips null entries, empty names and repeated names; a repeated name
                        // would make Dictionary.Add throw.
                        if (para == null || string.IsNullOrEmpty(para.PortName) || USBPorts.ContainsKey(para.PortName)) continue;
                        USBPorts.Add(para.PortName, para);
                        cb_Port.Items.Add(para.PortName);
                    }
                }
            }
            catch
            {
            }
            // Kept in its own try, so a failure while listing USB ports still leaves the plain
            // serial ports listed, and the reverse.
            try
            {
                foreach (string name in SerialPort.GetPortNames())
                {
                    if (!cb_Port.Items.Contains(name))
                        cb_Port.Items.Add(name);
                }
            }
            catch
            {
            }
            if (cb_Port.Items.Count > 0)
                cb_Port.SelectedIndex = 0;
        }

        private void bt_OK_Click(object sender, EventArgs e)
        {
            string name = cb_Port.SelectedItem as string;
            if (string.IsNullOrEmpty(name))
            {
                RscSYS.Show("Please select a serial port.", "请选择串口。");
                return;
            }
            ComPortPara para;
            if (!USBPorts.TryGetValue(name, out para))
            {
                para = new ComPortPara();
                para.PortName = name;
            }
            PortPara = para;
            RobotID = (int)nud_RobotID.Value;
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        private void bt_Cancel_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cb_Port;
        private System.Windows.Forms.NumericUpDown nud_RobotID;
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
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cb_Port = new System.Windows.Forms.ComboBox();
            this.nud_RobotID = new System.Windows.Forms.NumericUpDown();
            this.bt_OK = new System.Windows.Forms.Button();
            this.bt_Cancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nud_RobotID)).BeginInit();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(24, 27);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(88, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "Serial port";
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(24, 67);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(76, 20);
            this.label2.TabIndex = 2;
            this.label2.Text = "Robot ID";
            this.cb_Port.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_Port.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cb_Port.Location = new System.Drawing.Point(136, 24);
            this.cb_Port.Name = "cb_Port";
            this.cb_Port.Size = new System.Drawing.Size(180, 28);
            this.cb_Port.TabIndex = 1;
            this.nud_RobotID.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nud_RobotID.Location = new System.Drawing.Point(136, 64);
            this.nud_RobotID.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.nud_RobotID.Name = "nud_RobotID";
            this.nud_RobotID.Size = new System.Drawing.Size(180, 27);
            this.nud_RobotID.TabIndex = 3;
            this.bt_OK.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
            this.bt_OK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_OK.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bt_OK.ForeColor = System.Drawing.Color.White;
            this.bt_OK.Location = new System.Drawing.Point(84, 116);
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
            this.bt_Cancel.Location = new System.Drawing.Point(206, 116);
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
            this.ClientSize = new System.Drawing.Size(340, 172);
            this.Controls.Add(this.bt_Cancel);
            this.Controls.Add(this.bt_OK);
            this.Controls.Add(this.nud_RobotID);
            this.Controls.Add(this.cb_Port);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.ForeColor = System.Drawing.Color.White;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddRealRobotForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Connect Real Robot";
            ((System.ComponentModel.ISupportInitialize)(this.nud_RobotID)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
