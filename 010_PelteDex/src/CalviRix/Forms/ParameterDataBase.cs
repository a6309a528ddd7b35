/*
 * Abstract base for a parameter setting that can be bound to a UI and written with XmlSerializer;
 * the XmlInclude attributes let the serializer handle the two listed subclasses wherever the base
 * type is declared. Each setter stores its value and raises PropertyChanged with the property's
 * name, while subclasses supply the parameter name and group.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using CalviRix.Class;

namespace CalviRix.Forms
{
    /// <summary>
    /// Base class for a parameter data object that is used
    /// to set parameter values on a view within a family
    /// file.
    /// </summary>
    [XmlInclude(typeof(SharedFamilyParameterData)),
    XmlInclude(typeof(FamilyParameterData))]
    [Serializable()]
    public abstract class ParameterDataBase : INotifyPropertyChanged
    {
        public ParameterDataBase()
        { }

        /// <summary>
        /// Selected and RemoveParameter return early when the value is unchanged, so they raise
        /// PropertyChanged only on a real change.
        /// </summary>
        private bool selected; public bool Selected
        {
            get
            {
                return selected;
            }
            set
            {
                if (selected == value) return;
                this.selected = value;
                OnPropertyChanged("Selected");
            }
        }

        private bool removeParameter = false;
        private string formula = string.Empty;
        /// <summary>
        /// Value, Formula, InstanceParameter and Lock raise PropertyChanged on every assignment,
        /// even when the new value equals the old one.
        /// </summary>
        private object _value; public object Value
        {
            get { return _value; }
            set
            {
                _value = value;
                OnPropertyChanged("Value");
            }
        }

        public string Formula
        {
            get { return formula; }
            set
            {
                formula = value;
                OnPropertyChanged("Formula");
            }
        }

        private bool instanceParameter; public bool InstanceParameter
        {
            get { return instanceParameter; }
            set
            {
                instanceParameter = value;
                OnPropertyChanged("InstanceParameter");
            }
        }

        private bool @lock; public bool Lock
        {
            get { return @lock; }
            set
            {
                @lock = value;
                OnPropertyChanged("Lock");
            }
        }

        public bool RemoveParameter
        {
            get { return removeParameter; }
            set
            {
                if (removeParameter == value) return;
                this.removeParameter = value;
                OnPropertyChanged("RemoveParameter");
            }
        }

        public abstract string Parameter { get; set; }

        public abstract string ParameterGroupName { get; }

        public virtual event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// With no handler attached nothing is raised; each caller passes its own property name as
        /// a string literal.
        /// </summary>
        protected void OnPropertyChanged(string pName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(pName));
        }
    }
}
