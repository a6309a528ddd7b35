// Stand-in for DevExpress.XtraDataLayout.FieldRetrievedEventArgs: the editor and layout item just created for a data field.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;

namespace DevExpress.XtraDataLayout
{
    public class FieldRetrievedEventArgs : EventArgs
    {
        public FieldRetrievedEventArgs(string fieldName, Control control, RepositoryItem repositoryItem, LayoutControlItem item)
        {
            FieldName = fieldName; Control = control; RepositoryItem = repositoryItem; Item = item;
        }

        public string FieldName { get; }
        public Control Control { get; }
        public RepositoryItem RepositoryItem { get; }
        public LayoutControlItem Item { get; }
    }
}
