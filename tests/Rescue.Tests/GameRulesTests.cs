/*
 * Checks the second field's map queries, the rules that combine gems into super gems, and the
 * control form's gem scoring, without the running program. LoadField2 unpacks the RWA map archive
 * into a temporary folder, builds a FieldDesigner from its XML and bitmap layers, places it at Z
 * 10 and deletes the folder. The scoring test installs that field and two virtual robots into
 * static state, builds its own RCJ_ControlForm, and calls the form's private handlers by
 * reflection. The argument arrays passed to those handlers have their by-ref slots updated and
 * reused across calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CLR;
using CS.Base.Doc;
using CS.Math3D;
using ZALVETIA.Rescue.Lib;
using Xunit;

namespace ZALVETIA.Rescue.Tests
{
    public class GameRulesTests
    {
        static FieldDesigner LoadField2()
        {
            // The GUID-named folder keeps runs from sharing files, and the trailing slash is
            // needed because the paths below are built by plain concatenation.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()) + "/";
            Archive.UnZipFolder(CSF.Get(CSFolder.CLR_DataFolder) + "RWA\\Map1.CFA", dir, Archive.GetMap());
            Map.VirtualEnv ve = (Map.VirtualEnv)Archive.Load_XMLObj(dir + "Field.FD", typeof(Map.VirtualEnv));
            FieldDesigner field = new FieldDesigner();
            field.LoadField2016(ref ve.World2, false);
            // The tests query the zone layers after the folder is deleted, so these bitmaps have
            // to be fully read here.
            field.InitFieldMapInfo(dir + "FieldB/ObjectBox.bmp", dir + "FieldB/Trap.bmp", dir + "FieldB/SpecialZone.bmp", dir + "FieldB/SwampLand.bmp", dir + "FieldB/Obstacle.bmp", null);
            // The scoring test poses the robot at Z values just above 10, such as 10.0033 with X
            // 0.85, which it expects to be inside a trap.
            field.Position = new Vector3(0, 0, 10);
            field.ID = 2;
            Directory.Delete(dir, true);
            return field;
        }

        /// <summary>
        /// Coordinates are X and Z on the field plane. At X 1.19 a point counts as outside only
        /// when the frame is included, while (1.21, -0.95) is outside even without it.
        /// </summary>
        [Fact]
        public void Zones_are_found_where_the_map_paints_them()
        {
            FieldDesigner field = LoadField2();
            Assert.Equal(Map.FieldObjectType.UnLoadBox, field.IsInObjectBox(0f, 0.725f));
            Assert.Equal(Map.FieldObjectType.UnLoadZone, field.IsInObjectBox(0f, 0.6f));
            Assert.Equal(Map.FieldObjectType.None, field.IsInObjectBox(0f, 0f));
            Assert.True(field.IsInTrap(0.85f, 0.05f));
            Assert.False(field.IsInTrap(-0.85f, 0.05f));
            Assert.True(field.IsInSwampLand(-0.85f, 0f));
            Assert.False(field.IsInBlindArea(0f, -0.6f));
            Assert.False(field.IsOutField_WithFrame(1.1f, 0f));
            Assert.True(field.IsOutField_WithFrame(1.19f, 0f));
            Assert.False(field.IsOutField_NoFrame(1.19f, 0f));
            Assert.True(field.IsOutField_NoFrame(1.21f, -0.95f));

            // Given a point in a trap and one occupied spot, the placement must leave the trap,
            // lie at least 0.15 from the occupied spot in X or Z, and keep the input Y of 0.06.
            Vector3 placed = field.FindNearestPoint_ForPlacing(new Vector3(0.85f, 0.06f, 0.05f), new List<Vector3> { new Vector3(0.7f, 0f, 0.05f) });
            Assert.False(field.IsInTrap(placed.X, placed.Z));
            Assert.True(Math.Abs(placed.X - 0.7f) >= 0.15f || Math.Abs(placed.Z - 0.05f) >= 0.15f);
            Assert.Equal(0.06f, placed.Y);
        }

        /// <summary>
        /// Gems loaded as R, G, B, R give Blue1 a Super_Copper worth 90 with sequence "RGB", and
        /// give Red1 a Super_Silver.
        /// </summary>
        [Fact]
        public void Super_gems_follow_the_sets_of_red_green_and_blue_gems()
        {
            GameInfo.game_state = GameState.World2;
            GameRobot robot = new GameRobot();
            foreach (GemType t in new[] { GemType.REDGEM, GemType.GREENGEM, GemType.BLUEGEM, GemType.REDGEM })
                robot.LoadOneGem(10, t);
            string seq;
            LoadGem blue = robot.GetSuperGem(RobotID.Blue1, out seq);
            Assert.Equal(GemType.Super_Copper, blue.type);
            Assert.Equal(90, blue.score);
            Assert.Equal("RGB", seq);
            Assert.Equal(GemType.Super_Silver, robot.GetSuperGem(RobotID.Red1, out seq).type);
            foreach (GemType t in new[] { GemType.GREENGEM, GemType.BLUEGEM, GemType.Super_Diamond })
                robot.LoadOneGem(10, t);
            // Adding G, B and a Super_Diamond makes two full sets, so Red1 now gets REDGEMS with
            // "RRGGBB". After clearing, the type comes back as -1.
            Assert.Equal(GemType.REDGEMS, robot.GetSuperGem(RobotID.Red1, out seq).type);
            Assert.Equal("RRGGBB", seq);
            robot.ClearOnBotGems();
            Assert.Equal((GemType)(-1), robot.GetSuperGem(RobotID.Blue1, out seq).type);
        }

        [Fact]
        public void A_found_gem_scores_when_deposited_and_is_lost_in_a_trap()
        {
            RscSYS.Init("RSC", 1, true);
            RscSYS.curPltfm = RscSYS.getSI().platforms[0];
            GameInfo.game_state = GameState.World2;
            FieldDesigner field = LoadField2();
            AllEntities.Field2 = field;
            AllEntities.CurField = field;
            // The form is built with null arguments. Reflection reads its private All_AIGems list,
            // which the handlers below take gems from and add gems to.
            RCJ_ControlForm form = new RCJ_ControlForm(null, null);
            List<RCJ_ControlForm.AIGemInfo> gems = Ui.Field<List<RCJ_ControlForm.AIGemInfo>>(form, "All_AIGems");

            DIY_WheelWithArm_RobotEntity robot = new DIY_WheelWithArm_RobotEntity();
            AllEntities.Virtual_Blue = robot;
            AllEntities.Virtual_Red = new DIY_WheelWithArm_RobotEntity();
            // The red robot is parked at (1000, 0, 1000), far from every gem placed here.
            AllEntities.Virtual_Red.SetPose(new Vector3(1000, 0, 1000), new Vector3());
            GameRobot gir = new GameRobot();
            gir.LastReplace_Time = DateTime.Now.AddSeconds(-10);
            robot.SetPose(new Vector3(0.5f, 0, 10f), new Vector3());
            // Three coloured gems and one Super_Silver are placed at the robot's left unload
            // point, each worth 10.
            foreach (GemType t in new[] { GemType.REDGEM, GemType.GREENGEM, GemType.BLUEGEM, GemType.Super_Silver })
            {
                RE_GEM gem = new RE_GEM();
                gem.SetPose(robot.RulePos_Unload.Left_CS_Pos);
                gems.Add(new RCJ_ControlForm.AIGemInfo { gem = gem, score = 10, type = t });
            }
            // Slot 1 is the by-ref score, and it accumulates across the four calls. The final 30
            // and a count of 3 show that only the three coloured gems were taken.
            object[] args = { robot, 0, gir, RobotID.Blue1 };
            for (int i = 0; i < 4; i++)
                Ui.Call(form, "FoundTreasure", args);
            Assert.Equal(30, (int)args[1]);
            Assert.Equal(3, gir.GetTotalGemNum());

            robot.SetPose(new Vector3(0f, 0, 10.678f), new Vector3());
            // At Z 10.678 the unload starts and sets bUnloadingGem. At Z 10.553,
            // UpdateUnLoadedScore then adds 30, empties the robot, and returns a Super_Copper
            // worth 90 to the gem list on the second field.
            Ui.Call(form, "UnloadTreasure", args);
            Assert.True(gir.bUnloadingGem);
            robot.SetPose(new Vector3(0f, 0, 10.553f), new Vector3());
            // This handler takes its score at index 2, not index 1 as the other handlers do.
            object[] unload = { robot, gir, 0, RobotID.Blue1 };
            Ui.Call(form, "UpdateUnLoadedScore", unload);
            Assert.Equal(30, (int)unload[2]);
            Assert.Equal(0, gir.GetTotalGemNum());
            Assert.True(gems.Exists(g => g.type == GemType.Super_Copper && g.score == 90 && g.gem.Position.Z > 9));

            gir.LoadOneGem(20, GemType.REDGEM);
            robot.SetPose(new Vector3(0.85f, 0, 10.0033f), new Vector3());
            object[] trap = { robot, 100, gir, RobotID.Blue1 };
            // A loaded 20-point red gem drops the score from 100 to 80 in the trap. The second
            // call leaves it at 80 because no gem is left to lose.
            Ui.Call(form, "TestingTrap", trap);
            Assert.Equal(80, (int)trap[1]);
            Ui.Call(form, "TestingTrap", trap);
            Assert.Equal(80, (int)trap[1]);
        }
    }
}
