#nullable disable

using DevExpress.Utils.Svg;

namespace CalviRix.Forms
{
    partial class frmAzureContent
    {

        /// <summary>
        ///  Required designer variable.
        /// </summary>

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void SetBarItemImages()
        {
            LoadSvgImage(StringTable.bwk(-1962498160), m=>SetOpenImage(m));
			LoadSvgImage(StringTable.bwk(-1962500003), m=>SetDownloadImage(m));
			LoadSvgImage(StringTable.bwk(-1962500077), m => ImageButton1.ImageOptions.SvgImage = m);
			LoadSvgImage(StringTable.bwk(-1962499886), m => ImageButton6.ImageOptions.SvgImage = m);
			LoadSvgImage(StringTable.bwk(-1962499936), m => ImageButton2.ImageOptions.SvgImage = m);
			LoadSvgImage(StringTable.bwk(-1962499739), m=>SetUploadImage(m));
			LoadSvgImage(StringTable.bwk(-1962499804), m=>SetDeleteImage(m));
			LoadSvgImage(StringTable.bwk(-1962499637), m=>SetRenameImage(m));
			LoadSvgImage(StringTable.bwk(-1962499702), m => secondActionItem.ImageOptions.SvgImage = m);
			LoadSvgImage(StringTable.bwk(-1962499510), m=>SetSettingsImage(m));
			LoadSvgImage(StringTable.bwk(-1962499569), m => ImageButton5.ImageOptions.SvgImage = m);
			LoadSvgImage(StringTable.bwk(-1962499379), m => ImageButton4.ImageOptions.SvgImage = m);
			LoadSvgImage(StringTable.bwk(-1962499447), m=>SetCopyImage(m));
			LoadSvgImage(StringTable.bwk(-1962499212), m=>SetSelectAllImage(m));
			LoadSvgImage(StringTable.bwk(-1962499280), m => ImageButton10.ImageOptions.SvgImage = m);
			LoadSvgImage(StringTable.bwk(-1962499081), m=>SetClearImage(m));
			LoadSvgImage(StringTable.bwk(-1962499136), m => ImageButton7.ImageOptions.SvgImage = m);
			LoadSvgImage(StringTable.bwk(-1962499196), m => ImageButton8.ImageOptions.SvgImage = m);
			LoadSvgImage(StringTable.bwk(-1962496959), m=>SetRefreshImage(m));
			LoadSvgImage(StringTable.bwk(-1962497022), m=>SetInstallImage(m));
			LoadSvgImage(StringTable.bwk(-1962496806), m => ImageButton9.ImageOptions.SvgImage = m);
			LoadSvgImage(StringTable.bwk(-1962666935), m => ImageButton11.ImageOptions.SvgImage = m);
			LoadSvgImage(StringTable.bwk(-1962496852), m=>SetHelpImage(m));
			LoadSvgImage(StringTable.bwk(-1962496662), m => ImageButton12.ImageOptions.SvgImage = m);
        }
    }
}
