/*
 * Dialog for choosing Low, Medium or High rendering quality. The selected index, 0 to 2, is kept
 * in a static field so the next dialog opens on it, and OK sends it as a quality message.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CS.Base.Doc;
using ZALVETIA.Rescue.Lib;

namespace ZALVETIA.Rescue
{
    public class GraphicSettingForm : Form
    {
        /// <summary>
        /// Defaults to 1, Medium. It must stay below the three items added in the constructor,
        /// because setting SelectedIndex out of range throws.
        /// </summary>
        static int QualityIndex = 1;

        public GraphicSettingForm()
        {
            InitializeComponent();
            this.Text = RscSYS.Get("Rendering Setting", "渲染设置");
            label1.Text = RscSYS.Get("Quality", "画质");
            bt_OK.Text = RscSYS.Get("OK", "确定");
            bt_Cancel.Text = RscSYS.Get("Cancel", "取消");
            cb_Quality.Items.AddRange(new object[] {
                RscSYS.Get("Low", "低"),
                RscSYS.Get("Medium", "中"),
                RscSYS.Get("High", "高")});
            // Must run after the items are added; with an empty list, index 1 would be out of
            // range.
            cb_Quality.SelectedIndex = QualityIndex;
        }

        private void bt_OK_Click(object sender, EventArgs e)
        {
            // Guards against no selection (-1); in that case the previous index is kept and is
            // still sent.
            if (cb_Quality.SelectedIndex >= 0)
                QualityIndex = cb_Quality.SelectedIndex;
            MSG_Manager.Send(MSG_Manager.Line("quality", QualityIndex));
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        private void bt_Cancel_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cb_Quality;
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
            this.cb_Quality = new System.Windows.Forms.ComboBox();
            this.bt_OK = new System.Windows.Forms.Button();
            this.bt_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(24, 27);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "Quality";
            this.cb_Quality.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_Quality.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cb_Quality.Location = new System.Drawing.Point(136, 24);
            this.cb_Quality.Name = "cb_Quality";
            this.cb_Quality.Size = new System.Drawing.Size(180, 28);
            this.cb_Quality.TabIndex = 1;
            this.bt_OK.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
            this.bt_OK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_OK.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bt_OK.ForeColor = System.Drawing.Color.White;
            this.bt_OK.Location = new System.Drawing.Point(84, 76);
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
            this.bt_Cancel.Location = new System.Drawing.Point(206, 76);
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
            this.ClientSize = new System.Drawing.Size(340, 132);
            this.Controls.Add(this.bt_Cancel);
            this.Controls.Add(this.bt_OK);
            this.Controls.Add(this.cb_Quality);
            this.Controls.Add(this.label1);
            this.ForeColor = System.Drawing.Color.White;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GraphicSettingForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Rendering Setting";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
