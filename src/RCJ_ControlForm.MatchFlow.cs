/*
 * Runs the match flow of the competition control form. A periodic update tick moves game time
 * forward, services the virtual and physical robots, updates the scoreboard countdown and the
 * camera view. A second tick keeps a short pose history and relocates virtual robots that stop
 * moving. The lifecycle methods move GameInfo.game_state between Ready, World1, World2, Pause and
 * GameEnd. PauseGame saves the state that PlayGame later restores, and StopRobot_and_EndGame arms
 * iGameEndCount, which the update tick counts down before it disconnects the robots. An on-screen
 * joystick turns mouse drags into axes in [-1000, 1000], then into wheel speeds for the selected
 * robot.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CS.Device;
using CLR;
using CS.Base.Doc;
using ZALVETIA.Rescue;
using CS.Math3D;
using ZALVETIA.Rescue.Lib;

namespace ZALVETIA.Rescue
{
    public partial class RCJ_ControlForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Main per-tick update, run in this order: it records timing, drives dev-mode agents,
        /// handles the delayed disconnect and the unplug check, resends robot commands and
        /// refreshes the GUI. In the World1 and World2 states only, it also advances game time,
        /// runs the world-specific update, scores the robots and decrements their penalty time.
        /// Everything after the bLoaded check is skipped until loading finishes.
        /// </summary>
        private void MyUpdate_Tick(object sender, EventArgs e)
        {
            // The interval between ticks is recorded before the loaded check, so tickIntervals also
            // collects timings while still loading.
            tickIntervals.Add((int)((DateTime.Now - curTime).TotalMilliseconds));
            curTime = DateTime.Now;

            if (!bLoaded)
                return;
            // In the development app, scripted agents are moved only while the World2 phase is
            // running.
            if (RscSYS.curPltfm.AppID == RscSYS.RSCAppID.CS_Development && GameInfo.game_state == GameState.World2)
            {
                foreach (IAgent agent in AllEntities.IAgents)
                    agent.Move();
            }

            // Countdown armed by StopRobot_and_EndGame. The disconnect fires on the tick that
            // brings the counter to 1, so a start value of 32 disconnects 31 ticks later. The next
            // tick then takes it to 0, which ends the countdown.
            if (iGameEndCount > 0)
            {
                iGameEndCount--;
                if (iGameEndCount == 1)
                {
                    DisConectRealRobot(AllEntities.Real_Blue);
                    DisConectRealRobot(AllEntities.Real_Red);
                }
            }

            ///Check plugged-in robots. Automatically select virtual robot if any robot is unplugged
            tick_count++;
            // The device poll runs on every tenth tick only, which keeps the unplug check cheaper
            // than the rest of the update.
            if (tick_count % 10 == 0)
            {
                if (CsDevManager.DetectUnplug() < 0)//Some robot unplugged
                {
                    // Both physical robots are dropped together even if only one was unplugged,
                    // and control falls back to the blue virtual robot.
                    DisConectRealRobot(AllEntities.Real_Red);
                    DisConectRealRobot(AllEntities.Real_Blue);

                    SelectRobot(AllEntities.Virtual_Blue);
                }
                UpdateRobotButtons();
            }
            UpdateMapBKImage();

            ///Re-send precise commmand because the plastic arms may miss some non-precise commands
            if (AllEntities.Real_Blue != null)
                AllEntities.Real_Blue.ReSendCmd();
            if (AllEntities.Real_Red != null)
                AllEntities.Real_Red.ReSendCmd();
            UpdateSensorValueToGUI();

            // elapse_time is refreshed only in the two running states. While paused or ended, the
            // remaining time shown below stays frozen at its last value.
            if (GameInfo.game_state == GameState.World1 ||
                GameInfo.game_state == GameState.World2)
            {
                GameInfo.elapse_time = DateTime.Now - GameInfo.GameStart_time;
                if (GameInfo.World == GameWorld.World1)
                    MyUpdate_VirtualToVirtualGame();
                else
                {
                    if (GameInfo.bCoSpaceGame)
                    {
                        if (RscSYS.curPltfm.bSuperTeam)
                            MyUpdate_RealToVirtualGame_Super();
                        else
                            MyUpdate_RealToVirtualGame();
                    }
                    else
                        MyUpdate_SingleVirtualGame();
                }
            }

            int elapse_second = GameInfo.elapse_time.Minutes * 60 + GameInfo.elapse_time.Seconds;

            // The total match length is the sum of both competition durations, in minutes. The
            // remaining time is that total minus the elapsed time and can go negative once time
            // runs out.
            TimeSpan remaing_time = new TimeSpan(0,
                                                  GameInfo.CompetitionDuration_CS +
                                                     GameInfo.CompetitionDuration_VR, 0);

            remaing_time = remaing_time - GameInfo.elapse_time;

            // bCountDown makes the sound play once, when the remaining time first drops below 10
            // seconds, instead of on every tick. It resets when the time is back above 10 seconds,
            // for example after a new start.
            if (remaing_time.TotalSeconds < 10)
            {
                if (!bCountDown)
                    PlaySound("CountDown.wav");
                bCountDown = true;
            }
            else
                bCountDown = false;

            // Worked example: 125 seconds remaining gives Minutes 2 and Seconds 5, which becomes
            // "02:" + "0" + "5" + newline. Zero or negative remaining time shows the fixed text
            // "00:00".
            string sSeconds = "";
            if (remaing_time.TotalSeconds > 0)
            {
                // The minutes take at least two digits: 8 minutes show as "08:", 12 as "12:".
                sSeconds = remaing_time.Minutes.ToString("00") + ":";
                if (remaing_time.Seconds<10)
                    sSeconds += "0";
                sSeconds += remaing_time.Seconds.ToString() + "\n";
            }
            else
                sSeconds = "00:00";
            // Any exception from the scoreboard or camera update is swallowed, so one failed GUI
            // refresh does not stop the rest of the tick.
            try
            {
                scoreForm.UpdateInfo(sSeconds, SBInfoRec);
                // Camera view shows the front camera of whichever virtual robot is selected and
                // turns off the other's camera flag. If a real robot or none is selected, the
                // panel reverts to the map view and camera mode is switched off.
                if (bShowCSRCamera && bMapPanelExpanded)
                {
                    if (AllEntities.SelectedRobot == AllEntities.Virtual_Blue)
                    {
                        PB_FieldMap.BackgroundImage = AllEntities.Virtual_Blue.FrontCamBMP;
                        AllEntities.Virtual_Blue.bShowFrontCam = true;
                        AllEntities.Virtual_Red.bShowFrontCam = false;
                    }
                    else if (AllEntities.SelectedRobot == AllEntities.Virtual_Red)
                    {
                        PB_FieldMap.BackgroundImage = AllEntities.Virtual_Red.FrontCamBMP;
                        AllEntities.Virtual_Blue.bShowFrontCam = false;
                        AllEntities.Virtual_Red.bShowFrontCam = true;
                    }
                    else
                    {
                        AllEntities.Virtual_Blue.bShowFrontCam = false;
                        AllEntities.Virtual_Red.bShowFrontCam = false;
                        PB_FieldMap.BackgroundImage = AllEntities.FieldMap1;
                        bShowCSRCamera = false;
                        UpdateLable(label_Map_Map, true);
                        UpdateLable(label_Map_Camera, false);
                        label_MapPanel.Text = "Map";
                    }
                }
            }
            catch
            {
            }
            if (GameInfo.game_state == GameState.World1 ||
                GameInfo.game_state == GameState.World2)
            {
                RobotGameInfoUpdate(AllEntities.Virtual_Blue, ref GameInfo.BlueTeam.Score, GameInfo.BlueTeam.RobA, RobotID.Blue1, GameInfo.BlueTeam.bQuit);
                RobotGameInfoUpdate(AllEntities.Virtual_Red, ref GameInfo.RedTeam.Score, GameInfo.RedTeam.RobA, RobotID.Red1, GameInfo.RedTeam.bQuit);
            }

            // The debug form is updated only while its window exists. A DebugRobot value of 11
            // selects the blue virtual robot and 21 the red one; any other value updates nothing.
            if (RobotDebugForm.IsHandleCreated && !RobotDebugForm.IsDisposed)
            {
                if (RobotDebugForm.DebugRobot == 11)
                {
                    RobotDebugForm.UpdateDebugInfo(AllEntities.Virtual_Blue.GetDebugInfo(), true);
                }
                else if (RobotDebugForm.DebugRobot == 21)
                {
                    RobotDebugForm.UpdateDebugInfo(AllEntities.Virtual_Red.GetDebugInfo(), false);
                }

            }

            // Penalty time drops by one per update tick while a world is running. Nothing here
            // stops it at zero.
            if (GameInfo.game_state == GameState.World1 ||
                GameInfo.game_state == GameState.World2)
            {
                GameInfo.BlueTeam.RobA.PenaltyTime -= 1;
                GameInfo.RedTeam.RobA.PenaltyTime -= 1;
            }


            // Keeps the view updater's field ID in line with CurField, which the lifecycle methods
            // may have switched since the last tick.
            AllEntities.ViewUpdater.FieldID = AllEntities.CurField.ID;


        }
        /// <summary>
        /// Euclidean distance between two 3D points, used for both position and rotation vectors in
        /// the stuck check.
        /// </summary>
        private float DisV3(Vector3 P1, Vector3 P2)
        {
            float dx = P1.X - P2.X;
            float dy = P1.Y - P2.Y;
            float dz = P1.Z - P2.Z;
            return (float)Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }

        /// <summary>
        /// Stuck detection for one virtual robot, called from PosHis_Tick. Each call stores the
        /// current pose in a 5-slot ring buffer at TimeIndexCM % 5. If slot 0 is within dThredMove
        /// in position and within dThredRot in rotation of all of slots 1..4, the robot counts as
        /// not moving and is relocated.
        /// </summary>
        private void CheckMovement_New(DIY_WheelWithArm_RobotEntity robot, DIY_WheelWithArm_RobotEntity oppo_robot,
                                            ref int score, GameRobot GIR, RobotID robID, bool bQuit)
        {
            float dThredMove = 0.03f;
            float dThredRot = 6.0f;

            // The history is written before the quit and in-game checks, so the buffer stays
            // current even while the robot is not being judged.
            HisPos[(int)robID, TimeIndexCM % 5] = robot.Position;
            HisRot[(int)robID, TimeIndexCM % 5] = robot.Rotation;

            if (bQuit)//quit
                return;

            if (!GIR.bInGame)//Not in game
                return;

            bool bMove = false;
            for (int i = 1; i < 5; i++)
            {
                if (DisV3(HisPos[(int)robID, 0], HisPos[(int)robID, i]) > dThredMove)
                {
                    bMove = true;
                    break;
                }
                if (DisV3(HisRot[(int)robID, 0], HisRot[(int)robID, i]) > dThredRot)
                {
                    bMove = true;
                    break;
                }

            }
            if (bMove)
                return;

            // Writes a far-away sentinel into the current slot after relocating. That slot then
            // differs from every other by far more than the threshold, so the check cannot fire
            // again until this slot is overwritten five ticks later.
            HisPos[(int)robID, TimeIndexCM % 5] = new Vector3(1000, 1000, 1000);
            // Only Blue1 and Red1 have a relocation handler. Other IDs return here without
            // relocating.
            if (robID == RobotID.Blue1)
                Relocate_BlueA(false);
            if (robID == RobotID.Red1)
                Relocate_RedA(false);
        }

        /// <summary>
        /// Slower tick that advances the shared ring-buffer index first, so both robots write to
        /// the same slot in this call. It then runs stuck detection and gem regeneration while a
        /// world is running, and counts down the per-team super-gem timers.
        /// </summary>
        private void PosHis_Tick(object sender, EventArgs e)
        {
            TimeIndexCM++;
            if (GameInfo.game_state == GameState.World1 ||
                GameInfo.game_state == GameState.World2)
            {
                CheckMovement_New(AllEntities.Virtual_Blue, AllEntities.Virtual_Red, ref GameInfo.BlueTeam.Score,
                    GameInfo.BlueTeam.RobA, RobotID.Blue1, GameInfo.BlueTeam.bQuit);
                CheckMovement_New(AllEntities.Virtual_Red, AllEntities.Virtual_Blue, ref GameInfo.RedTeam.Score,
                    GameInfo.RedTeam.RobA, RobotID.Red1, GameInfo.RedTeam.bQuit);
            }

            if (GameInfo.game_state == GameState.World1 ||
                GameInfo.game_state == GameState.World2)
            {
                if (RscSYS.curPltfm.bRegenrateGem)
                    GenerateGems();
            }

            // iPlaceSuperGem[0] belongs to blue and [1] to red. When a counter reaches exactly 0
            // on this tick, SetSuperObj(0, 0, 0) is called once for that robot; counters already
            // at 0 are left alone.
            if (iPlaceSuperGem[0] > 0)
            {
                iPlaceSuperGem[0]--;
                if (iPlaceSuperGem[0] == 0)
                    AllEntities.Virtual_Blue.SetSuperObj(0, 0, 0);
            }

            if (iPlaceSuperGem[1] > 0)
            {
                iPlaceSuperGem[1]--;
                if (iPlaceSuperGem[1] == 0)
                    AllEntities.Virtual_Red.SetSuperObj(0, 0, 0);
            }
        }

        /// <summary>
        /// Collects the positions a robot should treat as opponents. For Blue1 and Red1 that is the
        /// other virtual robot; every ID also gets all IAgents. The result is in field-relative
        /// coordinates.
        /// </summary>
        List<Vector3> GetOppoRobotPos(RobotID robID)
        {
            List<Vector3> result = new List<Vector3>();
            switch (robID)
            {
                case RobotID.Blue1:
                    result.Add(AllEntities.Virtual_Red.Position);
                    break;
                case RobotID.Blue2:
                    break;
                case RobotID.Blue3:
                    break;
                case RobotID.Red1:
                    result.Add(AllEntities.Virtual_Blue.Position);
                    break;
                case RobotID.Red2:
                    break;
                case RobotID.Red3:
                    break;
                default:
                    break;
            }


            if (AllEntities.IAgents != null)
            {
                foreach (IAgent iagent in AllEntities.IAgents)
                    result.Add(iagent.Position);
            }
            // Converts to field-relative coordinates by subtracting the current field's X and Z. Y
            // is left as it is, so heights stay absolute.
            for (int i = 0; i < result.Count; i++)
            {
                result[i] = new Vector3(result[i].X - AllEntities.CurField.Position.X, result[i].Y,
                    result[i].Z - AllEntities.CurField.Position.Z);
            }

            return result;
        }

        void Speaking(string Text)
        {

        }

        /// <summary>
        /// Draws a shaded sphere-like disc with a radial gradient, plus two arcs that bend with the
        /// axes. It sets picJoystick.Image and does not dispose the Graphics object or the previous
        /// image.
        /// </summary>
        void DrawJoystick_Old(PictureBox picJoystick, int x, int y)
        {

            Bitmap bmp = new Bitmap(picJoystick.Width, picJoystick.Height);
            Graphics g = Graphics.FromImage(bmp);

            int bmpWidth = bmp.Width - 1;
            int bmpHeight = bmp.Height - 1;

            g.Clear(Color.Transparent);

            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();
            gp.AddEllipse(0, 0, bmpWidth, bmpHeight);

            System.Drawing.Drawing2D.PathGradientBrush pgb = new System.Drawing.Drawing2D.PathGradientBrush(gp);

            pgb.CenterPoint = new PointF(bmpWidth / 3f, bmpHeight / 3f);

            pgb.CenterColor = Color.White;

            pgb.SurroundColors = new Color[] { Color.LightGray };

            g.FillPath(pgb, gp);

            g.DrawPath(Pens.Black, gp);


            // Scales the axis so a full deflection stays inside half the bitmap. With bmpHeight
            // 100 and y = 1000, y1 = 100000 / 2200 = 45.
            int y1 = y * bmpHeight / 2200;

            if (y1 > 0)
            {
                g.DrawArc(System.Drawing.Pens.Black, 0, bmpHeight / 2 - y1, bmpWidth, 2 * y1, 180, 180);
            }
            else if (y1 == 0)
                g.DrawLine(System.Drawing.Pens.Black, 0, bmpHeight / 2, bmpWidth, bmpHeight / 2);
            else
            {
                g.DrawArc(System.Drawing.Pens.Black, 0, bmpHeight / 2 + y1, bmpWidth, -2 * y1, 0, 180);
            }

            int x1 = x * bmpWidth / 2200;
            if (x1 > 0)
            {
                g.DrawArc(System.Drawing.Pens.Black, bmpWidth / 2 - x1, 0, 2 * x1, bmpHeight, 270, 180);
            }
            else if (x1 == 0)
                g.DrawLine(System.Drawing.Pens.Black, bmpWidth / 2, 0, bmpWidth / 2, bmpHeight);
            else
            {
                g.DrawArc(System.Drawing.Pens.Black, bmpWidth / 2 + x1, 0, -2 * x1, bmpHeight, 90, 180);
            }

            picJoystick.Image = bmp;


        }

        /// <summary>
        /// Redraws the joystick as two silver curves on a fresh bitmap. A positive y bows the
        /// horizontal line upward and a negative y downward; x does the same to the vertical line.
        /// A zero axis draws a straight line.
        /// </summary>
        void DrawJoystick(PictureBox picJoystick, int x, int y)
        {
            ///Draw joystick on PictureBox; x, y belongs to [-1000, 1000]

            Bitmap bmp = new Bitmap(picJoystick.Width, picJoystick.Height);
            Graphics g = Graphics.FromImage(bmp);

            int bmpWidth = bmp.Width - 1;
            int bmpHeight = bmp.Height - 1;

            int y1 = y * bmpHeight / 2200;

            if (y1 > 0)
            {
                // The bounding ellipse is centred on the middle row with half-height y1. The
                // 180-to-360-degree sweep draws its upper half, so the curve's peak sits y1 pixels
                // above centre.
                g.DrawArc(System.Drawing.Pens.Silver, 0, bmpHeight / 2 - y1, bmpWidth, 2 * y1, 180, 180);
            }
            else if (y1 == 0)
                g.DrawLine(System.Drawing.Pens.Silver, 0, bmpHeight / 2, bmpWidth, bmpHeight / 2);
            else
            {
                g.DrawArc(System.Drawing.Pens.Silver, 0, bmpHeight / 2 + y1, bmpWidth, -2 * y1, 0, 180);
            }

            int x1 = x * bmpWidth / 2200;
            if (x1 > 0)
            {
                g.DrawArc(System.Drawing.Pens.Silver, bmpWidth / 2 - x1, 0, 2 * x1, bmpHeight, 270, 180);
            }
            else if (x1 == 0)
                g.DrawLine(System.Drawing.Pens.Silver, bmpWidth / 2, 0, bmpWidth / 2, bmpHeight);
            else
            {
                g.DrawArc(System.Drawing.Pens.Silver, bmpWidth / 2 + x1, 0, -2 * x1, bmpHeight, 90, 180);
            }
            // The new bitmap replaces the background, and the old one is disposed first so that
            // repeated mouse moves do not build up undisposed images.
            g.Dispose();

            if (picJoystick.BackgroundImage != null) picJoystick.BackgroundImage.Dispose();
            picJoystick.BackgroundImage = bmp;

        }

        /// <summary>
        /// Differential-drive mix from joystick axes to left and right wheel speeds. Example: x =
        /// 500, y = 800 gives vL = 1300 and vR = 300. Dividing by 200 with truncation gives 6 and
        /// 1, the clamp turns 6 into 5, and multiplying by 12 gives 60 and 12. Results are always
        /// multiples of 12 in [-60, 60].
        /// </summary>
        void DriveRobot(int x, int y)
        {
            ///Control the selected robot by moving the joystick on the GUI
            if (AllEntities.SelectedRobot == null)
                return;
            int vL, vR;
            int speedStep = 200;
            // Dead zone: small sideways movements up to ±159 count as straight driving.
            if (x > -160 && x < 160)
                x = 0;

            // When pulling back past -100 the x terms swap, so steering keeps the same visual
            // direction while reversing.
            if (y > -100)
            {
                vL = y + x;
                vR = y - x;
            }
            else
            {
                vL = y - x;
                vR = y + x;
            }

            vL = vL / speedStep;
            vR = vR / speedStep;

            if (vL > 5)
                vL = 5;
            if (vR > 5)
                vR = 5;

            if (vL < -5)
                vL = -5;
            if (vR < -5)
                vR = -5;

            vL = vL * 12;
            vR = vR * 12;

            // The robot type is chosen by matching its runtime type name. Any other robot type
            // gets no speed command.
            if (AllEntities.SelectedRobot.GetType().ToString().Contains("WheelBot_Real"))
                ((WheelBot_Real)(AllEntities.SelectedRobot)).SetSpeed(vL, vR);
            else if (AllEntities.SelectedRobot.GetType().ToString().Contains("DIY_WheelWithArm_RobotEntity"))
                ((DIY_WheelWithArm_RobotEntity)(AllEntities.SelectedRobot)).SetSpeed(vL, vR, false);

        }

        /// <summary>
        /// Shared entry point for drawing and driving. The y axis is negated so that dragging up,
        /// which gives a smaller screen Y, means forward. Only joystick A drives the robot.
        /// </summary>
        public void UpdateJoystickAxes(PictureBox picJoystick, int ax, int ay)
        {
            ///Update the joystick in the GUI. Drive the selected robot if it is picJoystickA
            int x1 = ax;
            int y1 = -ay;
            DrawJoystick(picJoystick, x1, y1);

            if (picJoystick == picJoystickA)
                DriveRobot(x1, y1);

        }

        private void picJoystickA_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Clamps the cursor to the control, then maps it linearly onto [-1000, 1000].
                // Example: width 200 and e.X 150 gives 150 * 2000 / 200 - 1000 = 500. Moves with
                // no left button held are ignored.
                int NewX = Math.Min(picJoystickA.Width, Math.Max(e.X, 0));
                int NewY = Math.Min(picJoystickA.Height, Math.Max(e.Y, 0));

                NewX = NewX * 2000 / picJoystickA.Width - 1000;
                NewY = NewY * 2000 / picJoystickA.Height - 1000;

                UpdateJoystickAxes(picJoystickA, NewX, NewY);

            }
        }

        private void picJoystickA_MouseLeave(object sender, EventArgs e)
        {
            // Re-centres the stick, which through DriveRobot sets both wheel speeds to 0 and stops
            // the selected robot.
            UpdateJoystickAxes(picJoystickA, 0, 0);
        }

        private void picJoystickA_MouseUp(object sender, MouseEventArgs e)
        {
            picJoystickA_MouseLeave(sender, e);
        }

        /// <summary>
        /// Closes the UDP server for AI clients and any connected physical robot.
        /// </summary>
        public void Release()
        {
            AI_UDPServer.Close();
            if (AllEntities.Real_Blue != null)
                AllEntities.Real_Blue.Close();
            if (AllEntities.Real_Red != null)
                AllEntities.Real_Red.Close();
        }

        /// <summary>
        /// With a simulator form present, a map reload releases resources and lets the close go
        /// ahead. Otherwise the simulator form is closed, and its cancel flag decides whether this
        /// form's close is cancelled. With no simulator form, nothing extra happens.
        /// </summary>
        private void RCJ_ControlForm_FormClosing(object sender, FormClosingEventArgs e)
        {

            if (csrSimForm != null)
            {
                if (csrSimForm.IsReLoadMap())
                {
                    Release();
                }
                else
                {
                    csrSimForm.Close();                    
                    e.Cancel = csrSimForm.bCSRSimClosing_Cancel;
                }
            }
                


        }

        /// <summary>
        /// Starts a match. A finished game is first reset through Enter_Ready. World1 then goes
        /// straight to Enter_World1; the other world may first need the physical robots configured.
        /// In both cases the scoreboard is rebuilt with start entries and the quit flags are
        /// cleared.
        /// </summary>
        void StartGame()
        {
            if (GameInfo.game_state == GameState.GameEnd)
            {
                Enter_Ready();
            }

            if (GameInfo.World == GameWorld.World1)
            {
                Enter_World1();
            }
            else
            {
                if (GameInfo.bCoSpaceGame)
                {
                    // Cancelling the modal robot-config dialog aborts the start before any robot,
                    // log or timer change. Only the Enter_Ready reset above may already have run.
                    using (RealbotConfigForm RobotConfigfrm = new RealbotConfigForm())
                    {
                        RobotConfigfrm.ShowDialog();
                        if (RobotConfigfrm.DialogResult == DialogResult.Cancel)
                        {
                            return;
                        }
                    }


                    PB_VirtualBlue_Click(null, null);
                    // Each physical robot is stopped before Play is called, so a robot that was
                    // already playing restarts.
                    AllEntities.Real_Blue.Stop();
                    AllEntities.Real_Red.Stop();
                    AllEntities.Real_Blue.Play();
                    AllEntities.Real_Red.Play();

                    
                    GameInfo.BlueTeam.RobA.bTeleported = false;
                    GameInfo.RedTeam.RobA.bTeleported = false;
                }


                myLog.Log.Add("Single Virtual Competition(Blue Team:" + GameInfo.BlueTeam.Name +
                    "; Red Team:" + GameInfo.RedTeam.Name + ")");

                myLog.Log.Add("Red Game Start:Red Score = " + GameInfo.RedTeam.Score.ToString() +
                                    ";--" + GameInfo.elapse_time.ToString());
                myLog.Log.Add("Blue Game Start:Blue Score = " + GameInfo.BlueTeam.Score.ToString() +
                                                    ";--" + GameInfo.elapse_time.ToString());

                ResetGems(AllEntities.CurField);
                // The start time and a zero elapse_time are set here, and MyUpdate_Tick computes
                // the running time from them.
                GameInfo.GameStart_time = System.DateTime.Now;
                GameInfo.elapse_time = System.DateTime.Now - System.DateTime.Now;
                Enter_World2();
                // These poses are set after Enter_World2, which places the robots through
                // LoakAtField(2), so they are not overwritten. The red robot keeps its field pose
                // when the platform is a super team.
                if (GameInfo.bCoSpaceGame)
                {
                    AllEntities.Virtual_Blue.SetPose(new Vector3(1000, 0, 1000), new Vector3(0, 0, 0));
                    if (!RscSYS.curPltfm.bSuperTeam)
                        AllEntities.Virtual_Red.SetPose(new Vector3(1000, 0, 1000), new Vector3(0, 0, 0));
                }
            }
            SBInfoRec.Clear();


            AddSBInfo(RobotID.Blue1, "Start  +100", "Blue team start game 100 points");
            AddSBInfo(RobotID.Red1, "Start  +100", "Blue team start game 100 points");
            GameInfo.RedTeam.bQuit = false;
            GameInfo.BlueTeam.bQuit = false;
            UpdateButtons();

        }
        
        /// <summary>
        /// Adds a scoreboard line for a robot and passes the longer text to Speaking, whose body
        /// here is empty.
        /// </summary>
        void AddSBInfo(RobotID rID, string sw_info, string sp_info)
        {
            SBInfoRec.Add(new SBInfoItem(rID, sw_info));
            Speaking(sp_info);
        }

        void StopAllRobots()
        {///Send zero speed commands to the physical robot so that it would stop
            if (AllEntities.Real_Blue != null)
                AllEntities.Real_Blue.SetSpeed(0, 0);
            if (AllEntities.Real_Red != null)
                AllEntities.Real_Red.SetSpeed(0, 0);
            AllEntities.Virtual_Blue.SetSpeed(0, 0, false);
            AllEntities.Virtual_Red.SetSpeed(0, 0, false);
        }

        /// <summary>
        /// Resume or start. When resuming from Pause, GameStart_time is moved back by the elapsed
        /// time so the pause is not counted: paused at 90 s elapsed, resumed now, the start becomes
        /// now minus 90 s and the clock continues from 90. Then the state saved by PauseGame is
        /// restored. Physical robots resume only if they were not teleported.
        /// </summary>
        void PlayGame()
        {
            if (GameInfo.game_state == GameState.Pause)
            {
                GameInfo.GameStart_time = System.DateTime.Now - GameInfo.elapse_time;
                GameInfo.game_state = cur_game_state;
                if (GameInfo.bCoSpaceGame && !(GameInfo.BlueTeam.RobA.bTeleported))
                    AllEntities.Real_Blue.Play();
                if (GameInfo.bCoSpaceGame && !(GameInfo.RedTeam.RobA.bTeleported))
                    AllEntities.Real_Red.Play();


            }
            else
            {
                // In super-team mode the blue virtual robot is selected and the physical robots
                // are stopped before a fresh start.
                if (RscSYS.curPltfm.bSuperTeam)
                {
                    PB_VirtualBlue_Click(null, null);
                    if (AllEntities.Real_Blue != null)
                        AllEntities.Real_Blue.Stop();
                    if (AllEntities.Real_Red != null)
                        AllEntities.Real_Red.Stop();

                }
                StartGame();
            }
        }

        /// <summary>
        /// Zeroes all wheel speeds and, in a CoSpace World2 game, pauses the physical robots. The
        /// running state is stored in cur_game_state before it is overwritten, because PlayGame
        /// restores it from there.
        /// </summary>
        void PauseGame()
        {
            StopAllRobots();
            if (GameInfo.bCoSpaceGame && GameInfo.World == GameWorld.World2)
            {
                AllEntities.Real_Blue.Pause();
                AllEntities.Real_Red.Pause();
            }
            cur_game_state = GameInfo.game_state;
            GameInfo.game_state = GameState.Pause;
        }

        /// <summary>
        /// Ends the match. Physical robots are stopped at once, but disconnecting is left to the
        /// update-tick countdown armed here. AI is unloaded from both virtual robots, every robot
        /// gets zero speed, and the state becomes GameEnd.
        /// </summary>
        void StopRobot_and_EndGame()
        {
            if (AllEntities.Real_Blue != null)
                AllEntities.Real_Blue.Stop();
            if (AllEntities.Real_Red != null)
                AllEntities.Real_Red.Stop();
            iGameEndCount = 32;///Wait 0.5 seconds to disconnect the robots


            AllEntities.Virtual_Blue.UnLoadAI();
            AllEntities.Virtual_Red.UnLoadAI();
            StopAllRobots();

            GameInfo.game_state = GameState.GameEnd;
            UpdateButtons();
        }

        /// <summary>
        /// Returns everything to the Ready state: robots stopped, any log entries archived, log and
        /// scoreboard cleared, game info and gems reset, start poses set for both fields and the
        /// camera moved to the field for the chosen mode.
        /// </summary>
        void Enter_Ready()
        {
            StopAllRobots();
            if (myLog.Log.Count > 0)
            {
                // The archive name joins day, month, year, hour, minute and second without zero
                // padding. An empty log is not saved.
                string sPath = CSF.Get(CSFolder.SaveDir) + "Log";
                Archive.Save_XMLObj(myLog, myLog.GetType(), sPath +
                    "Competition-" + System.DateTime.Now.Day.ToString() +
                    "-" + System.DateTime.Now.Month.ToString() +
                    "-" + System.DateTime.Now.Year.ToString() +
                    "-" + System.DateTime.Now.Hour.ToString() +
                    "-" + System.DateTime.Now.Minute.ToString() +
                    "-" + System.DateTime.Now.Second.ToString() +
                    ".xml");

            }

            myLog.Log.Clear();
            SBInfoRec.Clear();
            GameInfo.game_state = GameState.Ready;
            GameInfo.InitGameInfo();
            ResetGems(AllEntities.CurField);

            // LoakAtField below reads the start poses from GameInfo, so it runs after these
            // resets.
            InitRobotStartPosition(AllEntities.Field1);
            InitRobotStartPosition(AllEntities.Field2);

            if (GameInfo.bCoSpaceGame || GameInfo.World == GameWorld.World2)
                LoakAtField(2);
            else
                LoakAtField(1);


            if (RscSYS.curPltfm.AppID == RscSYS.RSCAppID.CS_Development)
            {

                foreach (IAgent agent in AllEntities.IAgents)
                    agent.ResetPose();
            }


        }

        /// <summary>
        /// Asks for confirmation and returns true only when the user chose Yes, after ending the
        /// game and going back to Ready.
        /// </summary>
        bool StopGame()
        {
            if (MessageBox.Show("Stop?", "Confirm", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                StopRobot_and_EndGame();
                Enter_Ready();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same confirmed end-and-reset as StopGame, but without reporting the user's choice.
        /// </summary>
        void ResetGame()
        {
            if (MessageBox.Show("Reset?", "Confirm", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                StopRobot_and_EndGame();
                Enter_Ready();
            }

        }

        /// <summary>
        /// Starts the World1 phase: state, log header, gems and timer reset, then play and AI
        /// buttons are disabled while stop and pause are enabled. It switches CurField to Field1
        /// but does not reposition the robots.
        /// </summary>
        void Enter_World1()
        {
            GameInfo.game_state = GameState.World1;

            myLog.Log.Add("CoSpace Competition(Blue Team:" + GameInfo.BlueTeam.Name +
                "; Red Team:" + GameInfo.RedTeam.Name + ")");

            myLog.Log.Add("Red Game Start:Red Score = " + GameInfo.RedTeam.Score.ToString() +
                                                    ";--" + GameInfo.elapse_time.ToString());
            myLog.Log.Add("Blue Game Start:Blue Score = " + GameInfo.BlueTeam.Score.ToString() +
                                                    ";--" + GameInfo.elapse_time.ToString());

            ResetGems(AllEntities.CurField);
            GameInfo.GameStart_time = System.DateTime.Now;
            GameInfo.elapse_time = System.DateTime.Now - System.DateTime.Now;

            pB_GamePlay.Enabled = false;
            pB_AI.Enabled = false;

            AllEntities.CurField = AllEntities.Field1;
            pB_GameStop.Enabled = true;
            pB_GamePause.Enabled = true;
            UpdateButtons();
            UpdateMapBKImage();

        }

        /// <summary>
        /// Starts the World2 phase. Both robots' game records are prepared for the virtual game
        /// before LoakAtField(2) moves the robots and camera onto field 2.
        /// </summary>
        void Enter_World2()
        {
            GameInfo.game_state = GameState.World2;

            GameInfo.BlueTeam.RobA.InitForVirtualGame();
            GameInfo.RedTeam.RobA.InitForVirtualGame();

            LoakAtField(2);
            UpdateButtons();

        }

        /// <summary>
        /// Points the overhead camera at field 1 when fid is 1, and at field 2 for any other value,
        /// using the map parameters.
        /// </summary>
        void UpdateGlobalCameraInWindow(int fid)
        {
            MapPara mp = CSRS_Help.GetMapPara();
            if (fid == 1)
            {
                Vector3 oCamPos = new Vector3(mp.OverheadCamPosition1.X, mp.OverheadCamPosition1.Y, mp.OverheadCamPosition1.Z);
                Vector3 oCamLookAt = new Vector3(mp.OverheadCamLookAt1.X, mp.OverheadCamLookAt1.Y, mp.OverheadCamLookAt1.Z);
                AllEntities.ViewUpdater.SetOverheadCamView(oCamPos, oCamLookAt);

            }
            else
            {
                Vector3 oCamPos = new Vector3(mp.OverheadCamPosition2.X, mp.OverheadCamPosition2.Y, mp.OverheadCamPosition2.Z);
                Vector3 oCamLookAt = new Vector3(mp.OverheadCamLookAt2.X, mp.OverheadCamLookAt2.Y, mp.OverheadCamLookAt2.Z);
                AllEntities.ViewUpdater.SetOverheadCamView(oCamPos, oCamLookAt);
            }
        }


        /// <summary>
        /// Moves the camera and both virtual robots to field 1 or 2. The AI pose-update mode is
        /// first set to 0 and raised to 1 or 2 only on field 2 on platforms that have coordinates.
        /// </summary>
        void LoakAtField(int fid)
        {
            Vector3 startLift = new Vector3(0, 0.01f, 0);

            AllEntities.Virtual_Blue.SetAIPoseUpdate(0);
            AllEntities.Virtual_Red.SetAIPoseUpdate(0);
            if (fid == 1)
            {
                UpdateGlobalCameraInWindow(1);
                FieldDesigner cur_fld = AllEntities.Field1;
                if (cur_fld == null)
                    return;
                // The offset is the field centre: half the X dimension, minus half the Y dimension
                // along Z, plus the field position. A field of 240 by 180 at the origin gives
                // (120, 0, -90).
                Vector3 vOffset = new Vector3(cur_fld.field_info.Dimension.X / 2, 0, -cur_fld.field_info.Dimension.Y / 2);
                vOffset = vOffset + new Vector3(cur_fld.Position.X, cur_fld.Position.Y, cur_fld.Position.Z);


                AllEntities.Virtual_Blue.SetFieldOffset(vOffset);
                AllEntities.Virtual_Red.SetFieldOffset(vOffset);
                // Start poses are lifted by 0.01 in Y so the robots do not start inside the floor.
                AllEntities.Virtual_Blue.SetPose(GameInfo.BlueTeam.RobA.PosInFld1 + startLift, GameInfo.BlueTeam.RobA.RotInFld1);
                AllEntities.Virtual_Red.SetPose(GameInfo.RedTeam.RobA.PosInFld1 + startLift, GameInfo.RedTeam.RobA.RotInFld1);
                AllEntities.CurField = AllEntities.Field1;


            }
            if (fid == 2)
            {
                UpdateGlobalCameraInWindow(2);
                FieldDesigner cur_fld = AllEntities.Field2;
                // A missing field returns before the view updater gets the new field ID, so only
                // the overhead camera has moved.
                if (cur_fld == null)
                    return;

                Vector3 vOffset = new Vector3(cur_fld.field_info.Dimension.X / 2, 0, -cur_fld.field_info.Dimension.Y / 2);
                vOffset = vOffset + new Vector3(cur_fld.Position.X, cur_fld.Position.Y, cur_fld.Position.Z);
                AllEntities.Virtual_Blue.SetFieldOffset(vOffset);
                AllEntities.Virtual_Red.SetFieldOffset(vOffset);
                AllEntities.Virtual_Blue.SetPose(GameInfo.BlueTeam.RobA.PosInFld2 + startLift, GameInfo.BlueTeam.RobA.RotInFld2);
                AllEntities.Virtual_Red.SetPose(GameInfo.RedTeam.RobA.PosInFld2 + startLift, GameInfo.RedTeam.RobA.RotInFld2);

                if (RscSYS.curPltfm.bHasCordinate)
                {
                    if (RscSYS.curPltfm.AppID == RscSYS.RSCAppID.CS_Development_RoboCup2012 ||
                        RscSYS.curPltfm.AppID == RscSYS.RSCAppID.CS_Development_RoboCup2013)
                    {
                        AllEntities.Virtual_Blue.SetAIPoseUpdate(1);
                        AllEntities.Virtual_Red.SetAIPoseUpdate(1);
                    }
                    else
                    {
                        AllEntities.Virtual_Blue.SetAIPoseUpdate(2);
                        AllEntities.Virtual_Red.SetAIPoseUpdate(2);
                    }
                }
                AllEntities.CurField = AllEntities.Field2;

            }
            // Any fid other than 1 or 2 changes nothing but the view updater's field ID and
            // camera.
            AllEntities.ViewUpdater.FieldID = fid;
            AllEntities.ViewUpdater.UpdateCameraView();
            UpdateMapBKImage();
        }

        /// <summary>
        /// Marks a label as selected (green) or not (white). Disabled or hidden labels keep their
        /// current colour.
        /// </summary>
        void UpdateLable(Label myLable, bool bSel)
        {
            if (!myLable.Enabled)
                return;
            if (!myLable.Visible)
                return;
            if (bSel)
                myLable.ForeColor = System.Drawing.Color.FromArgb(60, 220, 60);
            else
                myLable.ForeColor = System.Drawing.Color.White;
        }

        /// <summary>
        /// Shows the enabled or disabled picture to match the button's current Enabled state, so it
        /// is called after enabling or disabling the button.
        /// </summary>
        void UpdatePicBt(PictureBox PB, System.Drawing.Bitmap PicEnabled, System.Drawing.Bitmap PicDisabled)
        {
            if (PB.Enabled)
                PB.Image = PicEnabled;
            else
                PB.Image = PicDisabled;
        }
    }
}
