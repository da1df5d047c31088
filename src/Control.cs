/*
 * Describes 3D objects placed in a virtual field and lets them be edited and copied. MyVector6
 * stores a position and a rotation as six floats. EnvObjPara ties an object file name to such a
 * pose, a transparency flag and a Guid. EnvCFG keeps a list of EnvObjPara that XML serialization
 * writes as EnvObjParas/EnvObjPara elements. The Category and Description attributes group and
 * label the properties in a property grid, and both Clone methods give copies whose poses are
 * separate objects, so moving a copy does not move its source.
 */
using System;
using System.ComponentModel;
using CS.Base.Doc;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Windows.Forms.Design;
using System.Windows.Forms;

namespace ZALVETIA.Rescue
{
    #region RCJ 3D Virtual Field Configuration
    [Serializable]
    public class MyVector6
    {
        private float _X;
        private float _Y;
        private float _Z;
        private float _rX;
        private float _rY;
        private float _rZ;
        
        public MyVector6( float x, float y, float z, float rx, float ry, float rz )
        {
            this._X = x;
            this._Y = y;
            this._Z = z;
            this._rX = rx;
            this._rY = ry;
            this._rZ = rz;
        }

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to build the object before it
        /// fills the properties. All six values start at zero.
        /// </summary>
        public MyVector6()
        {
            _X = 0;
            _Y = 0;
            _Z = 0;
            _rX = 0;
            _rY = 0;
            _rZ = 0;
        }

        /// <summary>
        /// get and set the X value
        /// </summary>
        [Category( "Basic" )]
        [Description( "The X value of position" )]
        public float X
        {
            get
            {
                return _X;
            }
            set
            {
                 _X = value;
            }
        }

        /// <summary>
        /// get and set the Y value
        /// </summary>
        [Category( "Basic" )]
        [Description( "The Y value of position" )]
        public float Y
        {
            get
            {
                return _Y;
            }
            set
            {
                _Y = value;
            }
        }

        /// <summary>
        /// get and set the Z value
        /// </summary>
        [Category( "Basic" )]
        [Description( "The Z value of position" )]
        public float Z
        {
            get
            {
                return _Z;
            }
            set
            {
                _Z = value;
            }
        }

        /// <summary>
        /// get and set the rX value
        /// </summary>
        [Category( "Basic" )]
        [Description( "The rotation X value of position" )]
        public float rX
        {
            get
            {
                return _rX;
            }
            set
            {
                _rX = value;
            }
        }

        /// <summary>
        /// get and set the rY value
        /// </summary>
        [Category( "Basic" )]
        [Description( "The rotation Y value of position" )]
        public float rY
        {
            get
            {
                return _rY;
            }
            set
            {
                _rY = value;
            }
        }

        /// <summary>
        /// get and set the rZ value
        /// </summary>
        [Category( "Basic" )]
        [Description( "The rotation Z value of position" )]
        public float rZ
        {
            get
            {
                return _rZ;
            }
            set
            {
                _rZ = value;
            }
        }

        public override string ToString()
        {
            // Numbers use the current culture's format. For example, X=1, Y=2, rZ=90 and the rest
            // zero gives (X:1,Y:2,Z:0,rX:0,rY:0,rZ:90).
            return "(X:" + X.ToString() + ",Y:" + Y.ToString() + ",Z:" + Z.ToString() + ",rX:" + rX.ToString() + ",rY:" + rY.ToString() + ",rZ:" + rZ.ToString() + ")";
        }
    }

    [Serializable]
    public class EnvObjPara : ICloneable
    {
        String _ObjFile;

        MyVector6 _Pose = new MyVector6();

        bool _bTransparent = false;

        /// <summary>
        /// Each new instance gets a fresh Guid here, which Clone and the MyID setter then
        /// overwrite.
        /// </summary>
        Guid _MyID = Guid.NewGuid();
        /// <summary>
        /// get and set the 3d obj file or track
        /// </summary>
        [Category( "Basic" )]
        [Description( "The 3d obj file of the track" )]
        public String ObjFile
        {
            get
            {
                return _ObjFile;
            }
            set
            {
                // Stores what CSF.GetShortFile returns for the value and CSFolder.Object rather
                // than the string as given, so the getter can return something different from what
                // was set.
                _ObjFile = CSF.GetShortFile( value, CSFolder.Object );
            }
        }

        /// <summary>
        /// get and set the Pose
        /// </summary>
        [Category( "Basic" )]
        [Description( "Starting Position of Blue Robot" )]
        public MyVector6 Pose
        {
            get
            {
                return _Pose;
            }
            set
            {
                _Pose = value;
            }
        }

        /// <summary>
        /// Whether the Object will be transparent in display.
        /// </summary>
        [Category( "Basic" )]
        [Description( "Transparent" )]
        public bool bTransparent
        {
            get
            {
                return _bTransparent;
            }
            set
            {
                _bTransparent = value;
            }
        }

        /// <summary>
        /// Object's ID
        /// </summary>
        [Category( "Basic" )]
        [Description( "Object ID" )]
        public Guid MyID
        {
            get
            {
                return _MyID;
            }
            set
            {
                _MyID = value;
            }
        }

        public object Clone()
        {
            EnvObjPara eop = new EnvObjPara();
            // This goes through the ObjFile setter, so the stored name is passed through
            // CSF.GetShortFile once more.
            eop.ObjFile = this._ObjFile;
            // A new MyVector6 is built instead of sharing the reference, so changing the clone's
            // pose leaves this object's pose alone.
            eop.Pose = new MyVector6( this._Pose.X, this._Pose.Y, this._Pose.Z, this._Pose.rX, this._Pose.rY, this._Pose.rZ );
            eop.bTransparent = this._bTransparent;
            // The ID is copied, so a clone has the same Guid as its source rather than the one
            // made by its field initializer.
            eop.MyID = this._MyID;
            return eop;
        }

        public override string ToString()
        {
            // Returns null when no object file has been set.
            return _ObjFile;
        }
    }

    [Serializable]
    public class EnvCFG
    {
        private List<EnvObjPara> _Objects = new List<EnvObjPara>();

        /// <summary>
        /// get objects
        /// </summary>
        [XmlArray( "EnvObjParas" )]
        [XmlArrayItem( "EnvObjPara", typeof( EnvObjPara ) )]
        public List<EnvObjPara> Objects
        {
            get
            {
                return _Objects;
            }
            set
            {
                // Replaces the list reference. Setting null makes Clone throw a
                // NullReferenceException when it enumerates the list.
                _Objects = value;
            }
        }
        public object Clone()
        {
            EnvCFG c = new EnvCFG();
            // Each element is cloned through EnvObjPara.Clone, giving a deep copy of the list that
            // keeps the same order and IDs.
            foreach (EnvObjPara eop in _Objects)
                c.Objects.Add( (EnvObjPara)eop.Clone() );
            return c;
        }
    }
    #endregion
}
