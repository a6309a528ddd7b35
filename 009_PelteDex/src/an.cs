/*
 * Loads the product list through PIAAPI.GetProducts and fetches each product's two blob files into
 * a per-system folder under Settings.LocalFolder. If the online load in ok fails, it falls back to
 * a locally saved JSON copy. oo caches the resulting FileInfo lists in oj, keyed by product id and
 * system, and reuses a cached list only while every file in it still exists on disk. oq and os
 * download in the same way: they fetch to a staging file, copy it over the destination and then
 * delete the staging copy.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using PelteDex.RenraBex;
using TelnoBex;
using TelnoBex.Classes;
using TelnoBex.PIAAPI;
using AzureBlobRestAPI;
using DevExpress.XtraEditors;
using log4net;


internal static partial class an
{
	/// <summary>
	/// Per-product file cache. oo builds the same formatted id/system key both to look an entry up
	/// and to store it, and overwrites the entry whenever any of its files has gone missing.
	/// </summary>
	public static Dictionary<string, List<FileInfo>> oj = new Dictionary<string, List<FileInfo>>();

	/// <summary>
	/// Fetches products online, saves them as JSON for offline use and passes them through om. a is
	/// forwarded to GetProducts, and b receives whatever GetProducts writes into it. If the online
	/// load throws, the message is shown and the last saved JSON is loaded instead. If that also
	/// fails, the error is logged and an empty list is returned.
	/// </summary>
	public static BindingList<ProductNew> ok(bool a, ref Dictionary<string, string> b)
	{
		string text = bu.sp(-242988736);
		BindingList<ProductNew> bindingList = new BindingList<ProductNew>();
		List<ProductNew> list = new List<ProductNew>();
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		try
		{
			// The default source argument is kept when Settings.UseAxisFileBlob is true and
			// replaced when it is false.
			if (!Settings.UseAxisFileBlob)
			{
				text = bu.sp(-243005644);
			}
			list = PIAAPI.GetProducts(ref b, text, bu.sp(-242996808), Settings.OnlyLoadableFamilies, a, bindingList).ToList();
			string text2 = ProductNew.ListToJson(list?.ToList());
			// The JSON is written only when it is non-empty and differs from one fixed string, so
			// an empty serialization does not replace the saved copy.
			if (text2 != bu.sp(-243005634) && !string.IsNullOrEmpty(text2))
			{
				API.SaveJsonFile(text2, Settings.LocalFolder + bu.sp(-242982539) + PelteDex.Properties.Settings.ccf().ProductsOnlineFile);
			}
			// om takes the list by ref and may change or replace it, so the binding list is built
			// only after om runs.
			om(ref list);
			bindingList = new BindingList<ProductNew>(list);
			if (dictionary.Count > 0)
			{
				g.ke(bu.sp(-242996795), global::System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + bu.sp(-242980263) + global::System.Reflection.MethodBase.GetCurrentMethod()?.Name, dictionary, null);
			}
		}
		catch (Exception ex)
		{
			XtraMessageBox.Show(ex.Message);
			try
			{
				string text3 = Settings.LocalFolder;
				// Adds the separator string when the folder does not already end with it.
				if (!text3.EndsWith(bu.sp(-242982539)))
				{
					text3 += bu.sp(-242982539);
				}
				bindingList = API.LoadJson(text3 + bu.sp(-242982539) + PelteDex.Properties.Settings.ccf().ProductsOnlineFile);
			}
			catch (Exception ex2)
			{
				ILog logger = LogManager.GetLogger(global::System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
				logger.Error(ex2.Message ?? string.Empty);
				bindingList = new BindingList<ProductNew>();
			}
		}
		return bindingList;
	}

	/// <summary>
	/// Uses the same online fetch and source choice as ok, but does not save JSON, does not call om
	/// and has no offline fallback. On an exception the message is shown and the empty binding list
	/// created at the start is returned.
	/// </summary>
	public static BindingList<ProductNew> ol(bool a, ref Dictionary<string, string> b)
	{
		BindingList<ProductNew> bindingList = new BindingList<ProductNew>();
		List<ProductNew> list = new List<ProductNew>();
		Dictionary<string, string> collection = new Dictionary<string, string>();
		try
		{
			string text = bu.sp(-242988736);
			if (!Settings.UseAxisFileBlob)
			{
				text = bu.sp(-243005644);
			}
			list = PIAAPI.GetProducts(ref b, text, bu.sp(-242996808), Settings.OnlyLoadableFamilies, a, bindingList).ToList();
			bindingList = new BindingList<ProductNew>(list);
			if (collection.Count > 0)
			{
				g.ke(bu.sp(-242996795), global::System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + bu.sp(-242980263) + global::System.Reflection.MethodBase.GetCurrentMethod()?.Name, collection, null);
			}
		}
		catch (Exception ex)
		{
			XtraMessageBox.Show(ex.Message);
		}
		return bindingList;
	}

	/// <summary>
	/// Returns local copies of the product's two blob files and downloads them when the cached
	/// copies are unusable.
	/// </summary>
	public static List<FileInfo> oo(ProductNew a)
	{
		FileInfo fileInfo = default(FileInfo);
		List<FileInfo> value;
		if (oj.TryGetValue(string.Format(bu.sp(-242986964), a.Id, a.ProductSystem), out value))
		{
			// An empty cached list passes this check and is returned as it is.
			bool flag = true;
			foreach (FileInfo item in value)
			{
				fileInfo = item;
				// Refresh is needed because FileInfo keeps the state it first read, so a file
				// deleted since then would otherwise still report Exists.
				fileInfo.Refresh();
				if (!fileInfo.Exists)
				{
					flag = false;
					break;
				}
			}
			if (flag)
			{
				return value;
			}
		}
		string text = bu.sp(-242996808);
		// The target folder is LocalFolder, then a fixed subfolder, then ProductSystem. Only the
		// directory and base name of text3 are used below.
		string text2 = Path.Combine(Settings.LocalFolder, bu.sp(-243007144), a.ProductSystem);
		string text3 = string.Format(bu.sp(-243007127), text2, a.Files?.Filename, a.ProductSystem);
		List<FileInfo> list = new List<FileInfo>();
		FileInfo fileInfo2 = new FileInfo(text3);
		string fileName = Path.GetFileNameWithoutExtension(fileInfo2.FullName);
		// When the product has no Files, nothing is downloaded and an empty list is cached for it.
		if (a?.Files != null)
		{
			FileInfo fileInfo3 = new FileInfo(a?.Files.File);
			string text4 = Path.GetFileNameWithoutExtension(fileInfo3.Name);
			// Each blob name is the base name of Files.File plus a fixed suffix. The same suffix
			// is added to the local base name, so each blob maps to one local file in the same
			// folder.
			list.Add(oq(text, text4 + bu.sp(-242980948), Path.Combine(fileInfo2.Directory.FullName, fileName + bu.sp(-242980948))));
			list.Add(oq(text, text4 + bu.sp(-242981038), Path.Combine(fileInfo2.Directory.FullName, fileName + bu.sp(-242981038))));
		}
		if (oj == null)
		{
			oj = new Dictionary<string, List<FileInfo>>();
		}
		oj[string.Format(bu.sp(-242986964), a.Id, a.ProductSystem)] = list;
		return list;
	}

	/// <summary>
	/// Reports whether the first of the two suffixed blobs exists, and returns false when the
	/// product has no Files.
	/// </summary>
	public static bool op(ProductNew a)
	{
		string text = bu.sp(-242996808);
		if (a?.Files != null)
		{
			FileInfo fileInfo = new FileInfo(a?.Files.File);
			string fileName = Path.GetFileNameWithoutExtension(fileInfo.Name);
			bool result = HelperFunctions.DoesBlobExist(text, fileName + bu.sp(-242980948));
			HelperFunctions.DoesBlobExist(text, fileName + bu.sp(-242981038));
			return result;
		}
		return false;
	}

	/// <summary>
	/// Downloads blob b through DownloadBlob with source a and places it at path d.
	/// </summary>
	private static FileInfo oq(string a, string b, string d)
	{
		string tempFileName = Path.GetTempPath();
		// GetTempFileName creates an empty file and returns its full path. Combining that rooted
		// path with the temp folder therefore yields the same path.
		string tempFileName2 = Path.GetTempFileName();
		string text = Path.Combine(tempFileName, tempFileName2);
		FileInfo fileInfo2 = new FileInfo(d);
		try
		{
			FileInfo fileInfo = new FileInfo(text);
			bool isNew = default(bool);
			HelperFunctions.DownloadBlob(a, b, fileInfo, out isNew, fileInfo2);
			// When DownloadBlob reports the blob as not new, the file at d is returned without
			// copying.
			if (!isNew)
			{
				return fileInfo2;
			}
		}
		catch (Exception)
		{
			try
			{
				// Best-effort removal of the temp file before the original exception is rethrown.
				File.Delete(text);
			}
			catch
			{
			}
			throw;
		}
		try
		{
			string directoryName = Path.GetDirectoryName(d);
			if (!Directory.Exists(directoryName))
			{
				Directory.CreateDirectory(directoryName);
			}
			// Overwrites any older copy. Errors here are swallowed and the caller still receives
			// the FileInfo for d; oo's Refresh check will then find the file missing on the next
			// call.
			File.Copy(text, d, overwrite: true);
			File.Delete(text);
		}
		catch (Exception)
		{
		}
		return fileInfo2;
	}

	/// <summary>
	/// Async variant. b is the final path, d is the download path, and the blob name is the file
	/// name of b. It returns false without copying when the download reports false. Otherwise it
	/// copies d over b and returns true, swallowing copy errors as oq does.
	/// </summary>
	public static async Task<bool> os(string a, string b, string d)
	{
		FileInfo fileInfo = new FileInfo(b);
		try
		{
			FileInfo fileInfo2 = new FileInfo(d);
			if (!await HelperFunctions.DownloadBlobAsync(a, fileInfo.Name, fileInfo2, fileInfo))
			{
				return false;
			}
		}
		catch (Exception)
		{
			try
			{
				File.Delete(d);
			}
			catch
			{
			}
			throw;
		}
		try
		{
			string directoryName = Path.GetDirectoryName(b);
			if (!Directory.Exists(directoryName))
			{
				Directory.CreateDirectory(directoryName);
			}
			File.Copy(d, b, overwrite: true);
			File.Delete(d);
		}
		catch (Exception)
		{
		}
		return true;
	}
}
