namespace CalviRix.Forms
{
    partial class frmAzureContent
    {
        private void InitializeItemImages()
        {
            LoadSvgImage(StringLookup.cob(995891518), image => BarItemOne.ImageOptions.SvgImage = image);
            LoadSvgImage(StringLookup.cob(995892979), SetToolbarButton01Image);
            LoadSvgImage(StringLookup.cob(995892925), image => BarItemTwo.ImageOptions.SvgImage = image);
            LoadSvgImage(StringLookup.cob(995892860), SetToolbarButton02Image);
            LoadSvgImage(StringLookup.cob(995892750), SetToolbarButton03Image);
            LoadSvgImage(StringLookup.cob(995893195), SetToolbarButton04Image);
            LoadSvgImage(StringLookup.cob(995893130), SetToolbarButton05Image);
            LoadSvgImage(StringLookup.cob(995893093), image => BarItemThree.ImageOptions.SvgImage = image);
            LoadSvgImage(StringLookup.cob(995893028), image => BarItemFour.ImageOptions.SvgImage = image);
            LoadSvgImage(StringLookup.cob(995892452), SetToolbarButton06Image);
            LoadSvgImage(StringLookup.cob(995892385), SetToolbarButton07Image);
            LoadSvgImage(StringLookup.cob(995892323), SetToolbarButton08Image);
            LoadSvgImage(StringLookup.cob(995892263), SetToolbarButton09Image);
            LoadSvgImage(StringLookup.cob(995892698), image => BarItemFive.ImageOptions.SvgImage = image);
            LoadSvgImage(StringLookup.cob(995892638), SetToolbarButton10Image);
            LoadSvgImage(StringLookup.cob(995892569), SetToolbarButton11Image);
            LoadSvgImage(StringLookup.cob(995892590), SetToolbarButton12Image);
            LoadSvgImage(StringLookup.cob(995892522), image => BarItemSeven.ImageOptions.SvgImage = image);
            LoadSvgImage(StringLookup.cob(995889903), image => BarItemSix.ImageOptions.SvgImage = image);
            LoadSvgImage(StringLookup.cob(995889836), SetToolbarButton13Image);
            LoadSvgImage(StringLookup.cob(995889780), SetToolbarButton14Image);
            LoadSvgImage(StringLookup.cob(996059879), image => BarItemNine.ImageOptions.SvgImage = image);
            LoadSvgImage(StringLookup.cob(995889666), image => BarItemEight.ImageOptions.SvgImage = image);
            LoadSvgImage(StringLookup.cob(995890116), SetToolbarButton15Image);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
