/*
 * Modal password dialog that compares the typed text with the trimmed contents of a file in the
 * folder CSF resolves for XmlD. A match sets bOK and closes with DialogResult.OK, and Cancel or
 * Escape sets bOK false and closes with Cancel. If the file cannot be read, every attempt is
 * rejected.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CS.Base.Doc;

namespace ZALVETIA.Rescue
{
    public class PasswordForm : Form
    {
        public bool bOK { get; private set; }

        public PasswordForm()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the localized strings replace the English defaults
            // the layout code assigns.
            this.Text = RscSYS.Get("Password", "密码");
            label1.Text = RscSYS.Get("Password", "密码");
            bt_OK.Text = RscSYS.Get("OK", "确定");
            bt_Cancel.Text = RscSYS.Get("Cancel", "取消");
        }

        private void bt_OK_Click(object sender, EventArgs e)
        {
            string password = null;
            try
            {
                // Trim keeps a trailing newline or spaces in the file from breaking the match; any
                // read exception is swallowed and leaves password null.
                password = File.ReadAllText(CSF.Get(CSFolder.XmlD) + "CSRS_RSC_CLR_PowerUser.sys").Trim();
            }
            catch
            {
            }
            // The null check makes an unreadable file reject all input, even an empty text box.
            if (password != null && tb_Password.Text == password)
            {
                bOK = true;
                DialogResult = System.Windows.Forms.DialogResult.OK;
                Close();
                return;
            }
            // On a mismatch the dialog stays open and the text is selected so the user can retype
            // at once.
            RscSYS.Show("Wrong password.", "密码错误。");
            tb_Password.SelectAll();
            tb_Password.Focus();
        }

        private void bt_Cancel_Click(object sender, EventArgs e)
        {
            bOK = false;
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tb_Password;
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
            this.tb_Password = new System.Windows.Forms.TextBox();
            this.bt_OK = new System.Windows.Forms.Button();
            this.bt_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(24, 27);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(76, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "Password";
            this.tb_Password.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tb_Password.Location = new System.Drawing.Point(136, 24);
            this.tb_Password.Name = "tb_Password";
            this.tb_Password.PasswordChar = '*';
            this.tb_Password.Size = new System.Drawing.Size(180, 27);
            this.tb_Password.TabIndex = 1;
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
            this.Controls.Add(this.tb_Password);
            this.Controls.Add(this.label1);
            this.ForeColor = System.Drawing.Color.White;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PasswordForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Password";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
