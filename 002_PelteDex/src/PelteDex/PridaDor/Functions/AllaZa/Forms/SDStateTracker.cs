/*
 * Writes snapshots of the site-designer plugin's item and camera collections to a per-session text
 * log, so that the effect of an operation on them can be read afterwards. A static constructor
 * picks a folder from two environment variables or the temp folder and creates a time-stamped
 * file. Every later write goes through WriteToLog under one lock, and IO errors are swallowed.
 * Callers take an SDState with CaptureState before an operation and call LogBeforeOperation to get
 * a sequence number. After the operation they pass both to LogAfterOperation, which captures again
 * and writes count deltas and per-item changes keyed by LinkedId.
 */
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace PelteDex.PridaDor.Functions.AllaZa.Forms
{
    /// <summary>
    /// All members are static, so one log file, one lock and one counter are shared by every caller
    /// in the process.
    /// </summary>
    public class SDStateTracker
    {
        /// <summary>
        /// Shared by every write, so appends from concurrent callers do not interleave within the
        /// file.
        /// </summary>
        private static readonly object lockObject = new object();
        /// <summary>
        /// Stays null if creating the folder or the file throws in the static constructor.
        /// </summary>
        private static string logFilePath = null;
        /// <summary>
        /// Incremented only by LogBeforeOperation, so the first paired operation in a session gets
        /// number 1.
        /// </summary>
        private static int operationCounter = 0;

        /// <summary>
        /// Runs once on first use. An IO failure here (unwritable folder) is caught, and later
        /// writes then fail silently inside WriteToLog's try/catch.
        /// </summary>
        static SDStateTracker()
        {
            // Приоритет: переменная окружения -> временная папка
            string logBasePath = Environment.GetEnvironmentVariable("AXIS_SD_TEST_LOGS") 
                               ?? Environment.GetEnvironmentVariable("AXIS_SD_MODERN_LOGS")
                               ?? Path.GetTempPath();
            
            // Маскируем путь для релизной версии
            logBasePath = MaskPath(logBasePath);
            
            // The first variable that is set wins: the test-logs variable, then the modern-logs
            // variable, then the user's temp folder.
            try
            {
                // Создаем папку для логов
                string logDir = Path.Combine(logBasePath, "AllaZa_Logs");
                // CreateDirectory does nothing if the folder already exists, so repeated sessions
                // share AllaZa_Logs.
                Directory.CreateDirectory(logDir);
                
                // Файл лога с timestamp
                string timestamp = DateTime.Now.ToString("yyyyMMdd_HHmmss");
                // The name has a resolution of seconds, and WriteAllText below replaces any file
                // that already has the same name.
                logFilePath = Path.Combine(logDir, $"SD_State_{timestamp}.log");
                
                // Записываем заголовок
                File.WriteAllText(logFilePath, $"=== SD State Tracker Log ===\nStarted at: {DateTime.Now:yyyy-MM-dd HH:mm:ss}\n");
                
                // Логируем что логгер стартовал
                File.AppendAllText(logFilePath, $">>> SDStateTracker INITIALIZED and READY to log into: {logFilePath}\n");
                
                // Записываем разделитель
                File.AppendAllText(logFilePath, $"{new string('=', 80),-120}\n\n");
            }
            catch (Exception)
            {
                // Silently fail to avoid breaking application
            }
        }

        /// <summary>
        /// Маскирует пути для релизной версии (убирает части пути с именем пользователя)
        /// </summary>
        private static string MaskPath(string path)
        {
            // A null or empty path is returned unchanged instead of being run through the regex.
            if (string.IsNullOrEmpty(path)) return path;
            
            // The match ignores case and is built on each call. The path is altered only when the
            // whole string matches somewhere.
            var userPattern = new Regex(@"C:\\Users\\devuser\\", RegexOptions.IgnoreCase);
            
            if (userPattern.IsMatch(path))
            {
                // Splits on both separator characters, so mixed slashes are handled. Segments
                // matching the pattern are dropped, and the rest are rejoined with the platform
                // separator.
                var parts = path.Split(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                var maskedParts = parts.Where(p => !userPattern.IsMatch(p)).ToList();
                return string.Join(Path.DirectorySeparatorChar.ToString(), maskedParts);
            }
            
            // Paths without the pattern pass through untouched.
            return path;
        }

        /// <summary>
        /// Захватывает текущее состояние SD-плагина
        /// </summary>
        public static SDState CaptureState(
            SiteDesignerSettings sds,
            BindingList<SiteDesignerSettingsItem> settings,
            BindingList<Element> existingCameras,
            BindingList<SiteDesignerElement> existingCamerasAsElements)
        {
            // Each count falls back to 0 when its source, or any link of the sds chain, is null.
            // An item counts as placed when ElementId has a value other than -1. For example,
            // 12345 is placed, while null or -1 is not placed. The two counts therefore add up to
            // settings.Count.
            var state = new SDState
            {
                Timestamp = DateTime.Now,
                SettingsItemsCount = sds?.Settings?.items?.All?.Count() ?? 0,
                PlacedItemsCount = settings?.Count(i => i.ElementId.HasValue && i.ElementId != -1) ?? 0,
                NotPlacedItemsCount = settings?.Count(i => !i.ElementId.HasValue || i.ElementId == -1) ?? 0,
                ExistingCamerasCount = existingCameras?.Count ?? 0,
                ExistingCamerasAsElementsCount = existingCamerasAsElements?.Count ?? 0
            };

            // Сохраняем информацию о всех элементах
            if (settings != null)
            {
                foreach (var item in settings)
                {
                    // Items without a LinkedId still count above but get no snapshot, so they
                    // never appear in the added, removed or changed sections.
                    if (!string.IsNullOrEmpty(item.LinkedId))
                    {
                        // Assigning through the indexer means a duplicate LinkedId replaces the
                        // earlier snapshot instead of throwing, as Add would.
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
        /// Логирует состояние ПЕРЕД операцией
        /// </summary>
        public static int LogBeforeOperation(
            string operationName,
            SiteDesignerSettings sds,
            BindingList<SiteDesignerSettingsItem> settings,
            BindingList<Element> existingCameras,
            BindingList<SiteDesignerElement> existingCamerasAsElements,
            SiteDesignerSettingsItem targetItem = null)
        {
            // The returned number must be passed to LogAfterOperation, so the BEFORE and AFTER
            // entries can be paired in the file.
            operationCounter++;
            int opId = operationCounter;

            // This snapshot is used only for this entry and is not returned. LogAfterOperation
            // needs its own before-state, which the caller takes with CaptureState.
            var beforeState = CaptureState(sds, settings, existingCameras, existingCamerasAsElements);
            
            var logEntry = new StringBuilder();
            // The -120 alignment pads the 80-character rule with trailing spaces to 120
            // characters. The leading newline separates it from the previous entry.
            logEntry.AppendLine($"\n{new string('=', 80),-120}");
            logEntry.AppendLine($"[{opId}] BEFORE {operationName} at {beforeState.Timestamp:HH:mm:ss.fff}");
            logEntry.AppendLine($"{new string('=', 80),-120}");
            logEntry.AppendLine(new string('=', 80));
            logEntry.AppendLine($"SETTINGS ITEMS COUNT: {beforeState.SettingsItemsCount}");
            // Printed next to the settings-tree count, so a difference between the tree and the
            // binding list shows up in the log.
            logEntry.AppendLine($"Settings binding list count: {settings?.Count ?? 0}");
            logEntry.AppendLine($"Placed items: {beforeState.PlacedItemsCount}");
            logEntry.AppendLine($"Not placed items: {beforeState.NotPlacedItemsCount}");
            logEntry.AppendLine($"Existing cameras (list): {beforeState.ExistingCamerasCount}");
            logEntry.AppendLine($"Existing cameras (elements): {beforeState.ExistingCamerasAsElementsCount}");

            if (targetItem != null)
            {
                logEntry.AppendLine($"\nTARGET ITEM:");
                logEntry.AppendLine($"  Name: {targetItem.Name}");
                logEntry.AppendLine($"  LinkedId: {targetItem.LinkedId}");
                // A missing ElementId is printed as the word null rather than as an empty field.
                logEntry.AppendLine($"  ElementId: {targetItem.ElementId?.ToString() ?? "null"}");
                logEntry.AppendLine($"  ModelName: {targetItem.ModelName}");
                // Uses the same placed rule as CaptureState, so the label agrees with the counts.
                logEntry.AppendLine($"  Placed: {(targetItem.ElementId.HasValue && targetItem.ElementId != -1 ? "Placed" : "NO")}");
            }

            string logMessage = logEntry.ToString();
            WriteToLog(logMessage);
            
            return opId;
        }

        /// <summary>
        /// Логирует состояние ПОСЛЕ операции и сравнивает с состоянием ДО
        /// </summary>
        public static void LogAfterOperation(
            int operationId,
            string operationName,
            SiteDesignerSettings sds,
            BindingList<SiteDesignerSettingsItem> settings,
            BindingList<Element> existingCameras,
            BindingList<SiteDesignerElement> existingCamerasAsElements,
            SDState beforeState,
            SiteDesignerSettingsItem targetItem = null)
        {
            // beforeState is read without null checks. A null value throws before WriteToLog's
            // catch is reached, so the exception reaches the caller.
            var afterState = CaptureState(sds, settings, existingCameras, existingCamerasAsElements);
            
            var logEntry = new StringBuilder();
            logEntry.AppendLine($"[OP #{operationId}] AFTER {operationName} at {afterState.Timestamp:HH:mm:ss.fff}");
            logEntry.AppendLine($"{new string('-', 80),-120}");
            logEntry.AppendLine(new string('=', 80));
            // Each delta is after minus before, formatted by GetCountDelta.
            logEntry.AppendLine($"SETTINGS ITEMS COUNT: {afterState.SettingsItemsCount} (Delta: {GetCountDelta(beforeState.SettingsItemsCount, afterState.SettingsItemsCount)})");
            logEntry.AppendLine($"Settings binding list count: {settings?.Count ?? 0} (Delta: {GetCountDelta(beforeState.SettingsItemsCount, settings?.Count ?? 0)})");
            logEntry.AppendLine($"Placed items: {afterState.PlacedItemsCount} (Delta: {GetCountDelta(beforeState.PlacedItemsCount, afterState.PlacedItemsCount)})");
            logEntry.AppendLine($"Not placed items: {afterState.NotPlacedItemsCount} (Delta: {GetCountDelta(beforeState.NotPlacedItemsCount, afterState.NotPlacedItemsCount)})");
            logEntry.AppendLine($"Existing cameras (list): {afterState.ExistingCamerasCount} (Delta: {GetCountDelta(beforeState.ExistingCamerasCount, afterState.ExistingCamerasCount)})");
            logEntry.AppendLine($"Existing cameras (elements): {afterState.ExistingCamerasAsElementsCount} (Delta: {GetCountDelta(beforeState.ExistingCamerasAsElementsCount, afterState.ExistingCamerasAsElementsCount)})");

            // Сравнение изменений в элементах
            var changes = CompareItemStates(beforeState, afterState);
            // Each section is written only when it has entries, so an operation that changes
            // nothing yields just the counts and the integrity check.
            if (changes.Count > 0)
            {
                logEntry.AppendLine($"\nITEM CHANGES ({changes.Count}):");
                foreach (var change in changes)
                {
                    logEntry.AppendLine($"  {change}");
                }
            }

            // Новые элементы
            var addedItems = afterState.Items.Keys.Except(beforeState.Items.Keys).ToList();
            // Except yields the keys present only in the later snapshot. For example, before {A,B}
            // and after {B,C} gives C as added and A as removed below, while B goes to
            // CompareItemStates.
            if (addedItems.Count > 0)
            {
                logEntry.AppendLine($"\nNEW ITEMS ADDED ({addedItems.Count}):");
                foreach (var itemId in addedItems)
                {
                    // Added items are read from the after-state because they do not exist in the
                    // before-state.
                    var item = afterState.Items[itemId];
                    logEntry.AppendLine($"  + {item.Name} (Key: {itemId}, EId: {item.ElementId?.ToString() ?? "null"})");
                }
            }

            // Удаленные элементы
            var removedItems = beforeState.Items.Keys.Except(afterState.Items.Keys).ToList();
            if (removedItems.Count > 0)
            {
                logEntry.AppendLine($"\nREMOVED ITEMS ({removedItems.Count}):");
                foreach (var itemId in removedItems)
                {
                    // Removed items are read from the before-state because they are gone from the
                    // after-state.
                    var item = beforeState.Items[itemId];
                    logEntry.AppendLine($"  - {item.Name} (Key: {itemId}, EId: {item.ElementId?.ToString() ?? "null"})");
                }
            }

            // Целевой элемент
            if (targetItem != null)
            {
                logEntry.AppendLine($"\nTARGET ITEM AFTER OPERATION:");
                logEntry.AppendLine($"  Name: {targetItem.Name}");
                logEntry.AppendLine($"  LinkedId: {targetItem.LinkedId}");
                logEntry.AppendLine($"  ElementId: {targetItem.ElementId?.ToString() ?? "null"}");
                logEntry.AppendLine($"  ModelName: {targetItem.ModelName}");
                logEntry.AppendLine($"  Placed: {(targetItem.ElementId.HasValue && targetItem.ElementId != -1 ? "Placed" : "NO")}");
            }

            // Проверка целостности
            logEntry.AppendLine($"\nINTEGRITY CHECK:");
            // YES when the item count reached through sds equals the binding-list count. Both are
            // read at this moment.
            logEntry.AppendLine($"  Settings count intact: {(afterState.SettingsItemsCount == (settings?.Count ?? 0) ? "YES" : "NO")}");
            // Compares placed plus not-placed against the binding-list count. Both sides come from
            // the same list at this moment.
            logEntry.AppendLine($"  Count consistent: {(afterState.PlacedItemsCount + afterState.NotPlacedItemsCount == (settings?.Count ?? 0) ? "YES" : "NO")}");

            logEntry.AppendLine($"{new string('=', 80),-120}\n");

            string logMessage = logEntry.ToString();
            WriteToLog(logMessage);
        }

        /// <summary>
        /// Looks only at LinkedIds present in both snapshots and reports only ElementId changes.
        /// Name or ModelName edits alone produce no line. For example, 12 becoming -1 is reported
        /// as "Placed -&gt; NotPlaced".
        /// </summary>
        private static List<string> CompareItemStates(SDState before, SDState after)
        {
            var changes = new List<string>();
            var commonItems = before.Items.Keys.Intersect(after.Items.Keys);

            foreach (var itemId in commonItems)
            {
                var beforeItem = before.Items[itemId];
                var afterItem = after.Items[itemId];

                if (beforeItem.ElementId != afterItem.ElementId)
                {
                    string beforeId = beforeItem.ElementId?.ToString() ?? "null";
                    string afterId = afterItem.ElementId?.ToString() ?? "null";
                    // The status uses IsPlaced, so a change from null to -1 is still reported but
                    // reads NotPlaced -> NotPlaced.
                    string status = (beforeItem.IsPlaced ? "Placed" : "NotPlaced") + " -> " + (afterItem.IsPlaced ? "Placed" : "NotPlaced");
                    changes.Add($"{afterItem.Name}: EId {beforeId} -> {afterId} ({status})");
                }
            }

            return changes;
        }

        /// <summary>
        /// For example, 5 to 7 gives +2, 7 to 5 gives -2 because the minus comes from ToString, and
        /// equal counts give =.
        /// </summary>
        private static string GetCountDelta(int before, int after)
        {
            int delta = after - before;
            return delta > 0 ? $"+{delta}" : (delta < 0 ? delta.ToString() : "=");
        }

        private static void WriteToLog(string message)
        {
            try
            {
                // The lock sits inside the try, so a failed append still releases it, and the
                // exception is then discarded.
                lock (lockObject)
                {
                    // AppendAllText opens and closes the file on each call, so nothing is held
                    // open between entries.
                    File.AppendAllText(logFilePath, message);
                }
            }
            catch (Exception)
            {
                // Silently fail to avoid breaking application
            }
        }

        /// <summary>
        /// Логирует простую информационную запись
        /// </summary>
        public static void LogMessage(string message)
        {
            // The entry gets a millisecond time prefix but no operation number, so it is not tied
            // to any BEFORE or AFTER pair.
            var logEntry = $"[{DateTime.Now:HH:mm:ss.fff}] {message}\n";
            WriteToLog(logEntry);
        }

        /// <summary>
        /// Класс для хранения состояния SD плагина
        /// </summary>
        public class SDState
        {
            public DateTime Timestamp { get; set; }
            public int SettingsItemsCount { get; set; }
            public int PlacedItemsCount { get; set; }
            public int NotPlacedItemsCount { get; set; }
            public int ExistingCamerasCount { get; set; }
            public int ExistingCamerasAsElementsCount { get; set; }
            public List<string> RecentChanges { get; set; } = new List<string>();
            /// <summary>
            /// Keyed by LinkedId. Both LogAfterOperation and CompareItemStates match items across
            /// snapshots by these keys.
            /// </summary>
            public Dictionary<string, ItemSnapshot> Items { get; set; } = new Dictionary<string, ItemSnapshot>();
        }

        /// <summary>
        /// Снимок элемента для сравнения между состояниями
        /// </summary>
        public class ItemSnapshot
        {
            public string LinkedId { get; set; }
            public long? ElementId { get; set; }
            public string Name { get; set; }
            public string ModelName { get; set; }

            /// <summary>
            /// Same placed rule as the counts in CaptureState: a value that is present and not -1.
            /// </summary>
            public bool IsPlaced => ElementId.HasValue && ElementId != -1;
        }
    }
}
