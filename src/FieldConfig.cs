/*
 * Gathers the file names that make up a field (design, background, object box, trap, special zone
 * and swampland files) with a list of EnvObjPara placed in it, in a form that property grids and
 * XML serialization can use. Every file property setter stores the name as returned by
 * CSF.GetShortFile with CSFolder.Object, so the getters return that form and not the raw path. The
 * two nested FileNameEditor subclasses set up the open-file dialog shown when a file name is
 * edited: one limits it to pictures, the other to field design files.
 */
using System;
using System.ComponentModel;
using CS.Base.Doc;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using ZALVETIA.Rescue.Lib;

namespace ZALVETIA.Rescue
{
    public class FieldConfig
    {
        private string _FieldDesignFile;
        private string _BackgroudFile;
        private string _ObjectBoxFile;
        private string _TrapFile;
        private string _SpecialZoneFile;
        private string _SwamplandFile;

        /// <summary>
        /// get and set the Field Design File
        /// </summary>
        [Category( "Basic" )]
        [Description( "The Field Design File" )]
        public string FieldDesignFile
        {
            get
            {
                return _FieldDesignFile;
            }
            set
            {
                // All six file setters use this same CSF.GetShortFile call with CSFolder.Object,
                // so every one of them stores its value in the same form.
                _FieldDesignFile = CSF.GetShortFile( value, CSFolder.Object );
            }
        }

        /// <summary>
        /// get and set the Field Background File
        /// </summary>
        [Category( "Basic" )]
        [Description( "The Field Background File" )]
        public string BackgroudFile
        {
            get
            {
                return _BackgroudFile;
            }
            set
            {
                _BackgroudFile = CSF.GetShortFile( value, CSFolder.Object );
            }
        }

        /// <summary>
        /// get and set the Object Box Design File
        /// </summary>
        [Category( "Basic" )]
        [Description( "The Object Box Design File" )]
        public string ObjectBoxFile
        {
            get
            {
                return _ObjectBoxFile;
            }
            set
            {
                _ObjectBoxFile = CSF.GetShortFile( value, CSFolder.Object );
            }
        }

        /// <summary>
        /// get and set the Trap Design File
        /// </summary>
        [Category( "Basic" )]
        [Description( "The Trap Design File" )]
        public string TrapFile
        {
            get
            {
                return _TrapFile;
            }
            set
            {
                _TrapFile = CSF.GetShortFile( value, CSFolder.Object );
            }
        }

        /// <summary>
        /// get and set the Special Zone Design File
        /// </summary>
        [Category( "Basic" )]
        [Description( "The Special Zone Design File" )]
        public string SpecialZoneFile
        {
            get
            {
                return _SpecialZoneFile;
            }
            set
            {
                _SpecialZoneFile = CSF.GetShortFile( value, CSFolder.Object );
            }
        }

        /// <summary>
        /// get and set the Swampland Design File
        /// </summary>
        [Category( "Basic" )]
        [Description( "The Swampland Design File" )]
        public string SwamplandFile
        {
            get
            {
                return _SwamplandFile;
            }
            set
            {
                _SwamplandFile = CSF.GetShortFile( value, CSFolder.Object );
            }
        }
        private List<EnvObjPara> _EnvObjs = new List<EnvObjPara>();

        /// <summary>
        /// get objects
        /// </summary>
        [XmlArray( "EnvObjs" )]
        [XmlArrayItem( "EnvObj", typeof( EnvObjPara ) )]
        public List<EnvObjPara> EnvObjs
        {
            get
            {
                return _EnvObjs;
            }
            set
            {
                // Replaces the whole list. The XmlArray attributes make it read and written as an
                // EnvObjs element holding EnvObj items.
                _EnvObjs = value;
            }
        }

        /// <summary>
        /// file name editor for picture files
        /// </summary>
        internal class PictureFileNameEditor : FileNameEditor
        {
            /// <summary>
            /// To initial Dialog
            /// </summary>
            /// <param name="openFileDialog"></param>
            protected override void InitializeDialog( OpenFileDialog openFileDialog )
            {
                // The base setup runs first so that the settings below replace its defaults
                // instead of being overwritten by them.
                base.InitializeDialog( openFileDialog );
                // Filter text takes the form description|patterns, with the patterns split by
                // semicolons, so this one entry matches png, bmp and jpg files.
                openFileDialog.Filter = "Picture File(*.png,*.bmp,*.jpg)|*.png;*.bmp;*.jpg;";
                openFileDialog.Title = "Open";
                // The dialog refuses a name that is not an existing file, and Multiselect set to
                // false allows only one file.
                openFileDialog.CheckFileExists = true;
                openFileDialog.Multiselect = false;
                // Restores the process's current directory after the dialog closes, so picking a
                // file does not change where relative paths are resolved.
                openFileDialog.RestoreDirectory = true;
            }
        }

        /// <summary>
        /// file name editor for field design file
        /// </summary>
        internal class FieldDesignFileNameEditor : FileNameEditor
        {
            /// <summary>
            /// To initial Dialog
            /// </summary>
            /// <param name="openFileDialog"></param>
            protected override void InitializeDialog( OpenFileDialog openFileDialog )
            {
                base.InitializeDialog( openFileDialog );
                // A single filter entry covers both .fd and .fdd files; the remaining settings
                // match the picture editor.
                openFileDialog.Filter = "Field Design File|*.fd;*.fdd;";
                openFileDialog.Title = "Open";
                openFileDialog.CheckFileExists = true;
                openFileDialog.Multiselect = false;
                openFileDialog.RestoreDirectory = true;
            }
        }
    }
}
