/*
 * Base type for a bindable row of parameter data: selection and removal flags, a value, a formula,
 * instance and lock flags, and a name and group name that derived classes supply. Setters report
 * changes through OnPropertyChanged so bound controls refresh. Selected and RemoveParameter notify
 * only when the value actually changes. Value, Formula, InstanceParameter and Lock notify on every
 * assignment, even when the value is unchanged.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using CalviRix.Class;

namespace CalviRix.Forms;

/// <summary>
/// XmlInclude lets XmlSerializer write and read FamilyParameterData and SharedFamilyParameterData
/// instances through a ParameterDataBase reference.
/// </summary>
[XmlInclude(typeof(FamilyParameterData))]
[XmlInclude(typeof(SharedFamilyParameterData))]
[Serializable]
public abstract class ParameterDataBase : INotifyPropertyChanged
{
    private bool selected;

    private bool removeParameter;

    private object _value;

    private string formula = string.Empty;

    private bool instanceParameter;

    private bool _lock;

    public bool Selected
    {
        get
        {
            return selected;
        }
        set
        {
            if (selected != value)
            {
                selected = value;
                OnPropertyChanged(k.jv(990996517));
            }
        }
    }

    public object Value
    {
        get
        {
            return _value;
        }
        set
        {
            _value = value;
            OnPropertyChanged(k.jv(990981693));
        }
    }

    public abstract string Parameter { get; set; }

    /// <summary>
    /// Read-only, so XmlSerializer does not write it, and each derived class supplies the getter.
    /// </summary>
    public abstract string ParameterGroupName { get; }

    public string Formula
    {
        get
        {
            return formula;
        }
        set
        {
            formula = value;
            OnPropertyChanged(k.jv(991014025));
        }
    }

    public bool InstanceParameter
    {
        get
        {
            return instanceParameter;
        }
        set
        {
            instanceParameter = value;
            OnPropertyChanged(k.jv(991014039));
        }
    }

    public bool Lock
    {
        get
        {
            return _lock;
        }
        set
        {
            _lock = value;
            OnPropertyChanged(k.jv(990998752));
        }
    }

    public bool RemoveParameter
    {
        get
        {
            return removeParameter;
        }
        set
        {
            if (removeParameter != value)
            {
                removeParameter = value;
                OnPropertyChanged(k.jv(991014063));
            }
        }
    }

    public virtual event PropertyChangedEventHandler PropertyChanged;

    protected void OnPropertyChanged(string pName)
    {
        // The event is null when nothing is subscribed, so this check makes the notification do
        // nothing instead of throwing NullReferenceException.
        if (PropertyChanged != null)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(pName));
        }
    }
}
