/*
 * Shows an always-on-top dialog for choosing a DLL as the AI file. The current path appears in a
 * read-only text box, and the browse button replaces it through a file dialog. Only OK copies the
 * box back into AIFile and returns DialogResult.OK, so after Cancel the caller still sees the old
 * value.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CS.Base.Doc;
using System.IO;

namespace ZALVETIA.Rescue
{
    public class LoadAIForm : Form
    {
        public string AIFile = "";
        public string ImageProcessFile = "";
        public LoadAIForm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Omitting the second argument leaves ImageProcessFile null, not the empty string the
        /// field starts with.
        /// </summary>
        public LoadAIForm(string AI_File, string Image_ProcessFile = null)
        {
            InitializeComponent();
            AIFile = AI_File;
            ImageProcessFile = Image_ProcessFile;
        }

        private void LoadAIForm_Load(object sender, EventArgs e)
        {
            // Load runs after either constructor, so the path passed in is what the read-only box
            // shows first.
            tb_VirtualGame.Text = AIFile;
        }
        public void SetTitle(string title) 
        {
            label1.Text = title;
        }

       

        private void bt_Cancel_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }

        private void bt_OK_Click(object sender, EventArgs e)
        {
            AIFile = tb_VirtualGame.Text;
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        private void bt_VirtualGame_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog openFileDialog1 = new OpenFileDialog())
            {
                // RestoreDirectory puts the process's current directory back after the dialog
                // closes; FilterIndex is one-based, so the DLL filter is preselected.
                openFileDialog1.InitialDirectory = CSF.Get(CSFolder.RoboLibRoot);
                openFileDialog1.Filter = "DLL File|*.dll|All Files|*.*";
                openFileDialog1.RestoreDirectory = true;
                openFileDialog1.Multiselect = false;
                openFileDialog1.FilterIndex = 1;
                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    tb_VirtualGame.Text = openFileDialog1.FileName;
                }
            }
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tb_VirtualGame;
        private System.Windows.Forms.Button bt_VirtualGame;
        private System.Windows.Forms.Button bt_Cancel;
        private System.Windows.Forms.Button bt_OK;
        private System.Windows.Forms.Label label2;
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// ControlBox is off, so there is no title-bar close box; the Cancel and OK handlers set
        /// DialogResult themselves before closing.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.tb_VirtualGame = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.bt_Cancel = new System.Windows.Forms.Button();
            this.bt_OK = new System.Windows.Forms.Button();
            this.bt_VirtualGame = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(339, 33);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(361, 39);
            this.label1.TabIndex = 0;
            this.label1.Text = "Load AI --- Virtual Blue";
            this.tb_VirtualGame.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tb_VirtualGame.Location = new System.Drawing.Point(125, 121);
            this.tb_VirtualGame.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tb_VirtualGame.Name = "tb_VirtualGame";
            this.tb_VirtualGame.ReadOnly = true;
            this.tb_VirtualGame.Size = new System.Drawing.Size(823, 26);
            this.tb_VirtualGame.TabIndex = 1;
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(36, 123);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(74, 25);
            this.label2.TabIndex = 7;
            this.label2.Text = "AI File";
            this.bt_Cancel.BackgroundImage = global::ZALVETIA.Rescue.Properties.Resources.cancel;
            this.bt_Cancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.bt_Cancel.Location = new System.Drawing.Point(396, 197);
            this.bt_Cancel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.bt_Cancel.Name = "bt_Cancel";
            this.bt_Cancel.Size = new System.Drawing.Size(75, 69);
            this.bt_Cancel.TabIndex = 5;
            this.bt_Cancel.UseVisualStyleBackColor = true;
            this.bt_Cancel.Click += new System.EventHandler(this.bt_Cancel_Click);
            this.bt_OK.BackgroundImage = global::ZALVETIA.Rescue.Properties.Resources.OK;
            this.bt_OK.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.bt_OK.Location = new System.Drawing.Point(557, 197);
            this.bt_OK.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.bt_OK.Name = "bt_OK";
            this.bt_OK.Size = new System.Drawing.Size(75, 69);
            this.bt_OK.TabIndex = 6;
            this.bt_OK.UseVisualStyleBackColor = true;
            this.bt_OK.Click += new System.EventHandler(this.bt_OK_Click);
            this.bt_VirtualGame.BackgroundImage = global::ZALVETIA.Rescue.Properties.Resources.AI_openProject_normal;
            this.bt_VirtualGame.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.bt_VirtualGame.Location = new System.Drawing.Point(957, 114);
            this.bt_VirtualGame.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.bt_VirtualGame.Name = "bt_VirtualGame";
            this.bt_VirtualGame.Size = new System.Drawing.Size(41, 41);
            this.bt_VirtualGame.TabIndex = 4;
            this.bt_VirtualGame.UseVisualStyleBackColor = true;
            this.bt_VirtualGame.Click += new System.EventHandler(this.bt_VirtualGame_Click);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ClientSize = new System.Drawing.Size(1039, 292);
            this.ControlBox = false;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.bt_OK);
            this.Controls.Add(this.bt_Cancel);
            this.Controls.Add(this.bt_VirtualGame);
            this.Controls.Add(this.tb_VirtualGame);
            this.Controls.Add(this.label1);
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "LoadAIForm";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.LoadAIForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

}
