/*
 * Three enums: kinds of device unit, kinds of plan item, and kinds of resolution guide zone.
 */
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using PelteDex.PridaDor.Functions.AllaZa.Functions;
using Autodesk.Revit.DB.Structure;
using log4net;

namespace PelteDex.PridaDor.Functions
{
    public enum UnitType
    {
        Camera,
        Speaker,
        RadarDetector,
        PeopleCounter,
        VideoEncodeer,
        VideoDecoder,
        DoorController,
        NetworkIORelay,
        MainUnit,
        SensorUnit,
        NetworkReaders,
        CardReader,
        Alerter,
        PagingConsole,
        NetworkSwitches,
    }

    public enum PIType
    {
        Obstacle,
        SubZone,
        ResolutionGuide,
        FieldOfView,
        /// <summary>
        /// Unknown is the last value, not the default; an unset PIType field holds Obstacle.
        /// </summary>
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
        FOVDistanceToObject,
        /// <summary>
        /// Three members share one line, and their values still follow on in order after
        /// FOVDistanceToObject.
        /// </summary>
        R25PixelsPerFoot, HeadRing, Visualisation
    }
}
