/*
 * Carries one named value in four typed slots: string, double, int and an element id held as an
 * int. Each property reads or writes its backing field directly, with no validation or conversion.
 * The class does not record which slot holds the meaningful value, so producer and consumer must
 * agree on it.
 */
using System.Diagnostics;
using System.Text.Json;
using Autodesk.Revit.DB;
using log4net;

namespace PelteDex.PridaDor.Functions;

public class AxisParameter
{
    /// <summary>
    /// Hiding the backing fields from the debugger leaves only the properties visible when
    /// inspecting an instance.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _name;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _sValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _dValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _iValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _eidValue;

    public string Name
    {
        get
        {
            return _name;
        }
        set
        {
            _name = value;
        }
    }

    public string SValue
    {
        get
        {
            return _sValue;
        }
        set
        {
            _sValue = value;
        }
    }

    public double DValue
    {
        get
        {
            return _dValue;
        }
        set
        {
            _dValue = value;
        }
    }

    public int IValue
    {
        get
        {
            return _iValue;
        }
        set
        {
            _iValue = value;
        }
    }

    /// <summary>
    /// The id is stored as a plain int rather than a Revit ElementId.
    /// </summary>
    public int EidValue
    {
        get
        {
            return _eidValue;
        }
        set
        {
            _eidValue = value;
        }
    }
}
