/*
 * Fills in missing metadata on the form's file items (numeric id, family name, family file name,
 * image blob name and version) and then refreshes the grids that show them. PopulateFileMetadata
 * walks each target container, getting ids from ParseFileId, family names from the source-of-truth
 * collection or a matching compact item, and image names from GetImageMatch. ParseFileId first
 * matches the file name against RegexPattern; otherwise it reads a "revit_categoryid" column from
 * comma-separated text, and it returns -1 when nothing parses. OnAssignImagesClick repeats the
 * image step for every file regardless of selection, and OnTabSelectedChanged2 toggles two bar
 * items and refreshes the grid of the chosen tab.
 */
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraRichEdit;
using log4net;
using RestSharp;
using static Simplifynet.Utilities.DesignByContract;

namespace CalviRix.Forms {
    public partial class frmAzureContent : DevExpress.XtraBars.Ribbon.RibbonForm {
        private void PopulateFileMetadata() {
            var stps = new System.Diagnostics.Stopwatch();
            stps.Start();

            Dictionary<string, string> calculatedBlobNames = new Dictionary<string, string>();
            try {
                var calculatedBlobNamesWithoutExtension = new Dictionary<string, string>();
                PelteDex.RenraBex.RegisterBase.ReadFromLocalMachineRegistry(PelteDex.Global.registryPath, PelteDex.AzureProductDatabase.AzureUtils.revitFamilyFilesFolderKey);
                PelteDex.RenraBex.RegisterBase.ReadFromLocalMachineRegistry(PelteDex.Global.registryPath, PelteDex.AzureProductDatabase.AzureUtils.revitFamilyFilesRootPathKey);

                var sourceOfTruthFolder = PelteDex.PluginSettings.Settings.SourceOfTruthFolder;
                // The source-of-truth collection is the one whose Name equals the configured
                // folder setting; when none matches it stays null and family names come only from
                // compact items.
                var building_Plan = collectionItems.Where(o => o?.Name == sourceOfTruthFolder)?.FirstOrDefault();

                foreach (var container in GetTargetItemCollections(false)) {
                    // With no selected file every file in the container is processed; once any is
                    // selected, only selected files are, e.g. three files with one selected
                    // handles just that one.
                    var hasSelection = container.Files.Where(o => o.Selected).Count() > 0;
                    //Calculate
                    foreach (var file in container.Files) {
                        if (!hasSelection || file.Selected) {

                            // Only an empty Id is replaced; a failed parse stores "-1", which is
                            // not empty, so later passes keep it.
                            if (string.IsNullOrEmpty(file.Id)) {
                                var idNum = ParseFileId(file.LocalFile);
                                file.Id = idNum.ToString();
                            }

                            // Family naming requires Selected, so in a container with no selection
                            // only ids, images and versions are filled.
                            if (file.Selected) {

                                // Without a compact item carrying the same Id, the family name and
                                // file name are left as they are.
                                var p = compactItems.FirstOrDefault(a => a.Id == file.Id);
                                if (p != null) {
                                    if (building_Plan != null) {
                                        var lst = building_Plan.Files.FirstOrDefault(b => b.Id == file.Id);
                                        if (lst != null) {
                                            // A non-null family name from the source-of-truth file
                                            // replaces the file's own and sets
                                            // FamilyNameOverridden, even on later refreshes.
                                            if (lst.FamilyName != null && file.FamilyName != lst.FamilyName) {
                                                file.FamilyName = lst.FamilyName;
                                                file.FamilyNameOverridden = true;
                                            }
                                        }
                                    }

                                    if (string.IsNullOrEmpty(file.FamilyName)) {
                                        if (p?.name != null) {
                                            file.FamilyName = TelnoBex.PIAAPI.Renverel.RevitAPI.Filename(p.Category, p.name);
                                            // Spaces become underscores, e.g. "Door Single"
                                            // becomes "Door_Single".
                                            file.FamilyName = file.FamilyName.Replace(' ', '_');
                                            if (string.IsNullOrEmpty(file.FamilyName)) {
                                                // If the built name comes back empty, the compact
                                                // item's raw name with underscores is used instead.
                                                file.FamilyName = p?.name?.Replace(' ', '_');
                                            }
                                            // Extensions are tested by substring of the lowercased
                                            // name, so both ".rvtback" and ".rfaback" map to
                                            // ".rvtback"; this test must come first because
                                            // "x.rfaback" also contains ".rfa".
                                            if (file?.LocalFile?.Name?.ToLower().Contains(".rvtback") == true || file?.LocalFile?.Name?.ToLower().Contains(".rfaback") == true) {
                                                file.FamilyFileName = file.FamilyName + ".rvtback";
                                            } else if (file?.LocalFile?.Name?.ToLower().Contains(".rvt") == true || file?.LocalFile?.Name?.ToLower().Contains(".rfa") == true) {
                                                // ".rfa" is checked before ".rvt" when choosing the
                                                // suffix; a name with neither extension gets no
                                                // FamilyFileName.
                                                file.FamilyFileName = file.FamilyName + (file.LocalFile.Name.ToLower().Contains(".rfa") ? ".rfa" : ".rvt");
                                            }


                                        }
                                    }

                                }
                            }



                            if (string.IsNullOrEmpty(file.Image)) {

                                // GetImageMatch returns an empty string on no match, so the image
                                // stays empty and is tried again on the next pass.
                                file.Image = GetImageMatch(file);
                            }


                            if (string.IsNullOrEmpty(file.Version)) {
                                // Version defaults to the container's name.
                                file.Version = container.Container;
                            }
                        }

                    }
                    // Each container's grid is refreshed after its own files; a container without
                    // a grid is skipped.
                    FindGridControlByName(container.Container)?.RefreshDataSource();


                }

                stps.Stop();
            } catch (Exception ex) {
                // An exception stops the remaining containers and shows only its message; the
                // image grid below is still refreshed.
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.Message);
            }

            imageGrid.RefreshDataSource();
        }

        /// <summary>
        /// Re-runs the whole pass; fields already set are kept, except family names overridden from
        /// the source-of-truth collection.
        /// </summary>
        private void OnRefreshItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            PopulateFileMetadata();
        }

        /// <summary>
        /// Rebuilds the key map on every call: the RegexPattern match inside each image file name
        /// maps to that image's blob name, and the first image with a given key wins. A file only
        /// gets a hit when its Id string equals such a key.
        /// </summary>
        public string GetImageMatch(AzureBlobRestAPI.DataTypes.Classes.LanvaBexFileItem file) {
            Dictionary<string, string> calculatedBlobNames = new Dictionary<string, string>();

            foreach (var item in imageItems) {
                var m = System.Text.RegularExpressions.Regex.Match(item?.LocalFile?.Name, RegexPattern);
                if (m.Success) {
                    if (!calculatedBlobNames.ContainsKey(m.Value)) {
                        calculatedBlobNames.Add(m.Value, item.BlobName);
                    }
                }
            }
            // Only a null Id is parsed here; an empty Id skips the lookup and yields an empty
            // result.
            if (file.Id == null) {
                var idNum = ParseFileId(file.LocalFile);
                file.Id = idNum.ToString();
            }
            // A file that already has an image also gets an empty string back, so callers should
            // assign only when their own field is empty.
            if (string.IsNullOrEmpty(file.Image) && !string.IsNullOrEmpty(file.Id)) {
                string calculatedImage = string.Empty;
                if (calculatedBlobNames.TryGetValue(file.Id, out calculatedImage)) {
                    return calculatedImage;
                }
            }

            return string.Empty;
        }
        private static long ParseFileId(System.IO.FileInfo fileInfo) {
            // The first RegexPattern match in the name that parses as a long is returned; a match
            // that does not parse falls through to reading file contents.
            var m = System.Text.RegularExpressions.Regex.Match(fileInfo.Name, RegexPattern);
            if (m.Success) {
                var numString = m.Value;
                var val = (long)-1;
                if (long.TryParse(numString, out val)) {
                    return val;
                }
            }

            var delimiter = ',';
            string line1;
            if (fileInfo.Exists) {
                var headers = new List<string>();
                var rows = new List<List<string>>();

                if (fileInfo.Extension.ToLower().EndsWith(".rvt")) {
                    // For ".rvt" the values come from a sidecar with the same base name and
                    // ".rvtid" extension in the same directory; for ".rfa" the file itself is read
                    // as text.
                    var idFile = new System.IO.FileInfo(System.IO.Path.Combine(fileInfo.Directory.FullName, System.IO.Path.GetFileNameWithoutExtension(fileInfo.FullName) + ".rvtid"));
                    if (idFile.Exists) {
                        // Read the file
                        try {
                            System.IO.StreamReader reader = new System.IO.StreamReader(idFile.FullName);
                            line1 = reader.ReadLine();
                            int counter = 0;
                            while (line1 != null) {
                                // The first line is the header row and every later line is a data
                                // row.
                                if (counter == 0) {
                                    // Splits on commas followed by an even number of quotes, i.e.
                                    // commas outside quoted text: a,"b,c",d gives a, "b,c" and d,
                                    // with the quotes kept.
                                    headers = new List<string>(System.Text.RegularExpressions.Regex.Split(line1, $@"{delimiter}(?=(?:[^""]*""[^""]*"")*[^""]*$)"));
                                }
                                else {
                                    rows.Add(new List<string>(System.Text.RegularExpressions.Regex.Split(line1, $@"{delimiter}(?=(?:[^""]*""[^""]*"")*[^""]*$)")));
                                }
                                Console.WriteLine(line1);
                                line1 = reader.ReadLine();
                                counter++;
                            }

                            reader.Close();

                            // Suspend the screen.
                            Console.ReadLine();
                        }
                        catch (Exception exception) {
                            // Read errors are printed and swallowed; whatever headers and rows
                            // were already read still go to the lookup below.
                            Console.WriteLine("Exception: " + exception.Message);
                        }
                    }
                }
                else if (fileInfo.Extension.ToLower().EndsWith(".rfa")) {
                    try {
                        // Read the file
                        System.IO.StreamReader file = new System.IO.StreamReader(fileInfo.FullName);
                        line1 = file.ReadLine();
                        int counter = 0;
                        while (line1 != null) {
                            if (counter == 0) {
                                headers = new List<string>(System.Text.RegularExpressions.Regex.Split(line1, $@"{delimiter}(?=(?:[^""]*""[^""]*"")*[^""]*$)"));
                            }
                            else {
                                rows.Add(new List<string>(System.Text.RegularExpressions.Regex.Split(line1, $@"{delimiter}(?=(?:[^""]*""[^""]*"")*[^""]*$)")));
                            }
                            Console.WriteLine(line1);
                            line1 = file.ReadLine();
                            counter++;
                        }

                        file.Close();

                        // Suspend the screen.
                        Console.ReadLine();
                    }
                    catch (Exception exception) {
                        Console.WriteLine("Exception: " + exception.Message);
                    }
                    finally {
                        Console.WriteLine("Executing finally block.");
                    }
                }
                // The first header containing "revit_categoryid" in any case names the column, and
                // only the first data row is read: headers Name,Revit_CategoryId with row Wall,42
                // give 42.
                var headerName = headers.Where(header => header?.ToLower()?.Contains("revit_categoryid") ?? false)?.FirstOrDefault();
                if (!string.IsNullOrEmpty(headerName)) {
                    var indexOfHeader = headers.IndexOf(headerName);
                    // A first row shorter than the header index is skipped instead of indexed.
                    var shouldTryGetValue = rows.FirstOrDefault() != null &&
                        rows.FirstOrDefault().Count > indexOfHeader;
                    if (shouldTryGetValue) {
                        var numString = rows.FirstOrDefault()[indexOfHeader];
                        var val = (long)-1;
                        if (long.TryParse(numString, out val)) {
                            return val;
                        }
                    }
                }

            }
            // -1 covers every failure: no parsable name match, missing file, other extension,
            // missing column, or a non-numeric value.
            return (long)-1;
        }

        private void OnTabSelectedChanged2(object sender, EventArgs e) {
            // Tabs with a grid view enable the two bar items; the Images and "List From Azure"
            // tabs, recognised by caption text, disable them, and any other tab leaves them
            // unchanged.
            if (GetCurrentGridView() != null) {
                BarItemThree.Enabled = true;
                BarItemFour.Enabled = true;

                GetCurrentGridView()?.RefreshData();
            }
            else if (ContentTabControl.SelectedTabPage.Text == "Images") {
                BarItemThree.Enabled = false;
                BarItemFour.Enabled = false;

                imageGridView.RefreshData();
            }
            else if (ContentTabControl.SelectedTabPage.Text == "List From Azure") {
                BarItemThree.Enabled = false;
                BarItemFour.Enabled = false;

                installView.RefreshData();
            }
            // Status is refreshed whichever tab was chosen.
            RefreshStatus();
        }

        private void OnAssignImagesClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            // Builds the same image-key map as GetImageMatch, but only once for all files.
            var calculatedBlobNames = new Dictionary<string, string>();

            foreach (var item in imageItems) {
                var m = System.Text.RegularExpressions.Regex.Match(item.LocalFile.Name, RegexPattern);
                if (m.Success) {
                    if (!calculatedBlobNames.ContainsKey(m.Value)) {
                        calculatedBlobNames.Add(m.Value, item.BlobName);
                    }
                }
            }
            //Calculate
            foreach (var container in GetTargetItemCollections(false)) {
                // Unlike PopulateFileMetadata this ignores selection and touches every file in
                // every target container.
                foreach (var file in container.Files) {
                    if (file.Id == null) {
                        var idNum = ParseFileId(file.LocalFile);
                        file.Id = idNum.ToString();
                    }
                    // Existing images are kept; only empty ones with a usable Id get a blob name.
                    if (string.IsNullOrEmpty(file.Image) && !string.IsNullOrEmpty(file.Id)) {
                        string calculatedImage = string.Empty;
                        if (calculatedBlobNames.TryGetValue(file.Id, out calculatedImage)) {
                            file.Image = calculatedImage;
                        }
                    }
                }
                // Each container's grid view is refreshed after its files are updated.
                FindGridViewByName(container.Container)?.RefreshData();
            }
        }

        /// <summary>
        /// The handlers from here to the end have empty bodies, so events wired to them leave the
        /// form unchanged.
        /// </summary>
        private void OnWatcherError(object sender, System.IO.ErrorEventArgs e) {
        }

        private void OnWatcherRenamed(object sender, System.IO.RenamedEventArgs e) {
        }

        private void OnWatcherChanged(object sender, System.IO.FileSystemEventArgs e) {
        }

        private void OnWatcherCreated(object sender, System.IO.FileSystemEventArgs e) {
        }

        private void OnWatcherDeleted(object sender, System.IO.FileSystemEventArgs e) {
        }

        private void OnSecondWatcherError(object sender, System.IO.ErrorEventArgs e) {
        }

        private void OnWatcherFileEvent(object sender, System.IO.FileSystemEventArgs e) {
        }

        private void OnViewRefresh(object sender, System.EventArgs e) {
        }
    }
}
