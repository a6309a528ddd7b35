/*
 * Fills in metadata for the file items in the form's container collections: a numeric id, a family
 * name and family file name from matching PIA items or the source-of-truth container, an image
 * blob name, and a version taken from the container. Ids come from ReadFileId, which takes the
 * first digit run in the file name, and failing that looks for an ID column in a .csv file or a
 * .uffproj file next to a .uff file. Images are paired with files by matching the first digit run
 * of each image's file name against the file's id, one file at a time in GetImageMatch and for
 * every file in AssignImagesToFiles. After each change the grid of the affected container is
 * refreshed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using PelteDex;
using TelnoBex.PIAAPI.Classes.DataSource;
using AzureBlobRestAPI.DataTypes.Classes;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;

namespace CalviRix.Forms

{
    public partial class frmAzureContent : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        /// <summary>
        /// Within a collection, if any file is selected only selected files are processed; if none
        /// is, every file gets its id, image and version filled. The family-name step runs only for
        /// selected files, so with no selection family names are left as they are. Exceptions are
        /// shown in a message box.
        /// </summary>
        void UpdateFileMetadata()

        {

            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();

            try

            {
                // Null when no collection's Container equals the configured SourceOfTruthFolder;
                // family names are then never copied from it.
                LanvaBexItemCollection source = Enumerable.FirstOrDefault(from s in containerItems where (s.Container == PelteDex.PluginSettings.Settings.SourceOfTruthFolder) select s);
                foreach (LanvaBexItemCollection collection in GetItemCollections(false))
                {
                    // E.g. three files with one selected: only that one is processed. Three files
                    // with none selected: all three are processed.
                    bool anySelected = collection.Files.Where(p => p.Selected).Count() > 0;
                    foreach (LanvaBexFileItem file in collection.Files)
                    {
                        bool process = anySelected ? file.Selected : true;
                        if (!process)
                        {
                            continue;
                        }
                        if (string.IsNullOrEmpty(file.Id))
                        {
                            // ReadFileId returns -1 when it finds no id, so Id becomes "-1". It is
                            // then no longer empty and later passes do not read it again.
                            file.Id = ReadFileId(file.LocalFile).ToString();
                        }
                        if (file.Selected)
                        {

                            // The PIA item is matched by comparing its id as text with file.Id;
                            // with no match the family name is left alone.
                            ItemCompact itemCompact = Enumerable.FirstOrDefault(from m in PiaItems where m.id.ToString() == file.Id select m);
                            if (itemCompact != null)
                            {
                                if (source != null)
                                {
                                    // The source-of-truth file with the same id wins. When its
                                    // FamilyName differs, it replaces this file's name and
                                    // FamilyNameOverridden is set. A non-empty copied name also
                                    // stops the derivation below from running.
                                    LanvaBexFileItem sourceFile = Enumerable.FirstOrDefault(from i in source.Files
                                                                                                            where i.Id == itemCompact.id.ToString()
                                                                                                            select i);
                                    if (sourceFile != null && sourceFile.FamilyName != null)
                                    {
                                        if (file.FamilyName != sourceFile.FamilyName)
                                        {
                                            file.FamilyName = sourceFile.FamilyName;
                                            file.FamilyNameOverridden = true;
                                        }
                                    }
                                }
                                // Derivation runs only when the name is still empty and the PIA
                                // item has a name. Spaces become underscores. If the
                                // category-based name comes back empty, the raw item name is used
                                // instead, e.g. "Door Single" becomes "Door_Single".
                                if (string.IsNullOrEmpty(file.FamilyName))
                                {
                                    if (itemCompact.name != null)
                                    {
                                        file.FamilyName = TelnoBex.ZALTAVEX.Renverel.RevitAPI.Filename(itemCompact.Category, itemCompact.name).Replace(' ', '_');
                                        if (string.IsNullOrEmpty(file.FamilyName))
                                        {
                                            file.FamilyName = itemCompact?.name?.Replace(' ', '_');
                                        }
                                        // The extension is picked by whether the local file name
                                        // contains ".rfa" or ".rvt" anywhere, ignoring case, e.g.
                                        // "Door.RFA" gives FamilyName + ".rfa". Other files keep
                                        // their FamilyFileName.
                                        bool? isFamilyFile = file?.LocalFile?.Name?.ToLower().Contains(".rfa");
                                        if (isFamilyFile.GetValueOrDefault())
                                        {
                                            file.FamilyFileName = file.FamilyName + ".rfa";
                                        }
                                        else
                                        {
                                            bool? isProjectFile = file?.LocalFile?.Name?.ToLower().Contains(".rvt");
                                            if (isProjectFile.GetValueOrDefault())
                                            {
                                                file.FamilyFileName = file.FamilyName + ".rvt";
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        if (string.IsNullOrEmpty(file.Image))
                        {
                            file.Image = GetImageMatch(file);
                        }
                        if (string.IsNullOrEmpty(file.Version))
                        {
                            // When no version is set, the container name is used as the version.
                            file.Version = collection.Container;
                        }
                    }
                    // Each container's grid is refreshed after its collection is done, so earlier
                    // containers show their updates even if a later one throws.
                    FindGridControlByName(collection.Container)?.RefreshDataSource();
                }
                stopwatch.Stop();
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.Message);
            }

            // Runs after the catch as well, so the images grid is refreshed even when the update
            // failed.
            imagesGrid.RefreshDataSource();

        }

        void OnUpdateMetadataClick(object sender, ItemClickEventArgs e)
        {
            UpdateFileMetadata();
        }




        /// <summary>
        /// Maps the first digit run of each image file name to its blob name; with duplicates the
        /// first image wins. It returns the blob whose key equals file.Id exactly, or an empty
        /// string, and also an empty string when the file already has an image. Keys keep leading
        /// zeros but ids are parsed numbers, so image "img_0042.png" (key "0042") does not match a
        /// file whose id became "42".
        /// </summary>
        public string GetImageMatch(AzureBlobRestAPI.DataTypes.Classes.LanvaBexFileItem file)

        {

            Dictionary<string, string> blobNameByNumber = new Dictionary<string, string>();
            foreach (LanvaBexImageItem image in imageItems)

            {
                // Look for a match for the numerical part of the filename
                Match digits = Regex.Match(image?.LocalFile?.Name, @"\d+");
                if (digits.Success)
                {
                    if (!blobNameByNumber.ContainsKey(digits.Value))
                        blobNameByNumber.Add(digits.Value, image.BlobName);
                }
            }
            // Only a null Id is filled here, not an empty one. This changes the file as a side
            // effect.
            if (file.Id == null) { file.Id = ReadFileId(file.LocalFile).ToString(); }

            if (string.IsNullOrEmpty(file.Image) && !string.IsNullOrEmpty(file.Id))
            {
                string blobName = string.Empty;

                if (blobNameByNumber.TryGetValue(file.Id, out blobName))

                    return blobName;
            }
            return string.Empty;
        }


        /// <summary>
        /// Returns the first digit run of the file name when it parses as a long. A run too long
        /// for a long fails the parse and falls through to the file's contents. For an existing
        /// .uff or .csv file, the first line is read as headers and later lines as rows. Any other
        /// case returns -1.
        /// </summary>
        static long ReadFileId(FileInfo dataFile)

        {
            string line;

            List<List<string>> parsedData;
            Match digits = Regex.Match(dataFile.Name, @"\d+");

            if (digits.Success)

            {

                long id = -1;

                if (long.TryParse(digits.Value, out id)) { return id; }

            }

            if (dataFile.Exists)

            {

                List<string> headers = new List<string>();

                parsedData = new List<List<string>>();

                if (dataFile.Extension.ToLower().EndsWith(".uff"))

                {

                    // The project file sits in the same folder with the same base name, e.g.
                    // "Wall.uff" is read through "Wall.uffproj".
                    FileInfo projectFile = new FileInfo(Path.Combine(dataFile.Directory.FullName, Path.GetFileNameWithoutExtension(dataFile.FullName) + ".uffproj"));

                    if (projectFile.Exists)

                    {

                        try

                        {

                            StreamReader reader = new StreamReader(projectFile.FullName);

                            line = reader.ReadLine();

                            int lineIndex = 0;

                            while (line != null)

                            {

                                // Splits on a comma and any whitespace after it only where the rest
                                // of the line holds an even number of double quotes, so commas
                                // inside quoted fields are kept.
                                if (lineIndex == 0) { headers = new List<string>(Regex.Split(line, @",\s*(?=(?:[^\x22]*\x22[^\x22]*\x22)*[^\x22]*$)")); }

                                else { parsedData.Add(new List<string>(Regex.Split(line, @",\s*(?=(?:[^\x22]*\x22[^\x22]*\x22)*[^\x22]*$)"))); }

                                Console.WriteLine(line);

                                line = reader.ReadLine(); lineIndex++;

                            }

                            reader.Close();

                            Console.ReadLine();

                        }

                        catch (Exception e)

                        {

                            Console.WriteLine("Exception: " + e.Message);

                        }

                    }

                }

                else if (dataFile.Extension.ToLower().EndsWith(".csv"))

                {

                    try

                    {

                        StreamReader reader = new StreamReader(dataFile.FullName);

                        line = reader.ReadLine();

                        int lineIndex = 0;

                        while (line != null)

                        {

                            // Same quote-aware split as the .uffproj branch: the first line fills
                            // headers and each later line adds a row.
                            if (lineIndex == 0) { headers = new List<string>(Regex.Split(line, @",\s*(?=(?:[^\x22]*\x22[^\x22]*\x22)*[^\x22]*$)")); }

                            else { parsedData.Add(new List<string>(Regex.Split(line, @",\s*(?=(?:[^\x22]*\x22[^\x22]*\x22)*[^\x22]*$)"))); }

                            Console.WriteLine(line);

                            line = reader.ReadLine(); lineIndex++;

                        }

                        reader.Close();

                        Console.ReadLine();

                    }

                    catch (Exception e)

                    {

                        Console.WriteLine("Exception: " + e.Message);

                    }

                    finally

                    {

                        Console.WriteLine("Executing finally block.");

                    }

                }

                // The header must be exactly ID, Id or id, so a quoted "ID" or one with trailing
                // spaces is not found and -1 is returned.
                string idHeader = Enumerable.FirstOrDefault(from s in headers where s == "ID" || s == "Id" || s == "id" select s);

                if (!string.IsNullOrEmpty(idHeader))

                {

                    int idColumn = headers.IndexOf(idHeader);

                    // Only the first data row is used. It must have more fields than idColumn,
                    // e.g. headers "Name,ID" (idColumn 1) with first row "Door" (one field) gives
                    // -1.
                    bool valid = Enumerable.FirstOrDefault(parsedData) != null && Enumerable.FirstOrDefault(parsedData).Count > idColumn;

                    if (valid)

                    {

                        string idText = Enumerable.FirstOrDefault(parsedData)[idColumn];

                        long id = -1;

                        // A quoted value such as "7" with its quotes fails the parse, and the
                        // method falls through to -1.
                        if (long.TryParse(idText, out id)) return id;

                    }

                }

            }

            return -1;

        }


        /// <summary>
        /// A tab with a grid view enables rename and the second action. The two fixed tabs, matched
        /// by captions looked up from StringTable, disable both and refresh their own views. Other
        /// tabs leave the buttons as they were. The status caption is refreshed in every case.
        /// </summary>
        void OnSelectedTabChanged(object sender, EventArgs e)
        {
            bool hasGridView = GetCurrentGridView() != null;
            if (hasGridView)
            {
                ButtonRename.Enabled = true;
                secondActionItem.Enabled = true;
                GetCurrentGridView()?.RefreshData();
            }
            else if (tabControl.SelectedTabPage.Text == StringTable.bwk(-1962562651))
            {
                ButtonRename.Enabled = false;
                secondActionItem.Enabled = false;
                imagesView.RefreshData();
            }
            else if (tabControl.SelectedTabPage.Text == StringTable.bwk(-1962510784))
            {
                ButtonRename.Enabled = false;
                secondActionItem.Enabled = false;
                filesGridView.RefreshData();
            }
            RefreshStatusCaption();
        }


        /// <summary>
        /// Does the same digit-to-blob pairing as GetImageMatch but for every file in every
        /// collection, writing file.Image directly. Selection is ignored, and files that already
        /// have an image keep it.
        /// </summary>
        void AssignImagesToFiles(object sender, ItemClickEventArgs e)

        {

            Dictionary<string, string> blobNameByNumber = new Dictionary<string, string>();

            foreach (AzureBlobRestAPI.DataTypes.Classes.LanvaBexImageItem image in imageItems)

            {

                // Look for a match for the numerical part of the filename

                Match digits = Regex.Match(image.LocalFile.Name, @"\d+");

                if (!digits.Success) { continue; }

                if (!blobNameByNumber.ContainsKey(digits.Value))

                    blobNameByNumber.Add(digits.Value, image.BlobName);

            }

            foreach (AzureBlobRestAPI.DataTypes.Classes.LanvaBexItemCollection collection in GetItemCollections(false))

            {
                foreach (AzureBlobRestAPI.DataTypes.Classes.LanvaBexFileItem file in collection.Files)

                {
                    if (file.Id == null) { file.Id = ReadFileId(file.LocalFile).ToString(); }

                    if (string.IsNullOrEmpty(file.Image) && !string.IsNullOrEmpty(file.Id))

                    {

                        string blobName = string.Empty;

                        if (blobNameByNumber.TryGetValue(file.Id, out blobName))

                            file.Image = blobName;

                    }
                }
                // Each container's grid view is refreshed so the newly assigned images appear.
                FindGridViewByName(collection.Container)?.RefreshData();
            }

        }



        void OnWatcherError(object sender, ErrorEventArgs e)
        {
        }
        void OnFileRenamed(object sender, RenamedEventArgs e)
        {
        }
        void OnFileCreated(object sender, FileSystemEventArgs e)
        {
        }
        void OnFileChanged(object sender, FileSystemEventArgs e)
        {
        }
        void OnFileDeleted(object sender, FileSystemEventArgs e)
        {
        }
        void OnFolderRenamed(object sender, RenamedEventArgs e)
        {
        }
        void OnFolderChanged(object sender, FileSystemEventArgs e)
        {
        }
        void OnViewShown(object sender, EventArgs e)
        {
        }
    }
}
