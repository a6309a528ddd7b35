/*
 * Nested helper types for the product selector form. Several small holders pair a form reference
 * with event data or values, so that their methods can call back into the form. Another type tests
 * whether a product belongs to a product system, and FilterSettings exposes the environment,
 * series and type filters as properties.
 */
using TelnoBex.Classes;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.WinExplorer;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraBars;

namespace PelteDex
{
	public partial class frmProductSelector : DevExpress.XtraBars.Ribbon.RibbonForm
	{
		private sealed partial class DisplayUnitFilter
		{
			internal bool MatchesProductSystem(ProductNew product)
			{
				// The product system is matched case-insensitively, and only products whose State
				// is true can match, so inactive products are always excluded.
				return product.ProductSystem.Equals(ProductSystemName, StringComparison.InvariantCultureIgnoreCase) && product.State;
			}
		}

		private sealed class ProductDetailContext
		{
			public ProductNew SelectedProduct;

			internal bool IsSameProduct(ProductNew product)
			{
				// Uses == on strings, which is a case-sensitive ordinal comparison, unlike the
				// filter above; SelectedProduct must be assigned before this is called.
				return product.Name == SelectedProduct.Name && product.ProductSystem == SelectedProduct.ProductSystem;
			}
		}

		private sealed class DrawItemContext
		{
			public frmProductSelector Owner;
			public WinExplorerViewCustomDrawItemEventArgs DrawArgs;

			internal void RenderItem()
			{
				// Passes drawing to the owning form, so Owner and DrawArgs must both be set first.
				Owner.DrawProductItem(DrawArgs);
			}
		}

		private sealed class DesignStandardContext
		{
			public frmProductSelector Owner;
			public string Caption;

			internal void UpdateCaption()
			{
				// Shows Caption in the form's status bar item; Owner must be set first.
				Owner.barStatic996.Caption = Caption;
			}
		}

		public class FilterSettings
		{
			/// <summary>
			/// Each collection starts empty, and the converter turns it to and from text; the
			/// empty-string default corresponds to that empty start.
			/// </summary>
			[DefaultValue("")]
			[TypeConverter(typeof(EnvironmentConverter))]
			public Environments Environments { get; set; } = [];
			[DefaultValue("")]
			[TypeConverter(typeof(SeriesConverter))]
			public Series Series { get; set; } = [];
			[DefaultValue("")]
			[TypeConverter(typeof(TypesConverter))]
			public Types Types { get; set; } = [];
		}

		private sealed class ExceptionHolder
		{
			public Exception Error;
		}

		private sealed class FilterBundle
		{
			public GenericItem SelectedItem;
			public Types TypeFilter;
		}

		private sealed class ViewHolder
		{
			public WinExplorerView ExplorerView;
		}

		private sealed class GridColumnBinding
		{
			public BindingList<ProductNew> Products2;
			public ViewHolder Views;
		}
	}
}
