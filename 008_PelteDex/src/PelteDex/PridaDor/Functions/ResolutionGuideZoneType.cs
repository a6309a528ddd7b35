/*
 * Two plain enums: PIType with four named kinds plus Unknown, and ResolutionGuideZoneType with
 * nine zone kinds.
 */
namespace PelteDex.PridaDor.Functions
{
    /// <summary>
    /// Unknown is declared last, so its underlying value is 4.
    /// </summary>
    public enum PIType
    {
        Obstacle,
        SubZone,
        ResolutionGuide,
        FieldOfView,
        Unknown

    }
    public enum ResolutionGuideZoneType
    {
        DeadZone,
        UserDefined,
        Identify,
        Recognize,
        Observe,
        Detect, 
        BehindWindow,
        Max,
        FOVDistanceToObject
      
    }
}
