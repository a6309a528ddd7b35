// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit: how a PictureEdit sizes its image.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemPictureEdit : RepositoryItem
    {
        private PictureSizeMode sizeMode;

        public override string EditorTypeName => "PictureEdit";
        public PictureSizeMode SizeMode { get => sizeMode; set { sizeMode = value; OnPropertiesChanged(); } }
        public DevExpress.Utils.DefaultBoolean ShowMenu { get; set; }
        public bool ShowZoomSubMenu { get; set; }
        public System.Drawing.ContentAlignment PictureAlignment { get; set; } = System.Drawing.ContentAlignment.MiddleCenter;

        protected override string GetDisplayTextCore(object editValue) => string.Empty;
        protected override BaseEdit CreateEditorCore() => new PictureEdit();
        public override void Assign(RepositoryItem item) { base.Assign(item); if (item is RepositoryItemPictureEdit p) sizeMode = p.sizeMode; }
    }
}
