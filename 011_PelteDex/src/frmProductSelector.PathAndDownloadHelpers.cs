/*
 * Small helpers for the product selector form: showing the configured local folder, checking
 * whether a wait form belongs to this form, opening the product lists location, and building a
 * download-completion handler that cleans up or installs a temporary file.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Threading.Tasks;

namespace PelteDex
{
    public partial class frmProductSelector : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        void ButtonRefreshPath()
        {
            dpj.EditValue = RalveLioBrowser.Settings.LocalFolder;
        }
        bool GridViewFocused(RalveLioBrowser.WaitForm1 waitForm)
        {
            if (waitForm.TopLevel)
            {
                // A wait form that is not top-level always yields false.
                return (waitForm.Properties.ParentForm == this);
            }
            return false;
        }

        Task<bool> EditProductListsLocation()
        {
            return OpenProductListsLocation(this, dnn);
        }

        #region not_used_currently
        AsyncCompletedEventHandler OnCompletedDownload(string temp, string local)
        {
            // The closure captures both paths, so it can be attached directly to a download's
            // completion event.
            return (s, ev) =>
            {
                if (ev.Error != null)
                {
                    var exception = ev.Error;
                    try
                    {
                        File.Delete(temp);
                        // Delete corrupt file
                    }
                    catch (Exception e)
                    {
                        var log = ev.Error; 
                    }
                }
                else
                {
                    try
                    {
                        // The existing local file is overwritten, and temp is deleted only if the
                        // copy succeeds.
                        File.Copy(temp, local, true);
                        File.Delete(temp);

                    }
                    catch (Exception EE)
                    {

                    }
                }

            };
        }

        #endregion

    }
}
