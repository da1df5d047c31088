/*
 * Declares small data holders nested in RCJ_ControlForm: a log kept as a list of lines, the state
 * kept about a gem, the layout and value of one sensor display, and an information line tagged
 * with a robot. It also declares the enums that choose the sensor drawing style, the team and the
 * field kind.
 */
using System.Collections.Generic;
using System.Drawing;

using ZALVETIA.Rescue;
using ZALVETIA.Rescue.Lib;
using CS.Base.Doc;
using CS.Math3D;

namespace ZALVETIA.Rescue
{
    public partial class RCJ_ControlForm
    {
        public class CompetitionLog
        {
            public List<string> Log = new List<string>();
        }
        public class AIGemInfo
        {
            public ZALVETIA.Rescue.Lib.RE_GEM gem;
            /// <summary>
            /// Starts at (1000, 1, 1000), with OriginScore 0 and FID Backup, until it is set.
            /// </summary>
            public Vector3 OriginPos = new Vector3( 1000, 1, 1000 );
            public int OriginScore = 0;
            public int score;
            public GemType type;
            public FieldID FID = FieldID.Backup;
        }

        /// <summary>
        /// Private to RCJ_ControlForm, unlike the other classes here; Img starts as null.
        /// </summary>
        private class SensorDrawingInfo
        {
            public Image Img = null;
            public Point ImgPos = new Point( 0, 0 );
            public Point labelPos = new Point( 0, 0 );
            public Point BarPos = new Point( 0, 0 );
            public string SensorName;
            /// <summary>
            /// Min, Max and Value are integers that start at 0, and DrawType selects ProgressBar or
            /// ColorBar.
            /// </summary>
            public int Min = 0;
            public int Max = 0;
            public int Value = 0;
            public SensorDrawingType DrawType;
            public bool Enable = true;
            public Color FillColor = Color.White;
            public Brush TextBrush = Brushes.White;
            public bool bSteadyColor = false;
        }

        public struct SBInfoItem
        {
            public RobotID robID;
            public string ShowInfo;

            /// <summary>
            /// Sidebox information item
            /// </summary>
            /// <param name="rID">RobotID of the information item</param>
            /// <param name="sw_info">information text of the sidebox</param>
            public SBInfoItem( RobotID rID, string sw_info )
            {
                // Both fields are assigned because a C# struct constructor must set every field
                // before it returns.
                this.robID = rID;
                this.ShowInfo = sw_info;
            }
        }

        enum SensorDrawingType
        {
            ProgressBar,
            ColorBar,
        }

        enum TeamID
        {
            BlueTeam,
            RedTeam,
        }
        public enum FieldID
        {
            Backup,
            Real,
            Virtual, 
        }
    }

}
