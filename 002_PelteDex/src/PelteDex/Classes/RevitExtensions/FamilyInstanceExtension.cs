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
            Parameter cameraNameParam = FamilyInstance.LookupParameter( "Camera Name" );
            Parameter titleParam = FamilyInstance.LookupParameter( "Title" );
            Parameter descriptionParam = FamilyInstance.LookupParameter( "Описание" );

            // The order of the checks sets precedence: an instance that carries several of these
            // names always yields "Camera Name" first.
            if ( cameraNameParam != null )
                _return = cameraNameParam;
            else if ( titleParam != null )
                _return = titleParam;
            else if ( descriptionParam != null )
                _return = descriptionParam;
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
            Parameter cameraNameParam = FamilyInstance.LookupParameter( "Camera Name" );

            Parameter _return = null;

            if ( cameraNameParam != null )
                _return = cameraNameParam;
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
            Parameter numberParam = FamilyInstance.LookupParameter( "Number" );
            Parameter localizedNumberParam = FamilyInstance.LookupParameter( "Номер" );

            Parameter _return = null;

            if ( numberParam != null )
                _return = numberParam;
            else if ( localizedNumberParam != null )
                _return = localizedNumberParam;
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
            Parameter numberParam = FamilyInstance.LookupParameter( "Number" );

            Parameter _return = null;

            if ( numberParam != null )
                _return = numberParam;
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
            Parameter idFovParam = FamilyInstance.LookupParameter( "ID_FOV" );
            Parameter _return = null;

            if ( idFovParam != null )
                _return = idFovParam;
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
            Parameter fovTiltParam = FamilyInstance.LookupParameter( "FOV_Tilt" );
            Parameter _return = null;

            if ( fovTiltParam != null )
                _return = fovTiltParam;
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
            Parameter fovPanParam = FamilyInstance.LookupParameter( "FOV_Pan" );
            Parameter _return = null;

            if ( fovPanParam != null )
                _return = fovPanParam;
            else
                _return = null;

            return _return;
        }
    }
}
