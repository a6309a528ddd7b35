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
        void UpdateFileMetadata()

        {

            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();

            try

            {
                // The source-of-truth container supplies family names that take precedence over
                // catalogue-derived names; null when no loaded container matches the configured
                // folder.
                LanvaBexItemCollection source = Enumerable.FirstOrDefault(from s in containerItems where (s.Container == PelteDex.PluginSettings.Settings.SourceOfTruthFolder) select s);
                foreach (LanvaBexItemCollection value in GetItemCollections(false))
                {
                    // When any file in a collection is selected, only selected files are
                    // processed; with none selected, every file gets ids, images and versions.
                    // Family names are only filled for selected files, so with no selection they
                    // are never touched.
                    bool anySelected = value.Files.Where(p => p.Selected).Count() > 0;
                    foreach (LanvaBexFileItem f in value.Files)
                    {
                        bool process = anySelected ? f.Selected : true;
                        if (!process)
                        {
                            continue;
                        }
                        // An id that cannot be read is stored as "-1", which is not empty, so
                        // later runs never retry reading it.
                        if (string.IsNullOrEmpty(f.Id))
                        {
                            long id = ReadFileId(f.LocalFile);
                            f.Id = id.ToString();
                        }
                        if (f.Selected)
                        {

                            ItemCompact itemCompact = Enumerable.FirstOrDefault(from m in PiaItems where m.id.ToString() == f.Id select m);
                            if (itemCompact != null)
                            {
                                if (source != null)
                                {
                                    LanvaBexFileItem lanvaBexFileItem = Enumerable.FirstOrDefault(from i in source.Files
                                                                                                            where i.Id == itemCompact.id.ToString()
                                                                                                            select i);
                                    if (lanvaBexFileItem != null && lanvaBexFileItem.FamilyName != null)
                                    {
                                        // The override flag is set only when the name actually
                                        // changes, so a file whose name already matches the source
                                        // keeps its previous flag.
                                        bool flag = f.FamilyName != lanvaBexFileItem.FamilyName;
                                        if (flag)
                                        {
                                            f.FamilyName = lanvaBexFileItem.FamilyName;
                                            f.FamilyNameOverridden = true;
                                        }
                                    }
                                }
                                // Runs after the source-of-truth step, so a catalogue-derived name
                                // is only used when the source supplied nothing.
                                bool flag2 = string.IsNullOrEmpty(f.FamilyName);
                                if (flag2)
                                {
                                    bool flag3 = itemCompact.name != null;
                                    if (flag3)
                                    {
                                        // Spaces become underscores so the family name can be used
                                        // directly as a file name.
                                        f.FamilyName = TelnoBex.ZALTAVEX.Renverel.RevitAPI.Filename(itemCompact.Category, itemCompact.name).Replace(' ', '_');
                                        bool flag4 = string.IsNullOrEmpty(f.FamilyName);
                                        if (flag4)
                                        {
                                            string fn = itemCompact?.name?.Replace(' ', '_');
                                            f.FamilyName = fn;
                                        }
                                        // The extension is checked with Contains on the lowered
                                        // name, so ".RFA" matches; a file that is neither rfa nor
                                        // rvt gets a family name but no family file name.
                                        bool? flag8 = f?.LocalFile?.Name?.ToLower().Contains(".rfa");
                                        if (flag8.GetValueOrDefault())
                                        {
                                            f.FamilyFileName = f.FamilyName + ".rfa";
                                        }
                                        else
                                        {
                                            bool? flag11 = f?.LocalFile?.Name?.ToLower().Contains(".rvt");
                                            if (flag11.GetValueOrDefault())
                                            {
                                                f.FamilyFileName = f.FamilyName + ".rvt";
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        bool flag5 = string.IsNullOrEmpty(f.Image);
                        if (flag5)
                        {
                            f.Image = GetImageMatch(f);
                        }
                        bool flag6 = string.IsNullOrEmpty(f.Version);
                        if (flag6)
                        {
                            // An empty version defaults to the container name.
                            f.Version = value.Container;
                        }
                    }
                    // Refreshes the grid for this container only; the images grid is refreshed
                    // after the loop even when an exception aborted processing.
                    FindGridControlByName(value.Container)?.RefreshDataSource();
                }
                stopwatch.Stop();
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.Message);
            }

            imagesGrid.RefreshDataSource();

        }

        void OnUpdateMetadataClick(object sender, ItemClickEventArgs e)
        {
            UpdateFileMetadata();
        }




        /// <summary>
        /// Builds a map from the first digit run in each image file name to its blob name; with
        /// duplicate numbers the first image in imageItems wins. Returns an empty string when the
        /// file already has an image or no image number equals the file id.
        /// </summary>
        public string GetImageMatch(AzureBlobRestAPI.DataTypes.Classes.LanvaBexFileItem file)

        {

            Dictionary<string, string> dict = new Dictionary<string, string>();
            AzureBlobRestAPI.DataTypes.Classes.LanvaBexImageItem matchitem;
            foreach (LanvaBexImageItem i in imageItems)

            {
                // Look for a match for the numerical part of the filename
                string s = @"\d+";
                matchitem = i;
                Match m = Regex.Match(matchitem?.LocalFile?.Name, s);
                if (m.Success)
                {
                    if (!dict.ContainsKey(m.Value))
                        dict.Add(m.Value, matchitem.BlobName);
                }
            }
            // Only a null id is read here, unlike the caller, which also reads an empty id.
            if (file.Id == null) { long ids = ReadFileId(file.LocalFile); file.Id = ids.ToString(); }

            if (string.IsNullOrEmpty(file.Image) && !string.IsNullOrEmpty(file.Id))
            {
                string value = string.Empty;

                // Lookup is by exact string, so id "123" does not match an image numbered "0123".
                if (dict.TryGetValue(file.Id, out value))

                    return value;
            }
            return string.Empty;
        }


        /// <summary>
        /// Returns the first run of digits in the file name as the id when it parses as a long, so
        /// "12345_door.rfa" gives 12345 without opening the file. A digit run too long for a long
        /// fails the parse and falls through to reading the file. Returns -1 when neither the name
        /// nor the file yields an id.
        /// </summary>
        static long ReadFileId(FileInfo csvfile)

        {
            string line;

            List<List<string>> parsedData;
            string rex = @"\d+"; Match rex2 = Regex.Match(csvfile.Name, rex);

            if (rex2.Success)

            {

                string filenum = rex2.Value; long id = -1; bool cs = long.TryParse(filenum, out id);

                if (cs) { return id; }

            }

            if (csvfile.Exists)

            {

                List<string> headers = new List<string>();

                parsedData = new List<List<string>>();

                // For .uff files the id is read from the sibling ".uffproj" file with the same
                // base name, parsed as comma-separated text.
                if (csvfile.Extension.ToLower().EndsWith(".uff"))

                {

                    FileInfo jsonFile = new FileInfo(Path.Combine(csvfile.Directory.FullName, Path.GetFileNameWithoutExtension(csvfile.FullName) + ".uffproj"));

                    if (jsonFile.Exists)

                    {

                        try

                        {

                            StreamReader sr = new StreamReader(jsonFile.FullName);

                            line = sr.ReadLine();

                            int i = 0;

                            while (line != null)

                            {

                                // Splits on a comma and any whitespace after it only where the rest
                                // of the line holds an even number of double quotes, so commas
                                // inside quoted fields are kept.
                                if (i == 0) { headers = new List<string>(Regex.Split(line, @",\s*(?=(?:[^\x22]*\x22[^\x22]*\x22)*[^\x22]*$)")); }

                                else { parsedData.Add(new List<string>(Regex.Split(line, @",\s*(?=(?:[^\x22]*\x22[^\x22]*\x22)*[^\x22]*$)"))); }

                                Console.WriteLine(line);

                                line = sr.ReadLine(); i++;

                            }

                            sr.Close();

                            // Blocks on console input after reading.
                            Console.ReadLine();

                        }

                        catch (Exception e)

                        {

                            Console.WriteLine("Exception: " + e.Message);

                        }

                    }

                }

                else if (csvfile.Extension.ToLower().EndsWith(".csv"))

                {

                    try

                    {

                        StreamReader sr = new StreamReader(csvfile.FullName);

                        line = sr.ReadLine();

                        int i = 0;

                        while (line != null)

                        {

                            if (i == 0) { headers = new List<string>(Regex.Split(line, @",\s*(?=(?:[^\x22]*\x22[^\x22]*\x22)*[^\x22]*$)")); }

                            else { parsedData.Add(new List<string>(Regex.Split(line, @",\s*(?=(?:[^\x22]*\x22[^\x22]*\x22)*[^\x22]*$)"))); }

                            Console.WriteLine(line);

                            line = sr.ReadLine(); i++;

                        }

                        sr.Close();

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

                // The header match is case-sensitive apart from the three spellings listed.
                string idHead = Enumerable.FirstOrDefault(from s in headers where s == "ID" || s == "Id" || s == "id" select s);

                if (!string.IsNullOrEmpty(idHead))

                {

                    int id2 = headers.IndexOf(idHead);

                    // Only the first data row is consulted for the id; a file with a header but no
                    // data rows yields -1.
                    bool valid = Enumerable.FirstOrDefault(parsedData) != null && Enumerable.FirstOrDefault(parsedData).Count > id2;

                    if (valid)

                    {

                        string sid = Enumerable.FirstOrDefault(parsedData)[id2];

                        long id = -1; bool cs = long.TryParse(sid, out id);

                        if (cs) return id;

                    }

                }

            }

            return -1;

        }


        void OnSelectedTabChanged(object sender, EventArgs e)
        {
            // A tab with a grid view enables both rename actions; the two named tabs disable them,
            // and any other tab leaves them as they were.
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
            // Runs for every tab, including ones none of the branches match.
            RefreshStatusCaption();
        }


        /// <summary>
        /// Unlike GetImageMatch, this assigns images to every file in the selected collections
        /// regardless of file selection.
        /// </summary>
        void AssignImagesToFiles(object sender, ItemClickEventArgs e)

        {

            Dictionary<string, string> dict = new Dictionary<string, string>();

            AzureBlobRestAPI.DataTypes.Classes.LanvaBexImageItem matchitem;

            foreach (AzureBlobRestAPI.DataTypes.Classes.LanvaBexImageItem p in imageItems)

            {

                // Look for a match for the numerical part of the filename

                string s = @"\d+";

                matchitem = p;

                Match m = Regex.Match(matchitem.LocalFile.Name, s);

                // Image files whose names contain no digits cannot be matched and are skipped.
                if (!m.Success) { continue; }

                if (!dict.ContainsKey(m.Value))

                    dict.Add(m.Value, matchitem.BlobName);

            }

            foreach (AzureBlobRestAPI.DataTypes.Classes.LanvaBexItemCollection c in GetItemCollections(false))

            {
                foreach (AzureBlobRestAPI.DataTypes.Classes.LanvaBexFileItem maa in c.Files)

                {
                    // An unreadable id becomes "-1", which is non-empty, so it is looked up and
                    // matches only an image named with "-1".
                    if (maa.Id == null) { long ids = ReadFileId(maa.LocalFile); maa.Id = ids.ToString(); }

                    if (string.IsNullOrEmpty(maa.Image) && !string.IsNullOrEmpty(maa.Id))

                    {

                        string value = string.Empty;

                        if (dict.TryGetValue(maa.Id, out value))

                            maa.Image = value;

                    }
                }
                FindGridViewByName(c.Container)?.RefreshData();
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
