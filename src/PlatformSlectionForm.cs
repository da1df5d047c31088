/*
 * Runs a startup dialog that picks a competition category, loads that category's map library and
 * publishes the chosen platform, library and first map into RscSYS statics before returning OK. On
 * Load it restores the last choice from SelectedPlatform.txt and starts a worker thread. That
 * thread merges locally saved messages with ones fetched over HTTP, then hands off to the UI
 * thread to enable the message button and open the message dialog when unread ones exist. The OK
 * click saves the choice, loads the library with display names from a DEF text file, loads map
 * parameters and checks registration. Closing with any DialogResult other than OK stops the given
 * CSRSimForm and exits the process.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CS.Base.Doc;
using CLR;
using System.Threading;
using System.Net;
using System.IO;

namespace ZALVETIA.Rescue
{
    public class PlatformSlectionForm : Form
    {
        /// <summary>
        /// Static so other forms can read the selection after this dialog is gone; both strings are
        /// filled in bt_OK_Click.
        /// </summary>
        public static string curMapInfo = "";
        public static bool bICOOL = false;
        public static string curMapID = "";        //当前地图的名字
        /// <summary>
        /// Set by UpdatePlatFormAndMap and read by bt_OK_Click and SaveDefaultMapLib; they stay
        /// null until OK is first pressed.
        /// </summary>
        RscSYS.RSCPlatform curPlatform;
        RscSYS.RSCMapLib curMapLib;
        RscSYS.RSCMap curMap;

        /// <summary>
        /// Null when the parameterless constructor is used, in which case closing only exits the
        /// process.
        /// </summary>
        CSRSimForm csrSimForm = null;
        public PlatformSlectionForm()
        {
            InitializeComponent();
        }
        public PlatformSlectionForm(CSRSimForm csrsForm)
        {
            this.csrSimForm = csrsForm;       
            InitializeComponent();
        }

        /// <summary>
        /// Every close that is not a successful OK ends the whole process, including the Close
        /// calls inside UpdatePlatFormAndMap, since DialogResult is not OK at that point.
        /// </summary>
        private void PlatformSlectionForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult == DialogResult.OK)   return;
            if (this.csrSimForm != null) 
                this.csrSimForm.StopCSRS();
            System.Environment.Exit(0);
        }

        /// <summary>
        /// MSGs is replaced on the worker thread in Init_MSG and read on the UI thread; bHasNewMSG
        /// selects which icon the message button shows.
        /// </summary>
        List<MsgForm.MSG_Item> MSGs = null;
        bool bHasNewMSG = false;
        /// <summary>
        /// The flag is worked out again on each call, so it turns false once every message has been
        /// read. IDs containing "EN" or "CN" count only when that language is active.
        /// </summary>
        void UpdateMSGStaus() 
        {
            bHasNewMSG = false;
            if (MSGs == null)
            {
                return;
            }
            foreach (MsgForm.MSG_Item msg in MSGs)
            {
                if (msg == null) continue;
                if (msg.ID.Contains("EN") && RscSYS.GetInnerLanID() != RscSYS.LanguageID.EN)
                    continue;
                if (msg.ID.Contains("CN") && RscSYS.GetInnerLanID() != RscSYS.LanguageID.CN)
                    continue;
                // The first unread, language-matching message is enough, so the loop stops there.
                if (msg.bViewed == false)
                {
                    bHasNewMSG = true;
                    break;
                }
            }
        }
        /// <summary>
        /// Delegate type used to pass StartMSG to Invoke.
        /// </summary>
        public delegate void MsgDelegate();
        void StartMSG() 
        {
            try
            {
                // Init_MSG calls this from a worker thread. Invoke blocks that thread and reruns
                // the method on the UI thread, which owns bt_Message and the dialog. Once the
                // dialog is closed its handle is gone and there is nothing left to update.
                if (!this.IsHandleCreated) return;
                if (this.InvokeRequired)
                {
                    Invoke(new MsgDelegate(StartMSG));
                    return;
                }
                UpdateMSGStaus();
                // The button is disabled in the designer and becomes usable only here, once
                // loading has finished or failed; calling the MouseLeave handler with nulls is
                // fine because it ignores its arguments and just sets the resting icon.
                bt_Message.Enabled = true;
                bt_Message_MouseLeave(null, null);
                if (bHasNewMSG)
                {
                    MsgForm MF = new MsgForm(MSGs);
                    MF.ShowDialog();
                }
            }
            catch(Exception ex)
            {
                Archive.Log(ex.Message);
            }
        }
        /// <summary>
        /// Runs on the thread started in the Load handler. The empty list created first supplies
        /// the type for Load_XMLObj; the later null checks allow for MSGs being null after the
        /// load.
        /// </summary>
        void Init_MSG() 
        {
            MSGs = new List<MsgForm.MSG_Item>();
            List<MsgForm.MSG_Item> MSGsRem = new List<MsgForm.MSG_Item>();
            try
            {
                #region Load Local MSGs
                string MSGFile = CSF.Get(CSFolder.CurUser) + "MSG.DAT";
                MSGs = (List<MsgForm.MSG_Item>)Archive.Load_XMLObj(MSGFile, MSGs.GetType());
                #endregion
                #region Load MSG From Internet
                // The address comes from the MsgServer app setting when present; the lan parameter
                // is fixed to EN whatever language is active.
                string URL = (System.Configuration.ConfigurationManager.AppSettings["MsgServer"] ?? "http://www.messages.example/") + "api/index/getMSG?lan=";
                URL += "EN" + "&platform=RCJ";
                string result = "";
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(URL);
                request.Proxy = null;
                // A 16000 ms timeout; a timeout or any network error throws into the catch below,
                // which still calls StartMSG so the button is enabled with the local messages.
                request.Timeout = 16000;
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                StreamReader streamReader = new StreamReader(response.GetResponseStream(), Encoding.GetEncoding("utf-8"));
                result = streamReader.ReadToEnd();
                streamReader.Close();
                response.Close();
                // Records are separated by "||" and fields by "|", in the order ID, title, web,
                // time. Because empty entries are removed, a record with an empty field has fewer
                // than four parts and is skipped. A time that is not an integer throws before any
                // merging, so only the local list is used.
                string[] MSGLines = result.Split(new string[] { "||" }, StringSplitOptions.RemoveEmptyEntries);
                if (MSGLines == null) return;
                foreach (string line in MSGLines)
                {
                    string[] strs = line.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                    if (strs.Length != 4) continue;
                    MsgForm.MSG_Item msg = new MsgForm.MSG_Item();
                    msg.ID = strs[0];
                    msg.Title = strs[1];
                    msg.Web = strs[2];
                    msg.Time = Convert.ToInt32(strs[3]);
                    msg.bViewed = false;
                    MSGsRem.Add(msg);
                }
                // Matching is by ID: a known message gets the new title, time and web but keeps
                // its own bViewed, so read state survives; an unknown ID is added as unread. If
                // the local file gave null, the whole remote list is taken as is.
                foreach (MsgForm.MSG_Item msg in MSGsRem)
                {
                    bool bFind = false;
                    if (MSGs == null)
                    {
                        MSGs = MSGsRem;
                        break;
                    }
                    foreach(MsgForm.MSG_Item msgLocal in MSGs)
                    {
                        if (msgLocal == null || msgLocal.ID == null) continue;
                        if (msgLocal.ID.Equals(msg.ID))
                        {
                            msgLocal.Title = msg.Title;
                            msgLocal.Time = msg.Time;
                            msgLocal.Web = msg.Web;
                            bFind = true;
                            break;
                        }
                    }
                    if(bFind == false)
                        MSGs.Add(msg);
                }
                if (MSGs == null || MSGs.Count == 0) return;
                // Dates are compared as yyyymmdd integers; a message exactly one year old differs
                // by exactly 10000 and is kept, one day older exceeds it and is removed.
                int curTime = DateTime.Now.Year * 10000 +
                    DateTime.Now.Month * 100 + DateTime.Now.Day;
                //Delete the MsgInfo that is older than a year
                List<MsgForm.MSG_Item> MSG_Rem = new List<MsgForm.MSG_Item>();
                foreach (MsgForm.MSG_Item msg in MSGs)
                {
                    if (curTime - msg.Time > 10000)
                        MSG_Rem.Add(msg);
                }
                // Removal happens in a second loop because removing from a List while enumerating
                // it throws.
                foreach (MsgForm.MSG_Item msg in MSG_Rem)
                    MSGs.Remove(msg);
                UpdateMSGStaus();
                StartMSG();
                #endregion
            }
            catch (Exception ex)
            {
                // Whatever MSGs holds at the point of failure is still offered to the user.
                Archive.Log(ex.Message);
                StartMSG();
            }
        }

        /// <summary>
        /// TopMost is dropped so the message dialog is not hidden behind this form, and is restored
        /// only when MF.bShowMSG is false. The flag and icon are recomputed afterwards because the
        /// dialog received the same item objects.
        /// </summary>
        private void bt_Message_Click(object sender, EventArgs e)
        {
            if (MSGs == null) return;
            this.TopMost = false;
            MsgForm MF = new MsgForm(MSGs);
            MF.ShowDialog();
            if(MF.bShowMSG == false)
                this.TopMost = true;
            UpdateMSGStaus();
            bt_Message_MouseLeave(null,null);
        }

        private void bt_Message_MouseHover(object sender, EventArgs e)
        {
            if (bHasNewMSG)
                bt_Message.BackgroundImage = ZALVETIA.Rescue.Properties.Resources.Message_SMS_HL;
            else
                bt_Message.BackgroundImage = ZALVETIA.Rescue.Properties.Resources.Message_NoSMS_HL;
        }

        private void bt_Message_MouseLeave(object sender, EventArgs e)
        {
            if (bHasNewMSG)
                bt_Message.BackgroundImage = ZALVETIA.Rescue.Properties.Resources.Message_SMS;
            else
                bt_Message.BackgroundImage = ZALVETIA.Rescue.Properties.Resources.Message_NoSMS;
        }

        /// <summary>
        /// The thread is started here, when the handle exists, so its later Invoke back to this
        /// form can succeed. A missing file or unknown content leaves the designer default,
        /// Advanced, selected; the hidden SuperTeam button can still be checked from the file.
        /// </summary>
        private void PlatformSlectionForm_Load(object sender, EventArgs e)
        {
            RscSYS.bClrExp = false;
            Thread thd = new Thread(Init_MSG);
            thd.Start();
            string selectedFile = CSF.Get(CSFolder.MapLibRoot) + "SelectedPlatform.txt";
            if (File.Exists(selectedFile))
            {
                string selected = File.ReadAllText(selectedFile);
                if (selected.Equals("RWB")) rB_Primary.Checked = true;
                if (selected.Equals("RWA")) rB_Open.Checked = true;
                if (selected.Equals("SUP")) rB_SuperTeam.Checked = true;
            }
        }

        /// <summary>
        /// Returns null when the library file is missing or anything throws, after showing the
        /// error in both languages. Each line of the DEF file is split on commas and semicolons;
        /// lines with fewer than two parts are skipped, the second part becomes the map's Name and
        /// further parts are ignored. For example "m2;Stairs" renames the map whose file name is
        /// m2.
        /// </summary>
        RscSYS.RSCMapLib LoadMapLib(string ML_File, RscSYS.LanguageID lan)
        {
            try
            {
                string file = CSF.Get(CSFolder.MapLibRoot) + ML_File;
                if (!File.Exists(file)) return null;
                RscSYS.RSCMapLib ml =
                    (RscSYS.RSCMapLib)Archive.LoadObj(
                    file, typeof(RscSYS.RSCMapLib), CLR.Archive.GetMap());
                FileInfo fileInfo = new FileInfo(file);
                string DEF_TXT_File = fileInfo.Directory.FullName + "\\DEF.txt";
                if (lan == RscSYS.LanguageID.CN) 
                    DEF_TXT_File = fileInfo.Directory.FullName + "\\DEFCN.txt";
                if (!File.Exists(DEF_TXT_File)) return ml;
                string[] lines = File.ReadAllLines(DEF_TXT_File);
                if (lines == null || lines.Length < 1)  return ml;
                if (ml.Maps == null || ml.Maps.Count == 0) return ml;
                foreach (string line in lines)
                {
                    string[] splitor = { "," ,";"};
                    string[] strs = line.Split(splitor, StringSplitOptions.RemoveEmptyEntries);
                    if (strs == null || strs.Length < 2) continue;
                    RscSYS.RSCMap map = null;
                    foreach (RscSYS.RSCMap item in ml.Maps)
                    {
                        // The match is case-insensitive on the map's whole file name, with or
                        // without its folder and extension: "m1" matches "RWA\m1.CFA", not "m10".
                        if (("\\" + item.MapFile + ".").ToLower().Contains("\\" + strs[0].ToLower() + "."))
                        {
                            map = item;
                            break;
                        }
                    }
                    if (map == null)
                    {
                        RscSYS.Show("Please check the Map File:" 
                            + strs[0] + ".", "请检查地图名字文件" + strs[0] + "。");
                        continue;
                    }
                    map.Name = strs[1];
                }
                return ml;
            }
            catch(Exception ex)
            {
                RscSYS.Show("Error Info:\r\n\r\n" + ex.ToString(), "出错信息:\r\n\r\n" + ex.ToString());
                return null;
            }
        }
        /// <summary>
        /// Same path the Load handler reads, so the category chosen here is restored next time.
        /// </summary>
        string SelectedPlatformFile = CSF.Get(CSFolder.MapLibRoot) + "SelectedPlatform.txt";
        /// <summary>
        /// Does nothing until OK has set all three selections; errors are shown rather than thrown.
        /// </summary>
        void SaveDefaultMapLib()
        {
            try
            {
                if (curPlatform == null || curMapLib == null || curMap == null) return;
                RscSYS.SaveDeafaultInfo(curPlatform.AppID, curMapLib.MapID, curMap.MapFile);
            }
            catch (Exception ex)
            {
                RscSYS.Show("Error Info:\r\n\r\n" + ex.ToString(), "出错信息:\r\n\r\n" + ex.ToString());
            }
        }
        /// <summary>
        /// Preliminary uses platforms[1] and folder RWB; Advanced and SuperTeam both use
        /// platforms[0] and folder RWA. The choice is written to disk before loading, so it is
        /// remembered even if loading fails.
        /// </summary>
        void UpdatePlatFormAndMap()
        {
            string mapLibFolder = "";
            if (rB_Primary.Checked)
            {
                curPlatform = RscSYS.getSI().platforms[1];
                curPlatform.bSuperTeam = false;
                File.WriteAllText(SelectedPlatformFile,"RWB");
                mapLibFolder = "RWB";
            }
            else if (rB_Open.Checked)
            {
                curPlatform = RscSYS.getSI().platforms[0];
                // platforms[0] is the same object SuperTeam modifies, so its flag has to be
                // cleared again here.
                curPlatform.bSuperTeam = false;
                File.WriteAllText(SelectedPlatformFile, "RWA");
                mapLibFolder = "RWA";
            }
            else if (rB_SuperTeam.Checked)
            {
                curPlatform = RscSYS.getSI().platforms[0];
                curPlatform.bSuperTeam = true;
                curPlatform.bHasRealBot = true;
                File.WriteAllText(SelectedPlatformFile, "SUP");
                mapLibFolder = "RWA";
            }
            // Forcing EN makes LoadMapLib read DEF.txt rather than DEFCN.txt.
            RscSYS.languageID = RscSYS.LanguageID.EN;
            curMapLib = LoadMapLib(mapLibFolder + "\\DEF.ML", 
                RscSYS.languageID);
            if (curMapLib == null || curMapLib.Maps.Count < 1 || curMapLib.MapID == null)
            {
                // Close here goes through FormClosing with DialogResult not OK, so the process
                // ends instead of returning to bt_OK_Click.
                MessageBox.Show("Error Map Library!");
                this.Close();
                return;
            }
            foreach (RscSYS.RSCMap map in curMapLib.Maps)
                map.MapFile = RscSYS.GetShortMapName_atMapLib(map.MapFile);
            // The first map in the library is always the one selected.
            curMap = curMapLib.Maps[0];
            if (curMap == null)
            {
                MessageBox.Show("Error Map!");
                this.Close();
            }
        }
        /// <summary>
        /// UpdatePlatFormAndMap must run first because everything below reads the three selections
        /// it sets.
        /// </summary>
        private void bt_OK_Click(object sender, EventArgs e)
        {
            UpdatePlatFormAndMap();
            curMapID = curMapLib.MapID;//只是ML的名字
            curMapInfo = "AppID:" + curPlatform.AppID.ToString() + "; DispName:"
                + curMapLib.ToString() + "; MapName:" 
                + RscSYS.Get(curMapLib.Name, curMapLib.NameCN);//完整地图信息
            curMap.MapFile = RscSYS.GetShortMapName_atMapLib(curMap.MapFile);
            RscSYS.curMap = curMap;
            RscSYS.curPltfm = curPlatform;
            SaveDefaultMapLib();
            // With index 1 and a library ID of "Lib", the bundle name becomes "lib.map1" and the
            // parameter file MapLibRoot + "Lib\disp1.cse".
            int index = 1;
            //设置U3D文件名称
            RscSYS.U3D_AssetBundle_Name = curMapID + ".map" + index.ToString();
            RscSYS.U3D_AssetBundle_Name = RscSYS.U3D_AssetBundle_Name.ToLower();
            string MapLibFile = CSF.Get(CSFolder.MapLibRoot) + curMapID + "\\disp" + index.ToString() + ".cse";     //地图文件
            ZALVETIA.Rescue.Lib.CSRS_Help.LoadMapParaEncrypt(MapLibFile);
            RscSYS.bIsRSCInstanced = true;
            // Registration is checked against RWA whichever category was chosen.
            RscSYS.RegStatus statusMapLib = RscSYS.GetRegStatus_MapLib("RWA");
            if (statusMapLib == RscSYS.RegStatus.International)
            {
                RscSYS.bRegRCJ = true;
                this.DialogResult = DialogResult.OK;
                this.Close();
                // This assignment still runs because the modal dialog finishes closing only after
                // this handler returns.
                curMapLib.Status = RscSYS.RegStatus.International;
            }
            else
            {
                DialogResult result = MessageBox.Show(
                    "Your platform is unregistered，you can continue to use with some functions being disabled. Register to enjoy full functions?",
                    "Registration", MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                {
                    // If registration does not reach International, the form stays open and the
                    // user can press OK again.
                    RscSYS.RegMapLib(ref curMapLib);
                    if (curMapLib.Status == RscSYS.RegStatus.International)
                    {
                        RscSYS.bRegRCJ = true;
                        curPlatform.Status = RscSYS.RegStatus.International;
                        this.DialogResult = DialogResult.OK;
                        this.Close();
                    }
                }
                else
                {
                    // Declining registration still returns OK, but RscSYS.bRegRCJ is not set.
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton rB_Open;
        private System.Windows.Forms.RadioButton rB_Primary;
        private System.Windows.Forms.Button bt_OK;
        private System.Windows.Forms.RadioButton rB_SuperTeam;
        private System.Windows.Forms.Button bt_Message;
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
        /// Advanced starts checked, SuperTeam is hidden, the message button starts disabled until
        /// StartMSG runs, and the form is TopMost.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlatformSlectionForm));
            this.label1 = new System.Windows.Forms.Label();
            this.rB_SuperTeam = new System.Windows.Forms.RadioButton();
            this.rB_Open = new System.Windows.Forms.RadioButton();
            this.rB_Primary = new System.Windows.Forms.RadioButton();
            this.bt_OK = new System.Windows.Forms.Button();
            this.bt_Message = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Segoe UI", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(170, 24);
            this.label1.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(143, 40);
            this.label1.TabIndex = 1;
            this.label1.Text = "Category";
            this.rB_SuperTeam.AutoSize = true;
            this.rB_SuperTeam.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rB_SuperTeam.ForeColor = System.Drawing.Color.White;
            this.rB_SuperTeam.Location = new System.Drawing.Point(12, 12);
            this.rB_SuperTeam.Name = "rB_SuperTeam";
            this.rB_SuperTeam.Size = new System.Drawing.Size(123, 29);
            this.rB_SuperTeam.TabIndex = 1;
            this.rB_SuperTeam.Text = "SuperTeam";
            this.rB_SuperTeam.UseVisualStyleBackColor = true;
            this.rB_SuperTeam.Visible = false;
            this.rB_Open.AutoSize = true;
            this.rB_Open.Checked = true;
            this.rB_Open.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rB_Open.ForeColor = System.Drawing.Color.White;
            this.rB_Open.Location = new System.Drawing.Point(270, 105);
            this.rB_Open.Name = "rB_Open";
            this.rB_Open.Size = new System.Drawing.Size(113, 29);
            this.rB_Open.TabIndex = 0;
            this.rB_Open.TabStop = true;
            this.rB_Open.Text = "Advanced";
            this.rB_Open.UseVisualStyleBackColor = true;
            this.rB_Primary.AutoSize = true;
            this.rB_Primary.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rB_Primary.ForeColor = System.Drawing.Color.White;
            this.rB_Primary.Location = new System.Drawing.Point(89, 105);
            this.rB_Primary.Name = "rB_Primary";
            this.rB_Primary.Size = new System.Drawing.Size(126, 29);
            this.rB_Primary.TabIndex = 0;
            this.rB_Primary.Text = "Preliminary";
            this.rB_Primary.UseVisualStyleBackColor = true;
            this.bt_OK.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
            this.bt_OK.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.bt_OK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_OK.Font = new System.Drawing.Font("Segoe UI", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bt_OK.ForeColor = System.Drawing.Color.White;
            this.bt_OK.Location = new System.Drawing.Point(178, 203);
            this.bt_OK.Name = "bt_OK";
            this.bt_OK.Size = new System.Drawing.Size(127, 41);
            this.bt_OK.TabIndex = 4;
            this.bt_OK.Text = "OK";
            this.bt_OK.UseVisualStyleBackColor = false;
            this.bt_OK.Click += new System.EventHandler(this.bt_OK_Click);
            this.bt_Message.BackColor = System.Drawing.Color.Black;
            this.bt_Message.BackgroundImage = global::ZALVETIA.Rescue.Properties.Resources.Message_NoSMS;
            this.bt_Message.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.bt_Message.Enabled = false;
            this.bt_Message.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_Message.Location = new System.Drawing.Point(400, 37);
            this.bt_Message.Name = "bt_Message";
            this.bt_Message.Size = new System.Drawing.Size(44, 26);
            this.bt_Message.TabIndex = 20;
            this.bt_Message.UseVisualStyleBackColor = false;
            this.bt_Message.Click += new System.EventHandler(this.bt_Message_Click);
            this.bt_Message.MouseLeave += new System.EventHandler(this.bt_Message_MouseLeave);
            this.bt_Message.MouseHover += new System.EventHandler(this.bt_Message_MouseHover);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(16)))), ((int)(((byte)(16)))));
            this.ClientSize = new System.Drawing.Size(492, 282);
            this.Controls.Add(this.bt_Message);
            this.Controls.Add(this.rB_SuperTeam);
            this.Controls.Add(this.rB_Open);
            this.Controls.Add(this.bt_OK);
            this.Controls.Add(this.rB_Primary);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Cooper Black", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PlatformSlectionForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PlatformSlectionForm_FormClosing);
            this.Load += new System.EventHandler(this.PlatformSlectionForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
