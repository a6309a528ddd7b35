/*
 * Provides the shared, change-notifying state of one parameter entry, leaving the parameter name
 * and group name to subclasses. Each setter raises PropertyChanged with its own property name so
 * bound views refresh. The XmlInclude attributes let XmlSerializer write and read the two listed
 * subclasses through a reference typed as this base.
 */
using CalviRix.Class;
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace CalviRix.Forms
{
    [Serializable]
    [XmlInclude(typeof(SharedFamilyParameterData))]
    [XmlInclude(typeof(FamilyParameterData))]
    public abstract class ParameterDataBase : INotifyPropertyChanged
    {
        /// <summary>
        /// Empty; XmlSerializer can only create the derived types through parameterless
        /// constructors.
        /// </summary>
        public ParameterDataBase()
        {
        }

        private bool selected;
        public bool Selected
        {
            get
            {
                return selected;
            }
            set
            {
                // Selected and RemoveParameter raise PropertyChanged only on an actual change,
                // while Value, Formula, InstanceParameter and Lock raise it on every set, even
                // when the value is unchanged.
                if (selected != value)
                {
                    selected = value;
                    OnPropertyChanged("Selected");
                }
            }
        }

        public abstract string Parameter { get; set; }

        private object _value;
        public object Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
                OnPropertyChanged("Value");  
            }
        }

        private string formula = string.Empty;
        public string Formula
        {
            get
            {
                return formula;
            }
            set
            {
                formula = value;
                OnPropertyChanged("Formula");
            }
        }

        private bool instanceParameter;
        public bool InstanceParameter
        {
            get
            {
                return instanceParameter;
            }
            set
            {
                instanceParameter = value;
                OnPropertyChanged("InstanceParameter");
            }
        }


        private bool removeParameter = false;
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
                    OnPropertyChanged("RemoveParameter");
                }
            }
        }

        private bool @lock;
        public bool Lock
        {
            get
            {
                return @lock;
            }
            set
            {
                @lock = value;
                OnPropertyChanged("Lock");
            }
        }

        /// <summary>
        /// Get-only, so XmlSerializer does not write or read it.
        /// </summary>
        public abstract string ParameterGroupName 
        { 
            get; 
        }

        public virtual event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The name passed must match the property name exactly, or bound controls listening for
        /// that property will not refresh.
        /// </summary>
        protected void OnPropertyChanged(string pName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(pName));
            }
        }
    }
}
