// Stand-in for DevExpress.XtraGrid.Repository.RepositoryItemGridLookUpEdit (a grid-based lookup editor's settings); callers only import the namespace.
namespace DevExpress.XtraGrid.Repository
{
    public class RepositoryItemGridLookUpEdit : DevExpress.XtraEditors.Repository.RepositoryItemLookUpEditBase { }
}
