/*
 * Holds simple data objects for the forms. AssociateParameter rows take sequential IDs and can
 * point to a parent row through ParentID. The event args carry a grid column together with its
 * checked state. ColumnStateRepository keeps a checked flag next to a drawing state.
 */
using System;

namespace CalviRix.Forms
{
    public class AssociateParameter
    {
        #region Static Fields
        /// <summary>
        /// One counter is shared by all instances, so the first constructed row gets ID 1, the next
        /// gets 2, and so on; this code never resets it.
        /// </summary>
        private static int _StaticID = 1;
        #endregion

        #region Constructors
        public AssociateParameter()
        {
            this.ID = _StaticID++;
        }
        #endregion
        #region Properties
        public int ID { get; set; }
        /// <summary>
        /// The default of 0 is a value the constructor never assigns, because the counter starts at
        /// 1.
        /// </summary>
        public int ParentID { get; set; } = default;
        public string NestedFamily { get; set; } = string.Empty;
        public string NestedFamilyParameter { get; set; } = string.Empty;
        public string Parameter { get; set; } = string.Empty;
        public string IdentityParameter { get; set; } = string.Empty;
        public string IdentityParameterValue { get; set; } = string.Empty;
        #endregion
    }
    public class ColumnCheckedChangedEventArgs : EventArgs
    {
        #region Fields
        private bool _Checked;
        private DevExpress.XtraGrid.Columns.GridColumn _Column;
        #endregion
        #region Constructors
        /// <summary>
        /// The column can only be set here, since Column has no public setter.
        /// </summary>
        public ColumnCheckedChangedEventArgs(DevExpress.XtraGrid.Columns.GridColumn _col, bool _checked)
        {
            this.SetColumn(_col);
            this.Checked = _checked;
        }
        #endregion
        #region Properties
        public bool Checked { get => _Checked; set => _Checked = value; }
        public DevExpress.XtraGrid.Columns.GridColumn Column { get => _Column; }

        private void SetColumn(DevExpress.XtraGrid.Columns.GridColumn _col)
        {
            this._Column = _col;
        }
        #endregion
    }
    public class ColumnStateRepository
    {
        #region Fields
        private bool _Checked;
        private DevExpress.Utils.Drawing.ObjectState _State;
        #endregion
        #region Properties
        public bool Checked { get => _Checked; set => _Checked = value; }
        public DevExpress.Utils.Drawing.ObjectState State { get => _State; set => _State = value; }
        #endregion
    }
}
