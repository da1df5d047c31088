namespace ZALVETIA.Rescue
{
    partial class RCJ_ControlForm
    {
        string MyKey;
        CSRSimForm csrSimForm;

        public RCJ_ControlForm(string key, CSRSimForm owner)
        {
            InitializeComponent();
            this.MyKey = key;
            this.csrSimForm = owner;
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.PB_VirtualBlue = new System.Windows.Forms.PictureBox();
            this.PB_VirtualRed = new System.Windows.Forms.PictureBox();
            this.PB_RealBlue = new System.Windows.Forms.PictureBox();
            this.PB_RealRed = new System.Windows.Forms.PictureBox();
            this.bt_Help = new System.Windows.Forms.PictureBox();
            this.panel_Game = new System.Windows.Forms.Panel();
            this.lb_PracricePanel = new System.Windows.Forms.Label();
            this.lb_CompetitionPanel = new System.Windows.Forms.Label();
            this.picJoystickA = new System.Windows.Forms.PictureBox();
            this.lb_GameCoSpace = new System.Windows.Forms.Label();
            this.lb_GameVirtual = new System.Windows.Forms.Label();
            this.lb_GamePenalty = new System.Windows.Forms.Label();
            this.pB_GamePlay = new System.Windows.Forms.PictureBox();
            this.pB_GamePause = new System.Windows.Forms.PictureBox();
            this.pB_GameStop = new System.Windows.Forms.PictureBox();
            this.pB_GameReset = new System.Windows.Forms.PictureBox();
            this.pB_AI = new System.Windows.Forms.PictureBox();
            this.pB_AIDebug = new System.Windows.Forms.PictureBox();
            this.panel_Map = new System.Windows.Forms.Panel();
            this.pB_MapCtl = new System.Windows.Forms.PictureBox();
            this.label_MapPanel = new System.Windows.Forms.Label();
            this.label_Map_Map = new System.Windows.Forms.Label();
            this.label_Map_Camera = new System.Windows.Forms.Label();
            this.label_Map_Edit = new System.Windows.Forms.Label();
            this.PB_FieldMap = new System.Windows.Forms.PictureBox();
            this.panel_Sensors = new System.Windows.Forms.Panel();
            this.pB_SensorsCtl = new System.Windows.Forms.PictureBox();
            this.pB_Sensors = new System.Windows.Forms.PictureBox();
            this.MyUpdate = new System.Windows.Forms.Timer(this.components);
            this.PosHis = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.PB_VirtualBlue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PB_VirtualRed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PB_RealBlue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PB_RealRed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bt_Help)).BeginInit();
            this.panel_Game.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picJoystickA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pB_GamePlay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pB_GamePause)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pB_GameStop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pB_GameReset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pB_AI)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pB_AIDebug)).BeginInit();
            this.panel_Map.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pB_MapCtl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PB_FieldMap)).BeginInit();
            this.panel_Sensors.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pB_SensorsCtl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pB_Sensors)).BeginInit();
            this.SuspendLayout();
            // 
            // PB_VirtualBlue
            // 
            this.PB_VirtualBlue.BackColor = System.Drawing.Color.Transparent;
            this.PB_VirtualBlue.BackgroundImage = global::ZALVETIA.Rescue.Properties.Resources.Rob_Blue_Virtual_NORMAL;
            this.PB_VirtualBlue.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PB_VirtualBlue.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PB_VirtualBlue.Location = new System.Drawing.Point(2, 3);
            this.PB_VirtualBlue.Name = "PB_VirtualBlue";
            this.PB_VirtualBlue.Size = new System.Drawing.Size(44, 36);
            this.PB_VirtualBlue.TabIndex = 0;
            this.PB_VirtualBlue.TabStop = false;
            this.PB_VirtualBlue.Click += new System.EventHandler(this.PB_VirtualBlue_Click);
            // 
            // PB_VirtualRed
            // 
            this.PB_VirtualRed.BackColor = System.Drawing.Color.Transparent;
            this.PB_VirtualRed.BackgroundImage = global::ZALVETIA.Rescue.Properties.Resources.ROb_Red_Virtual_NORMAL;
            this.PB_VirtualRed.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PB_VirtualRed.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PB_VirtualRed.Location = new System.Drawing.Point(48, 3);
            this.PB_VirtualRed.Name = "PB_VirtualRed";
            this.PB_VirtualRed.Size = new System.Drawing.Size(44, 36);
            this.PB_VirtualRed.TabIndex = 1;
            this.PB_VirtualRed.TabStop = false;
            this.PB_VirtualRed.Click += new System.EventHandler(this.PB_VirtualRed_Click);
            // 
            // PB_RealBlue
            // 
            this.PB_RealBlue.BackColor = System.Drawing.Color.Transparent;
            this.PB_RealBlue.BackgroundImage = global::ZALVETIA.Rescue.Properties.Resources.Rob_Blue_Real_DISABLE;
            this.PB_RealBlue.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PB_RealBlue.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PB_RealBlue.Enabled = false;
            this.PB_RealBlue.Location = new System.Drawing.Point(94, 3);
            this.PB_RealBlue.Name = "PB_RealBlue";
            this.PB_RealBlue.Size = new System.Drawing.Size(44, 36);
            this.PB_RealBlue.TabIndex = 2;
            this.PB_RealBlue.TabStop = false;
            this.PB_RealBlue.Click += new System.EventHandler(this.PB_RealBlue_Click);
            this.PB_RealBlue.DoubleClick += new System.EventHandler(this.PB_RealBlue_DoubleClick);
            // 
            // PB_RealRed
            // 
            this.PB_RealRed.BackColor = System.Drawing.Color.Transparent;
            this.PB_RealRed.BackgroundImage = global::ZALVETIA.Rescue.Properties.Resources.Rob_Red_Real_DISABLE;
            this.PB_RealRed.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PB_RealRed.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PB_RealRed.Enabled = false;
            this.PB_RealRed.Location = new System.Drawing.Point(140, 3);
            this.PB_RealRed.Name = "PB_RealRed";
            this.PB_RealRed.Size = new System.Drawing.Size(44, 36);
            this.PB_RealRed.TabIndex = 3;
            this.PB_RealRed.TabStop = false;
            this.PB_RealRed.Click += new System.EventHandler(this.PB_RealRed_Click);
            this.PB_RealRed.DoubleClick += new System.EventHandler(this.PB_RealRed_DoubleClick);
            // 
            // bt_Help
            // 
            this.bt_Help.BackColor = System.Drawing.Color.Transparent;
            this.bt_Help.Cursor = System.Windows.Forms.Cursors.Help;
            this.bt_Help.Image = System.Drawing.SystemIcons.Question.ToBitmap();
            this.bt_Help.Location = new System.Drawing.Point(188, 10);
            this.bt_Help.Name = "bt_Help";
            this.bt_Help.Size = new System.Drawing.Size(22, 22);
            this.bt_Help.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.bt_Help.TabIndex = 4;
            this.bt_Help.TabStop = false;
            this.bt_Help.Click += new System.EventHandler(this.bt_Help_Click);
            // 
            // panel_Game
            // 
            this.panel_Game.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
            this.panel_Game.BackgroundImage = global::ZALVETIA.Rescue.Properties.Resources.Rescue_UI_ControlBGA;
            this.panel_Game.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel_Game.Controls.Add(this.lb_PracricePanel);
            this.panel_Game.Controls.Add(this.lb_CompetitionPanel);
            this.panel_Game.Controls.Add(this.picJoystickA);
            this.panel_Game.Controls.Add(this.lb_GameCoSpace);
            this.panel_Game.Controls.Add(this.lb_GameVirtual);
            this.panel_Game.Controls.Add(this.lb_GamePenalty);
            this.panel_Game.Controls.Add(this.pB_GamePlay);
            this.panel_Game.Controls.Add(this.pB_GamePause);
            this.panel_Game.Controls.Add(this.pB_GameStop);
            this.panel_Game.Controls.Add(this.pB_GameReset);
            this.panel_Game.Controls.Add(this.pB_AI);
            this.panel_Game.Controls.Add(this.pB_AIDebug);
            this.panel_Game.Location = new System.Drawing.Point(0, 42);
            this.panel_Game.Name = "panel_Game";
            this.panel_Game.Size = new System.Drawing.Size(211, 132);
            this.panel_Game.TabIndex = 5;
            // 
            // lb_PracricePanel
            // 
            this.lb_PracricePanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(80)))), ((int)(((byte)(80)))));
            this.lb_PracricePanel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lb_PracricePanel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lb_PracricePanel.ForeColor = System.Drawing.Color.White;
            this.lb_PracricePanel.Location = new System.Drawing.Point(2, 2);
            this.lb_PracricePanel.Name = "lb_PracricePanel";
            this.lb_PracricePanel.Size = new System.Drawing.Size(103, 22);
            this.lb_PracricePanel.TabIndex = 0;
            this.lb_PracricePanel.Text = "Practice";
            this.lb_PracricePanel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lb_PracricePanel.Click += new System.EventHandler(this.lb_ControlPanel_Click);
            // 
            // lb_CompetitionPanel
            // 
            this.lb_CompetitionPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(80)))), ((int)(((byte)(80)))));
            this.lb_CompetitionPanel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lb_CompetitionPanel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lb_CompetitionPanel.ForeColor = System.Drawing.Color.White;
            this.lb_CompetitionPanel.Location = new System.Drawing.Point(106, 2);
            this.lb_CompetitionPanel.Name = "lb_CompetitionPanel";
            this.lb_CompetitionPanel.Size = new System.Drawing.Size(103, 22);
            this.lb_CompetitionPanel.TabIndex = 1;
            this.lb_CompetitionPanel.Text = "Competition";
            this.lb_CompetitionPanel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lb_CompetitionPanel.Click += new System.EventHandler(this.lb_CompetitionPanel_Click);
            // 
            // picJoystickA
            // 
            this.picJoystickA.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(16)))), ((int)(((byte)(16)))));
            this.picJoystickA.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.picJoystickA.Cursor = System.Windows.Forms.Cursors.Cross;
            this.picJoystickA.Location = new System.Drawing.Point(73, 26);
            this.picJoystickA.Name = "picJoystickA";
            this.picJoystickA.Size = new System.Drawing.Size(64, 64);
            this.picJoystickA.TabIndex = 2;
            this.picJoystickA.TabStop = false;
            this.picJoystickA.MouseLeave += new System.EventHandler(this.picJoystickA_MouseLeave);
            this.picJoystickA.MouseMove += new System.Windows.Forms.MouseEventHandler(this.picJoystickA_MouseMove);
            this.picJoystickA.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picJoystickA_MouseUp);
            // 
            // lb_GameCoSpace
            // 
            this.lb_GameCoSpace.BackColor = System.Drawing.Color.Transparent;
            this.lb_GameCoSpace.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lb_GameCoSpace.ForeColor = System.Drawing.Color.White;
            this.lb_GameCoSpace.Location = new System.Drawing.Point(8, 30);
            this.lb_GameCoSpace.Name = "lb_GameCoSpace";
            this.lb_GameCoSpace.Size = new System.Drawing.Size(95, 22);
            this.lb_GameCoSpace.TabIndex = 3;
            this.lb_GameCoSpace.Text = "CoSpace";
            this.lb_GameCoSpace.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lb_GameCoSpace.Visible = false;
            // 
            // lb_GameVirtual
            // 
            this.lb_GameVirtual.BackColor = System.Drawing.Color.Transparent;
            this.lb_GameVirtual.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lb_GameVirtual.ForeColor = System.Drawing.Color.White;
            this.lb_GameVirtual.Location = new System.Drawing.Point(108, 30);
            this.lb_GameVirtual.Name = "lb_GameVirtual";
            this.lb_GameVirtual.Size = new System.Drawing.Size(95, 22);
            this.lb_GameVirtual.TabIndex = 4;
            this.lb_GameVirtual.Text = "Virtual";
            this.lb_GameVirtual.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lb_GameVirtual.Visible = false;
            this.lb_GameVirtual.Click += new System.EventHandler(this.lb_GameVirtual_Click);
            this.lb_GameCoSpace.Click += new System.EventHandler(this.lb_GameCoSpace_Click);
            this.pB_GamePlay.Click += new System.EventHandler(this.pB_GamePlay_Click);
            this.pB_GamePause.Click += new System.EventHandler(this.pB_GamePause_Click);
            this.pB_GameStop.Click += new System.EventHandler(this.pB_GameStop_Click);
            this.pB_GameReset.Click += new System.EventHandler(this.pB_GameReset_Click);
            this.lb_GamePenalty.Click += new System.EventHandler(this.lb_GamePenalty_Click);
            this.pB_AI.Click += new System.EventHandler(this.pB_AI_Click);
            this.pB_AIDebug.Click += new System.EventHandler(this.pB_AIDebug_Click);
            // 
            // lb_GamePenalty
            // 
            this.lb_GamePenalty.BackColor = System.Drawing.Color.Transparent;
            this.lb_GamePenalty.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lb_GamePenalty.ForeColor = System.Drawing.Color.White;
            this.lb_GamePenalty.Location = new System.Drawing.Point(8, 60);
            this.lb_GamePenalty.Name = "lb_GamePenalty";
            this.lb_GamePenalty.Size = new System.Drawing.Size(195, 22);
            this.lb_GamePenalty.TabIndex = 5;
            this.lb_GamePenalty.Text = "Penalty";
            this.lb_GamePenalty.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lb_GamePenalty.Visible = false;
            // 
            // pB_GamePlay
            // 
            this.pB_GamePlay.BackColor = System.Drawing.Color.Transparent;
            this.pB_GamePlay.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pB_GamePlay.Image = global::ZALVETIA.Rescue.Properties.Resources.Game_Play_Normal;
            this.pB_GamePlay.Location = new System.Drawing.Point(5, 93);
            this.pB_GamePlay.Name = "pB_GamePlay";
            this.pB_GamePlay.Size = new System.Drawing.Size(32, 32);
            this.pB_GamePlay.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pB_GamePlay.TabIndex = 6;
            this.pB_GamePlay.TabStop = false;
            // 
            // pB_GamePause
            // 
            this.pB_GamePause.BackColor = System.Drawing.Color.Transparent;
            this.pB_GamePause.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pB_GamePause.Image = global::ZALVETIA.Rescue.Properties.Resources.Game_Pause_Normal;
            this.pB_GamePause.Location = new System.Drawing.Point(40, 93);
            this.pB_GamePause.Name = "pB_GamePause";
            this.pB_GamePause.Size = new System.Drawing.Size(32, 32);
            this.pB_GamePause.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pB_GamePause.TabIndex = 7;
            this.pB_GamePause.TabStop = false;
            // 
            // pB_GameStop
            // 
            this.pB_GameStop.BackColor = System.Drawing.Color.Transparent;
            this.pB_GameStop.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pB_GameStop.Image = global::ZALVETIA.Rescue.Properties.Resources.Game_Stop_Normal;
            this.pB_GameStop.Location = new System.Drawing.Point(80, 93);
            this.pB_GameStop.Name = "pB_GameStop";
            this.pB_GameStop.Size = new System.Drawing.Size(32, 32);
            this.pB_GameStop.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pB_GameStop.TabIndex = 8;
            this.pB_GameStop.TabStop = false;
            // 
            // pB_GameReset
            // 
            this.pB_GameReset.BackColor = System.Drawing.Color.Transparent;
            this.pB_GameReset.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pB_GameReset.Image = global::ZALVETIA.Rescue.Properties.Resources.Game_Reset_Normal;
            this.pB_GameReset.Location = new System.Drawing.Point(142, 93);
            this.pB_GameReset.Name = "pB_GameReset";
            this.pB_GameReset.Size = new System.Drawing.Size(32, 32);
            this.pB_GameReset.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pB_GameReset.TabIndex = 9;
            this.pB_GameReset.TabStop = false;
            this.pB_GameReset.Visible = false;
            // 
            // pB_AI
            // 
            this.pB_AI.BackColor = System.Drawing.Color.Transparent;
            this.pB_AI.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pB_AI.Image = global::ZALVETIA.Rescue.Properties.Resources.Game_AI_Normal;
            this.pB_AI.Location = new System.Drawing.Point(124, 93);
            this.pB_AI.Name = "pB_AI";
            this.pB_AI.Size = new System.Drawing.Size(32, 32);
            this.pB_AI.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pB_AI.TabIndex = 10;
            this.pB_AI.TabStop = false;
            // 
            // pB_AIDebug
            // 
            this.pB_AIDebug.BackColor = System.Drawing.Color.Transparent;
            this.pB_AIDebug.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pB_AIDebug.Image = global::ZALVETIA.Rescue.Properties.Resources.Game_Debug_Normal;
            this.pB_AIDebug.Location = new System.Drawing.Point(164, 93);
            this.pB_AIDebug.Name = "pB_AIDebug";
            this.pB_AIDebug.Size = new System.Drawing.Size(32, 32);
            this.pB_AIDebug.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pB_AIDebug.TabIndex = 11;
            this.pB_AIDebug.TabStop = false;
            // 
            // panel_Map
            // 
            this.panel_Map.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
            this.panel_Map.Controls.Add(this.pB_MapCtl);
            this.panel_Map.Controls.Add(this.label_MapPanel);
            this.panel_Map.Controls.Add(this.label_Map_Map);
            this.panel_Map.Controls.Add(this.label_Map_Camera);
            this.panel_Map.Controls.Add(this.label_Map_Edit);
            this.panel_Map.Controls.Add(this.PB_FieldMap);
            this.panel_Map.Location = new System.Drawing.Point(0, 174);
            this.panel_Map.Name = "panel_Map";
            this.panel_Map.Size = new System.Drawing.Size(211, 228);
            this.panel_Map.TabIndex = 6;
            // 
            // pB_MapCtl
            // 
            this.pB_MapCtl.BackColor = System.Drawing.Color.Transparent;
            this.pB_MapCtl.BackgroundImage = global::ZALVETIA.Rescue.Properties.Resources.zoom_in_normal;
            this.pB_MapCtl.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pB_MapCtl.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pB_MapCtl.Location = new System.Drawing.Point(2, 1);
            this.pB_MapCtl.Name = "pB_MapCtl";
            this.pB_MapCtl.Size = new System.Drawing.Size(16, 16);
            this.pB_MapCtl.TabIndex = 0;
            this.pB_MapCtl.TabStop = false;
            this.pB_MapCtl.Click += new System.EventHandler(this.pB_MapCtl_Click);
            // 
            // label_MapPanel
            // 
            this.label_MapPanel.BackColor = System.Drawing.Color.Transparent;
            this.label_MapPanel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_MapPanel.ForeColor = System.Drawing.Color.White;
            this.label_MapPanel.Location = new System.Drawing.Point(22, 0);
            this.label_MapPanel.Name = "label_MapPanel";
            this.label_MapPanel.Size = new System.Drawing.Size(120, 18);
            this.label_MapPanel.TabIndex = 1;
            this.label_MapPanel.Text = "Map";
            this.label_MapPanel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_Map_Map
            // 
            this.label_Map_Map.BackColor = System.Drawing.Color.Transparent;
            this.label_Map_Map.Cursor = System.Windows.Forms.Cursors.Hand;
            this.label_Map_Map.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_Map_Map.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(220)))), ((int)(((byte)(60)))));
            this.label_Map_Map.Location = new System.Drawing.Point(4, 20);
            this.label_Map_Map.Name = "label_Map_Map";
            this.label_Map_Map.Size = new System.Drawing.Size(60, 18);
            this.label_Map_Map.TabIndex = 2;
            this.label_Map_Map.Text = "Map";
            this.label_Map_Map.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label_Map_Map.Click += new System.EventHandler(this.label_Map_Map_Click);
            // 
            // label_Map_Camera
            // 
            this.label_Map_Camera.BackColor = System.Drawing.Color.Transparent;
            this.label_Map_Camera.Cursor = System.Windows.Forms.Cursors.Hand;
            this.label_Map_Camera.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_Map_Camera.ForeColor = System.Drawing.Color.White;
            this.label_Map_Camera.Location = new System.Drawing.Point(70, 20);
            this.label_Map_Camera.Name = "label_Map_Camera";
            this.label_Map_Camera.Size = new System.Drawing.Size(70, 18);
            this.label_Map_Camera.TabIndex = 3;
            this.label_Map_Camera.Text = "Camera";
            this.label_Map_Camera.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label_Map_Camera.Click += new System.EventHandler(this.label_Map_Camera_Click);
            // 
            // label_Map_Edit
            // 
            this.label_Map_Edit.BackColor = System.Drawing.Color.Transparent;
            this.label_Map_Edit.Cursor = System.Windows.Forms.Cursors.Hand;
            this.label_Map_Edit.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_Map_Edit.ForeColor = System.Drawing.Color.White;
            this.label_Map_Edit.Location = new System.Drawing.Point(146, 20);
            this.label_Map_Edit.Name = "label_Map_Edit";
            this.label_Map_Edit.Size = new System.Drawing.Size(60, 18);
            this.label_Map_Edit.TabIndex = 4;
            this.label_Map_Edit.Text = "Edit";
            this.label_Map_Edit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label_Map_Edit.Click += new System.EventHandler(this.label_Map_Edit_Click);
            // 
            // PB_FieldMap
            // 
            this.PB_FieldMap.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(16)))), ((int)(((byte)(16)))));
            this.PB_FieldMap.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PB_FieldMap.Cursor = System.Windows.Forms.Cursors.Cross;
            this.PB_FieldMap.Location = new System.Drawing.Point(3, 40);
            this.PB_FieldMap.Name = "PB_FieldMap";
            this.PB_FieldMap.Size = new System.Drawing.Size(205, 185);
            this.PB_FieldMap.TabIndex = 5;
            this.PB_FieldMap.TabStop = false;
            this.PB_FieldMap.MouseClick += new System.Windows.Forms.MouseEventHandler(this.PB_FieldMap_MouseClick);
            // 
            // panel_Sensors
            // 
            this.panel_Sensors.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
            this.panel_Sensors.Controls.Add(this.pB_SensorsCtl);
            this.panel_Sensors.Controls.Add(this.pB_Sensors);
            this.panel_Sensors.Location = new System.Drawing.Point(0, 402);
            this.panel_Sensors.Name = "panel_Sensors";
            this.panel_Sensors.Size = new System.Drawing.Size(211, 275);
            this.panel_Sensors.TabIndex = 7;
            // 
            // pB_SensorsCtl
            // 
            this.pB_SensorsCtl.BackColor = System.Drawing.Color.Transparent;
            this.pB_SensorsCtl.BackgroundImage = global::ZALVETIA.Rescue.Properties.Resources.zoom_in_normal;
            this.pB_SensorsCtl.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pB_SensorsCtl.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pB_SensorsCtl.Location = new System.Drawing.Point(2, 1);
            this.pB_SensorsCtl.Name = "pB_SensorsCtl";
            this.pB_SensorsCtl.Size = new System.Drawing.Size(16, 16);
            this.pB_SensorsCtl.TabIndex = 0;
            this.pB_SensorsCtl.TabStop = false;
            this.pB_SensorsCtl.Click += new System.EventHandler(this.pB_SensorsCtl_Click);
            // 
            // pB_Sensors
            // 
            this.pB_Sensors.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(16)))), ((int)(((byte)(16)))));
            this.pB_Sensors.BackgroundImage = global::ZALVETIA.Rescue.Properties.Resources.RS_MUI_Sensors_Primary;
            this.pB_Sensors.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pB_Sensors.Location = new System.Drawing.Point(3, 20);
            this.pB_Sensors.Name = "pB_Sensors";
            this.pB_Sensors.Size = new System.Drawing.Size(205, 252);
            this.pB_Sensors.TabIndex = 1;
            this.pB_Sensors.TabStop = false;
            this.pB_Sensors.Paint += new System.Windows.Forms.PaintEventHandler(this.pB_Sensors_Paint);
            // 
            // MyUpdate
            // 
            this.MyUpdate.Enabled = true;
            this.MyUpdate.Interval = 15;
            this.MyUpdate.Tick += new System.EventHandler(this.MyUpdate_Tick);
            // 
            // PosHis
            // 
            this.PosHis.Enabled = true;
            this.PosHis.Interval = 1000;
            this.PosHis.Tick += new System.EventHandler(this.PosHis_Tick);
            // 
            // RCJ_ControlForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(16)))), ((int)(((byte)(16)))));
            this.ClientSize = new System.Drawing.Size(212, 687);
            this.Controls.Add(this.PB_VirtualBlue);
            this.Controls.Add(this.PB_VirtualRed);
            this.Controls.Add(this.PB_RealBlue);
            this.Controls.Add(this.PB_RealRed);
            this.Controls.Add(this.bt_Help);
            this.Controls.Add(this.panel_Game);
            this.Controls.Add(this.panel_Map);
            this.Controls.Add(this.panel_Sensors);
            this.ForeColor = System.Drawing.Color.White;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RCJ_ControlForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Control";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RCJ_ControlForm_FormClosing);
            this.Load += new System.EventHandler(this.RCJ_ControlForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlForm_KeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.RCJ_ControlForm_KeyUp);
            ((System.ComponentModel.ISupportInitialize)(this.PB_VirtualBlue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PB_VirtualRed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PB_RealBlue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PB_RealRed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bt_Help)).EndInit();
            this.panel_Game.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picJoystickA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pB_GamePlay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pB_GamePause)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pB_GameStop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pB_GameReset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pB_AI)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pB_AIDebug)).EndInit();
            this.panel_Map.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pB_MapCtl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PB_FieldMap)).EndInit();
            this.panel_Sensors.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pB_SensorsCtl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pB_Sensors)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.PictureBox PB_VirtualBlue;
        private System.Windows.Forms.PictureBox PB_VirtualRed;
        private System.Windows.Forms.PictureBox PB_RealBlue;
        private System.Windows.Forms.PictureBox PB_RealRed;
        private System.Windows.Forms.PictureBox bt_Help;
        private System.Windows.Forms.Panel panel_Game;
        private System.Windows.Forms.Label lb_PracricePanel;
        private System.Windows.Forms.Label lb_CompetitionPanel;
        private System.Windows.Forms.PictureBox picJoystickA;
        private System.Windows.Forms.Label lb_GameCoSpace;
        private System.Windows.Forms.Label lb_GameVirtual;
        private System.Windows.Forms.Label lb_GamePenalty;
        private System.Windows.Forms.PictureBox pB_GamePlay;
        private System.Windows.Forms.PictureBox pB_GamePause;
        private System.Windows.Forms.PictureBox pB_GameStop;
        private System.Windows.Forms.PictureBox pB_GameReset;
        private System.Windows.Forms.PictureBox pB_AI;
        private System.Windows.Forms.PictureBox pB_AIDebug;
        private System.Windows.Forms.Panel panel_Map;
        private System.Windows.Forms.PictureBox pB_MapCtl;
        private System.Windows.Forms.Label label_MapPanel;
        private System.Windows.Forms.Label label_Map_Map;
        private System.Windows.Forms.Label label_Map_Camera;
        private System.Windows.Forms.Label label_Map_Edit;
        private System.Windows.Forms.PictureBox PB_FieldMap;
        private System.Windows.Forms.Panel panel_Sensors;
        private System.Windows.Forms.PictureBox pB_SensorsCtl;
        private System.Windows.Forms.PictureBox pB_Sensors;
        private System.Windows.Forms.Timer MyUpdate;
        private System.Windows.Forms.Timer PosHis;
    }
}
