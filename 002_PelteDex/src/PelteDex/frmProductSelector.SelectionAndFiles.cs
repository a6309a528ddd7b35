/*
 * Tracks product selection, reveals extra view buttons after a typed phrase, and provides file
 * helpers for the product selector form. A selection change recounts items flagged Selected in the
 * grid's bound list, shows that count in a caption and resets the product buttons. Key presses add
 * to the shared searchText field, which keeps its contents between calls. The file helpers
 * overwrite a file with decoded Base64 content through a temporary sibling file, and test for a
 * lock by trying to open the file exclusively.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraPrinting;
using System.Net.Http;
using System.Windows;
using TelnoBex.Classes;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using Simplifynet;
using System.Windows.Forms;
using System.Windows.Threading;
using RestSharp;
using AzureBlobRestAPI;
using DevExpress.Utils;
using System.Drawing.Imaging;
using System.Xml.Serialization;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using Newtonsoft.Json;
using RestSharp.Authenticators.OAuth2;

namespace PelteDex
{
    public partial class frmProductSelector : RibbonForm
    {
        private void OnProductSelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            BindingList<ProductNew> products = productGrid.DataSource as BindingList<ProductNew>;
            // The count comes from each item's Selected flag in the bound list, not from the
            // grid's own row selection.
            List<ProductNew> selectedProducts = products.Where(p => p.Selected).ToList();
            int count = selectedProducts.Count;
            TotalCountItem.Caption = $"{StringTable.bwk(-1962603336)}{count}";
            // All product buttons are disabled first, then UpdateButtonStates gets the new count.
            DisableProductButtons();
            UpdateButtonStates(count);
        }

        private static void ReplaceFileFromBase64(string filePath, string base64Content)
        {
            // Invalid Base64 throws here, before any file is written.
            byte[] bytes = Convert.FromBase64String(base64Content);
            string tempPath = filePath + StringTable.bwk(-1962569522);
            try
            {
                // The target is overwritten only after the full content is on disk beside it.
                File.WriteAllBytes(tempPath, bytes);
                File.Copy(tempPath, filePath, true);
                File.Delete(tempPath);
            }
            catch (Exception)
            {
                // Cleanup errors are ignored so that the bare throw rethrows the original
                // exception.
                try
                {
                    if (File.Exists(tempPath))
                    {
                        File.Delete(tempPath);
                    }
                }
                catch (Exception)
                {
                }
                throw;
            }
        }

        private void OnFilterKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                string domain = Environment.UserDomainName;
                // Only users whose domain name, in lowercase, matches this string can reveal the
                // buttons.
                if (domain.ToLower() == StringTable.bwk(-1962511145))
                {
                    // Truncating to 16 bits drops modifier flags, so Keys.A (65) becomes 'A' even
                    // when Shift (0x10000) is held.
                    char key = (char)(ushort)(int)e.KeyData;
                    // searchText is never cleared here, so the phrase can match anywhere in the
                    // typing history.
                    searchText = searchText + key;
                    if (searchText.ToLower().Contains(StringTable.bwk(-1962511187)))
                    {
                        ListViewButtonItem.Visibility = BarItemVisibility.Always;
                        GridViewButtonItem.Visibility = BarItemVisibility.Always;
                        FirstButtonLayoutItem.Visibility = LayoutVisibility.Always;
                        SecondButtonLayoutItem.Visibility = LayoutVisibility.Always;
                    }
                    this.Refresh();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// A missing file counts as unlocked. An IOException from the exclusive open counts as
        /// locked, and other exceptions reach the caller.
        /// </summary>
        protected static bool IsFileLocked(FileInfo file)
        {
            if (!file.Exists)
            {
                return false;
            }

            FileStream stream = null;
            try
            {
                stream = file.Open(FileMode.Open, FileAccess.Read, FileShare.None);
            }
            catch (IOException)
            {
                return true;
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                }
            }

            return false;
        }
    }
}
