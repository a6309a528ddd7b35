/*
 * Three JSON formatting options; None is value zero and so the default.
 */
using Autodesk.Revit.DB;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes
{
    public enum JsonFormat
    {
        None,
        Pretty,
        PrettyTabbed,
    }    
}
