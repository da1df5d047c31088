/*
 * Runs the game side of the control form: it builds gem entries from field designs into the shared
 * All_AIGems list, restores or respawns them between rounds, drops super gems at random placeable
 * spots, stores robot start poses and uses them to relocate robots, applies penalties and keeps
 * the game buttons in step with GameInfo.game_state. GameInfo and AllEntities carry the state
 * shared with the rest of the form. LoadGems needs _VE and Field_DesignDir set first.
 * InitRobotStartPosition must run for the current field before Relocate, which reads the start
 * poses it stores.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CS.Base.Doc;
using CS.Math3D;
using ZALVETIA.Rescue.Lib;

namespace ZALVETIA.Rescue
{
    public partial class RCJ_ControlForm : Form
    {
        ScoreBoardForm scoreForm;
        RobotDebugInfoForm RobotDebugForm = new RobotDebugInfoForm();
        List<SensorDrawingInfo> sensorCC = new List<SensorDrawingInfo>();
        List<AIGemInfo> All_AIGems = new List<AIGemInfo>();
        Map.VirtualEnv _VE;
        string MapLib_MapFile;
        string Field_DesignDir;
        string Field_FDFile;
        string Field_ObstacleBMP_A;
        string Field_ObstacleBMP_B;
        CompetitionLog myLog = new CompetitionLog();
        List<SBInfoItem> SBInfoRec = new List<SBInfoItem>();
        bool bCountDown = false;
        bool bLoaded = false;
        bool bShowCSRCamera = false;
        bool bControlPanel = false;
        bool bFirstUpdateMapSensorPanel = true;
        bool[] bUnloadObjectStart = new bool[6];
        int PlaceCount_Blue = 0;
        int PlaceCount_Red = 0;
        int TeleportPosBlue = 0;
        int TeleportPosRed = 0;
        int iGameEndCount = 0;
        int tick_count = 0;
        int TimeIndexCM = 0;
        /// <summary>
        /// Super gem counters indexed by team, 0 for green or blue and 1 for red; PlaceSuperGem
        /// sets an entry to SuperGemTicks and ResetGems clears both.
        /// </summary>
        int[] iPlaceSuperGem = new int[2];
        DateTime curTime = DateTime.Now;
        List<int> tickIntervals = new List<int>();
        Vector3[,] HisPos = new Vector3[6, 5];
        Vector3[,] HisRot = new Vector3[6, 5];
        GameState cur_game_state = GameState.Ready;
        Bitmap _cameraImage;

        /// <summary>
        /// Penalty length written into a robot's PenaltyTime; PanaltyRobot ignores new penalties
        /// while that value is still positive.
        /// </summary>
        const int PenaltyTicks = 333;
        const int SuperGemTicks = 20;

        private void ResetSensorsBarPoses()
        {
            // Each bar drops to its minimum, then Invalidate queues a repaint so the panel shows
            // the cleared values.
            foreach (SensorDrawingInfo sdi in sensorCC)
                sdi.Value = sdi.Min;
            pB_Sensors.Invalidate();
        }

        private TreasureHuntField Add_TreasureHuntField(FieldDesigner field)
        {
            TreasureHuntField tf = new TreasureHuntField();
            // Field_DesignDir is joined directly, so it must end with a separator; field ID 2
            // gives "Entity\Field2.obj" named "THF_2", with no rotation.
            tf.Create(Field_DesignDir + @"Entity\Field" + field.ID.ToString() + ".obj", "THF_" + field.ID.ToString(), field.Position, new Vector3(0, 0, 0));
            return tf;
        }

        private void LoadGems(FieldDesigner field)
        {
            foreach (Map.FieldObject obj in field.GetGems())
            {
                AIGemInfo gemInfo = new AIGemInfo();
                // Designs store gems relative to the field, with CX and CY on the ground plane and
                // CV as height; only X and Z get the field offset, so CX 10 on a field at X 200
                // lands at world X 210.
                gemInfo.OriginPos = new Vector3(obj.CX + field.Position.X, obj.CV, obj.CY + field.Position.Z);
                // OriginScore keeps the design value so ResetGems can restore score, the live
                // value that play changes.
                gemInfo.OriginScore = obj.Score;
                gemInfo.score = obj.Score;
                gemInfo.type = (GemType)obj.GemType;
                // Field ID 1 maps to Real and any other ID to Virtual.
                gemInfo.FID = field.ID == 1 ? FieldID.Real : FieldID.Virtual;
                gemInfo.gem = new RE_GEM();
                // A GUID suffix keeps each gem entity name unique, even when several gems share
                // one model.
                gemInfo.gem.Create(Field_DesignDir + @"Entity\" + _VE.GetObj(obj.ObjID), "GEM_" + Guid.NewGuid().ToString(), gemInfo.OriginPos, new Vector3(obj.rX, obj.Rot, obj.rZ));
                All_AIGems.Add(gemInfo);
            }
        }

        private void ResetGems(FieldDesigner field)
        {
            // Gems with OriginScore 0 are shifted 1600 on X and Z before their entries are
            // dropped, because after RemoveAll the list no longer reaches them. PlaceSuperGem
            // never sets OriginScore, so its gems end up here when that field defaults to 0.
            foreach (AIGemInfo gemInfo in All_AIGems.FindAll(g => g.OriginScore == 0))
                gemInfo.gem.SetPose(gemInfo.gem.Position + new Vector3(1600, 0, 1600));
            All_AIGems.RemoveAll(g => g.OriginScore == 0);
            foreach (AIGemInfo gemInfo in All_AIGems)
            {
                // The remaining design gems get their original score and pose back, and the super
                // gem counters restart at zero.
                gemInfo.score = gemInfo.OriginScore;
                gemInfo.gem.SetPose(gemInfo.OriginPos);
            }
            iPlaceSuperGem[0] = 0;
            iPlaceSuperGem[1] = 0;
        }

        private void GenerateGems()
        {
            foreach (AIGemInfo gemInfo in All_AIGems)
            {
                // A gem with a positive design score whose world X is past 1000 is put back at
                // OriginPos. Other gems are left where they are.
                if (gemInfo.OriginScore > 0 && gemInfo.gem.Position.X > 1000)
                    gemInfo.gem.SetPose(gemInfo.OriginPos);
            }
        }

        private void PlaceSuperGem(GemType type)
        {
            // Green types map to team 0 and every other type maps to team 1.
            int team = (type == GemType.GREENSUPERGEM || type == GemType.GREENGEMS) ? 0 : 1;
            FieldDesigner field = AllEntities.CurField;
            Random rnd = new Random();
            // NextDouble() minus 0.5 lies in [-0.5, 0.5), so the target falls inside a field-sized
            // box centred on the field origin; a Dimension.X of 240 gives X in [-120, 120).
            // Dimension.Y scales the Z axis.
            Vector3 target = new Vector3((float)(rnd.NextDouble() - 0.5) * field.field_info.Dimension.X, 0, (float)(rnd.NextDouble() - 0.5) * field.field_info.Dimension.Y);
            // The random target is moved to the nearest placeable point, with the position
            // GetOppoRobotPos returns for this team's robot ID also passed in.
            Vector3 pos = field.FindNearestPoint_ForPlacing(target, GetOppoRobotPos(team == 0 ? RobotID.Blue1 : RobotID.Red1));
            AIGemInfo gemInfo = new AIGemInfo();
            gemInfo.type = type;
            // GREENGEMS and REDGEMS are worth 180 and the super gem types 90.
            gemInfo.score = (type == GemType.GREENGEMS || type == GemType.REDGEMS) ? 180 : 90;
            gemInfo.FID = field.ID == 1 ? FieldID.Real : FieldID.Virtual;
            // The gem's height is forced to 0 and its local X and Z are moved into world
            // coordinates.
            gemInfo.OriginPos = new Vector3(pos.X + field.Position.X, 0, pos.Z + field.Position.Z);
            gemInfo.gem = new RE_GEM();
            gemInfo.gem.Create(Field_DesignDir + @"Entity\SuperGem.obj", "SGEM_" + Guid.NewGuid().ToString(), gemInfo.OriginPos, new Vector3(0, 0, 0));
            All_AIGems.Add(gemInfo);
            iPlaceSuperGem[team] = SuperGemTicks;
            DIY_WheelWithArm_RobotEntity robot = team == 0 ? AllEntities.Virtual_Blue : AllEntities.Virtual_Red;
            // The robot receives the field-local point, not OriginPos, scaled by 100 and
            // truncated, so pos.X 12.345 becomes 1234.
            robot.SetSuperObj((int)(pos.X * 100), (int)(pos.Y * 100), (int)(pos.Z * 100));
        }

        private void InitRobotStartPosition(FieldDesigner field)
        {
            if (field == null)
                return;
            // For each start, X, Y and Z hold the field-local position and W the heading about the
            // vertical axis. The position is turned into world coordinates; the heading becomes a
            // Y rotation.
            Vector4 blue = field.World.StartBlue;
            Vector4 red = field.World.StartRed;
            Vector3 bluePos = new Vector3(blue.X + field.Position.X, blue.Y, blue.Z + field.Position.Z);
            Vector3 redPos = new Vector3(red.X + field.Position.X, red.Y, red.Z + field.Position.Z);
            // Field ID 1 fills the Fld1 slots and any other ID fills the Fld2 slots; Relocate
            // picks its slot by comparing against AllEntities.Field1.
            if (field.ID == 1)
            {
                GameInfo.BlueTeam.RobA.PosInFld1 = bluePos;
                GameInfo.BlueTeam.RobA.RotInFld1 = new Vector3(0, blue.W, 0);
                GameInfo.RedTeam.RobA.PosInFld1 = redPos;
                GameInfo.RedTeam.RobA.RotInFld1 = new Vector3(0, red.W, 0);
            }
            else
            {
                GameInfo.BlueTeam.RobA.PosInFld2 = bluePos;
                GameInfo.BlueTeam.RobA.RotInFld2 = new Vector3(0, blue.W, 0);
                GameInfo.RedTeam.RobA.PosInFld2 = redPos;
                GameInfo.RedTeam.RobA.RotInFld2 = new Vector3(0, red.W, 0);
            }
        }

        private DIY_WheelWithArm_RobotEntity AddCsBot(string name, Vector3 pos, Vector3 rot)
        {
            DIY_WheelWithArm_RobotEntity robot = new DIY_WheelWithArm_RobotEntity();
            // Create loads the model before LoadDesign applies the robot design file.
            robot.Create(CSF.Get(CSFolder.CLR_FieldPack) + @"robot\CsBot.obj", name, pos, rot);
            robot.LoadDesign(CSF.Get(CSFolder.RoboLibRoot) + "CsBot.RDI");
            return robot;
        }

        private void AddCsBot_VirtualBlue(Vector3 pos, Vector3 rot)
        {
            AllEntities.Virtual_Blue = AddCsBot("CsBot_Blue", pos, rot);
        }

        private void AddCsBot_VirtualRed(Vector3 pos, Vector3 rot)
        {
            AllEntities.Virtual_Red = AddCsBot("CsBot_Red", pos, rot);
        }

        private void AddRobot_Real(ref WheelBot_Real robot, string name)
        {
            // Passing by ref replaces the caller's variable with a fresh instance.
            robot = new WheelBot_Real(name, 0);
        }

        private void PanaltyRobot(DIY_WheelWithArm_RobotEntity robot, RobotID robID, ref int penaltyTime, string reason)
        {
            // A penalty still counting down is not restarted, so a repeat penalty cannot lengthen
            // it.
            if (penaltyTime > 0)
                return;
            penaltyTime = PenaltyTicks;
            robot.SetSpeed(0, 0, false);
            string team = robID == RobotID.Blue1 ? "Blue" : "Red";
            // With reason "Referee" for red, the scoreboard shows "Red team penalty: Referee" and
            // the log gets "RedA Penalty Referee;  --" followed by the elapsed time.
            AddSBInfo(robID, reason + " Penalty", team + " team penalty: " + reason);
            myLog.Log.Add(team + "A Penalty " + reason + ";  --" + GameInfo.elapse_time.ToString());
        }

        private void Relocate(DIY_WheelWithArm_RobotEntity robot, GameRobot GIR, RobotID robID)
        {
            FieldDesigner field = AllEntities.CurField;
            Vector3 start = field == AllEntities.Field1 ? GIR.PosInFld1 : GIR.PosInFld2;
            Vector3 rot = field == AllEntities.Field1 ? GIR.RotInFld1 : GIR.RotInFld2;
            // Stored start poses are in world coordinates, so the field offset is removed before
            // asking the field for the nearest free point. The result is shifted back and raised
            // 0.01 in Y.
            Vector3 local = new Vector3(start.X - field.Position.X, start.Y, start.Z - field.Position.Z);
            Vector3 pos = field.FindNearestPoint_ForPlacing(local, GetOppoRobotPos(robID));
            // The robot is stopped before being moved so no leftover speed carries it off the new
            // pose.
            robot.SetSpeed(0, 0, false);
            robot.SetPose(new Vector3(pos.X + field.Position.X, pos.Y + 0.01f, pos.Z + field.Position.Z), rot);
            // LastReplace_Time records when the robot was last placed.
            GIR.LastReplace_Time = DateTime.Now;
            AddSBInfo(robID, "Relocated", (robID == RobotID.Blue1 ? "Blue" : "Red") + " team relocated");
        }

        private void Relocate_BlueA(bool bManual)
        {
            Relocate(AllEntities.Virtual_Blue, GameInfo.BlueTeam.RobA, RobotID.Blue1);
        }

        private void Relocate_RedA(bool bManual)
        {
            Relocate(AllEntities.Virtual_Red, GameInfo.RedTeam.RobA, RobotID.Red1);
        }

        private void UpdateButtons()
        {
            // The game counts as running only in World1 or World2. Pause works only while running,
            // Stop also works from Pause, Reset works in any state but Ready, and AI only when
            // neither running nor paused.
            bool bRunning = GameInfo.game_state == GameState.World1 || GameInfo.game_state == GameState.World2;
            pB_GamePlay.Enabled = !bRunning;
            pB_GamePause.Enabled = bRunning;
            pB_GameStop.Enabled = bRunning || GameInfo.game_state == GameState.Pause;
            pB_GameReset.Enabled = GameInfo.game_state != GameState.Ready;
            pB_AI.Enabled = !bRunning && GameInfo.game_state != GameState.Pause;
            // Each button image is chosen after its Enabled flag is set, so the pictures follow
            // the new state.
            UpdatePicBt(pB_GamePlay, Properties.Resources.Game_Play_Normal, Properties.Resources.Game_Play_Disable);
            UpdatePicBt(pB_GamePause, Properties.Resources.Game_Pause_Normal, Properties.Resources.Game_Pause_Disable);
            UpdatePicBt(pB_GameStop, Properties.Resources.Game_Stop_Normal, Properties.Resources.Game_Stop_Disable);
            UpdatePicBt(pB_GameReset, Properties.Resources.Game_Reset_Normal, Properties.Resources.Game_Reset_Disable);
            UpdatePicBt(pB_AI, Properties.Resources.Game_AI_Normal, Properties.Resources.Game_AI_Disable);
        }

        /// <summary>
        /// Writes live entity poses back into the map data so the layout reflects where objects now
        /// stand.
        /// </summary>
        private void UpdateVirtualEnv()
        {
            int i = 0;
            List<Map.FieldObject> objs = new List<Map.FieldObject>();
            if (RscSYS.curPltfm.bHasWorld1)
                objs.AddRange(_VE.World1.FieldObjects.FindAll(o => o.ObjType == Map.FieldObjectType.OtherObject));
            // World1 objects come first when the platform has that world, then World2 objects;
            // they are paired with AllEntities.EnObjs purely by index, so both lists must share
            // that order.
            objs.AddRange(_VE.World2.FieldObjects.FindAll(o => o.ObjType == Map.FieldObjectType.OtherObject));
            foreach (Map.FieldObject obj in objs)
            {
                // Extra map objects beyond the entity count keep their old values.
                if (i >= AllEntities.EnObjs.Count)
                    break;
                CLR_Entity en = AllEntities.EnObjs[i++];
                FieldDesigner field = _VE.World1.FieldObjects.Contains(obj) ? AllEntities.Field1 : AllEntities.Field2;
                // The field offset is removed from X and Z; height and rotations are copied
                // unchanged.
                obj.CX = en.Position.X - field.Position.X;
                obj.CV = en.Position.Y;
                obj.CY = en.Position.Z - field.Position.Z;
                obj.rX = en.Rotation.X;
                obj.Rot = en.Rotation.Y;
                obj.rZ = en.Rotation.Z;
            }
        }

        private void lb_GameVirtual_Click(object sender, EventArgs e)
        {
            GameInfo.bCoSpaceGame = false;
            // A virtual game uses World1 when the platform has it, otherwise World2.
            GameInfo.World = RscSYS.curPltfm.bHasWorld1 ? GameWorld.World1 : GameWorld.World2;
            UpdateLable(lb_GameVirtual, true);
            UpdateLable(lb_GameCoSpace, false);
        }

        private void pB_GamePlay_Click(object sender, EventArgs e)
        {
            if (pB_GamePlay.Enabled)
                PlayGame();
        }

        private void pB_GamePause_Click(object sender, EventArgs e)
        {
            if (pB_GamePause.Enabled)
                PauseGame();
            // Buttons are refreshed after the pause so Play and Stop reflect it.
            UpdateButtons();
        }

        private void pB_GameStop_Click(object sender, EventArgs e)
        {
            if (pB_GameStop.Enabled)
                StopGame();
        }

        private void pB_GameReset_Click(object sender, EventArgs e)
        {
            if (pB_GameReset.Enabled)
                ResetGame();
        }

        private void lb_GamePenalty_Click(object sender, EventArgs e)
        {
            // Referee penalties apply only while a world is running.
            if (GameInfo.game_state != GameState.World1 && GameInfo.game_state != GameState.World2)
                return;
            // Only a selected virtual blue or red robot can be penalised; PenaltyTime is passed by
            // ref so the timer is written straight into GameInfo.
            if (AllEntities.SelectedRobot == AllEntities.Virtual_Blue)
                PanaltyRobot(AllEntities.Virtual_Blue, RobotID.Blue1, ref GameInfo.BlueTeam.RobA.PenaltyTime, "Referee");
            else if (AllEntities.SelectedRobot == AllEntities.Virtual_Red)
                PanaltyRobot(AllEntities.Virtual_Red, RobotID.Red1, ref GameInfo.RedTeam.RobA.PenaltyTime, "Referee");
        }

        private void lb_GameCoSpace_Click(object sender, EventArgs e)
        {
            GameInfo.bCoSpaceGame = true;
            // A CoSpace game always runs in World2.
            GameInfo.World = GameWorld.World2;
            UpdateLable(lb_GameCoSpace, true);
            UpdateLable(lb_GameVirtual, false);
        }
    }
}
