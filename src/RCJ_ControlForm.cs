/*
 * Runs the rescue competition control window: it loads the simulated fields, robots, moving agents
 * and scoreboard when the form opens, fills the sensor panel for the selected robot, and applies
 * the rules for picking up gems, depositing them and leaving the field. On load, the platform
 * dialog comes first, then LoadFields_M2016 unpacks the map and builds both fields, their gems and
 * environment objects. Robots and agents are added next, and the GUI last. The rule methods each
 * take a robot, its GameRobot record and a score passed by reference. They share
 * GIR.bUnloadingGem: UnloadTreasure sets it over the unload box, UpdateUnLoadedScore pays out and
 * clears it in the unload zone, and TestingOutsideField clears it on a penalty.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using CLR;
using CS.Base.RobotDesign;
using ZALVETIA.Rescue.Lib;
using CS.Base.Doc;
using System.IO;
using System.Xml.Serialization;
using Math3D = CS.Math3D;
namespace ZALVETIA.Rescue
{
    public partial class RCJ_ControlForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Rebuilds sensorCC with one drawing entry for each component of the selected robot's
        /// interface whose enum value is 25 through 52, in enum order, then lays out the bars.
        /// Because the list is cleared first, an early return leaves an empty panel.
        /// </summary>
        private void LoadConditionPanel()
        {
            sensorCC.Clear();
            //Get RE_Interface
            RE_Interface reif = new RE_Interface(); 
            if (AllEntities.SelectedRobot == null)
                return;
            // The robot class is matched by testing whether its full type name contains the class
            // name, and the robot is then cast to that class to fetch its interface.
            if (AllEntities.SelectedRobot.GetType().ToString().Contains("DIY_WheelWithArm_RobotEntity"))
                reif = ((DIY_WheelWithArm_RobotEntity)AllEntities.SelectedRobot).Get_RE_Interface();
            else if (AllEntities.SelectedRobot.GetType().ToString().Contains("WheelBot_Real"))
                reif = ((WheelBot_Real)AllEntities.SelectedRobot).Get_RE_Interface();
            
            // An unrecognised robot type keeps the empty interface created above and ends up here
            // with nothing to show.
            if ((reif == null) || (reif.Components == null) || reif.Components.Count == 0)
                return;
            //--------------------------------
            int cnt = 0;
            // Rows are 24 pixels apart, or 28 on the Junior 2018 platform; posy is the top margin
            // of the first row.
            int rowHeight = 24;
            int posy = 10;
            if (RscSYS.curPltfm.AppID == RscSYS.RSCAppID.RCJ_Rescue_Junior_2018)
                rowHeight = 28;
            // The upper bound is exclusive, so 28 enum values are tried. The order of entries in
            // sensorCC follows this loop, and the sensor update methods copy values into sensorCC
            // by index.
            for (int i = 25; i < 53; i++)
            {
                // A component the robot lacks gets no entry and no row.
                RE_Component reCmp = DIY_Helper.FindComponent(reif, (COMPONENT_ENUM)i);
                if (reCmp == null)
                    continue;
                SensorDrawingInfo sdi = new SensorDrawingInfo();
                // A picture file on disk takes priority; otherwise a built-in image is looked up
                // by component number.
                if (File.Exists(reCmp.PictureFile))
                    sdi.Img = new Bitmap(reCmp.PictureFile);
                else
                    sdi.Img = RED_StateMachine.RED_StateMachineForm.GetComponentImage((int)reCmp.Component);
                // Row position is posy + cnt * rowHeight. For example, with a row height of 24 the
                // third shown sensor (cnt 2) has its image at y 58 and its label and bar at y 62.
                sdi.ImgPos = new Point(16, posy + cnt * rowHeight);
                sdi.labelPos = new Point(48, posy + 4 + cnt * rowHeight);
                sdi.SensorName = reCmp.Name1;
                sdi.Min = reCmp.Min;
                sdi.Max = reCmp.Max;
                // The bar starts at x 131, to the right of the image at x 16 and the label at x
                // 48, on the same row as the label.
                sdi.BarPos = new Point(131, posy + 4 + cnt * rowHeight);
                sdi.DrawType = SensorDrawingType.ProgressBar;
                if (RscSYS.curPltfm.AppID == RscSYS.RSCAppID.RCJ_Rescue_Junior_2018)
                {
                    // On Junior 2018 the RFID and kicking flag sensors are added disabled and cnt
                    // is not advanced. They take up no row, so the next sensor is drawn at the
                    // same y, but they still hold an index in sensorCC, which keeps it aligned
                    // with the robot's value array.
                    if ((i == (int)COMPONENT_ENUM.RescueRFID) || (i == (int)COMPONENT_ENUM.KickingFlag))
                    {
                        sdi.Enable = false;
                        sensorCC.Add(sdi);
                        continue;
                    }
                }
                cnt++;
                sensorCC.Add(sdi);
            }
            // Runs after the list is complete so that bar positions are set for every entry.
            ResetSensorsBarPoses();
        }
        
        #region Update InfoPanel of CompetitionPanel
        private void UpdateCompetitionPanelControls()
        {
            switch (GameInfo.game_state)
            {
                case GameState.Ready:
                    
                    break;
                case GameState.World1:
                    break;
                case GameState.World2:
                
                    break;
                case GameState.Pause:
                    break;
            }

        }
        #endregion
        //----------------------------------------------------
        //run application argument
        string ShellRun(string Application, string Argument, string WorkingDirectory)
        {
            try
            {
                // Runs the program with shell execute off, which the stream redirection requires,
                // waits for it to exit and returns its error text followed by its output. On any
                // exception a message box is shown and the exception message is returned in place
                // of output.
                using (System.Diagnostics.Process p = new System.Diagnostics.Process())
                {
                    p.StartInfo.FileName = Application;
                    p.StartInfo.Arguments = Argument;
                    p.StartInfo.UseShellExecute = false;
                    p.StartInfo.RedirectStandardOutput = true;
                    p.StartInfo.RedirectStandardError = true;
                    p.StartInfo.WorkingDirectory = WorkingDirectory;
                    p.Start();
                    // Standard error is read in the background while standard output is read, so
                    // neither pipe can fill and block the child. The returned text is error output
                    // followed by normal output.
                    System.Threading.Tasks.Task<string> error = p.StandardError.ReadToEndAsync();
                    string output = p.StandardOutput.ReadToEnd();
                    // Called after standard output reaches its end; error.Result then waits for
                    // the background read of standard error to finish.
                    p.WaitForExit();
                    return error.Result + output;
                }

            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message);
                return ee.Message;
            }
        }
        /// <summary>
        /// Deletes every file and, recursively, every subdirectory, but keeps the directory itself.
        /// A missing directory is a no-op. The first failure stops the deletion, shows its message
        /// and leaves the remaining items in place.
        /// </summary>
        static private void EmptyDirectory(string target_dir)
        {
            try
            {
                if (!Directory.Exists(target_dir))
                    return;

                DirectoryInfo d = new DirectoryInfo(target_dir);
                foreach (FileInfo info in d.GetFiles())
                {
                    info.Delete();
                }
                foreach (DirectoryInfo info in d.GetDirectories())
                {
                    info.Delete(true);
                }
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        private void LoadFieldFile()
        {
            if (RscSYS.curPltfm.AppID == RscSYS.RSCAppID.RCJ_Rescue_Junior_2018)
            {
                // Unpacks the RWB.CFA archive from the RCJ data folder into the field pack folder,
                // using the archive map from CLR.Archive.GetMap.
                CLR.Archive.UnZipFolder(CSF.Get(CSFolder.CLR_DataFolder) + @"RCJ\RWB.CFA", CSF.Get(CSFolder.CLR_FieldPack), CLR.Archive.GetMap());
            }
            else
            {
                CLR.Archive.UnZipFolder(CSF.Get(CSFolder.CLR_DataFolder) + @"RCJ\RWB.CFA", CSF.Get(CSFolder.CLR_FieldPack), CLR.Archive.GetMap());
            }
        }
        /// <summary>
        /// Builds both competition fields from the current map. Field1 sits at the origin and
        /// Field2 at z 10. Each field gets a treasure hunt field, its map images and its gems, and
        /// the environment objects of both worlds become CLR_Entity instances. It must run before
        /// anything reads AllEntities.ViewUpdater, Field1, Field2 or EnObjs.
        /// </summary>
        void LoadFields_M2016()
        {
            string path = CSF.Get(CSFolder.CLR_DataFolder);


            MapLib_MapFile = path + RscSYS.curMap.MapFile;
            Field_DesignDir = CSF.Get(CSFolder.CLR_FieldPack);
            Field_FDFile = Field_DesignDir + @"Field.FD";
            bool bLoadDefaultField = false;
            // When the power user file exists and the password dialog reports success, the field
            // pack is neither emptied nor re-unpacked, so its current contents are loaded as they
            // are.
            if (File.Exists(CSF.Get(CSFolder.XmlD) + "CSRS_RSC_CLR_PowerUser.sys"))
            {
                PasswordForm pf = new PasswordForm();
                pf.ShowDialog();
                if (pf.bOK)
                    bLoadDefaultField = true;
            }
            if (!bLoadDefaultField)
            {
                // Emptying the folder before unpacking keeps files from an earlier map out of the
                // new field pack.
                EmptyDirectory(CSF.Get(CSFolder.CLR_FieldPack));
                CLR.Archive.UnZipFolder(MapLib_MapFile, CSF.Get(CSFolder.CLR_FieldPack), CLR.Archive.GetMap());
            }
            System.Threading.Thread.Sleep(100);
            // Field.FD is read as XML into a Map.VirtualEnv. Its World1 and World2 parts describe
            // the two fields and their objects.
            _VE = (Map.VirtualEnv)CLR.Archive.Load_XMLObj(Field_FDFile, typeof(Map.VirtualEnv));
            
            AllEntities.Field1 = new FieldDesigner();
            AllEntities.Field1.field_info.BackGroundPic = Field_DesignDir + @"FieldA\Background.bmp";
            AllEntities.FieldMap1 = LoadBitmapUnlocked(AllEntities.Field1.field_info.BackGroundPic);
            // The second argument controls the blind area. World1 always passes false, while
            // World2 takes the platform's bHasBlindArea setting.
            AllEntities.Field1.LoadField2016(ref _VE.World1, false);
            AllEntities.Field1.Position = new Math3D.Vector3(0, 0, 0);
            AllEntities.Field1.ID = 1;
            ZALVETIA.Rescue.Lib.TreasureHuntField tf0 = Add_TreasureHuntField(AllEntities.Field1);
            tf0.CreateFixEntity(6020);
            //Selected only for field A 
            AllEntities.Field1.InitFieldMapInfo(Field_DesignDir + @"FieldA\ObjectBox.bmp", Field_DesignDir + @"FieldA\Trap.bmp", Field_DesignDir + @"FieldA\SpecialZone.bmp", Field_DesignDir + @"FieldA\SwampLand.bmp", Field_DesignDir + @"FieldA\Obstacle.bmp", null);
            // At this point All_AIGems holds only Field1's gems, because Field2's gems are loaded
            // below. The deactivation loop below relies on that order.
            LoadGems(AllEntities.Field1);
            // Field1 is still built on platforms without World1, but its treasure field and its
            // gems are switched off.
            if (!CS.Base.Doc.RscSYS.curPltfm.bHasWorld1)
            {
                tf0.bActive = false;
                foreach(AIGemInfo gemInfo in All_AIGems)
                {
                    gemInfo.gem.bActive = false;
                }
            }
            AllEntities.Field2 = new FieldDesigner();
            AllEntities.Field2.field_info.BackGroundPic = Field_DesignDir + @"FieldB\Background.bmp";
            AllEntities.FieldMap2 = LoadBitmapUnlocked(AllEntities.Field2.field_info.BackGroundPic);
            AllEntities.Field2.LoadField2016(ref _VE.World2, CS.Base.Doc.RscSYS.curPltfm.bHasBlindArea);
            // Field2 sits 10 units along Z from Field1. World2 object positions are shifted by
            // this offset below, and the rule checks subtract a field's Position to get
            // field-relative coordinates.
            AllEntities.Field2.Position = new CS.Math3D.Vector3(0, 0, 10);
            AllEntities.Field2.ID = 2;
            AllEntities.CurField = AllEntities.Field1;
            ZALVETIA.Rescue.Lib.TreasureHuntField tf1 = Add_TreasureHuntField(AllEntities.Field2);
            tf1.CreateFixEntity(6030);
            //Selected only for field B
            if(RscSYS.GetDeafault_AppID() != RscSYS.RSCAppID.RCJ_Rescue_Inter)
                AllEntities.Field2.InitFieldMapInfo(Field_DesignDir + @"FieldB\ObjectBox.bmp", Field_DesignDir + @"FieldB\Trap.bmp", Field_DesignDir + @"FieldB\SpecialZone.bmp", Field_DesignDir + @"FieldB\SwampLand.bmp", Field_DesignDir + @"FieldB\Obstacle.bmp", null);
            else
                AllEntities.Field2.InitFieldMapInfo(Field_DesignDir + @"FieldB\ObjectBox.bmp", Field_DesignDir + @"FieldB\Trap.bmp", Field_DesignDir + @"FieldB\SpecialZone.bmp", Field_DesignDir + @"FieldB\SwampLand.bmp", Field_DesignDir + @"FieldB\Obstacle.bmp", Field_DesignDir + @"FieldB\ObjectBoxR.bmp");


            LoadGems(AllEntities.Field2);

            Field_ObstacleBMP_A = Field_DesignDir + @"FieldA\Obstacle.bmp";
            Field_ObstacleBMP_B = Field_DesignDir + @"FieldB\Obstacle.bmp";

            // Field1 is the starting field, and its background is shown stretched in the map box.
            AllEntities.CurField = AllEntities.Field1;
            PB_FieldMap.BackgroundImage = AllEntities.FieldMap1;

            PB_FieldMap.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;

            // EnObjs is replaced, not appended to. Only objects of type OtherObject become
            // entities, and other field objects are handled by the field's own maps.
            AllEntities.EnObjs = new List<CLR_Entity>();
            if (RscSYS.curPltfm.bHasWorld1)
            {
                foreach (Map.FieldObject obj in _VE.World1.FieldObjects)
                {
                    if (obj.ObjType != Map.FieldObjectType.OtherObject)
                        continue;
                    // File coordinates map to world axes as CX to X, CV to height Y, and CY to Z.
                    // Rot becomes the rotation about Y.
                    Math3D.Vector3 pos = new Math3D.Vector3(obj.CX, obj.CV, obj.CY);
                    Math3D.Vector3 rot = new Math3D.Vector3(obj.rX, obj.Rot, obj.rZ);
                    string file_obj = Field_DesignDir + @"Entity\" + _VE.GetObj(obj.ObjID);

                    ZALVETIA.Rescue.Lib.CLR_Entity en = new CLR_Entity();
                    Map.EnvObjDesp objDesp = _VE.GetObjDesp(obj.ObjID);
                    en.SetShowTime(objDesp.AppearTime, objDesp.DisappearTime);
                    // A GUID keeps each entity name unique even when the same model file is used
                    // several times.
                    en.Create(file_obj, "EO_" + Guid.NewGuid().ToString(), pos, rot);
                    AllEntities.EnObjs.Add(en);
                }
            }
            foreach (Map.FieldObject obj in _VE.World2.FieldObjects)
            {
                if (obj.ObjType != Map.FieldObjectType.OtherObject)
                    continue;

                // World2 objects are offset by Field2's position. For example, an object at CX 1,
                // CY 2 is placed at X 1 and Z 12.
                Math3D.Vector3 pos = new CS.Math3D.Vector3(obj.CX + AllEntities.Field2.Position.X, obj.CV, obj.CY + AllEntities.Field2.Position.Z);
                Math3D.Vector3 rot = new Math3D.Vector3(obj.rX, obj.Rot, obj.rZ);
                string file_obj = Field_DesignDir + @"Entity\" + _VE.GetObj(obj.ObjID);

                ZALVETIA.Rescue.Lib.CLR_Entity en = new CLR_Entity();
                Map.EnvObjDesp objDesp = _VE.GetObjDesp(obj.ObjID);
                en.SetShowTime(objDesp.AppearTime, objDesp.DisappearTime);
                en.Create(file_obj, "EO_" + Guid.NewGuid().ToString(), pos, rot);
                AllEntities.EnObjs.Add(en);
            }
            // The form load handler sets ViewUpdater.Category right after this method returns, so
            // the updater has to exist at that point.
            AllEntities.ViewUpdater = new ViewUpdateEntity();
            AllEntities.ViewUpdater.Name = "ViewUpdater";
        }

        /// <summary>
        /// Copying into a new Bitmap and disposing the original releases the file lock, so the file
        /// can be deleted or rewritten later, for example by EmptyDirectory.
        /// </summary>
        private System.Drawing.Bitmap LoadBitmapUnlocked(string file_name)
        {
            // Both the stream and the first bitmap are disposed on return. The copy is returned to
            // the caller, who then owns it.
            using (Stream fs = File.OpenRead(file_name)) using (Bitmap bmp = new Bitmap(fs))
            {
                return new Bitmap(bmp);
            }
        }
        /// <summary>
        /// Makes the blue virtual robot the selected robot before LoadConditionPanel runs, so the
        /// sensor panel is built for that robot.
        /// </summary>
        private void UpdateGUI_forFormLoad()
        {
            SelectRobot(AllEntities.Virtual_Blue);
            UpdateRobotButtons();

            lb_ControlPanel_Click(null, null);

            LoadConditionPanel();

            if (RscSYS.curPltfm.AppID == RscSYS.RSCAppID.RCJ_Rescue_Junior_2018)
            {
                // The real robot buttons and the CoSpace game label are disabled on the Junior
                // 2018 platform.
                PB_RealBlue.Enabled = false;
                PB_RealRed.Enabled = false;
                lb_GameCoSpace.Enabled = false;
            }
            else
            {
                if (RscSYS.curPltfm.AppID == RscSYS.RSCAppID.RCJ_Rescue_2018)
                    pB_Sensors.BackgroundImage = Rescue.Properties.Resources.RS_MGUI_Sensors;
            }

            lb_GameVirtual_Click(null, null);
            pB_MapCtl_Click(null, null);
        }

        private void PlaySound(string sound)
        {
        }
        /// <summary>
        /// Creates MovingObjInWorld2 agents on Field2; zero or less returns at once and leaves
        /// AllEntities.IAgents unchanged. Each agent is constructed with the shared list of moving
        /// objects, which grows as agents are added. After the loop, every agent gets the complete
        /// list, which holds both virtual robots and every agent, itself included.
        /// </summary>
        private void Add_IAgent()
        {
            if (CS.Base.Doc.RscSYS.curPltfm.MovingObjInWorld2 <= 0)
                return;
            List<CLR_Entity> all_objs = new List<CLR_Entity>();
            all_objs.Add(AllEntities.Virtual_Blue);
            all_objs.Add(AllEntities.Virtual_Red);

            AllEntities.IAgents = new List<IAgent>();
            for (int i = 0; i < CS.Base.Doc.RscSYS.curPltfm.MovingObjInWorld2; i++)
            {
                ZALVETIA.Rescue.Lib.IAgent ia = new ZALVETIA.Rescue.Lib.IAgent(CSF.Get(CSFolder.CLR_FieldPack)  +@"robot\Agent.obj", AllEntities.Field2, all_objs);
                AllEntities.IAgents.Add(ia);
                all_objs.Add(ia);
            }
            foreach (IAgent ia in AllEntities.IAgents)
            {
                ia.SetMovingObjs(all_objs);
            }
        }
        #region Form Control Button Events
        /// <summary>
        /// The order of steps matters. The platform dialog is shown modally before RscSYS.curPltfm
        /// is read. Fields are built before the ViewUpdater category is set and before robots are
        /// placed, and both virtual robots exist before agents and environment objects are given
        /// them.
        /// </summary>
        private void RCJ_ControlForm_Load(object sender, EventArgs e)
        {
         
            CS.Base.Doc.RscSYS.Init("RSC", 1,true);  //Resuce Competition Simulator Init
            PlatformSlectionForm ps = new PlatformSlectionForm(csrSimForm);
            ps.ShowDialog(); 
            UpdateJoystickAxes(picJoystickA, 0, 0);
            LoadFields_M2016();
            if (RscSYS.curPltfm.AppID == RscSYS.RSCAppID.RCJ_Rescue_2018)
                AllEntities.ViewUpdater.Category = 2;
            else
                AllEntities.ViewUpdater.Category = 1;
            

            AddCsBot_VirtualBlue(GameInfo.BlueTeam.RobA.PosInFld1,GameInfo.BlueTeam.RobA.RotInFld1);
            AddCsBot_VirtualRed(GameInfo.RedTeam.RobA.PosInFld1,GameInfo.RedTeam.RobA.RotInFld1);

            AddRobot_Real(ref AllEntities.Real_Blue, "Real Blue");
            AddRobot_Real(ref AllEntities.Real_Red, "Real Red");

            Add_IAgent();
           

            // bLoaded is set only after Enter_Ready and before the GUI is updated.
            Enter_Ready();
            bLoaded = true;
            UpdateGUI_forFormLoad();

            scoreForm = csrSimForm.Create_ScoreBoardForm();
            scoreForm.Show();

            // The thread is a background thread, so the endless refresh loop does not keep the
            // process alive once the window's foreground threads end.
            System.Threading.Thread comInfoThread = new System.Threading.Thread(UpdateComInfo);
            comInfoThread.IsBackground = true;
            comInfoThread.Start();
            // Each virtual robot is linked to the other only after both have been created.
            AllEntities.Virtual_Blue.SetOpponentRob(AllEntities.Virtual_Red);
            AllEntities.Virtual_Red.SetOpponentRob(AllEntities.Virtual_Blue);
            foreach (CLR_Entity en in AllEntities.EnObjs)
                en.SetRobots(AllEntities.Virtual_Blue, AllEntities.Virtual_Red);

            if (RscSYS.curPltfm.AppID == RscSYS.RSCAppID.RCJ_Rescue_2018)
            {
                // On Rescue 2018 each robot also updates information about its opponent.
                AllEntities.Virtual_Blue.SetUpdateInfo_ForOppoRob(true);
                AllEntities.Virtual_Red.SetUpdateInfo_ForOppoRob(true);
            }
        }
        /// <summary>
        /// Refreshes the COM port information once a second and never returns.
        /// </summary>
        private void UpdateComInfo()
        {
            while (true)
            {
                CS.Device.ComPortInfo.Update_COMPortsInfo();
                System.Threading.Thread.Sleep(1000);
            }
        }
        #endregion

        #region Update Virtual/Real Robot Sensor GUI

        /// <summary>
        /// Copies the robot's sensor values into sensorCC by index. Nothing changes if the robot is
        /// null, if GetData fails or if the value count differs from the number of entries.
        /// Disabled entries still count toward that number.
        /// </summary>
        private void UpdateSensorValueGUI_Virtual(DIY_WheelWithArm_RobotEntity robot)
        {
            if (robot == null)
                return;
            int[] values;
            if (!robot.GetData(out values))
                return;
            if (values.Length != sensorCC.Count)
                return;
            for (int i = 0; i < sensorCC.Count; i++)
            {
                sensorCC[i].Value = values[i];
            }
        }
        private void UpdateSensorValueGUI_Real(WheelBot_Real robot, int rob_col)
        {
            if (robot == null)
                return;
            int[] values;
            if (!robot.GetData(out values))
                return;
            if (values.Length != sensorCC.Count)
                return;
            for (int i = 0; i < sensorCC.Count; i++)
            {
                sensorCC[i].Value = values[i];
            }
        }
        /// <summary>
        /// A virtual robot is recognised by exact type equality with the blue virtual robot, and a
        /// real one by its type name. The sensor box is repainted in every case.
        /// </summary>
        private void UpdateSensorValueToGUI()
        {
            if (AllEntities.SelectedRobot != null)
            {
                if (AllEntities.SelectedRobot.GetType() == AllEntities.Virtual_Blue.GetType())
                {
                    UpdateSensorValueGUI_Virtual((DIY_WheelWithArm_RobotEntity)AllEntities.SelectedRobot);
                }
                if (AllEntities.SelectedRobot.GetType().ToString().Contains("WheelBot_Real"))
                {
                    UpdateSensorValueGUI_Real((ZALVETIA.Rescue.Lib.WheelBot_Real)AllEntities.SelectedRobot, 1);
                }
            }
            pB_Sensors.Invalidate();
        }
        #endregion
        /// <summary>
        /// Projects both rule points and every gem onto the XZ plane and keeps the gem closest to
        /// either point. For example, with the left point at (0,0), the right point at (0.1,0) and
        /// a gem at (0.03,0), the distances are 0.03 and 0.07. The gem's distance is 0.03, which is
        /// under 0.06, so it is found. With no gem within 1000, FoundObject stays a new empty
        /// AIGemInfo and the result is false.
        /// </summary>
        private bool DoesRobotFindObject(Math3D.Vector3 left_CS, Math3D.Vector3 Right_CS, out AIGemInfo FoundObject)
        {
            FoundObject = new AIGemInfo();

            Math3D.Vector3 left_V = new Math3D.Vector3(left_CS.X, 0, left_CS.Z);
           Math3D.Vector3 right_V = new Math3D.Vector3(Right_CS.X, 0, Right_CS.Z);
            //Get the nearest gem to the robot A
            float min_d = 1000;
            foreach (AIGemInfo gemInfo in All_AIGems)
            {
                Math3D.Vector3 gem_potition = (gemInfo.gem).Position;
                gem_potition.Y = 0;
                float distRight = Math3D.Vector3.Distance(right_V, gem_potition);
                float dist = Math3D.Vector3.Distance(left_V, gem_potition);
                dist = dist > distRight ? distRight : dist;
                if (min_d > dist)
                {
                    FoundObject = gemInfo;
                    min_d = dist;
                }
            }
            //Found One
            if (min_d < 0.06)
                return true;
            else
                return false;
        }
        private void FoundTreasure(DIY_WheelWithArm_RobotEntity robot, ref int score, GameRobot GIR, RobotID robID)
        {
            AIGemInfo FoundObject;
            // The gem must lie within 0.06 of the robot's left or right unload point.
            if (!DoesRobotFindObject(robot.RulePos_Unload.Left_CS_Pos, robot.RulePos_Unload.Right_CS_Pos, out FoundObject))
                return;
            //if gem belongs to the other team
            if (!RscSYS.curPltfm.bSuperTeam )
            {
                if ((robID == RobotID.Blue1) && (FoundObject.type == GemType.Super_Silver || FoundObject.type == GemType.Super_Gold))
                    return;
                if ((robID == RobotID.Red1) && (FoundObject.type == GemType.Super_Copper || FoundObject.type == GemType.Super_Diamond))
                    return;
            }
            // The collected gem is moved 1600 units in both X and Z, about 2263 units in all,
            // which is beyond the 1000 starting distance used by DoesRobotFindObject.
            FoundObject.gem.SetPose(FoundObject.gem.Position + new Math3D.Vector3(1600, 0, 1600));
            
            // The score is raised by the gem's score, and the gem is recorded as carried by GIR.
            score += FoundObject.score;
            GIR.LoadOneGem(FoundObject.score, FoundObject.type);
            if (robID == RobotID.Blue1)
            {
                myLog.Log.Add("BlueA  Find Treasure : Blue Score = " + GameInfo.BlueTeam.Score.ToString() + ";  --" + GameInfo.elapse_time.ToString());
                AddSBInfo(RobotID.Blue1, "Found " + FoundObject.type.ToString() + "  +" + FoundObject.score.ToString(), "Blue team found a" + FoundObject.type.ToString() + " object  +" + FoundObject.score.ToString() + "points.");
                if (FoundObject.type == GemType.Super_Copper || FoundObject.type == GemType.Super_Diamond)
                {
                    if ( !bCountDown )
                        PlaySound("SuperTreasure.wav");
                }
                else
                {
                    if ( !bCountDown )
                        PlaySound("Treasure.wav");
                }
                // The fully loaded message is posted only when the carried count reaches exactly
                // 6.
                if (GIR.GetTotalGemNum() == 6)
                    AddSBInfo(RobotID.Blue1, "Fully Loaded ", "Blue team is fully loaded");
            }
            else if (robID == RobotID.Red1)
            {
                myLog.Log.Add("RedA Find Treasure : Red Score = " + GameInfo.RedTeam.Score.ToString() + ";  --" + GameInfo.elapse_time.ToString());
                AddSBInfo(RobotID.Red1, "Found " + FoundObject.type.ToString() + "  +" + FoundObject.score.ToString(), "Red team found a" + FoundObject.type.ToString() + " object +" + FoundObject.score.ToString() + "points.");
                if (FoundObject.type == GemType.Super_Silver || FoundObject.type == GemType.Super_Gold)
                {
                    if (!bCountDown)
                        PlaySound("SuperTreasure.wav");
                }
                else
                {
                    if (!bCountDown)
                        PlaySound("Treasure.wav");
                }
                if (GIR.GetTotalGemNum() == 6)
                    AddSBInfo(RobotID.Red1, "Fully Loaded ", "Red team is fully loaded");
            }
        }

        /// <summary>
        /// Pays out a deposit only while GIR.bUnloadingGem is set. Both front corner points of the
        /// robot must be in the unload zone of the current field.
        /// </summary>
        private void UpdateUnLoadedScore(DIY_WheelWithArm_RobotEntity robot, GameRobot GIR, ref int score, RobotID robID)
        {
            if (!GIR.bUnloadingGem)
                return;
            // Within 6 seconds of GIR.LastReplace_Time the robot restarts its search and the flag
            // is cleared, so the deposit check below fails on this call.
            if ((DateTime.Now - GIR.LastReplace_Time).TotalSeconds < 6)
            {
                robot.StartSearch();
                GIR.bUnloadingGem = false;
            }
                
            // Robots more than 20 units from the origin in X or Z are not checked.
            if (robot.Position.X > 20 || robot.Position.X < -20)
                return;
              if (robot.Position.Z > 20 || robot.Position.Z < -20)
                return;
              FieldDesigner curFld = AllEntities.CurField;

              // The two corner points lie 0.066 from the robot centre, at plus and minus 45
              // degrees from its Y rotation. At rotation 0 each offset is about 0.0467, so the
              // points sit at (x+0.0467, z+0.0467) and (x-0.0467, z+0.0467).
              float half_length1 = (float)(0.066 * Math.Cos((45f + robot.Rotation.Y) * 3.14159 / 180));
              float half_length2 = (float)(0.066 * Math.Cos((-45f + robot.Rotation.Y) * 3.14159 / 180));
              float com_length1 = (float)(0.066 * Math.Sin((45f + robot.Rotation.Y) * 3.14159 / 180));
              float com_length2 = (float)(0.066 * Math.Sin((-45f + robot.Rotation.Y) * 3.14159 / 180));
              Map.FieldObjectType objboxrt = curFld.IsInObjectBox(robot.Position.X + com_length2 - curFld.Position.X, robot.Position.Z + half_length2 - curFld.Position.Z);
              Map.FieldObjectType objboxlt = curFld.IsInObjectBox(robot.Position.X + com_length1 - curFld.Position.X, robot.Position.Z + half_length1 - curFld.Position.Z);
             if (objboxrt == Map.FieldObjectType.UnLoadZone && objboxlt == Map.FieldObjectType.UnLoadZone && GIR.bUnloadingGem)
             {
                string gemSeq = "";
                    LoadGem sg = GIR.GetSuperGem(robID, out gemSeq);
                    int unload_score = GIR.GetTotalGemScore();
                    // The reward of a super gem formed from the load is added on top. The
                    // scoreboard line below shows only the plain gem score.
                    int total_unload = unload_score + sg.reward;
                    score += total_unload;

                    // Clearing the carried gems and the flag keeps the same load from being paid
                    // twice.
                    GIR.ClearOnBotGems();
                    GIR.bUnloadingGem = false;
                    string team = "Blue";
                    if (robID != RobotID.Blue1)
                        team = "Red";
                    AddSBInfo(robID, "Deposited successfully  +" + unload_score.ToString(), team + " team deposited sucessfully, add " + unload_score.ToString() + " points");
                    if (!bCountDown)
                        PlaySound("TreasureBox.wav");
                    // The sequence message is posted only when a sequence was formed and its
                    // reward is positive. A super gem is placed on the field only when its score
                    // is positive.
                    if (gemSeq.Length > 0 && sg.reward > 0)
                        AddSBInfo(robID, gemSeq + " Deposited  +" + sg.reward.ToString(), team + " team deposited " + gemSeq + ", add " + sg.reward.ToString() + " points");
                    if (sg.score > 0)
                    {
                        PlaceSuperGem(sg.type);
                        AddSBInfo(robID, sg.type.ToString() + " created", team + " team created a " + sg.type.ToString() + " object");
                    }
            }
        }
        /// <summary>
        /// Posts a depositing message when both unload points lie over the unload box and no
        /// deposit is in progress. Differing object types at the two points, or the unload zone,
        /// return early. The game state is not changed here.
        /// </summary>
        private void UnloadTreasureStart(DIY_WheelWithArm_RobotEntity robot, GameRobot GIR, RobotID robID)
        {
                FieldDesigner curFld = AllEntities.CurField;
               
            Map.FieldObjectType ot_right = curFld.IsInObjectBox(robot.RulePos_Unload.Right_CS_Pos.X - curFld.Position.X,
                robot.RulePos_Unload.Right_CS_Pos.Z - curFld.Position.Z);
            Map.FieldObjectType ot_left = curFld.IsInObjectBox(robot.RulePos_Unload.Left_CS_Pos.X - curFld.Position.X,
                 robot.RulePos_Unload.Left_CS_Pos.Z - curFld.Position.Z);
                    if (ot_right != ot_left || ot_right == Map.FieldObjectType.UnLoadZone)
                        return;


            if (ot_right == Map.FieldObjectType.UnLoadBox)
            {
                if (robID == RobotID.Blue1) { 
                    if (!GIR.bUnloadingGem)
                        AddSBInfo(RobotID.Blue1, "Depositing...", "Blue team is depositing");
                }
                else if (robID == RobotID.Red1)
                {
                    if (!GIR.bUnloadingGem)
                        AddSBInfo(RobotID.Red1, "Depositing...", "Red team is depositing");
                }
            }
        }
        /// <summary>
        /// Applies the same two point test as UnloadTreasureStart. Over the unload box it sets
        /// bUnloadingGem, unless the robot has penalty time left, and logs the team score.
        /// </summary>
        private void UnloadTreasure(DIY_WheelWithArm_RobotEntity robot, ref int score, GameRobot GIR, RobotID robID)
        {
            FieldDesigner curFld = AllEntities.CurField;
            
            Map.FieldObjectType ot_left = curFld.IsInObjectBox(robot.RulePos_Unload.Left_CS_Pos.X - curFld.Position.X,
                robot.RulePos_Unload.Left_CS_Pos.Z - curFld.Position.Z);
            Map.FieldObjectType ot_right = curFld.IsInObjectBox(robot.RulePos_Unload.Right_CS_Pos.X - curFld.Position.X,
                 robot.RulePos_Unload.Right_CS_Pos.Z - curFld.Position.Z);
           
            if (ot_right != ot_left || ot_right == Map.FieldObjectType.UnLoadZone)
                return;


            if (ot_right == Map.FieldObjectType.UnLoadBox)
            {
                if (!(GIR.PenaltyTime > 0))             
                    GIR.bUnloadingGem = true;
                if (robID == RobotID.Blue1)
                    myLog.Log.Add("BlueA  Unload Treasure : Blue Score = " + GameInfo.BlueTeam.Score.ToString() + ";  --" + GameInfo.elapse_time.ToString());
                else if (robID == RobotID.Red1)
                    myLog.Log.Add("RedA Unload Treasure : Red Score = " + GameInfo.RedTeam.Score.ToString() + ";  --" + GameInfo.elapse_time.ToString());
            }
        }

        /// <summary>
        /// Out of field check
        /// </summary>
        /// <param name="robot"></param>
        /// <param name="field"></param>
        bool IsOutOfField(DIY_WheelWithArm_RobotEntity robot, FieldDesigner field)
        {
            // On Rescue 2018, Field2 tests the robot centre with the no frame check. Every other
            // case counts the robot as out only when both front corner points, placed as in
            // UpdateUnLoadedScore, are outside the framed field. The test always runs on
            // AllEntities.CurField; TestingOutsideField passes CurField, so both refer to the same
            // field there.
            if (field == AllEntities.Field2 && RscSYS.curPltfm.AppID == RscSYS.RSCAppID.RCJ_Rescue_2018)
                return AllEntities.CurField.IsOutField_NoFrame(robot.Position.X - field.Position.X, robot.Position.Z - field.Position.Z);
            else
            {

                float half_length1 = (float)(0.066 * Math.Cos((45f + robot.Rotation.Y) * 3.14159 / 180));
                float half_length2 = (float)(0.066 * Math.Cos((-45f + robot.Rotation.Y) * 3.14159 / 180));
                float com_length1 = (float)(0.066 * Math.Sin((45f + robot.Rotation.Y) * 3.14159 / 180));
                float com_length2 = (float)(0.066 * Math.Sin((-45f + robot.Rotation.Y) * 3.14159 / 180));
                return AllEntities.CurField.IsOutField_WithFrame(robot.Position.X + com_length1 - field.Position.X, robot.Position.Z + half_length1 - field.Position.Z)
                    && AllEntities.CurField.IsOutField_WithFrame(robot.Position.X + com_length2 - field.Position.X, robot.Position.Z + half_length2 - field.Position.Z);
            }
        }
        /// <summary>
        /// Robots with X over 100 are skipped. A robot found outside the field is penalised with
        /// the reason "Outside", and any deposit in progress is cancelled with a scoreboard message
        /// and a log entry.
        /// </summary>
        private void TestingOutsideField(DIY_WheelWithArm_RobotEntity robot, ref int score, GameRobot GIR, RobotID robID)
        {
            if (robot.Position.X > 100)
                return;

            FieldDesigner curFld = AllEntities.CurField;
                if (IsOutOfField(robot, curFld))
                {
                    
                    PanaltyRobot(robot, robID, ref GIR.PenaltyTime, "Outside");

                    if (GIR.bUnloadingGem)
                    {
                        GIR.bUnloadingGem = false;
                        if (robID == RobotID.Blue1)
                        {
                            AddSBInfo(RobotID.Blue1, "Deposited unsuccessfully", "Blue team deposited unsucessfully");
                            myLog.Log.Add("BlueA Unloading Failed.!Blue Score = " + GameInfo.BlueTeam.Score.ToString() + ";--" + GameInfo.elapse_time.ToString());
                        }
                        else if (robID == RobotID.Red1)
                        {
                            AddSBInfo(RobotID.Red1, "Deposited unsuccessfully", "Red team deposited unsucessfully");
                            myLog.Log.Add("RedA Unloading Failed.!Red Score = " + GameInfo.RedTeam.Score.ToString() + ";--" + GameInfo.elapse_time.ToString());
                        }
                    }
                }
        }
    }
}
