// Stand-in for DevExpress.XtraEditors.PictureEdit: shows its EditValue (an Image or image bytes) in a WinForms PictureBox.
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class PictureEdit : BaseEdit
    {
        private readonly PictureBox box;

        public PictureEdit()
        {
            box = new PictureBox();
            HostInner(box);
            Size = new Size(100, 96);
            UpdateInnerControl();
        }

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemPictureEdit();
        public new RepositoryItemPictureEdit Properties => (RepositoryItemPictureEdit)base.Properties;

        /// <summary>The image of the edit value (an Image, or bytes of one).</summary>
        public Image Image
        {
            get
            {
                if (EditValue is Image img) return img;
                if (EditValue is byte[] b && b.Length > 0) { try { return Image.FromStream(new MemoryStream(b)); } catch (System.ArgumentException) { } }
                return null;
            }
            set => EditValue = value;
        }

        protected override void UpdateInnerControl()
        {
            if (box == null) return;
            box.Image = Image;
            switch (Properties.SizeMode)
            {
                case PictureSizeMode.Stretch: box.SizeMode = PictureBoxSizeMode.StretchImage; break;
                case PictureSizeMode.Zoom: case PictureSizeMode.Squeeze: box.SizeMode = PictureBoxSizeMode.Zoom; break;
                default: box.SizeMode = PictureBoxSizeMode.CenterImage; break;
            }
        }
    }
}
