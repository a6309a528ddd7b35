/*
 * Fetches a named product file into a local folder tree and supplies property-grid type converters
 * for the form's settings. DownloadProductFileAsync builds the local target path and makes sure
 * its directory exists. It then hands off to one of three download routines, chosen by the
 * caller's flag and the global classic-API setting, and reports success as a bool. The
 * Environments and Series converters map text typed or picked in an editor back to instances in
 * the static environmentsList and seriesList, and offer those lists as drop-down choices.
 */
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using PelteDex.RenraBex;
using TelnoBex;
using TelnoBex.Classes;
using DevExpress.XtraDialogs;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.WinExplorer;
using log4net;
using s = PelteDex.sb;
using st = PelteDex.RenraBex.st1;
using sv = PelteDex.PridaDor.Functions.AllaZa.Website.AllaZaApi;
using sst = PelteDex.PridaDor.Functions.AllaZa.Website.AllaZaApiTest;
using System;
using System.ComponentModel;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Serialization;
using DevExpress.XtraDialogs.Native.Win32;

namespace PelteDex
{
    public partial class frmProductSelector : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        /// <summary>
        /// Any exception thrown while building the path, creating the directory or downloading,
        /// including from the awaited call, is caught and becomes a false result, so callers see
        /// only success or failure.
        /// </summary>
        private static async Task<bool> DownloadProductFileAsync(string fileName, string localFolder, bool useDirectDownload)
        {
            try
            {
                // Appends the separator text from s.og when the folder lacks it, so the
                // concatenation below does not run folder and relative part together; a folder
                // that already ends with it is left unchanged.
                if (!localFolder.EndsWith(s.og(-938746216)))
                    localFolder = localFolder + s.og(-938746216);

                // The remote address is the s.og prefix followed directly by the file name, with
                // no escaping of the name.
                Uri uri = new Uri(s.og(-938785303) + fileName);
                string localPath = s.og(-938785318);
                string tempFile = Path.Combine(Path.GetTempPath(), Path.GetTempFileName());

                localPath = localPath.Replace('/', '\\');
                // The local path is the folder, then the relative part with forward slashes turned
                // into backslashes, then the separator and the file name.
                localPath = localFolder + localPath + s.og(-938746216) + fileName;
                localPath = localPath.Replace(s.og(-938785507), s.og(-938746216));
                string directory = Path.GetDirectoryName(localPath);
                // Creating the directory here lets every download routine write to localPath
                // without making its folder first.
                if (!Directory.Exists(directory))
                    Directory.CreateDirectory(directory);

                // The direct flag takes precedence over the setting. Only when it is false does
                // UseClassicApi choose between the awaited at.ss call, which gets the relative
                // part rather than the full uri, and fea.
                if (useDirectDownload)
                    return fdz(fileName, uri, localPath, tempFile);

                if (!AxisProductBrowser.Settings.UseClassicApi)
                    return await at.ss(s.og(-938785318), localPath, tempFile);

                return fea(uri, localPath, tempFile);
            }
            catch (Exception)
            {
            }
            return false;
        }

        private sealed class EnvironmentsConverter : System.ComponentModel.TypeConverter
        {
            public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Type sourceType)
            {
                if (sourceType == typeof(string))
                    return true;
                else
                    return base.CanConvertFrom(context, sourceType);
            }

            public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
            {
                if (value is string)
                {
                    // Returns the first entry whose value equals the text exactly under
                    // case-sensitive ==, so the editor holds the shared list instance.
                    foreach (Environments environment in environmentsList)
                    {
                        if (environment.value == (string)value)
                            return environment;
                    }
                }
                // Text with no match, including null, yields a new Environments carrying that
                // text, so values outside the list are accepted.
                return new Environments() { value = (string)value };
            }

            public override StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                return new StandardValuesCollection(environmentsList);
            }

            /// <summary>
            /// Returning true makes the editor show the list as a drop-down.
            /// GetStandardValuesExclusive keeps its default of false, so users may still type other
            /// values.
            /// </summary>
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }
        }

        private sealed class SeriesConverter : System.ComponentModel.TypeConverter
        {
            public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Type sourceType)
            {
                if (sourceType == typeof(string))
                    return true;
                else
                    return base.CanConvertFrom(context, sourceType);
            }

            public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
            {
                if (value is string)
                {
                    foreach (Series series in seriesList)
                    {
                        if (series.value == (string)value)
                            return series;
                    }
                }
                // As with environments, unmatched or null text becomes a new Series holding that
                // text instead of failing.
                return new Series() { value = (string)value };
            }

            public override StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                return new StandardValuesCollection(seriesList);
            }

            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }
        }

        private sealed partial class ValueListConverter : System.ComponentModel.TypeConverter
        {
            public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Type souceType)
            {
                if (souceType == typeof(string))
                    return true;
                else
                    return base.CanConvertFrom(context, souceType);
            }
        }
    }
}
