/*
 * Abstract base for one parameter entry that UI bindings can observe through
 * INotifyPropertyChanged and that XmlSerializer can persist. It holds the state shared by every
 * entry, namely selection, value, formula and the instance, lock and remove flags, and raises
 * PropertyChanged from the setters. Subclasses supply the parameter name and its group name.
 */
using PelteDex.Classes.RevitExtensions;
using CalviRix.Class;
using DevExpress.Data.Filtering;
using RevitFamilyLoaderWithParams.Classes;
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Autodesk.Revit.DB;

namespace CalviRix.Forms
{
    /// <summary>
    /// XmlInclude registers the two concrete subclasses so XmlSerializer can write and read them
    /// through a ParameterDataBase-typed member.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(SharedFamilyParameterData))]
    [XmlInclude(typeof(FamilyParameterData))]
    public abstract class ParameterDataBase : INotifyPropertyChanged
    {
        private bool selected = false;
        private object _value;
        private string formula = string.Empty;
        private bool instanceParameter = false;
        /// <summary>
        /// The @ prefix lets the C# keyword lock serve as the field name.
        /// </summary>
        private bool @lock = false;
        private bool removeParameter = false;

        public bool Selected 
        { 
            get 
            { 
                return this.selected; 
            } 
            set
            {
                // Selected and RemoveParameter notify only on a real change; the other setters
                // notify on every assignment, even with an unchanged value.
                if (this.selected != value)
                {
                    this.selected = value;
                    OnPropertyChanged(nameof(Selected));
                }
            }
        }
        public object Value { get { return _value; } set { this._value = value; OnPropertyChanged(nameof(Value)); } }
        public string Formula { get { return formula; } set { this.formula = value; OnPropertyChanged(nameof(Formula)); } }
        public bool InstanceParameter { get { return this.instanceParameter; } set { this.instanceParameter = value; OnPropertyChanged(nameof(InstanceParameter)); } }
        public bool Lock { get { return this.@lock; } set { this.@lock = value; OnPropertyChanged(nameof(Lock)); } }
        public bool RemoveParameter
        {
            get
            {
                return this.removeParameter;
            }
            set
            {
                if (this.removeParameter != value)
                {
                    this.removeParameter = value;
                    OnPropertyChanged(nameof(RemoveParameter));
                }
            }
        }

        public ParameterDataBase()
        {
        }

        public abstract string Parameter { get; set; }
        public abstract string ParameterGroupName { get; }
        public virtual event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when no handler is subscribed.
        /// </summary>
        protected void OnPropertyChanged(string pName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(pName));
            }
        }
    }
}
