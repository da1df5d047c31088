/*
 * Runs an external simulator program embedded inside this form and wraps it with menus. A named
 * mutex taken in the constructor lets one copy run. On load the form ends any running simulator,
 * starts a new one with panel_SEL's window handle, and takes the panel's first child window as the
 * embedded window. The form then resizes that window with the panel, forwards activation to it,
 * starts MSG_Manager and opens the control form. Most menu handlers open modal settings dialogs or
 * pass view choices to CSRS_Help, and a tick image stands in for a check mark. Closing asks for
 * confirmation, and StopCSRS then ends the simulator and the whole process.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;
using System.Runtime.InteropServices;
using CS.Base.Doc;
using RED_StateMachine;
using ZALVETIA.Rescue.Lib;
using System.IO;
using ZALVETIA.Rescue.Properties;



namespace ZALVETIA.Rescue
{
    public partial class CSRSimForm : Form
    {
        /// <summary>
        /// Simulator process started in CSRSimForm_Load; StopCSRS closes it, kills it if needed and
        /// waits for it.
        /// </summary>
        Process process;

        /// <summary>
        /// wParam values for WM_ACTIVATE, used to tell the embedded window that it is active or
        /// inactive.
        /// </summary>
        readonly IntPtr WA_ACTIVE = new IntPtr(1);
        readonly IntPtr WA_INACTIVE = new IntPtr(0);
        private const int WM_ACTIVATE = 0x0006;
        /// <summary>
        /// Handle of the embedded simulator window; it stays IntPtr.Zero until WindowEnum sets it
        /// during load.
        /// </summary>
        IntPtr unityHWND = IntPtr.Zero;

        [DllImport("User32.dll")]
        private static extern bool MoveWindow(IntPtr handle, int x, int y, int width, int height, bool redraw);

        // Prevent two instances of the simulator app from running at the same time
        private void SingletonApp()
        { 
            // WaitOne with a zero timeout does not block: it returns false at once when another
            // process holds the named mutex, so isAnotherInstanceOpen becomes true.
            isAnotherInstanceOpen = !mutex_app.WaitOne(TimeSpan.Zero);

            if (isAnotherInstanceOpen)
            {
                Console.WriteLine("Only one instance of this app is allowed.");
                RscSYS.Show("Only one CoSpace Robot Studio APP is allowed.", "只允许一个酷思倍仿真应用运行！");

                // Runs from the constructor before InitializeComponent, so a second copy ends
                // before any control or simulator exists.
                System.Environment.Exit(0);
            }
        }
        /// <summary>
        /// The mutex is system-wide because it has a name, so the check in SingletonApp works
        /// across processes.
        /// </summary>
        Mutex mutex_app = new Mutex(false, "CLR.CSR.CSRS.App"); 

        internal delegate int WindowEnumProc(IntPtr hwnd, IntPtr lparam);


        /// <summary>
        /// The callback returns an int; EnumChildWindows keeps going while it returns nonzero.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern bool EnumChildWindows(IntPtr hwnd, WindowEnumProc func, IntPtr lParam);

        [DllImport("user32.dll")]
        private static extern int SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern int DeleteMenu(IntPtr hMenu, Int32 nPosition, Int32 wFlags);//删除菜单

        [DllImport("user32.dll")]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);//获取系统菜单句柄

        [DllImport("kernel32.dll", ExactSpelling = true)]
        private static extern IntPtr GetConsoleWindow();

        [DllImport("user32.dll", CharSet = CharSet.Auto, ExactSpelling = true)]
        public static extern int ShowWindow(IntPtr hwnd, int nCmdShow);

        const int MF_BYCOMMAND = 0;
        public const int SC_CLOSE = 0xF060;

        /// <summary>
        /// Key passed unchanged to every RCJ_ControlForm this form creates.
        /// </summary>
        string MyKey = null;

        bool isAnotherInstanceOpen;

        /// <summary>
        /// Holds the user's last answer to the quit prompt: true after No, false after Yes.
        /// </summary>
        public bool bCSRSimClosing_Cancel = false;

        
        public CSRSimForm(string key )
        {
            // The singleton check comes first so a second copy exits before it builds its UI or
            // loads language data.
            SingletonApp();

            MyKey = key;

            InitializeComponent();
            // Language defaults are loaded before UpdateMenuLanguage, which reads them through
            // RscSYS.Get.
            RscSYS.LoadDeafaultInfo(true);

            UpdateMenuLanguage();
        }

        private void ActivateUnityWindow()
        {
            // The embedded window is a child of panel_SEL, so this form forwards its own
            // activation state to it with WM_ACTIVATE.
            SendMessage(unityHWND, WM_ACTIVATE, WA_ACTIVE, IntPtr.Zero);
        }

        private void DeactivateUnityWindow()
        {
            SendMessage(unityHWND, WM_ACTIVATE, WA_INACTIVE, IntPtr.Zero);
        }

        private int WindowEnum(IntPtr hwnd, IntPtr lparam)
        {
            // Returning 0 stops the enumeration after the first child, so unityHWND is the first
            // child window of panel_SEL.
            unityHWND = hwnd;
            ActivateUnityWindow();
            return 0;
        }

        private void panel_SEL_Resize(object sender, EventArgs e)
        {
            // Keeps the embedded window at the panel's origin and at its full size whenever the
            // panel resizes.
            MoveWindow(unityHWND, 0, 0, panel_SEL.Width, panel_SEL.Height, true);
            ActivateUnityWindow();

            this.Validate();
        }

        /// <summary>
        /// Shuts down in a fixed order: stop the message thread, ask the simulator to close, then
        /// end this process.
        /// </summary>
        public void StopCSRS()
        {
            try
            {

                MSG_Manager.StopMSGThread();
                process.CloseMainWindow();

                // The simulator gets one second to close its main window. After that it is killed
                // once and waited for.
                Thread.Sleep(1000);
                // HasExited is checked so that Kill runs only on a process that is still running;
                // WaitForExit then blocks until it is gone.
                if (!process.HasExited) process.Kill();
                process.WaitForExit();
              
                // ReleaseMutex only works for the owner, and only the copy whose WaitOne succeeded
                // owns the mutex.
                if(!isAnotherInstanceOpen) mutex_app.ReleaseMutex();

                // Ends the process at once, so no code after this call in the caller runs when
                // shutdown succeeds.
                System.Environment.Exit(0);

                
            }
            catch (Exception ex)
            {
                // Any failure in the shutdown steps is shown to the user, and the process keeps
                // running.
                MessageBox.Show(ex.Message);
            }
        }

        
        private void CSRSimForm_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        private void CSRSimForm_Activated(object sender, EventArgs e)
        {
            ActivateUnityWindow();
        }

        private void CSRSimForm_Deactivate(object sender, EventArgs e)
        {
            DeactivateUnityWindow();
        }

        private void UpdateMenuLanguage()
        {
            // RscSYS.Get returns one of its two texts, so every visible label is set again here;
            // it runs at construction, after load and after a map reload.
            this.Text = RscSYS.Get("CoSpaceRobot Studio", "酷思倍机器人工作室");

            Game_StripMenuItem.Text = RscSYS.Get("Simulation", "仿真器");
            MapSlection_ToolStripMenuItem.Text = RscSYS.Get("Map Selection", "地图选择");
            Exit_ToolStripMenuItem.Text = RscSYS.Get("Exit", "退出");

            View_ToolStripMenuItem.Text = RscSYS.Get("View", "视图");
            ScoreBoard_ToolStripMenuItem.Text = RscSYS.Get("Scoreboard", "计分牌");
            StatusBar_ToolStripMenuItem.Text = RscSYS.Get("Status Bar", "状态栏");
            RenderingSetting_ToolStripMenuItem.Text = RscSYS.Get("Rendering Setting", "渲染设置");

            Robot_StripMenuItem.Text = RscSYS.Get("Robot", "机器人");
            CSBotBlue_ToolStripMenuItem.Text = RscSYS.Get("CsBot Blue", "酷思倍蓝色机器人");
            CSBotRed_ToolStripMenuItem.Text = RscSYS.Get("CsBot Red", "酷思倍红色机器人");

            // The Display menu shows the label Camera, not the designer text.
            Display_ToolStripMenuItem.Text = RscSYS.Get("Camera", "摄像头");
            tSMI_MainCamera.Text = RscSYS.Get("Main Camera", "全局摄像头");
            tSMI_CSBotCamera_Blue.Text = RscSYS.Get("Blue CSBot Front Camera", "蓝色机器人前向摄像头");
            tSMI_CSBotCamera_Red.Text = RscSYS.Get("Red CSBot Front Camera", "红色机器人前向摄像头");
            tSMI_CSBotCamera_BlueFollow.Text = RscSYS.Get("Blue CSBot Follow Camera", "蓝色机器人跟踪摄像头");
            tSMI_CSBotCamera_RedFollow.Text = RscSYS.Get("Red CSBot Follow Camera", "红色机器人跟踪摄像头");
            showGloballStripMenuItem.Text = RscSYS.Get("Show Global Camera in Seperated Window", "小窗口内显示全局摄像头");
            showBluelStripMenuItem.Text = RscSYS.Get("Show Blue CSBot Front Camera in Seperated Window", "小窗口内显示蓝色机器人前向摄像头");
            showRedToolStripMenuItem.Text = RscSYS.Get("Show Red CSbot Follow Camera in Seperated Window", "小窗口内显示红色机器人前向摄像头");

            help_ToolStripMenuItem.Text = RscSYS.Get("Help", "帮助");
            help2_ToolStripMenuItem.Text = RscSYS.Get("Contents", "内容");
            aboutGP_ToolStripMenuItem.Text = RscSYS.Get("About CoSpaceRobot Studio", "关于酷思倍机器人工作室");
        }

        private void QuitCSRS()
        {
            // Runs taskkill with /f /im, which forcibly ends every process with this image name,
            // and waits for taskkill to finish.
            Process killer = new Process();
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
            startInfo.FileName = "taskkill.exe";
            startInfo.Arguments = " /f /im \"CoSpaceRobot Studio.exe\"";
            killer.StartInfo = startInfo;
            killer.Start();
            killer.WaitForExit();
            killer.Dispose();
        }

        private void CSRSimForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Ends any simulator still running before a new one starts and is embedded.
                QuitCSRS();

                // Removes Close from the console window's system menu, and ShowWindow with 2
                // minimizes that console.
                DeleteMenu(GetSystemMenu(GetConsoleWindow(), false), SC_CLOSE, MF_BYCOMMAND);
                ShowWindow(GetConsoleWindow(), 2);

                // Both side panels start collapsed; the scoreboard pane opens later in
                // Create_ScoreBoardForm.
                spCt_SB.Panel1Collapsed = true;
                spCt_CF.Panel1Collapsed = true;
                spCt_SB.SplitterDistance = spCt_SB.Panel1.Width * 96 / 1366 + 24;

                process = new Process();
                process.StartInfo.FileName = @"..\Sim\CoSpaceRobot Studio.EXE";
                // Passes panel_SEL's handle after -parentHWND, followed by this program's own
                // command line, so the simulator creates its window as a child of that panel.
                process.StartInfo.Arguments = "-parentHWND " + panel_SEL.Handle.ToInt32().ToString() + " " + Environment.CommandLine;
                process.StartInfo.UseShellExecute = true;
                process.StartInfo.CreateNoWindow = true;
                process.Start();

                // Waits until the simulator is idle so its child window exists before
                // EnumChildWindows searches for it.
                process.WaitForInputIdle();
                EnumChildWindows(panel_SEL.Handle, new WindowEnumProc(WindowEnum), IntPtr.Zero);

                MSG_Manager.Start();

                spCt_CF.SplitterDistance = 280;
                timerStart.Enabled = true;

                // The control form is created only after the simulator and the message manager are
                // running.
                myCtlForm = new RCJ_ControlForm(MyKey, this);
                myCtlForm.Show();

                UpdateMenuLanguage();
            }
            catch (Exception ex)
            {
                // Any failure in the launch sequence ends up here; the message asks the user to
                // stop a leftover simulator in Task Manager and restart.
                MessageBox.Show(ex.Message + "\r\n" + ex.ToString() + "\r\n" + RscSYS.Get(
                    ".\nQuit Program and check whether CoSpaceRobot Studio is runing in Task Manager. If yes, stop CoSpaceRobot Studio in Task Manager, then restart program.",
                    ".\n请退出程序,通过任务管理器检查是否有CoSpaceRobot Studio运行.如果有,终止任务管理器中CoSpaceRobot Studio，再次重启程序."));
            }
        }

        private void CSRSimForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // No cancels the close; Yes releases the control form and calls StopCSRS, which ends
            // the process.
            DialogResult dr = RscSYS.Show("Quit the CoSpaceRobot Studio?", "退出酷思倍机器人工作室？",
                RscSYS.Get("Confirm", "确认"), MessageBoxButtons.YesNo);
            if (dr == DialogResult.No)
            {
                bCSRSimClosing_Cancel = true;
                e.Cancel = true;
            }
            else
            {
                bCSRSimClosing_Cancel = false;
                if (myCtlForm != null) myCtlForm.Release();

                StopCSRS();
                MSG_Manager.Close();
            }
        }

        private void sdsdsdToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void runToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void editToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        #region codes for Score Board

        /// <summary>
        /// Set through SetInAIMode; true means the control form has been detached into its own
        /// hidden top-level window.
        /// </summary>
        private bool bInAIMode = false;

        /// <summary>
        /// Desired scoreboard visibility, toggled from the menu even before the scoreboard exists.
        /// </summary>
        bool bScoreBoard_Show = true;

        ScoreBoardForm scoreBoardForm = null;

        /// <summary>
        /// Scoreboard height grows with pane width using integer math: width 1366 gives 96, and
        /// width 1920 gives 184320 / 1366 = 134.
        /// </summary>
        private int Get_SB_Height()
        {
            return this.spCt_SB.Panel1.Width * 96 / 1366;
        }
        /// <summary>
        /// Adds iMenuHeight to the board height: width 1366 with a 24-pixel menu puts the splitter
        /// at 120.
        /// </summary>
        private int Get_SB_Split_Dis()
        {
            return this.spCt_SB.Panel1.Width * 96 / 1366 + iMenuHeight;
        }

        /// <summary>
        /// Creates the scoreboard once and returns the same instance on later calls.
        /// </summary>
        public ScoreBoardForm Create_ScoreBoardForm()
        {
            if (scoreBoardForm != null) return scoreBoardForm;

            // Menu height is sampled here, and the resize code keeps using it; a hidden menu
            // counts as 0.
            if (MainMenu.Visible) iMenuHeight = MainMenu.Height;
            else iMenuHeight = 0;

            scoreBoardForm = new ScoreBoardForm();

            spCt_SB.Panel1Collapsed = false;
            this.spCt_SB.SplitterDistance = Get_SB_Split_Dis();


            // A non-top-level form with no border can sit inside Panel1 like a normal control.
            scoreBoardForm.TopLevel = false;
            scoreBoardForm.AutoScroll = false;
            this.spCt_SB.Panel1.Controls.Add(scoreBoardForm);
            scoreBoardForm.FormBorderStyle = FormBorderStyle.None;

            scoreBoardForm.Show();
            scoreBoardForm.MoveResize(new System.Drawing.Size(this.spCt_SB.Panel1.Width, Get_SB_Height()), iMenuHeight);

            return scoreBoardForm;

        }

        public void SetInAIMode(bool val)
        {
             bInAIMode = val;
            // AI mode takes the control form out of Panel1 and turns it into a hidden, topmost
            // top-level window; leaving AI mode only reapplies the scoreboard setting.
            if (bInAIMode)
            {
                spCt_CF.Panel1.Controls.Remove(myCtlForm);
                myCtlForm.FormBorderStyle = FormBorderStyle.FixedSingle;
                
                myCtlForm.Parent = null;
                myCtlForm.Visible = false;
                
                myCtlForm.TopMost = true;
                myCtlForm.TopLevel = true;

                spCt_CF.Panel1Collapsed = true;
            }
            else
            {
                Show_ScoreBoard();
                        
            }
        }

        private void Show_ScoreBoard()
        {
            // Does nothing until Create_ScoreBoardForm has run.
            if (scoreBoardForm == null) return;
            if (!bScoreBoard_Show)
            {
                ScoreBoard_ToolStripMenuItem.Image = null;
                spCt_SB.Panel1Collapsed = true;
                scoreBoardForm.Hide();
            }
            else
            {
                spCt_SB.Panel1Collapsed = false;
                // The board is resized before Show so that it appears at the current pane width.
                scoreBoardForm.MoveResize(new System.Drawing.Size(this.spCt_SB.Panel1.Width, Get_SB_Height()), iMenuHeight);

                ScoreBoard_ToolStripMenuItem.Image = Resources.tick;
                scoreBoardForm.Show();
            }
        }

        private void showScoreBoard_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bScoreBoard_Show = !bScoreBoard_Show;

            if (scoreBoardForm != null) Show_ScoreBoard();
        }
        #endregion

        int iMenuHeight = 24;
        /// <summary>
        /// Keeps the splitter and the board in proportion to Panel1's width; this does nothing
        /// until the board exists.
        /// </summary>
        private void spCt_SB_Panel1_Resize(object sender, EventArgs e)
        {
            if (scoreBoardForm != null)
            {
                this.spCt_SB.SplitterDistance = Get_SB_Split_Dis();
                scoreBoardForm.MoveResize(new Size(this.spCt_SB.Panel1.Width, Get_SB_Height()), iMenuHeight);
            }
        }

        RCJ_ControlForm myCtlForm = null;
        /// <summary>
        /// IsReLoadMap returns true only while MainMenu_ToolStripMenuItem_Click runs, between
        /// closing the old control form and showing the new one.
        /// </summary>
        bool bReLoadMap = false;
        public bool IsReLoadMap()
        { return bReLoadMap; }
        private void MainMenu_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DialogResult dr = RscSYS.Show("Quit the current map and return to main map selection dialog?", "退出当前地图，回到主地图选择对话框？",
                RscSYS.Get("Confirm","确认"), MessageBoxButtons.OKCancel);
            if (dr == DialogResult.Cancel) return;

            // Set before Close so the flag is already true while the old control form closes.
            bReLoadMap = true;
            myCtlForm.Close();

            CSRS_Help.UnloadScene();

            // Blocks the UI thread for 600 ms after unloading the scene and before the new control
            // form is built.
            Thread.Sleep(600);
            myCtlForm = new RCJ_ControlForm(MyKey, this);
            myCtlForm.Show();
            
            UpdateMenuLanguage();

            bReLoadMap = false;
        }

        private void Exit_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        bool bShowStatusBar = true;
        private void StatusBar_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bShowStatusBar = !bShowStatusBar;
            // The tick image stands in for a check mark; the new state is then passed to the
            // simulator through CSRS_Help.
            if (bShowStatusBar) StatusBar_ToolStripMenuItem.Image = Resources.tick;
            else StatusBar_ToolStripMenuItem.Image = null;

            CSRS_Help.Set_ShowStatus(bShowStatusBar);
        }

        private void UpdateTickCamera(Object menuItem)
        { 
 

        }
        private void GraphicSetting_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GraphicSettingForm myFrm = new GraphicSettingForm();
            myFrm.ShowDialog();
        }

        private void CSBotBlue_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CSBotSettingForm myFrm = new CSBotSettingForm(AllEntities.Virtual_Blue,false);
            myFrm.ShowDialog();
        }

        private void CSBotRed_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CSBotSettingForm myFrm = new CSBotSettingForm(AllEntities.Virtual_Red,false);
            myFrm.ShowDialog();
        }

        private void rescueEditToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void timerStart_Tick(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Maximized;
            timerStart.Enabled = false;

        }

        private void csBotBlueCatchToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }
        private void UpdateMainWindowCamera(int camID,ToolStripMenuItem tsMI)
        {
            // Sends the camera ID to the simulator, clears the tick from all five main-camera
            // items, then ticks tsMI; a null tsMI leaves none ticked.
            CSRS_Help.Set_MainCamera_FID(camID);


            tSMI_MainCamera.Image = null;
            tSMI_CSBotCamera_RedFollow.Image = null;
            tSMI_CSBotCamera_Red.Image = null;
            tSMI_CSBotCamera_BlueFollow.Image = null;
            tSMI_CSBotCamera_Blue.Image = null;

            if (tsMI == null) return;
            
            tsMI.Image = Resources.tick;

        }

        private void tSMI_CSBotCamera_Red_Click(object sender, EventArgs e)
        {

            // Each camera item passes its own fixed ID and itself as sender, so the clicked item
            // gets the tick.
            this.UpdateMainWindowCamera(6010,(ToolStripMenuItem ) sender);
        }

        private void tSMI_CSBotCamera_Blue_Click(object sender, EventArgs e)
        {
            this.UpdateMainWindowCamera(6000, (ToolStripMenuItem)sender);
        }

        private void tSMI_CSBotCamera_BlueFollow_Click(object sender, EventArgs e)
        {
            this.UpdateMainWindowCamera(6001, (ToolStripMenuItem)sender);
        }

        private void tSMI_CSBotCamera_RedFollow_Click(object sender, EventArgs e)
        {
            this.UpdateMainWindowCamera(6011, (ToolStripMenuItem)sender);
        }


        private void tSMI_MainCamera_Click(object sender, EventArgs e)
        {
            this.UpdateMainWindowCamera(1000, (ToolStripMenuItem)sender);
        }

        private void tSMI_MainCamera_InWindow_Click(object sender, EventArgs e)
        {
            // The dialog is modal; after it closes, the tick shows whether ICameraShow reports the
            // camera window as shown.
            GlobalCameraWinForm myFrm = new GlobalCameraWinForm();
            myFrm.ShowDialog();

            if (myFrm.ICameraShow()) showGloballStripMenuItem.Image = Resources.tick;
            else showGloballStripMenuItem.Image = null;
        }

        private void showBluelStripMenuItem_Click(object sender, EventArgs e)
        {
            // true opens CSBotSettingForm for the separate camera window, while the Robot menu
            // items pass false.
            CSBotSettingForm myFrm = new CSBotSettingForm(AllEntities.Virtual_Blue,true);
            myFrm.ShowDialog();

            if (myFrm.ICameraShow()) showBluelStripMenuItem.Image = Resources.tick;
            else showBluelStripMenuItem.Image = null;
        }
        private void showRedlStripMenuItem_Click(object sender, EventArgs e)
        {
            CSBotSettingForm myFrm = new CSBotSettingForm(AllEntities.Virtual_Red,true);
            myFrm.ShowDialog();

            if (myFrm.ICameraShow()) showRedToolStripMenuItem.Image = Resources.tick;
            else showRedToolStripMenuItem.Image = null;
        }

        private void aboutGP_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutBoxCSRS aForm = new AboutBoxCSRS();
            // The about box is modeless, unlike the settings dialogs.
            aForm.Show();
        }

        private void help2_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // AD_SYS.Get picks one of two file names under the configuration folder; the PDF
                // is tried first, then the CHM.
                String helpFileName = CSF.Get(CSFolder.Configuration) + AD_SYS.Get("Help"+@"\CSRS_Help.pdf", "Help" + @"\CSRS_Help_CN.pdf");
                if (File.Exists(helpFileName))
                {
                    // If no application is registered for the extension, the user is told and
                    // nothing opens, and the CHM file is not tried.
                    if (!FileAssociation.IsAssociated(".pdf"))
                    {
                        AD_SYS.Show("Please set a default application for opening \".pdf\" file.",
                            "请在视窗（Windows）系统中设置打开\".pdf\" 文件的默认应用程序.");
                        return;
                    }

                    Process helpProcess = new Process();
                    helpProcess.StartInfo.FileName = helpFileName;
                    helpProcess.Start();
                    return;
                }

                helpFileName = CSF.Get(CSFolder.Configuration) + AD_SYS.Get("Help"+@"\CSRS_Help.chm", "Help" + @"\CSRS_Help_CN.chm");
                if (File.Exists(helpFileName))
                {
                    if (!FileAssociation.IsAssociated(".chm"))
                    {
                        AD_SYS.Show("Please set a default application for opening \".chm\" file.",
                            "请在视窗（Windows）系统中设置打开\".chm\" 文件的默认应用程序.");
                        return;
                    }

                    Process helpProcess = new Process();
                    helpProcess.StartInfo.FileName = helpFileName;
                    helpProcess.Start();
                    return;
                }

                // Reached only when neither help file exists.
                AD_SYS.Show("Help file is not exist!", "帮助文件不存在!");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }


    }
}
