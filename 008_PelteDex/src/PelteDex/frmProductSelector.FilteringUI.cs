/*
 * Supplies lookup data sources for the form's DevExpress filtering UI and releases the form's
 * components when the form is disposed.
 */
using DevExpress.Utils;
using DevExpress.Utils.Filtering;
using System.Windows.Forms;

namespace PelteDex
{
	public partial class frmProductSelector : DevExpress.XtraBars.Ribbon.RibbonForm
	{
		/// <summary>
		/// Matches the requested property path against two resource strings, so any other path
		/// leaves e.Result.DataSource unchanged; the lists it hands out are static and shared by
		/// every form instance.
		/// </summary>
		private void OnQueryLookupData(object sender, QueryLookupDataEventArgs e)
		{
			if (e.PropertyPath == ResourceStrings.GetString(271227719))
			{
				e.Result.DataSource = frmProductSelector.seriesList;
			}
			if (e.PropertyPath == ResourceStrings.GetString(271213414))
			{
				e.Result.DataSource = frmProductSelector.typeList;
			}
		}

		private void OnFilteringUIFieldRetrieving(object sender, FilteringUIFieldRetrievingEventArgs e)
		{
		}

		private void OnFilteringUIFieldRetrieved(object sender, FilteringUIFieldRetrievedEventArgs e)
		{
		}

		private void OnFilteringUICustomizeTemplate(object sender, FilteringUICustomizeTemplateEventArgs e)
		{
		}

		private void OnFilteringUIPrepareTemplate(object sender, FilteringUIPrepareTemplateEventArgs e)
		{
		}

		protected override void Dispose(bool disposing)
		{
			// Components are released only on explicit disposal, not when called from a finalizer.
			if (disposing && this.Components != null)
			{
				this.Components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
