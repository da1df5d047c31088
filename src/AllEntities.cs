/*
 * Shared static state for the program: a view updater, a virtual and a real robot for blue and
 * red, the selected robot, two fields with their bitmaps and a current field, plus entity and
 * agent lists. Every reference starts null, so readers must run after assignment.
 */
using System.Collections.Generic;
using System.Drawing;
using ZALVETIA.Rescue.Lib;


namespace ZALVETIA.Rescue
{
    public static class AllEntities
    {


        #region Entities
        
        public static ViewUpdateEntity ViewUpdater = null;

        public static DIY_WheelWithArm_RobotEntity Virtual_Blue = null;
        public static WheelBot_Real Real_Blue = null;

        public static DIY_WheelWithArm_RobotEntity Virtual_Red = null;
        public static WheelBot_Real Real_Red = null;


        public static CLR_Entity SelectedRobot = null;
        
        public static FieldDesigner Field1 = null;
        public static FieldDesigner Field2 = null;
        public static FieldDesigner CurField = null;

        public static Bitmap FieldMap1 = null;
        public static Bitmap FieldMap2 = null;

        #endregion



        /// <summary>
        /// Starts as an empty list, not null, so it can be iterated before anything is added.
        /// </summary>
        public static List<CLR_Entity> EnObjs = new List<CLR_Entity>();
        public static List<IAgent> IAgents = new List<IAgent>();

       



    }
}
