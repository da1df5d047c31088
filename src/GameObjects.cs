/*
 * Models the gems a robot is carrying, and the robots and teams in a game. GameRobot keeps a
 * private list of LoadGem entries that LoadOneGem adds one at a time. It reads that list to total
 * scores, count gems, look up a type by index, or work out a combined gem from red, green and blue
 * ones; ClearOnBotGems and both init methods empty it. GameTeam owns one GameRobot and a score,
 * and its Init also resets the robot, which is how GameInfo.InitGameInfo resets both teams'
 * robots.
 */
using System;
using System.Collections.Generic;
using ZALVETIA.Rescue.Lib;
using CS.Math3D;

namespace ZALVETIA.Rescue
{
    /// <summary>
    /// Load gem type, weight, reward
    /// </summary>
    struct LoadGem
    {
        /// <summary>
        /// GetSuperGem and GetGemType return a value outside the GemType members, (GemType)(-1),
        /// when they have no gem to report.
        /// </summary>
        public GemType type;
        public int score;
        public int reward;

        public LoadGem( GemType Gemtype, int LoadScore, int Reward )
        {
            this.type = Gemtype;
            this.score = LoadScore;
            this.reward = Reward;
        }
    }
    class GameRobot
    {
        List<LoadGem> OnBotGems = new List<LoadGem>();

        public Vector3 PosInFld1 = new Vector3( 0, 0, 0 );
        public Vector3 RotInFld1 = new Vector3( 0, 0, 0 );
        public Vector3 PosInFld2 = new Vector3( 0, 0, 0 );
        public Vector3 RotInFld2 = new Vector3( 0, 0, 0 );
        public string AIFile = string.Empty;
        public string ImageProcessFile = string.Empty;
        public int PenaltyTime = 0;
		public System.TimeSpan TeleportTime = new System.TimeSpan( 0 );
        

        public bool bInGame = false;
        public bool bTeleported = false;
        public DateTime LastReplace_Time = DateTime.Now;
        public bool bUnloadingGem = false;
        public string PreFoundGemName = "";

        public bool bInSwampland = false;
        /// <summary>
        /// Get the combined gem made of the red, green and blue gems on the robot
        /// </summary>
        /// <param name="robID"></param>
        /// <returns></returns>
        public LoadGem GetSuperGem( RobotID robID, out string GemSeq )
        {
            GemSeq = "";
            // Counts gems per type, indexed by the enum value. A gem whose type casts to a number
            // outside 0 to 7 would throw IndexOutOfRangeException here.
            int[] TypGemNum = new int[ 8 ];
            for (int i = 0; i < TypGemNum.Length; i++)
                TypGemNum[i] = 0;

            foreach (LoadGem g in OnBotGems)
            {
                TypGemNum[(int)g.type]++;
            }

            //Get Minimum number from red, green, blue gem
            int setCount = 2;
            if (setCount > TypGemNum[(int)GemType.REDGEM])
                setCount = TypGemNum[(int)GemType.REDGEM];
            if (setCount > TypGemNum[(int)GemType.GREENGEM])
                setCount = TypGemNum[(int)GemType.GREENGEM];
            if (setCount > TypGemNum[(int)GemType.BLUEGEM])
                setCount = TypGemNum[(int)GemType.BLUEGEM];

            // In World1 the combined value goes into reward with score 0; in any other state it
            // goes into score with reward 0. Only Blue1 and Red1 can get a gem in World1, and the
            // method never removes the used gems from the list.
            if (GameInfo.game_state == GameState.World1)
            {
                GemSeq = "RGB";
                //sequence is RED GREEN BLUE
                if (setCount == 1 && robID == RobotID.Blue1)
                    return new LoadGem( GemType.GREENSUPERGEM, 0, 90 );
                else if (setCount == 1 && robID == RobotID.Red1)
                    return new LoadGem( GemType.REDSUPERGEM, 0, 90 );
                else
                {
                    // This branch is reached both when setCount is 2 and when setCount is 1 for a
                    // robot other than Blue1 or Red1; the second case ends in the empty result
                    // below.
                    GemSeq = "RRGGBB";
                    if (setCount == 2 && robID == RobotID.Blue1)
                        return new LoadGem( GemType.GREENGEMS, 0, 180 );
                    else if (setCount == 2 && robID == RobotID.Red1)
                        return new LoadGem( GemType.REDGEMS, 0, 180 );
                    else
                    {
                        GemSeq = "";
                        return new LoadGem( (GemType)(-1), 0, 0 );
                    }
                }
            }
            else
            {
                if (setCount == 0)
                    return new LoadGem( (GemType)(-1), 0, 0 );
                else if (setCount == 2)
                {
                    GemSeq = "RRGGBB";
                    // Outside World1, any robot other than Blue1, not only Red1, gets REDGEMS for
                    // a count of 2.
                    if (robID == RobotID.Blue1)
                        return new LoadGem( GemType.GREENGEMS, 180, 0 );
                    else
                        return new LoadGem( GemType.REDGEMS, 180, 0 );
                }
                else
                {
                    // setCount is 1 here, so GemSeq is RGB rather than the RRGGBB used for a count
                    // of 2.
                    GemSeq = "RGB";
                    if (robID == RobotID.Blue1)
                    {
                        return new LoadGem( GemType.GREENSUPERGEM, 90, 0 );
                    }
                    else if (robID == RobotID.Red1)
                    {
                        return new LoadGem( GemType.REDSUPERGEM, 90, 0 );
                    }
                    else
                    {
                        GemSeq = "";
                        return new LoadGem( (GemType)(-1), 0, 0 );
                    }
                }
            }
        }

        /// <summary>
        /// Load a simple gem
        /// </summary>
        /// <param name="score"></param>
        /// <param name="type"></param>
        public void LoadOneGem(  int score, GemType type )
        {
            OnBotGems.Add( new LoadGem( type, score, 0 ) );
        }

        /// <summary>
        /// Clear the array that records how many and which kind of gems the robot currently carry on
        /// </summary>
        public void ClearOnBotGems()
        {
            OnBotGems.Clear();
        }

        /// <summary>
        /// Get the total score of the gems on the robot
        /// </summary>
        /// <returns></returns>
        public int GetTotalGemScore()
        {
            int score = 0;
            foreach (LoadGem g in OnBotGems)
                score += g.score;
            return score;
        }

        public int GetTotalGemNum()
        {
            return OnBotGems.Count;
        }

        /// <summary>
        /// Get the type of gem at the index of the gem array
        /// </summary>
        /// <param name="idx"></param>
        /// <returns></returns>
        public GemType GetGemType( int idx )
        {
            if (idx < OnBotGems.Count && idx >= 0)
                return OnBotGems[idx].type;
            // An out-of-range index, including a negative one, yields (GemType)(-1) instead of
            // throwing.
            return (GemType)( -1 );
        }

        /// <summary>
        /// Init one game robot
        /// </summary>
        public void InitForVirtualGame()
        {
            // Unlike Init, this leaves TeleportTime, bTeleported and bInGame as they are.
            OnBotGems.Clear();
            PenaltyTime = 0;
            PreFoundGemName = "";
            bUnloadingGem = false;
        }

        /// <summary>
        /// Full reset for a new game. Neither init method touches positions, rotations,
        /// bInSwampland or LastReplace_Time.
        /// </summary>
        public void Init()
        {
            OnBotGems.Clear();
            PenaltyTime = 0;
            TeleportTime = new TimeSpan( 0 );
            bTeleported = false;
            bInGame = true;
			PreFoundGemName="";
            bUnloadingGem = false;
        }

    }
    class GameTeam
    {
        public int Score=0;
        public GameRobot RobA = new GameRobot();
        public string Name = "CoSpace Team";
        public bool bQuit = false;


        public void Init()
        {
            RobA.Init();
            bQuit = false;
            // Each team starts at 100 after Init, although the field initializer gives 0 before
            // that.
            Score = 100;
        }
    }
}
