// Stand-in for DevExpress.Spreadsheet.IWorkbook (a spreadsheet document); callers only import the namespace.
namespace DevExpress.Spreadsheet
{
    public interface IWorkbook
    {
        bool LoadDocument(string fileName);
        void SaveDocument(string fileName);
    }
}
