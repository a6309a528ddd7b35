using System;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.WinExplorer;
using DevExpress.XtraBars;
using TelnoBex.Classes;
using System.Windows.Forms;
using PelteDex.RenraBex.RenraBex.Interfaces.Managers;


namespace PelteDex.RenraBex.RenraBex.Interfaces.Services
{
    /// <summary>
    /// Interface for grid event handling services
    /// Provides methods for handling events in the grid view and row selection
    /// </summary>
    public interface IGridEventService
    {
        /// <summary>
        /// Processes mouse up events to determine which product was clicked and handle context menu display
        /// </summary>
        /// <param name="e">Mouse event arguments</param>
        /// <param name="contextMenu">Context menu to show</param>
        /// <returns>Tuple containing menu displayed status, product object, selected path, image path and options path</returns>
        (bool menuDisplayed, ProductNew product, string selectedPath,
         string imgPath, string optionsPath) HandleMouseUpEvent(MouseEventArgs e, PopupMenu contextMenu);
               
        /// <summary>
        /// Handles custom column sorting operations in the grid
        /// </summary>
        /// <param name="e">Custom sort event arguments</param>
        void HandleCustomColumnSort(CustomColumnSortEventArgs e);
               
        /// <summary>
        /// Processes context button clicks for favorites (toggle on/off)
        /// </summary>
        /// <param name="e">Context button click event arguments</param>
        /// <returns>True if the click was handled, false otherwise</returns>
        bool HandleContextButtonClick(ContextItemClickEventArgs e);
               
        /// <summary>
        /// Customizes context buttons in the grid view with icons and styling
        /// </summary>
        /// <param name="e">Context button customize event arguments</param>
        void HandleContextButtonCustomize(WinExplorerViewContextButtonCustomizeEventArgs e);

        /// <summary>
        /// Handles grid view selection changes and returns selected products
        /// </summary>
        /// <param name="e">Data selection changed event arguments</param>
        /// <param name="gridManager">Grid manager to get selected products from</param>
        /// <returns>Tuple containing selection count and selection text, or filter count when discontinued changes</returns>
        (int selectionCount, string selectionText) HandleSelectionChanged(SelectionChangedEventArgs e, IGridManager gridManager);
    }
}
