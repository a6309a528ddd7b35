/*
 * Abstract, XML-serializable base for one parameter entry. The XmlInclude attributes register the
 * two derived parameter types so XmlSerializer can write and read them through base-typed
 * references. It holds selection, value, formula, instance/type, lock and removal state, and
 * raises PropertyChanged on changes so bound controls refresh. Derived types supply the parameter
 * name and its group name.
 */
using CalviRix.Class;
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace CalviRix.Forms
{
    [Serializable]
    [XmlInclude(typeof(FamilyParameterData))]
    [XmlInclude(typeof(SharedFamilyParameterData))]
    public abstract class ParameterDataBase : INotifyPropertyChanged
    {
        private bool selected;
        private object _value;
        private bool instanceParameter;
        private bool _lock;
        private bool removeParameter = false;
        private string formula = string.Empty;

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to build instances when reading.
        /// </summary>
        public ParameterDataBase() { }

        public virtual event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string pName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(pName));
            }
        }

        public bool Selected
        {
            get { return selected; }
            set
            {
                // Selected and RemoveParameter skip notification when the new value equals the old
                // one, whereas Value, Formula, InstanceParameter and Lock notify on every
                // assignment, even an unchanged one.
                if (selected == value) return;
                selected = value;
                OnPropertyChanged(nameof(Selected));
            }
        }

        public abstract string Parameter { get; set; }
        /// <summary>
        /// Because ParameterGroupName is get-only, XmlSerializer leaves it out, while the settable
        /// Parameter is written.
        /// </summary>
        public abstract string ParameterGroupName { get; }

        public object Value
        {
            get { return _value; }
            set
            {
                _value = value;
                OnPropertyChanged(nameof(Value));
            }
        }

        public string Formula
        {
            get { return formula; }
            set
            {
                formula = value;
                OnPropertyChanged(nameof(Formula));
            }
        }

        public bool InstanceParameter
        {
            get { return instanceParameter; }
            set
            {
                instanceParameter = value;
                OnPropertyChanged(nameof(InstanceParameter));
            }
        }

        public bool Lock
        {
            get { return _lock; }
            set
            {
                _lock = value;
                OnPropertyChanged(nameof(Lock));
            }
        }

        public bool RemoveParameter
        {
            get { return removeParameter; }
            set
            {
                if (removeParameter == value) return;
                removeParameter = value;
                OnPropertyChanged(nameof(RemoveParameter));
            }
        }
    }
}
