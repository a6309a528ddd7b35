/*
 * Writes a timestamped text log that records Site Designer collection counts and per-item element
 * ids around operations, so that before/after differences and count mismatches can be read
 * afterwards. A static constructor picks a local folder outside OneDrive and creates one log file
 * per process. A caller takes a snapshot with CaptureState and logs the starting counts with
 * LogBeforeOperation, which returns an operation number. It later passes that number and the
 * snapshot to LogAfterOperation. That method captures again, diffs the two SDState objects by
 * LinkedId and appends the result through the shared, locked WriteToLog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Autodesk.Revit.DB;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

namespace PelteDex.PridaDor.Functions.AllaZa.Forms
{
    /// <summary>
    /// Class to track Site Designer state before and after operations to identify potential mismatches
    /// </summary>
    public class SDStateTracker
    {
        /// <summary>
        /// Set once in the static constructor; it stays null if the tracking folder or file could
        /// not be created, and every later append then throws inside WriteToLog and is swallowed.
        /// </summary>
        private static readonly string logFilePath;
        /// <summary>
        /// Serializes file appends so that blocks from different threads in this process do not
        /// interleave within one write.
        /// </summary>
        private static readonly object lockObj = new object();
        /// <summary>
        /// Counts calls to LogBeforeOperation for the life of the process, so the first operation
        /// is numbered 1.
        /// </summary>
        private static int operationCounter = 0;
        
        /// <summary>
        /// Runs once, before the first use of any static member, so the log file exists before any
        /// WriteToLog call can reach it.
        /// </summary>
        static SDStateTracker()
        {
            // Initialize log file with timestamp
            string logDirectory = Environment.GetEnvironmentVariable("LOCALAPPDATA") ?? 
                                 Environment.GetEnvironmentVariable("APPDATA") ?? 
                                 Path.GetTempPath();
            // Ensure logDirectory is not a OneDrive path
            logDirectory = EnsureNotOneDrivePath(logDirectory);
            // The LOCALAPPDATA, then APPDATA, then temp-folder fallback means a missing
            // environment variable still yields a usable base directory.
            string trackingDirectory = Path.Combine(logDirectory, "SiteDesignerTracking");
            try
            {
                Directory.CreateDirectory(trackingDirectory);
            
                // The second-resolution timestamp gives each process its own file; a second start
                // within the same second would overwrite the first file through WriteAllText.
                string timestamp = DateTime.Now.ToString("yyyyMMdd_HHmmss");
                logFilePath = Path.Combine(trackingDirectory, $"sd_state_tracking_{timestamp}.log");
                // WriteAllText creates or truncates the file, so the header comes first and the
                // later calls only append.
                File.WriteAllText(logFilePath, $"=== SiteDesigner State Tracking Log ===\nStarted: {DateTime.Now}\n");
                File.AppendAllText(logFilePath, $"Log file location: {logFilePath}\n");
                File.AppendAllText(logFilePath, $"Note: OneDrive-synced folders are automatically avoided for tracking logs\n");
            }
            catch (Exception)
            {
                // A folder that cannot be written leaves the tracker without a log; WriteToLog
                // then fails silently instead of every use of the class throwing.
            }
        }
        
        /// <summary>
        /// Ensures the path is not a OneDrive-synced folder.
        /// If the path contains OneDrive, it will be replaced with a local path.
        /// </summary>
        /// <param name="path">The path to check and sanitize</param>
        /// <returns>A path that is not a OneDrive-synced folder</returns>
        private static string EnsureNotOneDrivePath(string path)
        {
            // A null or empty input is passed through unchanged, because there is nothing to
            // split.
            if (string.IsNullOrEmpty(path))
                return path;
            
            // Pattern to detect OneDrive paths (OneDrive, OneDrive - CompanyName, OneDrive for Business, etc.)
            var oneDrivePattern = new Regex(@"OneDrive", RegexOptions.IgnoreCase);
            
            // The match is a case-insensitive substring test, so any folder whose name merely
            // contains the text also triggers the rewrite.
            if (oneDrivePattern.IsMatch(path))
            {
                // Remove all OneDrive-containing directory components from the path
                string[] pathParts = path.Split(new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar });
                var filteredParts = pathParts.Where(part => !oneDrivePattern.IsMatch(part)).ToList();
                // Segments are rejoined with the primary separator only, so any alternate
                // separators in the input are normalized on output.
                return string.Join(Path.DirectorySeparatorChar.ToString(), filteredParts);
            }
            
            // Paths without a match are returned untouched.
            return path;
        }
        
        /// <summary>
        /// Captures the current state of Site Designer settings and cameras
        /// </summary>
        public static SDState CaptureState(
            SiteDesignerSettings siteDesignerSettings,
            BindingList<SiteDesignerSettingsItem> settings,
            BindingList<Element> existingCameras,
            BindingList<SiteDesignerElement> existingCamerasAsElements)
        {
            // Every count falls back to 0 when its collection, or any link of the settings chain,
            // is null. For example, items whose ElementId values are 12, -1 and null give Placed 1
            // and NotPlaced 2. The two predicates are exact complements, so each item lands in
            // exactly one of them.
            var state = new SDState
            {
                Timestamp = DateTime.Now,
                SettingsItemsCount = siteDesignerSettings?.Settings?.items?.All?.Count() ?? 0,
                PlacedItemsCount = settings?.Count(item => item.ElementId.HasValue && item.ElementId != -1) ?? 0,
                NotPlacedItemsCount = settings?.Count(item => !item.ElementId.HasValue || item.ElementId == -1) ?? 0,
                ExistingCamerasCount = existingCameras?.Count ?? 0,
                ExistingCamerasAsElementsCount = existingCamerasAsElements?.Count ?? 0
            };
            
            // Track individual items
            if (settings != null)
            {
                // The snapshot copies values rather than keeping the item objects, so later edits
                // to the live items do not alter this SDState.
                foreach (var item in settings)
                {
                    // Items without a LinkedId are counted above but left out of the per-item map,
                    // so they never show up as changed, added or lost.
                    if (!String.IsNullOrEmpty(item.LinkedId))
                    {
                        // Indexer assignment means a repeated LinkedId overwrites the earlier
                        // entry, and only the last item with that id is kept.
                        state.Items[item.LinkedId] = new ItemSnapshot
                        {
                            LinkedId = item.LinkedId,
                            ElementId = item.ElementId,
                            Name = item.Name,
                            ModelName = item.ModelName
                        };
                    }
                }
            }
            
            return state;
        }
        
        /// <summary>
        /// Logs the state before an operation
        /// </summary>
        public static int LogBeforeOperation(string operationName, SiteDesignerSettings siteDesignerSettings,
            BindingList<SiteDesignerSettingsItem> settings,
            BindingList<Element> existingCameras,
            BindingList<SiteDesignerElement> existingCamerasAsElements,
            SiteDesignerSettingsItem targetItem = null)
        {
            // The counter is incremented before it is read, so the returned id matches the number
            // printed in the START header.
            operationCounter++;
            int operationId = operationCounter;
            // This snapshot is used only to print the counts; it is not returned, so the caller
            // must obtain its own SDState through CaptureState to pass to LogAfterOperation.
            SDState beforeState = CaptureState(siteDesignerSettings, settings, existingCameras, existingCamerasAsElements);
            
            var logEntry = new System.Text.StringBuilder();
            logEntry.AppendLine("\n========================================");
            logEntry.AppendLine($"=== OPERATION START #{operationId}: {operationName} === Timestamp: {beforeState.Timestamp}");
            logEntry.AppendLine($"--- STATE BEFORE ---");
            logEntry.AppendLine("----------------------------------------");
            logEntry.AppendLine($"Settings.items.All.Count: {beforeState.SettingsItemsCount}");
            // This prints the live list count beside Settings.items.All, so the two sources can be
            // compared in the log.
            logEntry.AppendLine($"settings collection count: {settings?.Count ?? 0}");
            logEntry.AppendLine($"Placed Items (ElementId != -1): {beforeState.PlacedItemsCount}");
            logEntry.AppendLine($"Not Placed Items (ElementId == -1): {beforeState.NotPlacedItemsCount}");
            logEntry.AppendLine($"Existing Cameras: {beforeState.ExistingCamerasCount}");
            logEntry.AppendLine($"Existing Cameras as Elements: {beforeState.ExistingCamerasAsElementsCount}");
            
            // The target item block is optional and reads the live item, so it shows values as
            // they stand at this moment.
            if (targetItem != null)
            {
                logEntry.AppendLine($"--- TARGET ITEM ---");
                logEntry.AppendLine($"Name: {targetItem.Name}");
                logEntry.AppendLine($"LinkedId: {targetItem.LinkedId}");
                logEntry.AppendLine($"ElementId: {targetItem.ElementId?.ToString() ?? "null"}");
                logEntry.AppendLine($"ModelName: {targetItem.ModelName}");
                // Placed uses the same rule as ItemSnapshot.IsPlaced: a value is present and it is
                // not -1.
                logEntry.AppendLine($"IsPlaced: {(targetItem.ElementId.HasValue && targetItem.ElementId != -1 ? "YES" : "NO")}");
            }
            
            // The whole block is built first and written in one append, so it is not split by
            // other writers.
            WriteToLog(logEntry.ToString());
            return operationId;
        }
        
        /// <summary>
        /// Logs the state after an operation and compares with before state
        /// </summary>
        public static void LogAfterOperation(int operationId, string operationName, SiteDesignerSettings siteDesignerSettings,
            BindingList<SiteDesignerSettingsItem> settings,
            BindingList<Element> existingCameras,
            BindingList<SiteDesignerElement> existingCamerasAsElements,
            SDState beforeState,
            SiteDesignerSettingsItem targetItem = null)
        {
            // The after snapshot is taken from the same collections, so its differences from the
            // supplied beforeState describe what the operation changed.
            SDState afterState = CaptureState(siteDesignerSettings, settings, existingCameras, existingCamerasAsElements);
            
            // Build after state section
            var logEntry = new System.Text.StringBuilder();
            logEntry.AppendLine($"\n=== OPERATION END #{operationId}: {operationName} === Timestamp: {afterState.Timestamp}");
            logEntry.AppendLine($"--- STATE AFTER ---");
            logEntry.AppendLine("----------------------------------------");
            logEntry.AppendLine($"Settings.items.All.Count: {afterState.SettingsItemsCount} (Delta: {GetDeltaString(beforeState.SettingsItemsCount, afterState.SettingsItemsCount)})");
            // The delta on this line is computed against the before SettingsItemsCount, not
            // against a before count of the settings list.
            logEntry.AppendLine($"settings collection count: {settings?.Count ?? 0} (Delta: {GetDeltaString(beforeState.SettingsItemsCount, settings?.Count ?? 0)})");
            logEntry.AppendLine($"Placed Items (ElementId != -1): {afterState.PlacedItemsCount} (Delta: {GetDeltaString(beforeState.PlacedItemsCount, afterState.PlacedItemsCount)})");
            logEntry.AppendLine($"Not Placed Items (ElementId == -1): {afterState.NotPlacedItemsCount} (Delta: {GetDeltaString(beforeState.NotPlacedItemsCount, afterState.NotPlacedItemsCount)})");
            logEntry.AppendLine($"Existing Cameras: {afterState.ExistingCamerasCount} (Delta: {GetDeltaString(beforeState.ExistingCamerasCount, afterState.ExistingCamerasCount)})");
            logEntry.AppendLine($"Existing Cameras as Elements: {afterState.ExistingCamerasAsElementsCount} (Delta: {GetDeltaString(beforeState.ExistingCamerasAsElementsCount, afterState.ExistingCamerasAsElementsCount)})");
            
            // Check for changes in individual items
            var changes = FindChanges(beforeState, afterState);
            // The section is emitted only when at least one shared LinkedId has a different
            // ElementId.
            if (changes.Count > 0)
            {
                logEntry.AppendLine($"--- DETECTED CHANGES ({changes.Count}) ---");
                foreach (var change in changes)
                {
                    logEntry.AppendLine($"  {change}");
                }
            }
            
            // Check for items that were added
            var addedItems = afterState.Items.Keys.Except(beforeState.Items.Keys).ToList();
            if (addedItems.Count > 0)
            {
                logEntry.AppendLine($"--- ADDED ITEMS ({addedItems.Count}) ---");
                foreach (var addedId in addedItems)
                {
                    var addedItem = afterState.Items[addedId];
                    logEntry.AppendLine($"  ADDED: '{addedItem.Name}' (LinkedId: {addedId}, ElementId: {addedItem.ElementId?.ToString() ?? "null"})");
                }
            }
            
            // Check for items that were in before but not in after (lost items)
            var lostItems = beforeState.Items.Keys.Except(afterState.Items.Keys).ToList();
            if (lostItems.Count > 0)
            {
                logEntry.AppendLine($"--- LOST ITEMS ({lostItems.Count}) ---");
                foreach (var lostId in lostItems)
                {
                    var lostItem = beforeState.Items[lostId];
                    logEntry.AppendLine($"  LOST: '{lostItem.Name}' (LinkedId: {lostId}, ElementId: {lostItem.ElementId?.ToString() ?? "null"})");
                }
            }
            
            // Log target item state after operation
            if (targetItem != null)
            {
                logEntry.AppendLine($"--- TARGET ITEM AFTER ---");
                logEntry.AppendLine($"Name: {targetItem.Name}");
                logEntry.AppendLine($"LinkedId: {targetItem.LinkedId}");
                logEntry.AppendLine($"ElementId: {targetItem.ElementId?.ToString() ?? "null"}");
                logEntry.AppendLine($"ModelName: {targetItem.ModelName}");
                logEntry.AppendLine($"IsPlaced: {(targetItem.ElementId.HasValue && targetItem.ElementId != -1 ? "YES" : "NO")}");
            }
            
            // Mismatch detection
            logEntry.AppendLine($"--- MISMATCH DETECTION ---");
            // This compares the model-side item total with the UI list count after the operation.
            // A difference is reported as MISMATCH but is not acted on.
            logEntry.AppendLine($"Settings.items.All.Count vs settings collection: {(afterState.SettingsItemsCount == (settings?.Count ?? 0) ? "MATCH" : "MISMATCH")}");
            // Because the placed and not-placed predicates are complements over the same list,
            // this line checks the count bookkeeping against the list count.
            logEntry.AppendLine($"Placed + Not Placed vs Total: {(afterState.PlacedItemsCount + afterState.NotPlacedItemsCount == (settings?.Count ?? 0) ? "MATCH" : "MISMATCH")}");
            logEntry.AppendLine("========================================");
            
            WriteToLog(logEntry.ToString());
        }
        
        /// <summary>
        /// Finds changes between two states
        /// </summary>
        private static List<string> FindChanges(SDState before, SDState after)
        {
            var changes = new List<string>();
            
            // Only ids present in both snapshots are compared; additions and removals are reported
            // separately by the caller.
            foreach (var key in before.Items.Keys.Intersect(after.Items.Keys))
            {
                var beforeItem = before.Items[key];
                var afterItem = after.Items[key];
                
                // Lifted comparison on long? treats null and null as equal and null versus a value
                // as different. For example, 12 changed to -1 produces "IsPlaced: YES -> NO".
                if (beforeItem.ElementId != afterItem.ElementId)
                {
                    string beforeId = beforeItem.ElementId?.ToString() ?? "null";
                    string afterId = afterItem.ElementId?.ToString() ?? "null";
                    string placedChange = (beforeItem.IsPlaced ? "YES" : "NO") + " -> " + (afterItem.IsPlaced ? "YES" : "NO");
                    changes.Add($"'{afterItem.Name}': ElementId changed from {beforeId} to {afterId} (IsPlaced: {placedChange})");
                }
            }
            
            return changes;
        }
        
        /// <summary>
        /// Gets a string representation of the delta between two values
        /// </summary>
        private static string GetDeltaString(int before, int after)
        {
            // For example, 5 then 3 gives "-2", 5 then 7 gives "+2", and equal values give "0".
            // The explicit plus sign makes growth stand out from shrinkage in the log.
            int delta = after - before;
            if (delta > 0)
                return $"+{delta}";
            else if (delta < 0)
                return delta.ToString();
            else
                return "0";
        }
        
        /// <summary>
        /// Writes a log message to the file
        /// </summary>
        private static void WriteToLog(string message)
        {
            // The catch is outside the lock, so a failed append still releases the lock before the
            // exception is swallowed.
            try
            {
                lock (lockObj)
                {
                    File.AppendAllText(logFilePath, message);
                }
            }
            catch (Exception)
            {
                // Silently fail to not disrupt application flow
            }
        }
        
        /// <summary>
        /// Logs a general message (for debugging)
        /// </summary>
        public static void LogMessage(string message)
        {
            // The message is prefixed with local time and given a newline, which the operation
            // blocks add themselves through AppendLine.
            WriteToLog($"[{DateTime.Now}] {message}\n");
        }
        
        /// <summary>
        /// Represents the state of Site Designer at a point in time
        /// </summary>
        public class SDState
        {
            public DateTime Timestamp { get; set; }
            public int SettingsItemsCount { get; set; }
            public int PlacedItemsCount { get; set; }
            public int NotPlacedItemsCount { get; set; }
            public int ExistingCamerasCount { get; set; }
            public int ExistingCamerasAsElementsCount { get; set; }
            /// <summary>
            /// This list is initialized empty and is not filled by any method shown here.
            /// </summary>
            public List<string> RecentChanges { get; set; } = new List<string>();
            /// <summary>
            /// Keyed by LinkedId, and filled only by CaptureState, which skips empty ids.
            /// </summary>
            public Dictionary<string, ItemSnapshot> Items { get; set; } = new Dictionary<string, ItemSnapshot>();
        }
        
        /// <summary>
        /// Snapshot of a single item's state
        /// </summary>
        public class ItemSnapshot
        {
            public string LinkedId { get; set; }
            /// <summary>
            /// Null and -1 both count as not placed, as IsPlaced below shows.
            /// </summary>
            public long? ElementId { get; set; }
            public string Name { get; set; }
            public string ModelName { get; set; }
            
            /// <summary>
            /// This is the same placement rule used in CaptureState's counts and the target-item
            /// lines, kept identical so the diff and the totals agree.
            /// </summary>
            public bool IsPlaced => ElementId.HasValue && ElementId != -1;
        }
    }
}
