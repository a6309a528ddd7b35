/*
 * Abstract base for one parameter entry that keeps selection, value, formula, instance, lock and
 * removal state. Each setter raises PropertyChanged, so listeners see edits as they happen.
 * Derived types supply the parameter name and its group name. The XmlInclude attributes name the
 * two derived types so that XmlSerializer can write and read them through a reference of this base
 * type.
 */
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Repository;
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using CalviRix.Class;

namespace CalviRix.Forms
{
    [Serializable]
    [XmlInclude(typeof(SharedFamilyParameterData))]
    [XmlInclude(typeof(Class.FamilyParameterData))]
    public abstract class ParameterDataBase : INotifyPropertyChanged
    {
        private bool selected;
        private object _value;
        private bool instanceParameter;
        private bool @lock;
        private bool removeParameter = false;
        private string formula = string.Empty;

        public ParameterDataBase()
        {
        }

        public bool Selected
        {
            get
            {
                return selected;
            }
            set
            {
                // Selected and RemoveParameter notify only when the value actually changes. The
                // other settable properties notify on every assignment, even when the value is the
                // same.
                if (selected != value)
                {
                    this.selected = value;
                    this.OnPropertyChanged(bx.vx(-1416830712));
                }
            }
        }
        /// <summary>
        /// Value is typed as object so it can hold any parameter's value, and any type is accepted
        /// without a check.
        /// </summary>
        public object Value
        {
            get
            {
                return this._value;
            }
            set
            {
                this._value = value;
                this.OnPropertyChanged(bx.vx(-1416862762));
            }
        }
        public string Formula
        {
            get
            {
                return this.formula;
            }
            set
            {
                this.formula = value;
                this.OnPropertyChanged(bx.vx(-1416767125));
            }
        }

        public bool InstanceParameter
        {
            get
            {
                return this.instanceParameter;
            }
            set
            {
                this.instanceParameter = value;
                this.OnPropertyChanged(bx.vx(-1416767207));
            }
        }
        public bool Lock
        {
            get
            {
                return this.@lock;
            }
            set
            {
                this.@lock = value;
                this.OnPropertyChanged(bx.vx(-1416836511));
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
                    this.removeParameter = value;
                    this.OnPropertyChanged(bx.vx(-1416767231));
                }
            }
        }

        public abstract string Parameter { get; set; }
        /// <summary>
        /// ParameterGroupName has no setter, so XmlSerializer does not write it and derived types
        /// must compute it.
        /// </summary>
        public abstract string ParameterGroupName { get; }

        /// <summary>
        /// Declared virtual so that a derived type can override how subscribers are added or
        /// removed.
        /// </summary>
        public virtual event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string pName)
        {
            // With no subscribers, raising the event is a no-op.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(pName));
            }
        }
    }
}
