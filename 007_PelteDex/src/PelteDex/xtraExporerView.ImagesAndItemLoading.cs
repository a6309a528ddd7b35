/*
 * Loads product item data and saves product images for the explorer form. Image paths are built
 * from a product's image URL and name, rooted under a chosen folder, and dropped if IsInsideFolder
 * finds they resolve outside it, before any directory is created. Both item loaders fetch PIAAPI
 * items, merge them into a copy of _Products, add distinct non-null panoramic values to
 * panoramicsList, and write the products as JSON under the local folder. TypeListConverter offers
 * typeList as standard values to a property editor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Forms;
using PelteDex.RenraBex;
using PelteDex.Controls.DropDown;
using PelteDex.Properties;
using TelnoBex;
using TelnoBex.Classes;
using TelnoBex.Classes.Revit;
using TelnoBex.PIAAPI;
using TelnoBex.PIAAPI.Classes;
using TelnoBex.Validator.API;
using DevExpress.XtraGrid.Columns;
using log4net;

namespace PelteDex
{
	public partial class xtraExporerView : DevExpress.XtraBars.Ribbon.RibbonForm
	{
		private Task<bool> RefreshProductsGridAsync()
		{
			return czg(this, bly);
		}

		private bool IsPreselectedSeries(Series series)
		{
			// Case-insensitive match by lower-casing both sides; PreselectedProduct and its Series
			// must be non-null.
			return series.value.ToLower() == PreselectedProduct.Series.ToLower();
		}

		private void ShowLocalFolder()
		{
			bnt.EditValue = PelteDex.RenraBex.Settings.LocalFolder;
		}

		/// <summary>
		/// Example: folder C:\data becomes root C:\data\, so C:\data\img\a.png passes, while
		/// C:\data2\a.png fails because of the added separator, and C:\data\..\a.png fails after
		/// GetFullPath turns it into C:\a.png.
		/// </summary>
		private static bool IsInsideFolder(string path, string folder)
		{
			string root = Path.GetFullPath(folder);
			if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{
				root += Path.DirectorySeparatorChar;
			}

			return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
		}

		private static async void DownloadProductImage(ProductNew product, string folder)
		{
			if (!folder.EndsWith(q.iu(-1319162955)))
			{
				folder = folder + q.iu(-1319162955);
			}

			using (WebClient client = new WebClient())
			{
				Uri imageUri = new Uri(string.Format(q.iu(-1319148729), product.Config.Urls.Images, product.Image));
				// The URL's path part becomes the relative local path, so images keep the server's
				// directory layout under folder.
				string localPath = imageUri.LocalPath;
				localPath = localPath.Replace('/', '\\');
				localPath = string.Format(q.iu(-1319148729), folder, localPath);
				localPath = localPath.Replace(q.iu(-1319148687), q.iu(-1319162955));
				// Returns without writing anything when the built path resolves outside folder.
				if (!IsInsideFolder(localPath, folder))
				{
					return;
				}

				string directory = Path.GetDirectoryName(localPath);

				if (!Directory.Exists(directory))
				{
					Directory.CreateDirectory(directory);
				}

				try
				{
					// Download errors are swallowed, so a missing image gives the caller no
					// signal.
					client.DownloadFile(imageUri.AbsoluteUri, localPath);
				}
				catch
				{
				}
			}
		}

		private static async void LoadProductItemsAsync()
		{
			// Asks PIAAPI for items for the distinct keys projected from _Products, then merges
			// them into a copy of the list through the ref parameter.
			List<DataSource.Item> items = await TelnoBex.PIAAPI.PIAAPI.GetItemsAsync(_Products.Select(fu.dgg.dhz).Distinct().ToList());
			List<ProductNew> products = _Products.ToList();
			TelnoBex.PIAAPI.API.HelperFunctions.AddPIADataToProductsList(items, ref products);

			List<string> panoramicValues = _Products.Select(p => p.Properties).Where(fu.dgg.dib).Select(fu.dgg.dic).ToList();
			IEnumerable<string> distinctValues = panoramicValues?.Distinct();

			foreach (string value in distinctValues)
			{
				if (value != null)
				{
					panoramicsList.Add(new Panoramics()
					{
						value = value
					});
				}
			}

			string json = ProductNew.ListToJson(_Products.ToList());
			// The file is written only when serialization produced non-empty JSON.
			if (!string.IsNullOrEmpty(json))
			{
				TelnoBex.API.SaveJsonFile(json, string.Format(q.iu(-1319166205), PelteDex.RenraBex.Settings.LocalFolder, PelteDex.Properties.Settings.Default.ProductsOnlineFile));
			}
		}

		private static async void SaveProductImage(ProductNew product, string folder, bool withProduct)
		{
			try
			{
				if (!folder.EndsWith(q.iu(-1319162955)))
				{
					folder = folder + q.iu(-1319162955);
				}

				Uri imageUri = new Uri(string.Format(q.iu(-1319148729), product.Config.Urls.Images, product.Image));
				string localPath = q.iu(-1319148700);
				// GetTempFileName creates an empty file and returns its full path, so Combine
				// yields that path unchanged.
				string tempFile = Path.Combine(Path.GetTempPath(), Path.GetTempFileName());
				localPath = localPath.Replace('/', '\\');
				// Target path is folder, then the fixed q.iu segment, then the image name, so all
				// saved images share one subfolder.
				localPath = folder + localPath + q.iu(-1319162955) + product.Image;
				localPath = localPath.Replace(q.iu(-1319148687), q.iu(-1319162955));
				if (!IsInsideFolder(localPath, folder))
				{
					return;
				}

				string directory = Path.GetDirectoryName(localPath);

				if (!Directory.Exists(directory))
				{
					Directory.CreateDirectory(directory);
				}

				// withProduct picks dao, which also receives the product, over dap; both get the
				// URL, target path and temp file.
				if (withProduct)
				{
					dao(product, imageUri, localPath, tempFile);
				}
				else
				{
					dap(imageUri, localPath, tempFile);
				}
			}
			catch (Exception)
			{
			}
		}

		private static async void LoadCompactProductItemsAsync()
		{
			// Same flow as LoadProductItemsAsync, but the compact request takes no product keys.
			List<DataSource.ItemCompact> items = await TelnoBex.PIAAPI.PIAAPI.GetItemsAsync();
			List<ProductNew> products = _Products.ToList();
			TelnoBex.PIAAPI.API.HelperFunctions.AddPIADataToProductsList(items, ref products);

			List<string> panoramicValues = _Products.Select(p => p.Properties).Where(fu.dgg.dif).Select(fu.dgg.dig).ToList();
			IEnumerable<string> distinctValues = panoramicValues?.Distinct();

			foreach (string value in distinctValues)
			{
				if (value != null)
				{
					panoramicsList.Add(new Panoramics()
					{
						value = value
					});
				}
			}

			string json = ProductNew.ListToJson(_Products.ToList());
			if (!string.IsNullOrEmpty(json))
			{
				TelnoBex.API.SaveJsonFile(json, string.Format(q.iu(-1319166205), PelteDex.RenraBex.Settings.LocalFolder, PelteDex.Properties.Settings.Default.ProductsOnlineFile));
			}
		}

		private sealed class TypeListConverter : TypeConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return true;
			}

			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				return new TypeConverter.StandardValuesCollection((System.Collections.ICollection)xtraExporerView.typeList);
			}

			public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
			{
				if (sourceType == typeof(string))
				{
					return true;
				}

				return base.CanConvertFrom(context, sourceType);
			}

			/// <summary>
			/// Returns the typeList entry whose value equals the string exactly, case-sensitively;
			/// an unmatched string gives a new Types holding it, so free text is accepted.
			/// </summary>
			public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
			{
				if (value is string)
				{
					foreach (Types type in xtraExporerView.typeList)
					{
						if (type.value == (string)value)
						{
							return type;
						}
					}
				}

				return new Types()
				{
					value = (string)value
				};
			}
		}
	}
}
