using System.Collections.Generic;

namespace CS.Base.RobotDesign
{
    public enum COMPONENT_ENUM
    {
        None = 0,
        Chassis = 1,
        LeftWheel = 2,
        RightWheel = 3,
        CasterWheel = 4,
        Arm = 5,
        Gripper = 6,
        Controller = 7,
        Battery = 8,
        FrontCamera = 9,

        UltrasonicFront = 25,
        UltrasonicLeft = 26,
        UltrasonicRight = 27,
        ColorLeftR = 28,
        ColorLeftG = 29,
        ColorLeftB = 30,
        ColorRightR = 31,
        ColorRightG = 32,
        ColorRightB = 33,
        Compass = 34,
        GPSX = 35,
        GPSY = 36,
        SuperObjX = 37,
        SuperObjY = 38,
        RescueRFID = 39,
        KickingFlag = 40,
    }

    public class RE_Component
    {
        public RE_Component()
        {
            PictureFile = "";
            Name1 = "";
        }

        public string PictureFile { get; set; }

        public COMPONENT_ENUM Component { get; set; }

        public string Name1 { get; set; }

        public int Min { get; set; }

        public int Max { get; set; }
    }

    public class RE_Interface
    {
        public RE_Interface()
        {
            Components = new List<RE_Component>();
        }

        public List<RE_Component> Components { get; set; }
    }

    public static class DIY_Helper
    {
        public static RE_Component FindComponent(RE_Interface reif, COMPONENT_ENUM c)
        {
            if (reif == null || reif.Components == null)
            {
                return null;
            }
            foreach (RE_Component component in reif.Components)
            {
                if (component != null && component.Component == c)
                {
                    return component;
                }
            }
            return null;
        }
    }
}
