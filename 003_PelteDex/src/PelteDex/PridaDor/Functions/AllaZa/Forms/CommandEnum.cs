/*
 * Three command kinds with the default values zero to two: Add, Select and SelectedElement.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Forms
{
    using DevExpress.XtraBars;
    using DevExpress.XtraBars.Docking;
    using DevExpress.XtraTreeList;
    using DevExpress.XtraTreeList.Nodes;
    using System.Windows.Forms;

    internal enum CommandEnum
    {
        Add,
        Select,
        SelectedElement
    }
}
