/*
 * Provides the small predicate classes the form filters with, a state machine that updates
 * metadata for a batch of files, and a cache of reusable delegates. Each predicate class holds one
 * value that the caller sets before it passes the class's method to a LINQ query or a lookup. The
 * state machine gets containers from Owner.fow(true), asks once for confirmation, then runs
 * ProcessContainers, which calls ProcessFiles for each container, calling
 * HelperFunctions.UpdateMetadataAsync for each usable file. All three share the state value: 0
 * means suspended on an await, so every cleanup step and the final reload are skipped until the
 * machine resumes and finishes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PelteDex.RenraBex;
using AzureBlobRestAPI;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTab;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using AzureBlobRestAPI.DataTypes.Classes;
using CalviRix.Class;
using TelnoBex.Classes;
using TelnoBex.PIAAPI.Classes.DataSource;
using DevExpress.Utils.Menu;
using System.ComponentModel;

namespace CalviRix.Forms
{
    public partial class frmAzureContent : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        /// <summary>
        /// Matches by substring, so a grid named "gridImages" matches a tab captioned "Images", and
        /// a tab with empty text matches every grid.
        /// </summary>
        private bool GridViewMatchesSelectedTab(GridView gridView)
        {
            return gridView.Name.Contains(ContentTabs.SelectedTabPage.Text);
        }

        private bool GridControlMatchesSelectedTab(GridControl gridControl)
        {
            return gridControl.Name.Contains(ContentTabs.SelectedTabPage.Text);
        }

        /// <summary>
        /// Holds one file item so that Matches can be used as a predicate over image items.
        /// </summary>
        private sealed class FileRowContext
        {
            public LanvaBexFileItem FileItem;

            internal bool Matches(LanvaBexImageItem image)
            {
                string blobName = image.BlobName;
                // Only the blob name is lowercased and the == comparison is ordinal, so a match
                // needs FileItem.Image to be stored in lowercase; a null blob name matches only a
                // null Image.
                string name = blobName != null ? blobName.ToLower() : null;
                return name == FileItem.Image;
            }
        }

        private sealed class ContainerNameMatcher
        {
            public string ContainerName;

            internal bool Matches(LanvaBexItemCollection collection)
            {
                return collection.Container == ContainerName;
            }
        }

        private sealed class FileIdMatcher
        {
            public LanvaBexFileItem FileItem;

            internal bool Matches(ItemCompact item)
            {
                // Compares the id's text form, so id 42 matches "42" but not "042" or " 42".
                return item.id.ToString() == FileItem.Id;
            }
        }

        /// <summary>
        /// NamePrefix must be set before either method is used; both test a lowercased prefix
        /// followed by a fixed suffix anywhere in the local file name.
        /// </summary>
        private sealed class FileNameFilter
        {
            public string NamePrefix;

            internal bool MatchesPrefixedName(LanvaBexFileItem item)
            {
                // Items with no local file are never matched, rather than throwing.
                if (item.LocalFile == null)
                {
                    return false;
                }
                string name = item.LocalFile.Name.ToLower();
                // Both the name and the prefix are lowercased, but the appended suffix is used as
                // stored, so the match ignores case only on the prefix part.
                return name.Contains(NamePrefix.ToLower() + StringTable.qq(1896785021));
            }

            internal bool MatchesPrefixedNameVariant(LanvaBexFileItem item)
            {
                if (item.LocalFile == null)
                {
                    return false;
                }
                string name = item.LocalFile.Name.ToLower();
                return name.Contains(NamePrefix.ToLower() + StringTable.qq(1896785027));
            }
        }

        /// <summary>
        /// Drives the batch metadata update behind an item click: MoveNext runs the steps, and the
        /// two helper methods hold the container and file loops so they can pause and resume at the
        /// same await.
        /// </summary>
        private sealed class ClickStateMachine : IAsyncStateMachine
        {
            /// <summary>
            /// 0 means paused on PendingAwaiter and -2 means finished; any other value makes
            /// MoveNext start from the beginning.
            /// </summary>
            public int State;

            public AsyncVoidMethodBuilder Builder;

            public object CapturedObject;

            public ItemClickEventArgs ClickArgs;

            public frmAzureContent Owner;

            /// <summary>
            /// Counts only files whose update returned true, and is shown in the closing summary.
            /// </summary>
            private int ProcessedCount;

            private List<LanvaBexItemCollection> Containers;

            private int TotalCount;

            private List<LanvaBexItemCollection>.Enumerator ContainerEnumerator;

            private LanvaBexItemCollection CurrentContainer;

            private List<LanvaBexFileItem> Files;

            private DirectoryInfo ContainerFolder;

            private int FileIndex;

            private List<LanvaBexFileItem>.Enumerator FileEnumerator;

            private LanvaBexFileItem CurrentFile;

            private FileInfo FamilyTypesFileInfo;

            private FamilyTypesFile FamilyTypesData;

            private Dictionary<string, string> Metadata;

            private bool UpdateSucceeded;

            private Exception LastError;

            /// <summary>
            /// Keeps the unfinished update task while the machine is paused, so the resumed run can
            /// read its result.
            /// </summary>
            private TaskAwaiter<bool> PendingAwaiter;

            void IAsyncStateMachine.MoveNext()
            {
                int state = State;
                try
                {
                    try
                    {
                        try
                        {
                            // On resume the setup and the prompt are skipped and control goes
                            // straight back into the container loop.
                            bool runLoop = state == 0;
                            bool cancelled = false;
                            if (state != 0)
                            {
                                ProcessedCount = 0;
                                // Containers are loaded on each fresh start, so the count and the
                                // prompt reflect the form's current state.
                                Containers = Owner.fow(true);
                                Func<LanvaBexItemCollection, IEnumerable<LanvaBexFileItem>> selector = DelegateCache.ContainerFilesSelector;
                                if (selector == null)
                                {
                                    selector = new Func<LanvaBexItemCollection, IEnumerable<LanvaBexFileItem>>(DelegateCache.Instance.GetSelectedFiles);
                                    DelegateCache.ContainerFilesSelector = selector;
                                }
                                // The total covers every file that the selector returns across all
                                // containers; for example containers yielding 2, 0 and 4 files
                                // give 6 in the prompt text.
                                TotalCount = Enumerable.Count(Enumerable.SelectMany(Containers, selector));
                                // With no containers the prompt is skipped, runLoop stays false,
                                // and the summary still appears with a count of 0.
                                if (Containers.Count > 0)
                                {
                                    if (XtraMessageBox.Show(string.Format(StringTable.qq(1896856313), TotalCount), string.Empty, MessageBoxButtons.OKCancel) == DialogResult.OK)
                                    {
                                        ContainerEnumerator = Containers.GetEnumerator();
                                        runLoop = true;
                                    }
                                    else
                                    {
                                        cancelled = true;
                                    }
                                }
                            }
                            // Cancelling skips both the loop and the summary.
                            if (!cancelled)
                            {
                                if (runLoop)
                                {
                                    // A true result means an update is still pending and the
                                    // machine has been scheduled to resume, so it must return
                                    // without setting a result.
                                    if (ProcessContainers(ref state))
                                    {
                                        return;
                                    }
                                }
                                XtraMessageBox.Show(string.Format(StringTable.qq(1896856163), ProcessedCount));
                                Containers = null;
                            }
                        }
                        catch (Exception exception)
                        {
                            // Errors from the loop are shown to the user and not passed to
                            // Builder, so the summary is not shown and the method still completes
                            // normally.
                            LastError = exception;
                            XtraMessageBox.Show(LastError.Message);
                        }
                    }
                    finally
                    {
                        // Skipped while paused (state 0), so the content is reloaded once, after
                        // the run ends, errors included.
                        if (state < 0)
                        {
                            Owner.LoadContent(false);
                        }
                    }
                }
                catch (Exception exception)
                {
                    // Reached only when the reload or an error message box itself throws.
                    State = -2;
                    Builder.SetException(exception);
                    return;
                }
                State = -2;
                Builder.SetResult();
            }

            /// <summary>
            /// Returns true when suspended; on resume (state 0) the first pass skips both MoveNext
            /// and the container setup, so the same container and file enumerator carry on.
            /// </summary>
            private bool ProcessContainers(ref int state)
            {
                try
                {
                    bool resuming = state == 0;
                    while (resuming || ContainerEnumerator.MoveNext())
                    {
                        bool hasFolder = true;
                        if (!resuming)
                        {
                            CurrentContainer = ContainerEnumerator.Current;
                            Func<LanvaBexFileItem, bool> filter = DelegateCache.FileItemFilterLast;
                            if (filter == null)
                            {
                                filter = new Func<LanvaBexFileItem, bool>(DelegateCache.Instance.IsFileItemMarked);
                                DelegateCache.FileItemFilterLast = filter;
                            }
                            Files = Enumerable.ToList(Enumerable.Where(CurrentContainer.Files, filter));
                            // Each container gets its own subfolder under
                            // Settings.LocalAzureContentFolder, named after the container.
                            ContainerFolder = new DirectoryInfo(Path.Combine(Settings.LocalAzureContentFolder, CurrentContainer.Container));
                            ContainerFolder.Create();
                            FileIndex = 0;
                            // If the folder still does not exist after Create, the container's
                            // files are skipped entirely.
                            hasFolder = ContainerFolder.Exists;
                            if (hasFolder)
                            {
                                FileEnumerator = Files.GetEnumerator();
                            }
                        }
                        resuming = false;
                        if (hasFolder)
                        {
                            if (ProcessFiles(ref state))
                            {
                                return true;
                            }
                            // Resetting the finished file enumerator and the per-container fields
                            // before the next container keeps a later resume from seeing stale
                            // values.
                            FileEnumerator = default(List<LanvaBexFileItem>.Enumerator);
                        }
                        Files = null;
                        ContainerFolder = null;
                        CurrentContainer = null;
                    }
                }
                finally
                {
                    // The container enumerator is disposed only when the loop ends or fails, never
                    // while paused with state 0.
                    if (state < 0)
                    {
                        ContainerEnumerator.Dispose();
                    }
                }
                ContainerEnumerator = default(List<LanvaBexItemCollection>.Enumerator);
                return false;
            }

            /// <summary>
            /// Returns true after scheduling a resume; the loop needs FileEnumerator, Files,
            /// CurrentContainer and FileIndex set up by ProcessContainers.
            /// </summary>
            private bool ProcessFiles(ref int state)
            {
                try
                {
                    bool resuming = state == 0;
                    while (resuming || FileEnumerator.MoveNext())
                    {
                        TaskAwaiter<bool> taskAwaiter;
                        if (resuming)
                        {
                            // Resuming takes the stored awaiter and clears the field, then sets
                            // the state to -1 so the cleanup in the finally blocks works again.
                            taskAwaiter = PendingAwaiter;
                            PendingAwaiter = default(TaskAwaiter<bool>);
                            State = state = -1;
                            resuming = false;
                        }
                        else
                        {
                            CurrentFile = FileEnumerator.Current;
                            FileIndex++;
                            if (string.IsNullOrEmpty(CurrentFile.BlobName))
                            {
                                CurrentFile.BlobName = CurrentFile.LocalFile.Name;
                            }
                            // The status caption shows progress as position, count and blob name,
                            // for example 3 of 10 in the current container.
                            Owner.statusItem.Caption = string.Format(StringTable.qq(1896856113), FileIndex, Files.Count, CurrentFile.BlobName);
                            // Files missing on disk are skipped without counting and without
                            // touching the blob.
                            if (CurrentFile.LocalFile == null || !CurrentFile.LocalFile.Exists)
                            {
                                continue;
                            }
                            FamilyTypesFileInfo = Owner.FindFamilyTypesFile(CurrentFile, CurrentContainer);
                            // A file with no family-types file beside it is skipped and its
                            // per-file fields are cleared.
                            if (FamilyTypesFileInfo == null || !FamilyTypesFileInfo.Exists)
                            {
                                FamilyTypesFileInfo = null;
                                CurrentFile = null;
                                continue;
                            }
                            FamilyTypesData = FamilyTypesFile.Read(FamilyTypesFileInfo);
                            // The family-type names read from disk are copied onto the file item
                            // before its metadata dictionary is built.
                            CurrentFile.FamilyTypeNames = FamilyTypesData.FamilyTypeNames;
                            Metadata = new Dictionary<string, string>();
                            Metadata.Add(StringTable.qq(1896856095), CurrentFile.FamilyTypes);
                            // Only the single entry in the metadata dictionary is sent, addressed
                            // by container and blob name.
                            taskAwaiter = HelperFunctions.UpdateMetadataAsync(CurrentContainer.Container, CurrentFile.BlobName, Metadata).GetAwaiter();
                            // A task that is already complete falls through to GetResult at once,
                            // with no suspension.
                            if (!taskAwaiter.IsCompleted)
                            {
                                // State is set to 0 and the awaiter stored before scheduling, so
                                // the callback can resume inside this same file loop.
                                State = state = 0;
                                PendingAwaiter = taskAwaiter;
                                ClickStateMachine stateMachine = this;
                                Builder.AwaitUnsafeOnCompleted(ref taskAwaiter, ref stateMachine);
                                return true;
                            }
                        }
                        // A file counts as processed only when its update succeeded.
                        UpdateSucceeded = taskAwaiter.GetResult();
                        if (UpdateSucceeded)
                            ProcessedCount++;
                        // Lets the form process pending messages between files, so the status
                        // caption repaints during the batch.
                        Application.DoEvents();
                        // Clearing the per-file fields keeps the next file's skip checks from
                        // seeing stale data.
                        FamilyTypesData = null;
                        Metadata = null;
                        FamilyTypesFileInfo = null;
                        CurrentFile = null;
                    }
                }
                finally
                {
                    if (state < 0)
                    {
                        FileEnumerator.Dispose();
                    }
                }
                return false;
            }

            [DebuggerHidden]
            void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
            {
            }
        }

        /// <summary>
        /// Holds one file item so other items can be matched against its base name plus a fixed
        /// suffix.
        /// </summary>
        private sealed class FileBaseNameMatcher
        {
            public LanvaBexFileItem FileItem;

            internal bool MatchesBaseName(LanvaBexFileItem item)
            {
                string name = item.LocalFile.Name.ToLower();
                // Requires an exact lowercase match: a file item named "Part.xyz" matches only an
                // item whose name equals "part" followed by the suffix.
                return name == Path.GetFileNameWithoutExtension(FileItem.LocalFile.FullName).ToLower() + StringTable.qq(1896785021);
            }
        }

        /// <summary>
        /// Handles the end of a download into a temporary file and moves the result to the target
        /// path.
        /// </summary>
        private sealed class CopyCompletedHandler
        {
            public string TempFilePath;

            public string TargetFilePath;

            internal void OnDownloadCompleted(object sender, AsyncCompletedEventArgs e)
            {
                // A failed download only removes the temporary file; the target is left as it was.
                if (e.Error != null)
                {
                    try
                    {
                        File.Delete(TempFilePath);
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    try
                    {
                        // The copy overwrites any existing target; every exception is swallowed,
                        // and if the copy fails the temporary file is not deleted.
                        File.Copy(TempFilePath, TargetFilePath, true);
                        File.Delete(TempFilePath);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Substring match on the grid control's name, case-sensitive, with NameFragment set by the
        /// caller.
        /// </summary>
        private sealed class GridNameMatcher
        {
            public string NameFragment;

            internal bool MatchesName(GridControl gridControl)
            {
                return gridControl.Name.Contains(NameFragment);
            }
        }

        /// <summary>
        /// Same text-form id comparison as FileIdMatcher, for example id 7 matches only "7".
        /// </summary>
        private sealed class CompactIdMatcher
        {
            public LanvaBexFileItem FileItem;

            internal bool MatchesId(ItemCompact item)
            {
                return item.id.ToString() == FileItem.Id;
            }
        }

        private sealed class FileSelectionState
        {
            public string PathFragment;

            public Func<LanvaBexFileItem, bool> Filter;

            internal bool MatchesPath(LanvaBexFileItem item)
            {
                // The path is lowercased but PathFragment is not, so a fragment with capitals
                // never matches.
                return item.LocalFile.FullName.ToLower().Contains(PathFragment);
            }
        }

        [Serializable]
        private sealed partial class DelegateCache
        {
            /// <summary>
            /// Each static field starts as null; a call site such as those in ClickStateMachine
            /// builds the delegate on Instance the first time it is needed and stores it, so later
            /// runs reuse the same delegate.
            /// </summary>
            public static Func<XtraTabPage, bool> TabPageFilter;

            public static Func<ItemCompact, int> CompactIdSelector;

            public static Func<IGrouping<int, ItemCompact>, ItemCompact> GroupFirstSelector;

            public static Func<ItemCompact, int> CompactIdKeySelector;

            public static Func<CheckedListBoxItem, bool> CheckedItemFilter;

            public static Func<ItemCompact, int> CompactIdSelectorAlt;

            public static Func<IGrouping<int, ItemCompact>, ItemCompact> GroupFirstSelectorAlt;

            public static Func<ItemCompact, int> CompactIdKeySelectorAlt;

            public static Func<LanvaBexFileItem, bool> FileItemFilterFirst;

            public static Func<LanvaBexFileItem, bool> FileItemFilterSecond;

            public static Func<LanvaBexInstallerItem, bool> InstallerItemFilterFirst;

            public static Func<LanvaBexImageItem, bool> ImageItemFilterFirst;

            public static Func<LanvaBexFileItem, bool> FileItemFilterThird;

            public static Func<LanvaBexFileItem, bool> FileItemFilterFourth;

            public static Func<LanvaBexImageItem, bool> ImageItemFilterSecond;

            public static Func<LanvaBexInstallerItem, bool> InstallerItemFilterSecond;

            public static Func<LanvaBexFileItem, bool> FileItemFilterFifth;

            public static Func<LanvaBexImageItem, bool> ImageItemFilterThird;

            public static Func<LanvaBexInstallerItem, bool> InstallerItemFilterThird;

            public static Func<LanvaBexFileItem, bool> FileItemFilterSixth;

            public static Func<ProductNew, bool> ProductFilterFirst;

            public static Func<ProductNew, bool> ProductFilterSecond;

            public static Func<ProductNew, bool> ProductFilterThird;

            public static Func<string, bool> StringFilter;

            public static Func<LanvaBexFileItem, bool> FileItemFilterSeventh;

            public static Func<LanvaBexImageItem, bool> ImageItemFilterFourth;

            public static Func<LanvaBexInstallerItem, bool> InstallerItemFilterFourth;

            public static Func<LanvaBexFileItem, bool> FileItemFilterEighth;

            public static Func<LanvaBexItemCollection, IEnumerable<LanvaBexFileItem>> ContainerFilesSelector;

            public static Func<LanvaBexFileItem, bool> FileItemFilterLast;

            /// <summary>
            /// The shared target object that all cached delegates are bound to.
            /// </summary>
            public static readonly DelegateCache Instance = new DelegateCache();

            internal int CompactId(ItemCompact item)
            {
                return item.id;
            }

            internal ItemCompact GroupFirst(IGrouping<int, ItemCompact> grouping)
            {
                // First never throws here, since a group from GroupBy always has at least one
                // element.
                return Enumerable.First(grouping);
            }

            internal bool IsChecked(CheckedListBoxItem item)
            {
                return item.CheckState == CheckState.Checked;
            }

            internal int CompactIdOf(ItemCompact item)
            {
                return item.id;
            }

            internal ItemCompact GroupFirstItem(IGrouping<int, ItemCompact> grouping)
            {
                return Enumerable.First(grouping);
            }

            internal int CompactIdValue(ItemCompact item)
            {
                return item.id;
            }

            /// <summary>
            /// Unlike FileNameFilter, these two methods do not check LocalFile for null, and the
            /// fixed fragment is used exactly as stored.
            /// </summary>
            internal bool FileNameMatchesFirst(LanvaBexFileItem item)
            {
                return item.LocalFile.Name.ToLower().Contains(StringTable.qq(1896786429));
            }

            internal bool FileNameMatchesSecond(LanvaBexFileItem item)
            {
                return item.LocalFile.Name.ToLower().Contains(StringTable.qq(1896786398));
            }

            internal bool InstallerIsSelected(LanvaBexInstallerItem item)
            {
                return item.Selected;
            }

            internal bool ImageIsSelected(LanvaBexImageItem item)
            {
                return item.Selected;
            }

            internal bool FileIsSelected(LanvaBexFileItem item)
            {
                return item.Selected;
            }

            internal bool FileSelectionState(LanvaBexFileItem item)
            {
                return item.Selected;
            }
        }
    }
}
