using Autodesk.Revit.DB;

namespace PelteDex.Classes.RevitExtensions
{
    /// <summary>
    /// General extensions of the Autodesk.Revit.DB.FilledRegion class.
    /// </summary>
    public static class FilledRegionExtension
    {
        /// <summary>
        /// Sets the Autodesk.Revit.DB.GraphicsStyle of the enclosing boundaries of the Autodesk.Revit.DB.FilledRegion object.
        /// </summary>
        /// <param name="FilledRegion"></param>
        /// <param name="LineStyle"></param>
        public static void SetLineStyle( this FilledRegion FilledRegion, GraphicsStyle LineStyle )
        {
            // Any exception from SetLineStyleId is swallowed, so callers get no signal when the
            // style is not applied.
            try
            {
                // A null style leaves the current boundary style unchanged.
                if ( LineStyle != null )
                    FilledRegion.SetLineStyleId( LineStyle.Id );
            }
            catch
            {
                return;
            }
        }
    }
}
