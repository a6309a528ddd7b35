/*
 * Ribbon and context-menu handlers that act on the Azure file items shown in this form's grids:
 * deleting selected blobs, changing which items are selected, filtering rows whose local file is
 * missing, and opening folders or the storage site. Each selection handler first asks
 * GetTargetItemCollections(true) for collections. If any come back, it works through each
 * collection's Files and refreshes the grid found by that collection's Container name. Otherwise
 * it falls back, by the selected tab page's caption, to imageItems/imageGrid or
 * installerItems/installGrid. The Selected flag on each item is the shared state: these handlers
 * set it, DeleteSelected reads it, and RefreshStatus runs after the flags change.
 */
namespace CalviRix.Forms
{
    public partial class frmAzureContent : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        /// <summary>
        /// Deletes every selected item's blob one at a time, showing progress in statusItem, then
        /// reloads the content. Only items whose Selected equals true are deleted.
        /// </summary>
        private void DeleteSelected( object sender, DevExpress.XtraBars.ItemClickEventArgs e )
        {
            // The property pattern fails for both null and an empty list, so either of those falls
            // through to the tab-caption branches below.
            if ( GetTargetItemCollections( true ) is
                var collections and
                { Count: > 0 } )
            {
                foreach ( var collection in collections )
                {
                    // The try sits inside the loop, so an exception ends only the current
                    // collection's deletions. Blobs already deleted stay deleted, the message is
                    // shown, and the next collection still runs.
                    try
                    {
                        // The query is evaluated as the loop below enumerates it, reading each
                        // item's Selected flag at that point.
                        var selectedFiles = from item
                                in collection.Files
                                where item.Selected == true
                                select item;
                        int count = 0;
                        foreach ( var file in selectedFiles )
                        {
                            count++;
                            // The count is the position among selected items, but the total is
                            // every file in the collection. For example, the third selected file
                            // of a ten-file collection shows "3/10: " followed by its blob name.
                            statusItem.Caption = $@"{count}/{collection.Files.Count}: {file.BlobName}";
                            AzureBlobRestAPI.HelperFunctions.DeleteBlob( collection.Container , file.BlobName );
                            // Pumps pending window messages between deletes, so the new caption
                            // repaints and the form stays responsive while the loop runs on the UI
                            // thread.
                            System.Windows.Forms.Application.DoEvents();
                        }
                    }
                    catch ( System.Exception ex )
                    {
                        DevExpress.XtraEditors.XtraMessageBox.Show( ex.Message );
                    }
                }
                
            }
            else if ( ContentTabControl.SelectedTabPage.Text == "Images" )
            {
                try
                {
                    var selectedImages = from item
                            in imageItems
                            where item.Selected == true
                            select item;
                    int count = 0;
                    foreach ( var image in selectedImages )
                    {
                        count++;
                        statusItem.Caption = $@"{count}/{GetCurrentFiles().Count}: {image.BlobName}";
                        AzureBlobRestAPI.HelperFunctions.DeleteBlob( imagesContainer , image.BlobName );
                        System.Windows.Forms.Application.DoEvents();
                    }
                    
                }
                catch ( System.Exception ex )
                {
                    DevExpress.XtraEditors.XtraMessageBox.Show( ex.Message );
                }
            }
            else if ( ContentTabControl.SelectedTabPage.Text == "Installers" )
            {
                try
                {
                    var selectedInstallers = from item
                            in installerItems
                            where item.Selected == true
                            select item;
                    int count = 0;
                    foreach ( var installer in selectedInstallers )
                    {
                        count++;
                        statusItem.Caption = $@"{count}/{installerItems.Count}: {installer.BlobName}";
                        AzureBlobRestAPI.HelperFunctions.DeleteBlob( installsContainer , installer.BlobName );
                        System.Windows.Forms.Application.DoEvents();
                    }
                    
                }
                catch ( System.Exception ex )
                {
                    DevExpress.XtraEditors.XtraMessageBox.Show( ex.Message );
                }
            }
            
            // Runs after whichever branch was taken, and also when none matched, so the grids are
            // rebuilt without the deleted blobs.
            RefreshAzureContent( false );
            // Appends "done" to whatever caption is current at this point, with no separator
            // added.
            statusItem.Caption += "done";
        }
        /// <summary>
        /// Sets Selected on every item in the target collections or the active tab's list, then
        /// repaints the affected grids.
        /// </summary>
        private void SelectAll( object sender,
            DevExpress.XtraBars.ItemClickEventArgs e )
        {
            if ( GetTargetItemCollections( true ) is
                var collections and
                { Count: > 0 } )
            {
                foreach ( var collection in collections )
                {
                    foreach ( var item in collection.Files )
                    {
                        item.Selected = true;
                    }

                    // The grid is looked up by the collection's container name. When no grid
                    // matches, the flags still change but nothing is repainted.
                    FindGridControlByName( collection.Container )?.RefreshDataSource();
                }
                
            }
            else if ( ContentTabControl.SelectedTabPage.Text == "Images" )
            {
                foreach ( var item in imageItems )
                {
                    item.Selected = true;
                }

                imageGrid.RefreshDataSource();
                
            }
            else if ( ContentTabControl.SelectedTabPage.Text == "Installers" )
            {
                foreach ( var item in installerItems )
                {
                    item.Selected = true;
                }

                installGrid.RefreshDataSource();
                
            }
            
            // Called once, after all flags are updated, whichever branch ran.
            RefreshStatus();
        }
        /// <summary>
        /// Clears Selected on every item in the same targets that SelectAll uses.
        /// </summary>
        private void DeselectAll( object sender,
            DevExpress.XtraBars.ItemClickEventArgs e )
        {
            if ( GetTargetItemCollections( true ) is
                var collections and
                { Count: > 0 } )
            {
                foreach ( var collection in collections )
                {
                    foreach ( var item in collection.Files )
                    {
                        item.Selected = false;
                    }

                    FindGridControlByName( collection.Container )?.RefreshDataSource();
                }
                
            }
            else if ( ContentTabControl.SelectedTabPage.Text == "Images" )
            {
                foreach ( var item in imageItems )
                {
                    item.Selected = false;
                }

                imageGrid.RefreshDataSource();
                
            }
            else if ( ContentTabControl.SelectedTabPage.Text == "Installers" )
            {
                foreach ( var item in installerItems )
                {
                    item.Selected = false;
                }

                installGrid.RefreshDataSource();
                
            }
            
            RefreshStatus();
        }
        /// <summary>
        /// Flips each item's Selected flag. Any value other than true becomes true, and true
        /// becomes false.
        /// </summary>
        private void InvertSelection( object sender,
            DevExpress.XtraBars.ItemClickEventArgs e )
        {
            if ( GetTargetItemCollections( true ) is
                var collections and
                { Count: > 0 } )
            {
                foreach ( var collection in collections )
                {
                    foreach ( var item in collection.Files )
                    {
                        if ( item.Selected != true )
                        {
                            item.Selected = true;
                        }
                        else
                        {
                            item.Selected = false;
                        }
                    }

                    FindGridControlByName( collection.Container )?.RefreshDataSource();
                }
                
            }
            else if ( ContentTabControl.SelectedTabPage.Text == "Images" )
            {
                foreach ( var item in imageItems )
                {
                    if ( item.Selected != true )
                    {
                        item.Selected = true;
                    }
                    else
                    {
                        item.Selected = false;
                    }
                }

                imageGrid.RefreshDataSource();
                
            }
            else if ( ContentTabControl.SelectedTabPage.Text == "Installers" )
            {
                foreach ( var item in installerItems )
                {
                    if ( item.Selected != true )
                    {
                        item.Selected = true;
                    }
                    else
                    {
                        item.Selected = false;
                    }
                }

                installGrid.RefreshDataSource();
                
            }
            
            RefreshStatus();
        }
        /// <summary>
        /// Replaces the current selection: an item is selected only if its local file exists and
        /// its MD5 differs from the blob's stored ContentMD5. Every other item is deselected,
        /// including items with no local copy or no stored hash.
        /// </summary>
        private void SelectChangedItems( object sender,
            DevExpress.XtraBars.ItemClickEventArgs e )
        {
            if ( GetTargetItemCollections( true ) is
                var collections and
                { Count: > 0 } )
            {
                foreach ( var collection in collections )
                {
                    foreach ( var item in collection.Files )
                    {
                        // ContentMD5 is stored as Base64. Its bytes are turned into lowercase hex
                        // so they can be compared with the string from CalculateMD5. For example,
                        // bytes 0xAB and 0x01 give "AB-01", then "ab01". The "is var" clauses
                        // always match and only bind names, so the null checks and the final
                        // inequality are what decide.
                        if ( item.LocalFile.Exists
                             && item.Blob.Properties is not null
                             && item.Blob.Properties.ContentMD5 is not null
                             && System.Convert.FromBase64String( item.Blob.Properties.ContentMD5 )
                                 is
                                 var hashBytes
                             && System.BitConverter.ToString( hashBytes )
                                    .Replace( "-" , string.Empty )
                                    .ToLowerInvariant() is
                                 var remoteHash
                             && AzureBlobRestAPI.HelperFunctions.CalculateMD5( item.LocalFile.FullName ) is
                                 var localHash
                             && remoteHash != localHash )
                        {
                            item.Selected = true;
                        }
                        else
                        {
                            item.Selected = false;
                        }
                    }

                    // Repainted once per collection, after all of its items have been
                    // re-evaluated.
                    FindGridControlByName( collection.Container )?.RefreshDataSource();
                }
                
            }
            else if ( ContentTabControl.SelectedTabPage.Text == "Images" )
            {
                foreach ( var item in imageItems )
                {
                    // Same hash test as above, applied to image items.
                    if ( item.LocalFile.Exists
                         && item.Blob.Properties is not null
                         && item.Blob.Properties.ContentMD5 is not null
                         && System.Convert.FromBase64String( item.Blob.Properties.ContentMD5 )
                             is
                             var hashBytes
                         && System.BitConverter.ToString( hashBytes )
                                .Replace( "-" , string.Empty )
                                .ToLowerInvariant() is
                             var remoteHash
                         && AzureBlobRestAPI.HelperFunctions.CalculateMD5( item.LocalFile.FullName ) is
                             var localHash
                         && remoteHash != localHash )
                    {
                        item.Selected = true;
                    }
                    else
                    {
                        item.Selected = false;
                    }
                }

                imageGrid.RefreshDataSource();
                
            }
            else if ( ContentTabControl.SelectedTabPage.Text == "Installers" )
            {
                foreach ( var item in installerItems )
                {
                    // Same hash test again, applied to installer items.
                    if ( item.LocalFile.Exists
                         && item.Blob.Properties is not null
                         && item.Blob.Properties.ContentMD5 is not null
                         && System.Convert.FromBase64String( item.Blob.Properties.ContentMD5 )
                             is
                             var hashBytes
                         && System.BitConverter.ToString( hashBytes )
                                .Replace( "-" , string.Empty )
                                .ToLowerInvariant() is
                             var remoteHash
                         && AzureBlobRestAPI.HelperFunctions.CalculateMD5( item.LocalFile.FullName ) is
                             var localHash
                         && remoteHash != localHash )
                    {
                        item.Selected = true;
                    }
                    else
                    {
                        item.Selected = false;
                    }
                }

                installGrid.RefreshDataSource();
                
            }
            
            RefreshStatus();
        }
        /// <summary>
        /// Row filter for the images grid. It shares its logic with the installers grid.
        /// </summary>
        private void OnImageRowFilter( object sender, DevExpress.XtraGrid.Views.Base.RowFilterEventArgs e )
        {
            ApplyRowFilter( sender , e );
        }
        /// <summary>
        /// Reads the row's "LocalFile" cell from the underlying list by field name. Rows whose
        /// sender is not a ColumnView, or whose cell is not a FileInfo, are left untouched.
        /// </summary>
        private void ApplyRowFilter( object sender, DevExpress.XtraGrid.Views.Base.RowFilterEventArgs e )
        {
            if ( sender is
                 DevExpress.XtraGrid.Views.Base.ColumnView and
                 { } view
                 && view.GetListSourceRowCellValue( e.ListSourceRow , "LocalFile" ) is
                 System.IO.FileInfo and
                 { } file )
            {
                // Handled is set only in the hiding case, so for every other row the grid's own
                // filtering still decides visibility.
                e.Visible = true;
                // FileInfo.Exists reports the state cached in that FileInfo object. A file removed
                // after the object was refreshed may still count as present.
                if ( HideMissingFiles
                     && !file.Exists )
                {
                    e.Visible = false;
                    e.Handled = true;
                }
            }
        }
        /// <summary>
        /// Row filter for the installers grid, using the same rule as the images grid.
        /// </summary>
        private void OnInstallerRowFilter( object sender, DevExpress.XtraGrid.Views.Base.RowFilterEventArgs e )
        {
            ApplyRowFilter( sender , e );
        }
        /// <summary>
        /// Sets HideMissingFiles to the opposite of the bar item's current Checked value. It then
        /// refreshes only the active tab's grid so its row filter runs again.
        /// </summary>
        private void ToggleHideMissingFiles( object sender, DevExpress.XtraBars.ItemClickEventArgs e )
        {
            if ( HideMissingFilesItem.Checked )
            {
                HideMissingFiles = false;
            }
            else
            {
                HideMissingFiles = true;
            }

            // The "Content" tab has no fixed grid, so the one currently shown is fetched. The
            // null-conditional skips the refresh when there is none.
            if ( ContentTabControl.SelectedTabPage.Text == "Content" )
            {
                GetCurrentGridControl()?.RefreshDataSource();
                
            }
            else if ( ContentTabControl.SelectedTabPage.Text == "Images" )
            {
                imageGrid.RefreshDataSource();
                
            }
            else if ( ContentTabControl.SelectedTabPage.Text == "Installers" )
            {
                installGrid.RefreshDataSource();
            }
        }
        /// <summary>
        /// Combines the local content folder with the current tab text. For example, folder C:\Data
        /// and tab "Docs" give C:\Data\Docs. Explorer opens that path if File.Exists reports it;
        /// otherwise Explorer opens the content folder itself.
        /// </summary>
        private void OpenLocalContentFolder( object sender,
            DevExpress.XtraBars.ItemClickEventArgs e )
        {
            string path = System.IO.Path.Combine( PelteDex.PluginSettings.Settings.LocalAzureContentFolder ,
                GetCurrentTabText() );
            if ( System.IO.File.Exists( path ) )
            {
                System.Diagnostics.Process.Start( "explorer.exe" , path );
            }
            else
            {
                System.Diagnostics.Process.Start( "explorer.exe" ,
                    PelteDex.PluginSettings.Settings.LocalAzureContentFolder );
            }
        }
        /// <summary>
        /// Opens Explorer on the local images folder from the plugin settings.
        /// </summary>
        private void OpenImagesFolder( object sender, DevExpress.XtraBars.ItemClickEventArgs e )
        {
            System.Diagnostics.Process.Start( "explorer.exe" ,
                PelteDex.PluginSettings.Settings.LocalAzureImagesFolder );
        }
        /// <summary>
        /// Opens Explorer on the local installs folder from the plugin settings.
        /// </summary>
        private void OpenInstallsFolder( object sender,
            DevExpress.XtraBars.ItemClickEventArgs e )
        {
            System.Diagnostics.Process.Start( "explorer.exe" ,
                PelteDex.PluginSettings.Settings.LocalAzureInstallsFolder );
        }
        /// <summary>
        /// Opens one of two storage addresses: the first when UseAxisFileBlob is true, otherwise
        /// the second.
        /// </summary>
        private void OpenBlobStorage( object sender, DevExpress.XtraBars.ItemClickEventArgs e )
        {
            System.Diagnostics.ProcessStartInfo startInfo = new( @"https://primarystore.example/content" );
            if ( !PelteDex.PluginSettings.Settings.UseAxisFileBlob )
            {
                startInfo.FileName = @"https://secondarystore.example/content";
            }

            // Lets the shell pass the address to its default handler. A web address cannot be
            // started directly as an executable.
            startInfo.UseShellExecute = true;
            System.Diagnostics.Process.Start( startInfo );
        }
        /// <summary>
        /// Rebuilds only the row context menu. The grid's built-in entries are cleared and replaced
        /// with two items that carry the clicked row's file item.
        /// </summary>
        private void BuildGridPopupMenu( object sender,
            DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e )
        {
            if ( e.MenuType == DevExpress.XtraGrid.Views.Grid.GridMenuType.Row )
            {
                DevExpress.XtraGrid.Menu.GridViewMenu menu = e.Menu;
                menu.Items.Clear();
                // Looks up the right-clicked row handle in the current grid view. The result is
                // null when there is no view or the row is not a LanvaBexFileItem. The menu items
                // are still added, and their click handlers then do nothing.
                AzureBlobRestAPI.DataTypes.Classes.LanvaBexFileItem fileItem =
                    GetCurrentGridView()?.GetRow( e.HitInfo.RowInfo.RowHandle )
                        as AzureBlobRestAPI.DataTypes.Classes.LanvaBexFileItem;
                menu.Items.Add( CreateToggleSelectItem( "Toggle Selected" , fileItem , null ) );
                menu.Items.Add( CreateShowDetailsItem( "File Information" , fileItem , e , null ) );
            }
        }
        /// <summary>
        /// Makes a menu item wired to OnToggleSelectClick, storing the file item in Tag so the
        /// click handler can reach it.
        /// </summary>
        private DevExpress.Utils.Menu.DXMenuItem CreateToggleSelectItem( string caption ,
            AzureBlobRestAPI.DataTypes.Classes.LanvaBexFileItem item , System.Drawing.Image image )
        {
            DevExpress.Utils.Menu.DXMenuItem menuItem = new DevExpress.Utils.Menu.DXMenuItem( caption , OnToggleSelectClick );
            menuItem.Tag = item;
            DevExpress.Utils.Menu.DXMenuItem result = menuItem;
            return result;
        }
        /// <summary>
        /// Tag holds a two-element list: the file item at index 0 and the popup arguments at index
        /// 1. OnShowDetailsClick reads them by those positions.
        /// </summary>
        private DevExpress.Utils.Menu.DXMenuItem CreateShowDetailsItem( string caption ,
            AzureBlobRestAPI.DataTypes.Classes.LanvaBexFileItem item ,
            DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs args ,
            System.Drawing.Image image )
        {
            DevExpress.Utils.Menu.DXMenuItem menuItem = new DevExpress.Utils.Menu.DXMenuItem( caption , OnShowDetailsClick );
            menuItem.Tag = new System.Collections.Generic.List<object>
            {
                item
                , args
            };
            DevExpress.Utils.Menu.DXMenuItem result = menuItem;
            return result;
        }
        /// <summary>
        /// Flips the Selected flag of the item stored in the menu item's Tag, then refreshes the
        /// current view so the change shows.
        /// </summary>
        private void OnToggleSelectClick( object sender , System.EventArgs e )
        {
            if ( sender is DevExpress.Utils.Menu.DXMenuItem and { } DXMenuItem
                 && DXMenuItem.Tag is AzureBlobRestAPI.DataTypes.Classes.LanvaBexFileItem and
                 { } model )
            {
                model.Selected = !model.Selected;
                GetCurrentGridView()?.RefreshData();
            }
        }
        /// <summary>
        /// Builds the information text from the stored item and shows it in a dialog. Nothing is
        /// shown when the stored item is null.
        /// </summary>
        private void OnShowDetailsClick( object sender , System.EventArgs e )
        {
            if ( sender is DevExpress.Utils.Menu.DXMenuItem and { } DXMenuItem
                 && DXMenuItem.Tag is System.Collections.Generic.List<object> and { } item )
            {
                AzureBlobRestAPI.DataTypes.Classes.LanvaBexFileItem model =
                    item[ 0 ] as AzureBlobRestAPI.DataTypes.Classes.LanvaBexFileItem;
                DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs gridArgs = item[ 1 ] as DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs;
                if ( model is not null )
                {
                    string message = BuildFileStatusText( model );
                    // The field name is that of the column under the right-click. It is null when
                    // the click was not over a column, or when the arguments are missing.
                    message += BuildValidationMessage( model , gridArgs?.HitInfo?.Column?.FieldName );
                    DevExpress.XtraEditors.XtraMessageBox.Show( message , "File Information" ,
                        System.Windows.Forms.MessageBoxButtons.OK ,
                        System.Windows.Forms.MessageBoxIcon.Information );
                }
            }
        }
        private void HandleUnusedItemClick( object sender, DevExpress.XtraBars.ItemClickEventArgs e )
        {
        }
        private void HandleUnusedEvent(
            object sender ,
            System.EventArgs e )
        {
        }
        private void HandleUnusedEventAlt( object sender, System.EventArgs e )
        {
        }
    }
}
