/*
 * Keeps the game's shared state in static fields that any code can read and write: game state,
 * timing, the world, two teams, gem limits per field and competition durations.
 */
using System;
using ZALVETIA.Rescue.Lib;

namespace ZALVETIA.Rescue
{
    static class GameInfo
    {
        public static bool bCoSpaceGame = false;
        public static GameWorld World;
        public static GameTeam BlueTeam = new GameTeam();
        public static GameTeam RedTeam = new GameTeam();
        public static int MaxGemNum_FieldA = 24;
        public static int MaxGemNum_FieldB = 48;
        public static GameState game_state = GameState.Ready;
        public static TimeSpan elapse_time = new TimeSpan(0);
        public static DateTime GameStart_time = DateTime.Now;

        public static int CompetitionDuration_CS = 5;
        public static int CompetitionDuration_CS_Diff = 2;
        public static int CompetitionDuration_VR = 3;

        public static void InitGameInfo()
        {
            game_state = GameState.Ready;
            GameStart_time = DateTime.Now;
            // Subtracting two DateTime.Now reads gives a span of about zero. World and the
            // duration and gem fields are not reset here.
            elapse_time = DateTime.Now - DateTime.Now;
            BlueTeam.Init();
            RedTeam.Init();

        }
    }
}
