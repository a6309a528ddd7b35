/*
 * Builds the Revit ribbon button definitions for two commands. Each definition names its command
 * by full class name, and Revit loads that class from the assembly at the given path. Each call
 * converts its bitmap resource to an HBITMAP again.
 */
using PelteDex.CommonFunctions;
using Autodesk.Revit.UI;
using System;

namespace PelteDex.RenraBex.Functions
{
	class PRODUCTBROWSER_EDIT
	{
		public static PushButtonData Button(String path)
		{
			// The same 32x32 resource is used for both the large and the small image, and the line
			// break in the caption splits it over two lines on the ribbon.
			return new PushButtonData("Product Selector", "Product" + System.Environment.NewLine + "Selector", path, "PelteDex.AxisProductBrowser.Functions.ProductBrowserCommand")
			{
				ToolTip = "Search and select products for your project.",
				LargeImage = Images.Get(Properties.Resources.Product_Selector_32x32.GetHbitmap()),
				Image = Images.Get(Properties.Resources.Product_Selector_32x32.GetHbitmap())
			};
		}

		public static PushButtonData Button2(String path)
		{
			return new PushButtonData("Product List", "Product" + System.Environment.NewLine + "List", path, "PelteDex.AxisProductBrowser.Functions.ProjectListCommand")
			{
				ToolTip = "Product List",
				LargeImage = Images.Get(Properties.Resources.Product_Selector.GetHbitmap()),
				Image = Images.Get(Properties.Resources.Product_Selector.GetHbitmap())
			};
		}
	}
}
