/*
 * Small helpers for the product selector form: one shows the configured local folder in an editor,
 * one matches a product's series against the preselected product, and one checks whether a wait
 * form belongs to this form.
 */
using DevExpress.XtraBars.Ribbon;

using System.Threading.Tasks;

using TelnoBex.Classes;

namespace PelteDex
{
    public partial class frmProductSelector : RibbonForm
    {
        private void ShowLocalFolder()
        {
            can.EditValue = RenraBex.Settings.LocalFolder;
        }

        private bool IsPreselectedSeries(ProductNew product)
        {
            return product.Series == PreselectedProduct.Series;
        }

        private bool IsOwnWaitForm(RenraBex.WaitForm1 waitForm)
        {
            // A wait form that is not top-level yields false without its parent form being
            // checked.
            if (waitForm.TopLevel)
            {
                return waitForm.Properties.ParentForm == this;
            }
            return false;
        }

        private System.Threading.Tasks.Task<bool> RefreshProductGridAsync()
        {
            return doi(this, byr);
        }
    }
}
