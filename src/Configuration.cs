/*
 * Holds plain settings as public fields: the chosen map, category and bot type, the user type, the
 * paths of several field and data files, and gem and competition-duration options. FieldFile
 * describes one selectable field file and picks the text it shows in a list. The duration fields
 * start at 5, 2 and 3, the same defaults as the GameInfo fields of the same names.
 */
using System;
using System.ComponentModel;
using CS.Base.Doc;
using System.Xml.Serialization;
using System.Windows.Forms.Design;
using System.Windows.Forms;


namespace ZALVETIA.Rescue
{
    public class Configuration
    {
        public string Version;

        public RED_StateMachine.MapVersion MapVersion;
        public bool bMultiShape;
        public RED_StateMachine.CSCategory Category;
        public RED_StateMachine.CsBotType BotType;
        public bool bRememberMe = false;

        public RED_StateMachine.RSUserType User = RED_StateMachine.RSUserType.Normal;

        public string CsBot_RDI_File;
        public string CsBot_BotNRoll_RDI_File;
        public string RDI_File;
        public string RealField_File;
        public string Primary_RealField_File;
        public string Secondary_RealField_File;
        public string VirtualField_File;
        public string Primary_VirtualField_File;
        public string Secondary_VirtualField_File;
        public FieldFile fieldFile;


        public int MovingObjectInWorld2 = 2;
        public int SelectField = 0;
        public bool bRegenrateGem = false;
        public bool bRandomPlaceGem = false;
        public bool bStoppedWhenCollectedAllGem = false;
        public bool bSetCompetitionDuration =false;
        public int CompetitionDuration_CS = 5;
        public int CompetitionDuration_CS_Diff = 2;
        public int CompetitionDuration_VR = 3;
    }

    public class FieldFile
    {
        public string Password;
        public string FileFullName;
        public string FileName;
        public string DisplayName;
        public RED_StateMachine.CSCategory Category;
        public int DL_Year;
        public int DL_Day;
        public int DL_Month;

        public long FileLength;

        /// <summary>
        /// Private switch that only ShowDispname sets. It decides whether ToString uses DisplayName
        /// or FileName.
        /// </summary>
        bool bShowDispName = false;
        public void ShowDispname( bool bSHow )
        {
            bShowDispName = bSHow;
        }

        public override string ToString()
        {
            string s = FileName;
            if (bShowDispName)
                s = DisplayName;
            // There is no fallback to the other name: with the flag on and DisplayName empty, the
            // type name from object.ToString is returned even if FileName is set.
            if (s == null || s == "")
                return base.ToString();
            return s;
        }
    }


}
