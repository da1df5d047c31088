using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CS.Base.Doc;

namespace ZALVETIA.Rescue
{
    public class MsgForm : Form
    {
        public class MSG_Item
        {
            public string ID { get; set; }
            public string Title { get; set; }
            public string Web { get; set; }
            public int Time { get; set; }
            public bool bViewed { get; set; }

            public MSG_Item()
            {
            }
        }

        List<MSG_Item> MSGs;

        public bool bShowMSG { get; private set; }

        public MsgForm(List<MsgForm.MSG_Item> msgs)
        {
            MSGs = msgs ?? new List<MSG_Item>();
            InitializeComponent();
            this.Text = RscSYS.Get("Messages", "消息");
            bt_Open.Text = RscSYS.Get("Open", "打开");
            bt_Close.Text = RscSYS.Get("Close", "关闭");
            col_Date.Text = RscSYS.Get("Date", "日期");
            col_Title.Text = RscSYS.Get("Title", "标题");
            FillList();
        }

        void FillList()
        {
            lv_MSG.BeginUpdate();
            lv_MSG.Items.Clear();
            foreach (MSG_Item msg in MSGs.Where(m => m != null).OrderByDescending(m => m.Time))
            {
                if (msg.ID != null && msg.ID.Contains("EN") && RscSYS.GetInnerLanID() != RscSYS.LanguageID.EN)
                    continue;
                if (msg.ID != null && msg.ID.Contains("CN") && RscSYS.GetInnerLanID() != RscSYS.LanguageID.CN)
                    continue;
                int t = msg.Time;
                ListViewItem item = new ListViewItem(
                    string.Format("{0:0000}-{1:00}-{2:00}", t / 10000, t / 100 % 100, t % 100));
                item.SubItems.Add(msg.Title ?? "");
                item.Tag = msg;
                if (!msg.bViewed)
                {
                    item.Font = new Font(lv_MSG.Font, FontStyle.Bold);
                    item.ForeColor = Color.Gold;
                }
                lv_MSG.Items.Add(item);
            }
            lv_MSG.EndUpdate();
        }

        void OpenSelected()
        {
            if (lv_MSG.SelectedItems.Count == 0) return;
            MSG_Item msg = lv_MSG.SelectedItems[0].Tag as MSG_Item;
            if (msg == null) return;
            msg.bViewed = true;
            SaveMSGs();
            if (string.IsNullOrEmpty(msg.Web))
            {
                FillList();
                return;
            }
            try
            {
                Process.Start(msg.Web);
            }
            catch
            {
            }
            bShowMSG = true;
            Close();
        }

        void SaveMSGs()
        {
            try
            {
                CLR.Archive.Save_XMLObj(MSGs, MSGs.GetType(), CSF.Get(CSFolder.CurUser) + "MSG.DAT");
            }
            catch
            {
            }
        }

        private void lv_MSG_DoubleClick(object sender, EventArgs e)
        {
            OpenSelected();
        }

        private void bt_Open_Click(object sender, EventArgs e)
        {
            OpenSelected();
        }

        private void bt_Close_Click(object sender, EventArgs e)
        {
            SaveMSGs();
            bShowMSG = false;
            Close();
        }

        private System.Windows.Forms.ListView lv_MSG;
        private System.Windows.Forms.ColumnHeader col_Date;
        private System.Windows.Forms.ColumnHeader col_Title;
        private System.Windows.Forms.Button bt_Open;
        private System.Windows.Forms.Button bt_Close;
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
            this.lv_MSG = new System.Windows.Forms.ListView();
            this.col_Date = new System.Windows.Forms.ColumnHeader();
            this.col_Title = new System.Windows.Forms.ColumnHeader();
            this.bt_Open = new System.Windows.Forms.Button();
            this.bt_Close = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.lv_MSG.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(32)))), ((int)(((byte)(32)))));
            this.lv_MSG.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.col_Date,
            this.col_Title});
            this.lv_MSG.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lv_MSG.ForeColor = System.Drawing.Color.White;
            this.lv_MSG.FullRowSelect = true;
            this.lv_MSG.HideSelection = false;
            this.lv_MSG.Location = new System.Drawing.Point(12, 12);
            this.lv_MSG.MultiSelect = false;
            this.lv_MSG.Name = "lv_MSG";
            this.lv_MSG.Size = new System.Drawing.Size(520, 260);
            this.lv_MSG.TabIndex = 0;
            this.lv_MSG.UseCompatibleStateImageBehavior = false;
            this.lv_MSG.View = System.Windows.Forms.View.Details;
            this.lv_MSG.DoubleClick += new System.EventHandler(this.lv_MSG_DoubleClick);
            this.col_Date.Text = "Date";
            this.col_Date.Width = 100;
            this.col_Title.Text = "Title";
            this.col_Title.Width = 396;
            this.bt_Open.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
            this.bt_Open.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_Open.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bt_Open.ForeColor = System.Drawing.Color.White;
            this.bt_Open.Location = new System.Drawing.Point(300, 284);
            this.bt_Open.Name = "bt_Open";
            this.bt_Open.Size = new System.Drawing.Size(110, 34);
            this.bt_Open.TabIndex = 1;
            this.bt_Open.Text = "Open";
            this.bt_Open.UseVisualStyleBackColor = false;
            this.bt_Open.Click += new System.EventHandler(this.bt_Open_Click);
            this.bt_Close.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
            this.bt_Close.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_Close.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bt_Close.ForeColor = System.Drawing.Color.White;
            this.bt_Close.Location = new System.Drawing.Point(422, 284);
            this.bt_Close.Name = "bt_Close";
            this.bt_Close.Size = new System.Drawing.Size(110, 34);
            this.bt_Close.TabIndex = 2;
            this.bt_Close.Text = "Close";
            this.bt_Close.UseVisualStyleBackColor = false;
            this.bt_Close.Click += new System.EventHandler(this.bt_Close_Click);
            this.AcceptButton = this.bt_Open;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(16)))), ((int)(((byte)(16)))));
            this.CancelButton = this.bt_Close;
            this.ClientSize = new System.Drawing.Size(544, 330);
            this.Controls.Add(this.bt_Close);
            this.Controls.Add(this.bt_Open);
            this.Controls.Add(this.lv_MSG);
            this.ForeColor = System.Drawing.Color.White;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MsgForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Messages";
            this.ResumeLayout(false);
        }
    }
}
