/*
 * Part of a DevExpress ribbon form: one method passes lyv a series of keys, each from jp.cow with
 * an integer, plus a callback per key, and Dispose releases lsv before the base form cleans up.
 */
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;

namespace CalviRix.Forms
{
    public partial class frmAzureContent : RibbonForm
    {
        private void lyo()
        {
            // Entries written as lambdas put the delivered value straight into that item's
            // ImageOptions.SvgImage; the named methods take it in their own way.
            lyv(jp.cow(-1141005044), lyw);
            lyv(jp.cow(-1141005631), lyx);
            lyv(jp.cow(-1141005681), lyy);
            lyv(jp.cow(-1141005746), lyz);
            lyv(jp.cow(-1141005764), a0 => this.ltp.ImageOptions.SvgImage = a0);
            lyv(jp.cow(-1141005319), a0 => this.ltq.ImageOptions.SvgImage = a0);
            lyv(jp.cow(-1141005384), lzc);
            lyv(jp.cow(-1141005481), a0 => this.lts.ImageOptions.SvgImage = a0);
            lyv(jp.cow(-1141005546), a0 => this.ltt.ImageOptions.SvgImage = a0);
            lyv(jp.cow(-1141006122), lzf);
            lyv(jp.cow(-1141006189), a0 => this.ltx.ImageOptions.SvgImage = a0);
            lyv(jp.cow(-1141006255), lzh);
            lyv(jp.cow(-1141006315), lzi);
            lyv(jp.cow(-1141005848), a0 => this.ltw.ImageOptions.SvgImage = a0);
            lyv(jp.cow(-1141005908), lzk);
            lyv(jp.cow(-1141005973), lzl);
            lyv(jp.cow(-1141005988), a0 => this.lud.ImageOptions.SvgImage = a0);
            lyv(jp.cow(-1141006056), a0 => this.lup.ImageOptions.SvgImage = a0);
            lyv(jp.cow(-1141002531), a0 => this.lue.ImageOptions.SvgImage = a0);
            lyv(jp.cow(-1141002594), lzp);
            lyv(jp.cow(-1141002682), lzq);
            lyv(jp.cow(-1140910379), lzr);
            lyv(jp.cow(-1141002704), lzs);
            lyv(jp.cow(-1141002250), a0 => this.lvg.ImageOptions.SvgImage = a0);
        }
        protected override void Dispose(bool disposing)
        {
            // lsv is disposed only on an explicit dispose and when it is set, so a finalizer pass
            // or an unset field skips it.
            if (disposing && lsv != null)
            {
                lsv.Dispose();
            }
            // The base call runs in every case, after lsv.
            base.Dispose(disposing);
        }
    }
}
