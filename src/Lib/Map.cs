using System.Collections.Generic;
using CS.Math3D;

namespace ZALVETIA.Rescue.Map
{
    public enum FieldObjectType
    {
        OtherObject,
        Gem,
        UnLoadZone,
        UnLoadBox,
        Trap,
        SwampLand,
        BlindArea,
        None
    }

    public class EnvObjDesp
    {
        public int ID;
        public string ObjFile;
        public int AppearTime = -1;
        public int DisappearTime = -1;
    }

    public class FieldObject
    {
        public FieldObjectType ObjType;
        public int ObjID;
        public float CX;
        public float CV;
        public float CY;
        public float rX;
        public float Rot;
        public float rZ;
        public int Score;
        public int GemType;
    }

    public class VirtualWorld
    {
        public float Width;
        public float Depth;
        public int MaxLoadGem = 6;
        public Vector4 StartBlue;
        public Vector4 StartRed;
        public List<Vector4> TeleportBlue = new List<Vector4>();
        public List<Vector4> TeleportRed = new List<Vector4>();
        public List<FieldObject> FieldObjects = new List<FieldObject>();
    }

    public class VirtualEnv
    {
        public VirtualWorld World1 = new VirtualWorld();
        public VirtualWorld World2 = new VirtualWorld();
        public List<EnvObjDesp> Objects = new List<EnvObjDesp>();

        public EnvObjDesp GetObjDesp(int objID)
        {
            foreach (EnvObjDesp desp in Objects)
            {
                if (desp.ID == objID)
                {
                    return desp;
                }
            }
            throw new KeyNotFoundException("Field.FD has no object description with ID " + objID);
        }

        public string GetObj(int objID)
        {
            return GetObjDesp(objID).ObjFile;
        }
    }
}
