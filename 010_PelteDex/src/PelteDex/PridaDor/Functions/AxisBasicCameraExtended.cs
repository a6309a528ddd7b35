/*
 * Holds one camera record for display and selection: a Revit Element, text fields for family,
 * type, camera name, number, level and name, and a selection flag, on top of AxisBasicCamera. Each
 * property is a plain get/set over a private field with no validation or change notification, so
 * nulls pass through unchanged. Component-model attributes control how the record shows up in
 * property grids and bound grids.
 */
using System.ComponentModel;
using System.Diagnostics;
using Autodesk.Revit.DB;

namespace PelteDex.PridaDor.Functions;

public class AxisBasicCameraExtended : AxisBasicCamera
{
    /// <summary>
    /// The backing fields are hidden from the debugger, so only the properties show when an
    /// instance is inspected.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Element element;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool selected;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string family;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string type;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string cameraName;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string id;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string level;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string name;

    [Browsable(false)]
    public Element Element
    {
        get
        {
            return element;
        }
        set
        {
            element = value;
        }
    }

    public bool Selected
    {
        get
        {
            return selected;
        }
        set
        {
            selected = value;
        }
    }

    public string Family
    {
        get
        {
            return family;
        }
        set
        {
            family = value;
        }
    }

    public string Type
    {
        get
        {
            return type;
        }
        set
        {
            type = value;
        }
    }

    public string CameraName
    {
        get
        {
            return cameraName;
        }
        set
        {
            cameraName = value;
        }
    }

    /// <summary>
    /// DisplayName labels this property "Camera Number" wherever component-model metadata is read.
    /// </summary>
    [DisplayName("Camera Number")]
    public string Id
    {
        get
        {
            return id;
        }
        set
        {
            id = value;
        }
    }

    public string Level
    {
        get
        {
            return level;
        }
        set
        {
            level = value;
        }
    }

    /// <summary>
    /// Hidden like Element, so Name is stored but not shown.
    /// </summary>
    [Browsable(false)]
    public string Name
    {
        get
        {
            return name;
        }
        set
        {
            name = value;
        }
    }
}
