/*
 * Handles the control form's keyboard shortcuts and side-panel clicks. Arrow keys drive the
 * selected robot at fixed wheel speeds until any key release sets them back to zero, and Ctrl
 * combinations save camera or environment parameters. Clicks on the field map are scaled from
 * pixels into field coordinates to place the selected virtual robot. The map and sensor panels
 * collapse to 18-pixel strips and the form shrinks to match, using sizes captured on the first
 * layout pass. Robot buttons select virtual or real robots: picking an unconnected real robot
 * opens a connection dialog first, and leaving a real robot closes its connection unless a
 * bCoSpaceGame is in World1, World2 or Pause. Shared state is read from AllEntities and GameInfo.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;

using ZALVETIA.Rescue.Lib;
using ZALVETIA.Rescue.Map;
using CS.Base.Doc;
using CS.Math3D;
using CS.Device;
using CLR;
using RED_StateMachine;

namespace ZALVETIA.Rescue
{
    public partial class RCJ_ControlForm : Form
    {
        #region Key Events
        /// <summary>
        /// Key event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ControlForm_KeyDown(object sender, KeyEventArgs e)
        {
            // F1 opens help through the same path as the Help button, passing nulls because
            // bt_Help_Click ignores its arguments. It is not part of the if/else chain, so F1
            // still goes on to the checks below.
            if (e.KeyCode == Keys.F1)
            {
                bt_Help_Click(null, null);
            }

            // Control.ModifierKeys is the live modifier state, and equality with Keys.Control
            // means Ctrl alone, so Ctrl+Shift+H does not match. Ctrl+H resets the camera and skips
            // every other shortcut, including driving, because everything else sits in the else
            // branch.
            if (Control.ModifierKeys == Keys.Control && e.KeyCode == Keys.H)
            {
                AllEntities.ViewUpdater.UpdateCameraView();
            }
            else
            {
                if (Control.ModifierKeys == Keys.Control && e.KeyCode == Keys.F10)
                {
                    // Ctrl+F10 asks for confirmation first. Answering No returns before the
                    // environment is rebuilt or written.
                    if (RscSYS.Show("Update CoSpace Field?", "更新CoSpace场地", RscSYS.Get("CoSpace Field", "更新CoSpace场地"), MessageBoxButtons.YesNo) == DialogResult.No) return;

                    // The environment is refreshed before saving, so the XML written to
                    // Field_FDFile holds the updated _VE.
                    UpdateVirtualEnv();//更新MP3D场景
                    CLR.Archive.Save_XMLObj(_VE, typeof(VirtualEnv), Field_FDFile);
                }
                if (Control.ModifierKeys == Keys.Control && e.KeyCode == Keys.V)
                {
                    RscSYS.Show("CoSpace Rescue Version:" + RscSYS.RSCVersion + "   Core Version:" + CSF.CoreVersion, "酷思倍搜救版本:" + RscSYS.RSCVersion + "   酷思倍内核版本：" + CSF.CoreVersion);
                }
                // Reads e.Modifiers instead of Control.ModifierKeys. Either way, only Ctrl on its
                // own matches.
                if (e.Modifiers == Keys.Control && e.KeyCode == Keys.M)
                {
                    string info = GP_SYS.Get("CoSpace Core Version : " + CSF.CoreVersion + "\r\nCoSpace Rescue Version : " + RscSYS.RSCVersion + "\r\n\r\n",
                                             "酷思倍内核版本号 : " + CSF.CoreVersion + "\r\n酷思倍搜救版本号 : " + RscSYS.RSCVersion + "\r\n\r\n");

                    // When bClrExp is set, only the version text is shown through RscSYS.Show, and
                    // the registration details for the map are left out.
                    if (RscSYS.bClrExp == true)
                    {
                        RscSYS.Show(info, info);
                        return;
                    }
                    // Registration details for the current map ID are appended and shown in a
                    // plain MessageBox.
                    info += RscSYS.GetRegInfo(PlatformSlectionForm.curMapID);

                    MessageBox.Show(info);
                }

                // In bICOOL mode during World1 or World2, the handler stops here. That blocks
                // manual driving and every camera and parameter shortcut below, while F1,
                // Ctrl+F10, Ctrl+V and Ctrl+M above have already run.
                if (PlatformSlectionForm.bICOOL && (GameInfo.game_state == GameState.World1 || GameInfo.game_state == GameState.World2)) return;
                ///////////////////设定机器人移动//////////////////////
                if (e.KeyCode == Keys.Up)
                {
                    // This is an exact type match, so any other selected entity is cast to
                    // WheelBot_Real. SelectedRobot must therefore be non-null and be one of these
                    // two types. The speed of 30 is held until RCJ_ControlForm_KeyUp sets both
                    // speeds to 0.
                    if (AllEntities.SelectedRobot.GetType() == typeof(DIY_WheelWithArm_RobotEntity))
                        ((DIY_WheelWithArm_RobotEntity)AllEntities.SelectedRobot).SetSpeed(30, 30, false);
                    else
                        ((WheelBot_Real)AllEntities.SelectedRobot).SetSpeed(30, 30);
                }
                // Down sends -30 to both speeds, the reverse of Up.
                if (e.KeyCode == Keys.Down)
                {
                    if (AllEntities.SelectedRobot.GetType() == typeof(DIY_WheelWithArm_RobotEntity))
                        ((DIY_WheelWithArm_RobotEntity)AllEntities.SelectedRobot).SetSpeed(-30, -30, false);
                    else
                        ((WheelBot_Real)AllEntities.SelectedRobot).SetSpeed(-30, -30);
                }
                // Left sends the two speeds with opposite signs (-30, 30), and Right sends the
                // mirrored pair (30, -30).
                if (e.KeyCode == Keys.Left)
                {
                    if (AllEntities.SelectedRobot.GetType() == typeof(DIY_WheelWithArm_RobotEntity))

                        ((DIY_WheelWithArm_RobotEntity)AllEntities.SelectedRobot).SetSpeed(-30, 30, false);
                    else
                        ((WheelBot_Real)AllEntities.SelectedRobot).SetSpeed(-30, 30);
                }
                if (e.KeyCode == Keys.Right)
                {
                    if (AllEntities.SelectedRobot.GetType() == typeof(DIY_WheelWithArm_RobotEntity))
                        ((DIY_WheelWithArm_RobotEntity)AllEntities.SelectedRobot).SetSpeed(30, -30, false);
                    else

                        ((WheelBot_Real)AllEntities.SelectedRobot).SetSpeed(30, -30);
                }
                ////////////////////设置环视模式////////////////////////////
                if (Control.ModifierKeys == Keys.Control && e.KeyCode == Keys.O)
                {
                    // Ctrl+O only works when a file named CLROverheadCam.txt exists in the Cfg
                    // folder. The file's presence acts as a switch; its contents are not read
                    // here.
                    if (!File.Exists(CSF.Get(CSFolder.Cfg) + "CLROverheadCam.txt")) return;

                    // The current main-camera position and look-at are stored in the overhead slot
                    // for the current world, applied right away, and pushed back with
                    // UpdateMapPara before the save dialog appears.
                    MapPara mp = CSRS_Help.GetMapPara();
                    // Any world other than World1 writes to the second slot.
                    if (GameInfo.World == GameWorld.World1)
                    {
                        mp.OverheadCamPosition1 = AllEntities.ViewUpdater.GetMCPosition();
                        mp.OverheadCamLookAt1 = AllEntities.ViewUpdater.GetMCLookAt();

                        // The stored position and look-at are rebuilt as Vector3 values from their
                        // X, Y and Z components for SetOverheadCamView.
                        Vector3 p = new Vector3(mp.OverheadCamPosition1.X, mp.OverheadCamPosition1.Y, mp.OverheadCamPosition1.Z);
                        Vector3 l = new Vector3(mp.OverheadCamLookAt1.X, mp.OverheadCamLookAt1.Y, mp.OverheadCamLookAt1.Z);
                        AllEntities.ViewUpdater.SetOverheadCamView(p, l);
                        CSRS_Help.UpdateMapPara(mp);
                    }
                    else
                    {
                        mp.OverheadCamPosition2 = AllEntities.ViewUpdater.GetMCPosition();
                        mp.OverheadCamLookAt2 = AllEntities.ViewUpdater.GetMCLookAt();

                        Vector3 p = new Vector3(mp.OverheadCamPosition2.X, mp.OverheadCamPosition2.Y, mp.OverheadCamPosition2.Z);
                        Vector3 l = new Vector3(mp.OverheadCamLookAt2.X, mp.OverheadCamLookAt2.Y, mp.OverheadCamLookAt2.Z);
                        AllEntities.ViewUpdater.SetOverheadCamView(p, l);
                        CSRS_Help.UpdateMapPara(mp);
                    }

                    // Cancelling the dialog returns, but the overhead view and UpdateMapPara call
                    // made above stay in effect. The using block disposes the dialog on every
                    // path.
                    using (SaveFileDialog sfdMapPara = new SaveFileDialog())
                    {
                        sfdMapPara.AddExtension = true;
                        sfdMapPara.Filter = GP_SYS.Get("CoSpace Enviroment Parameters ", "CoSpace Enviroment Parameters") + "(*.cse)|*.cse";
                        sfdMapPara.Title = GP_SYS.Get("Save CoSpace Enviroment Parameters", "Save CoSpace Enviroment Parameters");
                        sfdMapPara.RestoreDirectory = true;
                        sfdMapPara.AddExtension = true;
                        sfdMapPara.InitialDirectory = CSF.Get(CSFolder.Rsc_Map);
                        if (sfdMapPara.ShowDialog() != DialogResult.OK) return;
                        string sp_MAPPARA;
                        // The string from Archive.GetMap, passed through InitString with 8, goes
                        // to SaveObj as its last argument along with the object, its type and the
                        // chosen path.
                        sp_MAPPARA = Archive.GetMap();
                        Archive.InitString(ref sp_MAPPARA, 8);
                        Archive.SaveObj(mp, mp.GetType(), sfdMapPara.FileName, sp_MAPPARA);
                    }
                }
                // Ctrl+W uses the same file gate as Ctrl+O. It gathers the main camera window
                // parameters and both virtual robots' bot parameters into the map parameters and
                // saves them. Unlike Ctrl+O, it does not call UpdateMapPara.
                if (Control.ModifierKeys == Keys.Control && e.KeyCode == Keys.W)
                {
                    if (!File.Exists(CSF.Get(CSFolder.Cfg) + "CLROverheadCam.txt")) return;

                    using (SaveFileDialog sfdMapPara = new SaveFileDialog())
                    {
                        // The values are collected before the dialog opens, so they reflect the
                        // state at the moment the keys were pressed.
                        MapPara mp = CSRS_Help.GetMapPara();
                        mp.MCWPara = CSRS_Help.GetMainCamWindowPara();
                        mp.BlueBotPara = AllEntities.Virtual_Blue.GetBotPara();
                        mp.RedBotPara = AllEntities.Virtual_Red.GetBotPara();
                        sfdMapPara.AddExtension = true;
                        sfdMapPara.Filter = GP_SYS.Get("CoSpace Enviroment Parameters ", "CoSpace Enviroment Parameters") + "(*.cse)|*.cse";
                        sfdMapPara.Title = GP_SYS.Get("Save CoSpace Enviroment Parameters", "Save CoSpace Enviroment Parameters");
                        sfdMapPara.RestoreDirectory = true;
                        sfdMapPara.AddExtension = true;
                        sfdMapPara.InitialDirectory = CSF.Get(CSFolder.Rsc_Map);
                        if (sfdMapPara.ShowDialog() != DialogResult.OK) return;
                        string sp_MAPPARA;
                        sp_MAPPARA = Archive.GetMap();
                        Archive.InitString(ref sp_MAPPARA, 8);
                        Archive.SaveObj(mp, mp.GetType(), sfdMapPara.FileName, sp_MAPPARA);
                    }
                }
                //Convenient for debug
                if (Control.ModifierKeys == Keys.Shift && e.KeyCode == Keys.Y)
                    AllEntities.ViewUpdater.LookYP();
                // Shift or Alt with Y or X calls the look helpers. Each needs that modifier alone,
                // because the check is an exact equality.
                if (Control.ModifierKeys == Keys.Alt && e.KeyCode == Keys.Y)
                    AllEntities.ViewUpdater.LookYN();
                if (Control.ModifierKeys == Keys.Shift && e.KeyCode == Keys.X)
                    AllEntities.ViewUpdater.LookXP();
                if (Control.ModifierKeys == Keys.Alt && e.KeyCode == Keys.X)
                    AllEntities.ViewUpdater.LookXN();
            }
        }

        /// <summary>
        /// Switch to the competition panel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lb_CompetitionPanel_Click(object sender, EventArgs e)
        {
            // bControlPanel true means the practice layout is showing. Clicking the competition
            // label while it is already active does nothing.
            if (!bControlPanel) return;
            bControlPanel = false;
            // The active label gets green text on gray, and the inactive one gets white on dark
            // gray.
            lb_CompetitionPanel.ForeColor = Color.FromArgb(89, 255, 73);
            lb_CompetitionPanel.BackColor = Color.Gray;
            lb_PracricePanel.ForeColor = Color.White;
            lb_PracricePanel.BackColor = Color.FromArgb(80, 80, 80);
            // Hides the practice-only controls (joystick, AI and AI debug) and shows reset and
            // penalty.
            picJoystickA.Visible = false;
            pB_AI.Visible = false;
            pB_AIDebug.Visible = false;
            pB_GameReset.Visible = true;
            lb_GamePenalty.Visible = true;
            // With bSuperTeam, two extra labels appear and a separate background image is used.
            // Otherwise those labels are hidden.
            if (RscSYS.curPltfm.bSuperTeam)
            {
                lb_GameCoSpace.Visible = true;
                lb_GameVirtual.Visible = true;
                panel_Game.BackgroundImage = Properties.Resources.Rescue_UI_ControlBG_SupT;
            }
            else
            {
                lb_GameCoSpace.Visible = false;
                lb_GameVirtual.Visible = false;
                panel_Game.BackgroundImage = ZALVETIA.Rescue.Properties.Resources.Rescue_UI_ControlBGB;
            }
            // The play, pause and stop buttons move to x = 12, 52 and 97. The practice layout uses
            // 5, 40 and 80, and both keep y = 93.
            pB_GamePlay.Location = new Point(12, 93);
            pB_GamePause.Location = new Point(52, 93);
            pB_GameStop.Location = new Point(97, 93);
            // Invalidate forces a repaint so the new background image is drawn.
            panel_Game.Invalidate();
        }

        /// <summary>
        /// Switch to the practice panel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lb_ControlPanel_Click(object sender, EventArgs e)
        {
            // This mirrors the competition switch: re-clicking the active practice label is a
            // no-op.
            if (bControlPanel) return;
            bControlPanel = true;
            lb_PracricePanel.ForeColor = Color.FromArgb(89, 255, 73);
            lb_PracricePanel.BackColor = Color.Gray;
            lb_CompetitionPanel.ForeColor = Color.White;
            lb_CompetitionPanel.BackColor = Color.FromArgb(80, 80, 80);
            picJoystickA.Visible = true;
            pB_AI.Visible = true;
            pB_AIDebug.Visible = true;
            // Hides every competition-only control, including both super-team labels, whatever the
            // bSuperTeam setting.
            pB_GameReset.Visible = false;
            lb_GameCoSpace.Visible = false;
            lb_GamePenalty.Visible = false;
            lb_GameVirtual.Visible = false;
            pB_GamePlay.Location = new Point(5, 93);
            pB_GamePause.Location = new Point(40, 93);
            pB_GameStop.Location = new Point(80, 93);
            panel_Game.BackgroundImage = ZALVETIA.Rescue.Properties.Resources.Rescue_UI_ControlBGA;
            panel_Game.Invalidate();
        }
        #endregion Key Events

        #region Map and Camera

        /// <summary>
        /// Flips the map panel flag and recomputes the whole layout from both the map and sensor
        /// flags.
        /// </summary>
        private void pB_MapCtl_Click(object sender, EventArgs e)
        {
            bMapPanelExpanded = !bMapPanelExpanded;
            UpdateMapSensorPanel();
        }

        private void PB_FieldMap_MouseClick(object sender, MouseEventArgs e)
        {
            // Placing a robot by clicking requires a registered platform.
            if (!RscSYS.bRegRCJ)
            {
                MessageBox.Show("Please active your platfrom to enable this function");
                return;
            }

            // Clicks are ignored while camera mode is on or the map has no background.
            // UpdateMapBKImage clears the background for real robots, quit teams and robots not in
            // game, so this null check also blocks placement in those cases.
            if (bShowCSRCamera) return;
            if (PB_FieldMap.BackgroundImage == null) return;
            FieldDesigner field = AllEntities.CurField;
            Vector3 pos = new Vector3();
            // Converts a pixel to field coordinates centred on 0, with both axes negated. For
            // example, on a 200-pixel-wide box with Dimension.X = 240, a click at x = 50 gives
            // -(0.25 - 0.5) × 240 = 60, and a click at the centre gives 0. Image Y maps to world Z
            // through Dimension.Y.
            pos.X = -(e.X / (float)PB_FieldMap.Width - 0.5f) * field.field_info.Dimension.X;
            pos.Z = -(e.Y / (float)PB_FieldMap.Height - 0.5f) * field.field_info.Dimension.Y;
            pos.Y = 0.06f;
            // The placement point is worked out in field-local coordinates and then shifted by the
            // field's X and Z position. The orientation is always reset to zero.
            Vector3 offset = new Vector3(AllEntities.CurField.Position.X, 0, AllEntities.CurField.Position.Z);
            Vector3 ori = new Vector3(0, 0, 0);
            // Only virtual robots can be placed. With a real robot selected, neither branch runs.
            if (AllEntities.SelectedRobot == AllEntities.Virtual_Blue)
            {
                if (GameInfo.BlueTeam.bQuit) return;
                // The clicked point is adjusted by FindNearestPoint_ForPlacing, which also
                // receives the other robot's position.
                pos = field.FindNearestPoint_ForPlacing(pos, GetOppoRobotPos(RobotID.Blue1));
                AllEntities.Virtual_Blue.SetPose(pos + offset, ori);
            }
            if (AllEntities.SelectedRobot == AllEntities.Virtual_Red)
            {
                if (GameInfo.RedTeam.bQuit) return;
                pos = field.FindNearestPoint_ForPlacing(pos, GetOppoRobotPos(RobotID.Red1));
                AllEntities.Virtual_Red.SetPose(pos + offset, ori);
            }
        }

        //微控模式时更新地图
        private void UpdateMapBKImage()
        {
            // The map is hidden, by clearing the background, when a real robot is selected or the
            // selected virtual robot's team has quit.
            if (AllEntities.SelectedRobot == AllEntities.Real_Red || AllEntities.SelectedRobot == AllEntities.Real_Blue ||
                (AllEntities.SelectedRobot == AllEntities.Virtual_Blue && GameInfo.BlueTeam.bQuit) ||
                (AllEntities.SelectedRobot == AllEntities.Virtual_Red && GameInfo.RedTeam.bQuit))
            {
                PB_FieldMap.BackgroundImage = null;
                return;
            }

            // During play or pause, the map is also hidden when the selected team's RobA is not in
            // the game.
            if (GameInfo.game_state == GameState.World1 || GameInfo.game_state == GameState.World2 || GameInfo.game_state == GameState.Pause)
            {
                if (AllEntities.SelectedRobot == AllEntities.Virtual_Blue && !GameInfo.BlueTeam.RobA.bInGame)
                {
                    PB_FieldMap.BackgroundImage = null;
                    return;
                }
                if (AllEntities.SelectedRobot == AllEntities.Virtual_Red && !GameInfo.RedTeam.RobA.bInGame)
                {
                    PB_FieldMap.BackgroundImage = null;
                    return;
                }
            }

            // FieldID 1 shows FieldMap1, and any other value shows FieldMap2. Neither shared
            // bitmap is disposed by the CameraImage setter.
            if (AllEntities.ViewUpdater.FieldID == 1)
                PB_FieldMap.BackgroundImage = AllEntities.FieldMap1;
            else
                PB_FieldMap.BackgroundImage = AllEntities.FieldMap2;
        }

        //展开/隐藏 地图和传感器面板
        bool bMapPanelExpanded = true;
        /// <summary>
        /// The sensor panel starts collapsed and the map panel starts expanded.
        /// </summary>
        bool bSensorPanelExpanded = false;
        /// <summary>
        /// These four values are captured once from the designer layout by UpdateMapSensorPanel.
        /// </summary>
        Point MapPanel_Location;
        Point SensorPanel_Location;
        Size MapPanel_Size;
        Size SensorPanel_Size;
        /// <summary>
        /// The fully expanded form size is a fixed 218×709, not read from the form.
        /// </summary>
        Size RCJ_ControlFormSize;

        private void UpdateMapSensorPanel()
        {
            // Captures the original positions and sizes once, before any collapsing changes them.
            // A later capture would record the collapsed 18-pixel heights as the full sizes.
            if (bFirstUpdateMapSensorPanel)
            {
                MapPanel_Location = panel_Map.Location;
                MapPanel_Size = panel_Map.Size;
                SensorPanel_Location = panel_Sensors.Location;
                SensorPanel_Size = panel_Sensors.Size;
                RCJ_ControlFormSize = new Size(218, 709);
                bFirstUpdateMapSensorPanel = false;
            }

            // The map panel always stays at its original place. Only the sensor panel moves,
            // sliding up under a collapsed map.
            panel_Map.Location = MapPanel_Location;
            if (bMapPanelExpanded)
            {
                pB_MapCtl.BackgroundImage = Properties.Resources.zoom_out_hightlight;
                panel_Map.Size = MapPanel_Size;
                panel_Sensors.Location = SensorPanel_Location;
                if (bSensorPanelExpanded)
                {
                    pB_SensorsCtl.BackgroundImage = ZALVETIA.Rescue.Properties.Resources.zoom_out_hightlight;
                    panel_Sensors.Size = SensorPanel_Size;
                    Size = RCJ_ControlFormSize;
                }
                else
                {
                    pB_SensorsCtl.BackgroundImage = ZALVETIA.Rescue.Properties.Resources.zoom_in_normal;
                    // A collapsed panel is a 211×18 strip, and the form shrinks by the sensor
                    // panel's full height minus those 18 pixels.
                    panel_Sensors.Size = new System.Drawing.Size(211, 18);
                    Size = RCJ_ControlFormSize - new Size(0, SensorPanel_Size.Height - 18);
                }
            }
            else
            {
                pB_MapCtl.BackgroundImage = Properties.Resources.zoom_in_normal;
                panel_Map.Size = new Size(211, 18);
                // The sensor panel sits 18 pixels below the map's top edge, just under the
                // collapsed map strip.
                panel_Sensors.Location = MapPanel_Location + new Size(0, 18);
                if (bSensorPanelExpanded)
                {
                    pB_SensorsCtl.BackgroundImage = ZALVETIA.Rescue.Properties.Resources.zoom_out_hightlight;
                    panel_Sensors.Size = SensorPanel_Size;
                    Size = RCJ_ControlFormSize - new Size(0, MapPanel_Size.Height - 18);
                }
                else
                {
                    pB_SensorsCtl.BackgroundImage = ZALVETIA.Rescue.Properties.Resources.zoom_in_normal;
                    panel_Sensors.Size = new System.Drawing.Size(211, 18);
                    // Both panels collapsed: the form loses both full heights minus 28. For
                    // example, with a 300-pixel map and a 200-pixel sensor panel, the height
                    // becomes 709 − 472 = 237.
                    Size = RCJ_ControlFormSize - new Size(0, MapPanel_Size.Height + SensorPanel_Size.Height - 28);
                }
            }
        }
        #endregion Map and Camera

        #region Sennsor Panel

        /// <summary>
        /// Flips the sensor flag and reuses the shared layout routine, so both flags are applied
        /// together.
        /// </summary>
        private void pB_SensorsCtl_Click(object sender, EventArgs e)
        {
            bSensorPanelExpanded = !bSensorPanelExpanded;
            UpdateMapSensorPanel();
        }

        private void pB_Sensors_Paint(object sender, PaintEventArgs e)
        {
            // Nothing is drawn when the sensor list is empty.
            if (sensorCC.Count <= 0) return;

            // One font is created per paint call and disposed after the loop.
            Font sensorFont = new System.Drawing.Font("Arial Black", 9, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            for (int i = 0; i < sensorCC.Count; i++)
            {
                SensorDrawingInfo sensor = sensorCC[i];
                // Disabled entries are skipped, and only the ProgressBar draw type is drawn.
                if (sensor.Enable == false) continue;
                int BARLENGTH = 46;
                ////Draw ProgressBars
                if (sensor.DrawType == SensorDrawingType.ProgressBar)
                {
                    int v = sensor.Value;
                    // The value shows as 0 when the selected robot belongs to a team that has
                    // quit, whatever the sensor reports.
                    if ((GameInfo.BlueTeam.bQuit) && (AllEntities.SelectedRobot == AllEntities.Real_Blue || AllEntities.SelectedRobot == AllEntities.Virtual_Blue)) v = 0;
                    if ((GameInfo.RedTeam.bQuit) && (AllEntities.SelectedRobot == AllEntities.Virtual_Red || AllEntities.SelectedRobot == AllEntities.Real_Red)) v = 0;

                    // A gray 46×7 track is drawn first, and the filled part is painted over it.
                    e.Graphics.FillRectangle(Brushes.Gray, new Rectangle(sensor.BarPos, new Size(BARLENGTH, 7)));
                    // The value is mapped into [0, 1] and clamped. For example, with Min 0, Max
                    // 100 and v = 25, fRat = 0.25 and the fill width is (int)(46 × 0.25) = 11.
                    // Values below Min draw no fill, and values above Max draw the full bar.
                    float fRat = ((float)(v - sensor.Min) / (float)(sensor.Max - sensor.Min));
                    fRat = (fRat < 0) ? 0 : fRat;
                    fRat = (fRat > 1f) ? 1f : fRat;

                    // A steady colour uses FillColor unchanged. Otherwise each RGB channel is
                    // scaled by fRat, so the bar darkens toward black at low values: (0, 200, 100)
                    // at 0.5 becomes (0, 100, 50), fully opaque.
                    if (sensor.bSteadyColor)
                    {
                        using (SolidBrush fill = new SolidBrush(sensor.FillColor))
                            e.Graphics.FillRectangle(fill, new Rectangle(sensor.BarPos, new Size((int)(BARLENGTH * fRat), 7)));
                    }
                    else
                    {
                        Color fillcolor = Color.FromArgb((int)(sensor.FillColor.R * fRat), (int)(sensor.FillColor.G * fRat), (int)(sensor.FillColor.B * fRat));
                        using (SolidBrush fill = new SolidBrush(fillcolor))
                            e.Graphics.FillRectangle(fill, new Rectangle(sensor.BarPos, new Size((int)(BARLENGTH * fRat), 7)));
                    }
                    // The number's x offset is 60 minus 4 per character, so longer values start
                    // further left ("25" at +52, "100" at +48). It is drawn 5 pixels above the
                    // bar.
                    e.Graphics.DrawString(v.ToString(), sensorFont, Brushes.White, sensor.BarPos + new Size(60 - v.ToString().Length * 4, -5));

                }
            }
            sensorFont.Dispose();
        }
        #endregion Sensor Panel

        #region Help File
        /// <summary>
        /// Show help file
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bt_Help_Click(object sender, EventArgs e)
        {
            try
            {
                // The path is the Cfg folder + Help\RSC_ + the AppID name + a suffix picked by
                // RscSYS.Get. The PDF is tried first and the CHM second, and the first existing
                // file is opened.
                string fullname = CSF.Get(CSFolder.Cfg) + "Help\\RSC_" +
                                  RscSYS.curPltfm.AppID.ToString() +
                                  RscSYS.Get(".pdf", "_CN.pdf");
                if (File.Exists(fullname))
                {
                    // Starting a process on a document path depends on the program registered for
                    // that extension. Without one, the user is told to set it and nothing is
                    // launched.
                    if (!FileAssociation.IsAssociated(".pdf"))
                    {
                        RscSYS.Show("Please set a default application for opening \".pdf\" file.",
                                     "请设置打开\"*.pdf\"文件的默认应用 .");
                        return;
                    }
                    Process pHelp = new Process();
                    pHelp.StartInfo.FileName = fullname;
                    pHelp.Start();
                    return;
                }

                fullname = CSF.Get(CSFolder.Cfg) + "Help\\RSC_" +
                                  RscSYS.curPltfm.AppID.ToString() +
                                  RscSYS.Get(".chm", "_CN.chm");
                if (File.Exists(fullname))
                {
                    if (!FileAssociation.IsAssociated(".chm"))
                    {
                        RscSYS.Show("Please set a default application for opening \".chm\" file.",
                                    "请设置打开\"*.chm\"文件的默认应用 .");
                        return;
                    }
                    Process pHelp = new Process();
                    pHelp.StartInfo.FileName = fullname;
                    pHelp.Start();
                    return;
                }

                // Reached only when neither help file exists.
                RscSYS.Show("Help file is not exist!", "帮助文件不存在");
            }
            catch (Exception ex)
            {
                // Any exception while building the path or starting the viewer is shown in full
                // instead of being raised.
                RscSYS.Show("Error Info:\r\n\r\n" + ex.ToString(), "出错信息:\r\n\r\n" + ex.ToString());
            }
        }
        #endregion Help File

        #region Robot Choose
        // 串口检测、连接机器人
        /// <summary>
        /// Connect to real robot
        /// </summary>
        /// <param name="robot">the real robot</param>
        /// <returns>If success,return true</returns>
        internal static bool ConectRealRobot(ref WheelBot_Real robot)
        {
            // A null robot returns false without showing a dialog. True is returned only when the
            // dialog ends with OK and Connect succeeds. The reference itself is never reassigned.
            if (robot == null) return false;
            // The dialog is seeded with the robot's nickname and ID, and the port settings and ID
            // chosen there are passed to Connect.
            using (AddRealRobotForm ARRform = new AddRealRobotForm(robot.nickname, robot.MyID))
            {
                if (ARRform.ShowDialog() != DialogResult.OK) return false;
                if (!robot.Connect(ARRform.PortPara, ARRform.RobotID)) return false;
                return true;
            }
        }

        /// <summary>
        /// Disconnect to robot
        /// </summary>
        /// <param name="robot">the robot</param>
        /// <returns>成功返回0，失败返回1</returns>
        private int DisConectRealRobot(CLR_Entity robot)
        {
            // The entity is cast to WheelBot_Real, so callers must pass a real robot. Close's
            // result is returned unchanged.
            return ((WheelBot_Real)robot).Close();
        }

        /// <summary>
        /// 更新机器人按钮状态
        /// </summary>
        private void UpdateRobotButtons()
        {
            //检测是否有USB串口
            int ComNum = ComPortInfo.GetUSBComPort().Count;
            // Both virtual buttons are reset to their normal images before the selected one is
            // marked below.
            PB_VirtualBlue.BackgroundImage = ZALVETIA.Rescue.Properties.Resources.Rob_Blue_Virtual_NORMAL;
            PB_VirtualRed.BackgroundImage = ZALVETIA.Rescue.Properties.Resources.ROb_Red_Virtual_NORMAL;

            // The real-robot buttons get normal images only when a USB serial port exists and the
            // AppID is the one checked. They are enabled only in super-team mode; otherwise this
            // branch leaves their Enabled state as it was.
            if (ComNum > 0 && RscSYS.curPltfm.AppID == RscSYS.RSCAppID.CoSpace)
            { //串口存在
                PB_RealBlue.BackgroundImage = ZALVETIA.Rescue.Properties.Resources.Rob_Blue_Real_NORMAL;
                PB_RealRed.BackgroundImage = ZALVETIA.Rescue.Properties.Resources.Rob_Red_Real_NORMAL;
                if (RscSYS.curPltfm.bSuperTeam)
                {
                    PB_RealBlue.Enabled = true;
                    PB_RealRed.Enabled = true;
                }
            }
            else
            {
                PB_RealBlue.BackgroundImage = ZALVETIA.Rescue.Properties.Resources.Rob_Blue_Real_DISABLE;
                PB_RealRed.BackgroundImage = ZALVETIA.Rescue.Properties.Resources.Rob_Red_Real_DISABLE;
                PB_RealBlue.Enabled = false;
                PB_RealRed.Enabled = false;
            }

            ///update current one
            if (AllEntities.SelectedRobot == AllEntities.Virtual_Blue)
                PB_VirtualBlue.BackgroundImage = ZALVETIA.Rescue.Properties.Resources.Rob_Blue_Virtual_SELECTED;
            // Selection images override the normal or disabled images set above.
            if (AllEntities.SelectedRobot == AllEntities.Real_Blue)
                PB_RealBlue.BackgroundImage = ZALVETIA.Rescue.Properties.Resources.Rob_Blue_Real_SELECTED;

            if (AllEntities.SelectedRobot == AllEntities.Virtual_Red)
                PB_VirtualRed.BackgroundImage = ZALVETIA.Rescue.Properties.Resources.Rob_Red_Virtual_SELECTED;
            if (AllEntities.SelectedRobot == AllEntities.Real_Red)
                PB_RealRed.BackgroundImage = ZALVETIA.Rescue.Properties.Resources.RobRed_Real_SELECTED;

            // The map is refreshed because whether it is visible depends on which robot is
            // selected.
            UpdateMapBKImage();
        }

        /// <summary>
        /// Select robot
        /// </summary>
        /// <param name="robot">the robot</param>
        private void SelectRobot(CLR_Entity robot)
        {
            // The selection is switched before any disconnect. A real robot left behind is closed
            // unless a bCoSpaceGame is in World1, Pause or World2, in which case its connection
            // stays open. The result of the disconnect is ignored.
            CLR_Entity last_Robot = AllEntities.SelectedRobot;
            AllEntities.SelectedRobot = robot;

            if (last_Robot == AllEntities.Real_Blue || last_Robot == AllEntities.Real_Red)
            {
                if (GameInfo.bCoSpaceGame && GameInfo.game_state == GameState.World1) return;
                if (GameInfo.bCoSpaceGame && GameInfo.game_state == GameState.Pause) return;
                if (GameInfo.bCoSpaceGame && GameInfo.game_state == GameState.World2) return;
                DisConectRealRobot(last_Robot); //断开Robot连接
            }
        }

        /// <summary>
        /// 点击选择缺省robot
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PB_VirtualBlue_Click(object sender, EventArgs e)
        {
            // Re-clicking the current robot does nothing, so no disconnect or redraw happens.
            if (AllEntities.SelectedRobot == AllEntities.Virtual_Blue) return;
            SelectRobot(AllEntities.Virtual_Blue);
            UpdateRobotButtons();
        }

        /// <summary>
        /// 点击选择缺省robot
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PB_VirtualRed_Click(object sender, EventArgs e)
        {
            if (AllEntities.SelectedRobot == AllEntities.Virtual_Red) return;
            SelectRobot(AllEntities.Virtual_Red);
            UpdateRobotButtons();
        }

        /// <summary>
        /// 点击选择真实蓝robot
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PB_RealBlue_Click(object sender, EventArgs e)
        {
            // The real-robot buttons act only in super-team mode on a registered platform.
            if (!RscSYS.curPltfm.bSuperTeam) return;
            if (!RscSYS.bRegRCJ)
            {
                MessageBox.Show("Please active your platfrom to enable this function");
                return;
            }

            if (AllEntities.SelectedRobot == AllEntities.Real_Blue) return;
            // An unconnected robot is selected only if the connection dialog succeeds. The buttons
            // are refreshed either way, so a failed connection leaves the previous selection
            // shown.
            if (!AllEntities.Real_Blue.bConnected)
            {
                if (ConectRealRobot(ref AllEntities.Real_Blue))
                    SelectRobot(AllEntities.Real_Blue);
            }
            else SelectRobot(AllEntities.Real_Blue);
            UpdateRobotButtons();
        }

        /// <summary>
        /// 点击选择真实红robot
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PB_RealRed_Click(object sender, EventArgs e)
        {
            // Same rules as the blue real robot: super-team mode, registration, then
            // connect-or-select.
            if (!RscSYS.curPltfm.bSuperTeam) return;
            if (!RscSYS.bRegRCJ)
            {
                MessageBox.Show("Please active your platfrom to enable this function");
                return;
            }

            if (AllEntities.SelectedRobot == AllEntities.Real_Red) return;
            if (!AllEntities.Real_Red.bConnected)
            {
                if (ConectRealRobot(ref AllEntities.Real_Red))
                    SelectRobot(AllEntities.Real_Red);
            }
            else SelectRobot(AllEntities.Real_Red);
            UpdateRobotButtons();
        }

        /// <summary>
        /// 双击已经连接的蓝robot,显示robot的信息(IP及端口信息)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PB_RealBlue_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicking shows the robot's ID text only while it is connected.
            if (AllEntities.Real_Blue.bConnected)
                MessageBox.Show(AllEntities.Real_Blue.GetID());
        }

        /// <summary>
        /// 双击已经连接的红robot,显示robot的信息(IP及端口信息)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PB_RealRed_DoubleClick(object sender, EventArgs e)
        {
            if (AllEntities.Real_Red.bConnected)
                MessageBox.Show(AllEntities.Real_Red.GetID());
        }
        #endregion Robot Choose


        #region Map & Camera Switch
        /// <summary>
        /// 更新地图或者摄像机图像
        /// </summary>
        public Bitmap CameraImage
        {
            get
            {
                // Returns the last assigned image, which is not always what is shown, because
                // UpdateMapBKImage can swap the background to a field map.
                return _cameraImage;
            }
            set
            {
                _cameraImage = value;
                // The old background is held so it can be disposed only after the new image is
                // shown. Disposing it first would leave the box pointing at a disposed image. The
                // shared field maps are shown again later, so they are never disposed here.
                Image oldImage = PB_FieldMap.BackgroundImage;
                PB_FieldMap.BackgroundImage = value;
                if (oldImage != null && oldImage != AllEntities.FieldMap1 && oldImage != AllEntities.FieldMap2)
                {
                    oldImage.Dispose(); //释放原图像
                }
            }
        }

        private void label_Map_Map_Click(object sender, EventArgs e)
        {
            // Clearing the camera flag lets map clicks place robots again, and the map background
            // is restored for the current selection.
            bShowCSRCamera = false;
            UpdateMapBKImage();
            UpdateLable(label_Map_Map, true);
            UpdateLable(label_Map_Camera, false);
            UpdateLable(label_Map_Edit, false);
            label_MapPanel.Text = "Map";
        }

        private void label_Map_Camera_Click(object sender, EventArgs e)
        {
            UpdateLable(label_Map_Map, false);
            UpdateLable(label_Map_Camera, true);
            UpdateLable(label_Map_Edit, false);
            label_MapPanel.Text = "Camera";
            // Map clicks are ignored while this flag is set. The background is not changed here;
            // it stays until a CameraImage is assigned.
            bShowCSRCamera = true;
        }

        private void label_Map_Edit_Click(object sender, EventArgs e)
        {
        }

        #endregion Map & Camera Switch

        #region Quit RCJ Form

        /// <summary>
        /// Releasing any key, modifiers included, sets both speeds to 0. The type is compared with
        /// Virtual_Blue's runtime type here, whereas KeyDown uses typeof; both send non-matching
        /// entities to WheelBot_Real.
        /// </summary>
        private void RCJ_ControlForm_KeyUp(Object sender, KeyEventArgs e)
        {
            if (AllEntities.SelectedRobot.GetType() == AllEntities.Virtual_Blue.GetType())
                ((DIY_WheelWithArm_RobotEntity)AllEntities.SelectedRobot).SetSpeed(0, 0, false);
            else
                ((WheelBot_Real)AllEntities.SelectedRobot).SetSpeed(0, 0);
        }
        #endregion RCJ

        #region CleanUp

        /// <summary>
        /// 清理所有资源
        /// </summary>
        /// <param name="disposing">要释放托管资源为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // The designer's components container is disposed only on an explicit dispose, not
            // during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion CleanUp
    }
}
