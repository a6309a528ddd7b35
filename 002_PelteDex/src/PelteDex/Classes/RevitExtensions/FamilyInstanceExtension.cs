using Autodesk.Revit.DB;

namespace PelteDex.Classes.RevitExtensions
{
    /// <summary>
    /// General extensions of the Autodesk.Revit.DB.FamilyInstance class.
    /// </summary>
    public static class FamilyInstanceExtension
    {
        /// <summary>
        /// Returns the name parameter of the Autodesk.Revit.DB.FamilyInstance object.
        /// </summary>
        /// <param name="FamilyInstance"></param>
        /// <returns></returns>
        public static Parameter GetNameParameter( this FamilyInstance FamilyInstance )
        {
            // Returns the first parameter found in the order "Camera Name", "Title", "Описание",
            // or null when the instance has none of them.
            Parameter _return = null;
            Parameter par1 = FamilyInstance.LookupParameter( "Camera Name" );
            Parameter par2 = FamilyInstance.LookupParameter( "Title" );
            Parameter par3 = FamilyInstance.LookupParameter( "Описание" );

            // The order of the checks sets precedence: an instance that carries several of these
            // names always yields "Camera Name" first.
            if ( par1 != null )
                _return = par1;
            else if ( par2 != null )
                _return = par2;
            else if ( par3 != null )
                _return = par3;
            else
                _return = null;

            return _return;
        }

        /// <summary>
        /// Returns the camera name parameter of the Autodesk.Revit.DB.FamilyInstance object.
        /// </summary>
        /// <param name="FamilyInstance"></param>
        /// <returns></returns>
        public static Parameter GetCameraNameParameter( this FamilyInstance FamilyInstance )
        {
            // Only "Camera Name" is looked up here, with no fallback, so callers get null for
            // families that use only "Title" or "Описание".
            Parameter par1 = FamilyInstance.LookupParameter( "Camera Name" );

            Parameter _return = null;

            if ( par1 != null )
                _return = par1;
            else
                _return = null;

            return _return;
        }

        /// <summary>
        /// Returns the number parameter of the Autodesk.Revit.DB.FamilyInstance object.
        /// </summary>
        /// <param name="FamilyInstance"></param>
        /// <returns></returns>
        public static Parameter GetNumberParameter( this FamilyInstance FamilyInstance )
        {
            // Looks up "Number" first and falls back to "Номер"; returns null when neither exists
            // on the instance.
            Parameter par1 = FamilyInstance.LookupParameter( "Number" );
            Parameter par2 = FamilyInstance.LookupParameter( "Номер" );

            Parameter _return = null;

            if ( par1 != null )
                _return = par1;
            else if ( par2 != null )
                _return = par2;
            else
                _return = null;

            return _return;
        }

        /// <summary>
        /// Returns the number parameter of the Autodesk.Revit.DB.FamilyInstance object.
        /// </summary>
        /// <param name="FamilyInstance"></param>
        /// <returns></returns>
        public static Parameter GetCameraNumberParameter( this FamilyInstance FamilyInstance )
        {
            // Unlike GetNumberParameter, this has no "Номер" fallback and returns null when
            // "Number" is missing.
            Parameter par1 = FamilyInstance.LookupParameter( "Number" );

            Parameter _return = null;

            if ( par1 != null )
                _return = par1;
            else
                _return = null;

            return _return;
        }

        /// <summary>
        /// Returns the FOV parameter of the Autodesk.Revit.DB.FamilyInstance object.
        /// </summary>
        /// <param name="FamilyInstance"></param>
        /// <returns></returns>
        public static Parameter GetIDFOVParameter( this FamilyInstance FamilyInstance )
        {
            // LookupParameter matches by name, so a family whose parameter is spelled differently
            // yields null; callers must handle that.
            Parameter par1 = FamilyInstance.LookupParameter( "ID_FOV" );
            Parameter _return = null;

            if ( par1 != null )
                _return = par1;
            else
                _return = null;

            return _return;
        }

        /// <summary>
        /// Returns the FOV tilt parameter of the Autodesk.Revit.DB.FamilyInstance object.
        /// </summary>
        /// <param name="FamilyInstance"></param>
        /// <returns></returns>
        public static Parameter GetFOVTiltParameter( this FamilyInstance FamilyInstance )
        {
            // Returns null when the family has no "FOV_Tilt" parameter.
            Parameter par1 = FamilyInstance.LookupParameter( "FOV_Tilt" );
            Parameter _return = null;

            if ( par1 != null )
                _return = par1;
            else
                _return = null;

            return _return;
        }

        /// <summary>
        /// Returns the FOV pan parameter of the Autodesk.Revit.DB.FamilyInstance object.
        /// </summary>
        /// <param name="FamilyInstance"></param>
        /// <returns></returns>
        public static Parameter GetFOVPanParameter( this FamilyInstance FamilyInstance )
        {
            // Returns null when the family has no "FOV_Pan" parameter.
            Parameter par1 = FamilyInstance.LookupParameter( "FOV_Pan" );
            Parameter _return = null;

            if ( par1 != null )
                _return = par1;
            else
                _return = null;

            return _return;
        }
    }
}
