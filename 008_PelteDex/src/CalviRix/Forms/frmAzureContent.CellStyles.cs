/*
 * Colors cells in DevExpress grids of blob, installer and image items, and builds text that
 * describes the blob-grid conditions. BlobCellStyle and BuildCellMessage test the same three
 * columns in the same way: a missing local file, a file name without a "_core" or "_installer"
 * ending, no entry in the shared imageItems list whose RevitFamilyName equals BaseTypeName, and a
 * TypeFileVersion of "old". Row-level blob styling goes to ApplyRowStyle.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using DevExpress.XtraGrid.Views.Grid;

namespace CalviRix.Forms
{
	public partial class frmAzureContent
	{
		/// <summary>
		/// Runs once per cell; rows that are not LanvaBexItem keep their default look.
		/// </summary>
		private void BlobCellStyle(object sender, RowCellStyleEventArgs e)
		{
			AzureBlobRestAPI.DataTypes.Classes.LanvaBexItem lanvaBexItem = this.blobGridView.GetRow(e.RowHandle) as AzureBlobRestAPI.DataTypes.Classes.LanvaBexItem;
			if (lanvaBexItem == null)
			{
				return;
			}
			if (e.Column.FieldName == "BaseTypeName")
			{
				if (!lanvaBexItem.LocalFile.Exists)
				{
					e.Appearance.ForeColor = Color.LightGray;
				}
				string value = Path.GetFileNameWithoutExtension(lanvaBexItem.LocalFile.FullName);
				// The name is lowercased before the test, so "Door_Core" passes while
				// "Door_Core_v2" gets a red background; this check runs even when the gray text
				// above was already set.
				if (!value.ToLower().EndsWith("_core") && !value.ToLower().EndsWith("_installer"))
				{
					e.Appearance.BackColor = Color.Red;
				}
			}
			// Equals makes the image match case-sensitive.
			if (e.Column.FieldName == "LocalImageName" && !imageItems.Any((AzureBlobRestAPI.DataTypes.Classes.LanvaBexImageItem i) => i.RevitFamilyName.Equals(lanvaBexItem.BaseTypeName)))
			{
				e.Appearance.BackColor = Color.Salmon;
			}
			if (e.Column.FieldName == "TypeVersion")
			{
				if (!lanvaBexItem.LocalFile.Exists)
				{
					e.Appearance.BackColor = Color.LightYellow;
				}
				// When the file is missing and the version is "old", Salmon wins over LightYellow
				// because it is assigned last.
				if (lanvaBexItem.TypeFileVersion == "old")
				{
					e.Appearance.BackColor = Color.Salmon;
				}
			}
		}

		/// <summary>
		/// Messages pile up, each ending in "\n"; an unmatched field name or no failing check
		/// returns an empty string.
		/// </summary>
		private string BuildCellMessage(AzureBlobRestAPI.DataTypes.Classes.LanvaBexItem item, string fieldName)
		{
			string text = string.Empty;
			if (fieldName == "BaseTypeName")
			{
				text = (!item.LocalFile.Exists ? (text + "Type is not on the local machine. \n") : (text + "Local File: \"" + item.LocalFile.Name + "\".\n"));
				string value = Path.GetFileNameWithoutExtension(item.LocalFile.FullName);
				if (!value.ToLower().EndsWith("_core") && !value.ToLower().EndsWith("_installer"))
				{
					text += "Type is not following the naming convention.  Naming needs to end in '_Core' or '_Installer'.\n";
				}
			}
			if (fieldName == "LocalImageName" && !imageItems.Any((AzureBlobRestAPI.DataTypes.Classes.LanvaBexImageItem i) => i.RevitFamilyName.Equals(item.BaseTypeName)))
			{
				text += "Proper image does not seem to exist. \n";
			}
			if (fieldName == "TypeVersion")
			{
				if (!item.LocalFile.Exists)
				{
					text += "Type is not on the local machine. \n";
				}
				if (item.TypeFileVersion == "old")
				{
					text += "Type is old and may need replaced.\n";
				}
			}
			return text;
		}

		private void InstallerCellStyle(object sender, RowCellStyleEventArgs e)
		{
			// Reads its row from the grid view that raised the event and yields nothing when that
			// row is not an installer item.
			AzureBlobRestAPI.DataTypes.Classes.LanvaBexInstallerItem lanvaBexInstallerItem = ((GridView)sender).GetRow(e.RowHandle) as AzureBlobRestAPI.DataTypes.Classes.LanvaBexInstallerItem;
			if (lanvaBexInstallerItem == null)
			{
				return;
			}
			// Matches every column whose field name contains "_Accessible" anywhere, not only an
			// exact name.
			if (e.Column.FieldName.Contains("_Accessible") && !lanvaBexInstallerItem.LocalFile.Exists)
			{
				e.Appearance.ForeColor = Color.LightGray;
			}
		}

		private void BlobRowStyle(object sender, RowStyleEventArgs e)
		{
			AzureBlobRestAPI.DataTypes.Classes.LanvaBexItem item = this.blobGridView.GetRow(e.RowHandle) as AzureBlobRestAPI.DataTypes.Classes.LanvaBexItem;
			if (item == null)
			{
				return;
			}
			ApplyRowStyle(e, item);
		}

		private void ImageCellStyle(object sender, RowCellStyleEventArgs e)
		{
			AzureBlobRestAPI.DataTypes.Classes.LanvaBexImageItem lanvaBexImageItem = this.imagesGridView.GetRow(e.RowHandle) as AzureBlobRestAPI.DataTypes.Classes.LanvaBexImageItem;
			if (lanvaBexImageItem == null)
			{
				return;
			}
			if (e.Column.FieldName.Contains("_Accessible") && !lanvaBexImageItem.LocalFile.Exists)
			{
				e.Appearance.ForeColor = Color.LightGray;
			}
		}

		protected override void Dispose(bool disposing)
		{
			// Only container-held components are released here, and only when disposing is true.
			if (disposing  && components  != null)
            {
				components.Dispose();

            }
			base.Dispose(disposing);
		}
	}
}
