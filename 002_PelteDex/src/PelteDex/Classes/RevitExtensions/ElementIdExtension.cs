using Autodesk.Revit.DB;

namespace PelteDex.Classes.RevitExtensions
{
    public static class ElementIdExtension
    {

        /// <summary>
        /// Gets the value of the specified ElementId.
        /// </summary>
        /// <param name="elementId">The ElementId for which to get the value.</param>
        /// <returns>The value of the specified ElementId.</returns>
        public static long GetValue(this ElementId elementId)
        {
            // Returns the 64-bit id that GetCollisionIds compares against parsed comment numbers.
            return elementId.Value;
        }

    }
}
