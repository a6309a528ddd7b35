/*
 * Keeps a text log of snapshots taken before and after operations on a settings item list and two
 * element lists. The static constructor picks a temp folder, removes matching path segments with
 * CleanPath, creates a dated log file and writes its header once per type load. A caller keeps a
 * before snapshot from CaptureState and calls LogBeforeOperation to log counts and get an id.
 * After the operation, LogAfterOperation takes that id and snapshot, captures state again and logs
 * count deltas plus the items added, removed or changed, keyed by LinkedId. Every write goes
 * through AppendToLog, which appends under a shared lock.
 */
#pragma warning disable

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using Autodesk.Revit.DB;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

namespace PelteDex.PridaDor.Functions.AllaZa.Forms
{
    /// <summary>
    /// Класс для отслеживания состояния SD в разные моменты времени
    /// </summary>
    public class SDStateTracker
    {
        // Путь к файлу лога (создаётся при загрузке класса)
        private static string logFilePath;

        // Объект для синхронизации доступа к файлу
        private static readonly object logLock = new object();

        // Счётчик операций (для ID)
        private static int operationCounter = 0;

        /// <summary>
        /// Статический конструктор: создаёт файл лога при загрузке класса
        /// </summary>
        static SDStateTracker()
        {
            // Получаем путь к временной папке
            string tempPath = System.Environment.GetEnvironmentVariable(StringLookup.cob(996075031))
                ?? System.Environment.GetEnvironmentVariable(StringLookup.cob(996075032))
                ?? System.IO.Path.GetTempPath();

            // Очищаем путь от левых символов
            tempPath = CleanPath(tempPath);

            // Создаём папку для логов
            string logDirectory = System.IO.Path.Combine(tempPath, StringLookup.cob(996075042));
            // Exceptions in this constructor are not caught. If creating the folder or writing the
            // header throws, the type fails to initialize and every later call on the class throws
            // TypeInitializationException.
            System.IO.Directory.CreateDirectory(logDirectory);

            // Создаём имя файла с датой
            string dateStamp;
            System.DateTime timestamp = DateTime.Now;
            // The stamp comes from the local clock at type load, so one file collects all
            // operations logged during that load.
            dateStamp = timestamp.ToString(StringLookup.cob(996075064));
            // If a file with the same name already exists, the WriteAllText below overwrites it
            // instead of appending.
            logFilePath = System.IO.Path.Combine(logDirectory, StringLookup.cob(996074580) + dateStamp + StringLookup.cob(996075505));

            // Записываем заголовок файла
            System.IO.File.WriteAllText(logFilePath,
                StringLookup.cob(996074606) + System.DateTime.Now.ToString(StringLookup.cob(996075430)) + StringLookup.cob(996068804));
            // Records the resolved log path inside the file itself, after CleanPath may have
            // dropped segments from the temp folder.
            System.IO.File.AppendAllText(logFilePath, StringLookup.cob(996075448) + logFilePath + StringLookup.cob(996068804));
            // The ,-120 alignment pads the looked-up string on the right to at least 120
            // characters, giving a fixed-width rule line.
            System.IO.File.AppendAllText(logFilePath, $"{StringLookup.cob(996077011),-120}{StringLookup.cob(996075339)}");
        }

        /// <summary>
        /// Returns null or empty input unchanged. Otherwise it returns the path without any segment
        /// matched by the looked-up case-insensitive pattern. The Regex is built anew on each call.
        /// </summary>
        private static string CleanPath(string path)
        {
            // === ОЧИСТКА ПУТИ ОТ ЛЕВЫХ СИМВОЛОВ ===
            if (string.IsNullOrEmpty(path))
                return path;

            // Убираем сегменты пути, совпадающие с шаблоном
            System.Text.RegularExpressions.Regex excludePattern = new System.Text.RegularExpressions.Regex(
                StringLookup.cob(996074635),
                System.Text.RegularExpressions.RegexOptions.IgnoreCase); // Без учёта регистра

            // Only a path that matches somewhere is split and rebuilt. A non-matching path keeps
            // its exact form, including any alternate separators.
            if (excludePattern.IsMatch(path))
            {
                // Both separator kinds are split on, so a path using either one loses matching
                // segments the same way.
                string[] segments = path.Split(new char[]
                {
                System.IO.Path.DirectorySeparatorChar,
                System.IO.Path.AltDirectorySeparatorChar
                });
                // For example, if only segment B matches, then C:\A\B\X becomes C:\A\X. A leading
                // empty segment from a rooted path is kept unless the pattern matches an empty
                // string.
                List<string> keptSegments = ((IEnumerable<string>)segments).Where(segment => !excludePattern.IsMatch(segment)).ToList<string>();
                // The rebuilt path always uses the primary separator, so alternate separators in
                // the input are normalized.
                path = string.Join(System.IO.Path.DirectorySeparatorChar.ToString(), keptSegments);
            }

            // A path that loses all its segments comes back empty, and Path.Combine then yields
            // just the log folder name, relative to the working directory.
            return path;
        }

        /// <summary>
        /// Создаёт снимок текущего состояния SD
        /// </summary>
        public static SDState CaptureState(
            SiteDesignerSettings sds,
            System.ComponentModel.BindingList<SiteDesignerSettingsItem> settings,
            BindingList<Element> existingCameras,
            BindingList<SiteDesignerElement> existingCamerasAsElements)
        {
            // Создаём объект состояния
            SDState state = new SDState
            {
                Timestamp = DateTime.Now
            };

            // Собираем счётчики (с проверкой на null)
            state.SettingsItemsCount = sds?.Settings?.items?.All?.Count() ?? 0;
            // An item counts as placed only when ElementId has a value other than -1. This is the
            // same rule as ItemSnapshot.IsPlaced.
            state.PlacedItemsCount = settings?.Count(item => item.ElementId.HasValue && item.ElementId != -1L) ?? 0;
            // This predicate is the exact negation of the placed one, so for a non-null list
            // placed plus not-placed equals settings.Count. For example, ElementIds 5, -1 and null
            // give 1 placed and 2 not placed.
            state.NotPlacedItemsCount = settings?.Count(item => !item.ElementId.HasValue || item.ElementId == -1L) ?? 0;
            // A null list counts as zero here, so an absent list cannot be told apart from an
            // empty one in the log.
            state.ExistingCamerasCount = existingCameras?.Count ?? 0;
            state.ExistingCamerasAsElementsCount = existingCamerasAsElements?.Count ?? 0;

            // Сохраняем информацию о каждом элементе в settings
            if (settings != null)
            {
                // Items with a null or empty LinkedId are skipped, so Items can hold fewer entries
                // than settings.Count.
                foreach (var item in settings)
                {
                    // The key is assigned through the indexer, so a duplicate LinkedId does not
                    // throw. The later item replaces the earlier snapshot.
                    if (!string.IsNullOrEmpty(item.LinkedId))
                    {
                        // Создаём снимок элемента и сохраняем в словарь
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

            // The snapshot holds only copied counts and field values, so later edits to the lists
            // do not change these figures.
            return state;
        }

        /// <summary>
        /// Логирует НАЧАЛО операции (перед её выполнением) + сохраняет состояние
        /// </summary>
        /// <param name="operationName">Название операции</param>
        /// <returns>ID операции для связи с AFTER</returns>
        public static int LogBeforeOperation(
            string operationName,
            SiteDesignerSettings sds,
            System.ComponentModel.BindingList<SiteDesignerSettingsItem> settings,
            BindingList<Element> existingCameras,
            BindingList<SiteDesignerElement> existingCamerasAsElements,
            SiteDesignerSettingsItem targetItem = null)
        {
            // The static counter starts at 0, so the first id is 1. Ids keep rising for as long as
            // the type stays loaded and are never reset.
            operationCounter++;
            // The id is copied into a local so the value written and returned is the one this call
            // produced.
            int operationId = operationCounter;

            // Создаём снимок состояния
            SDState stateBefore = CaptureState(sds, settings, existingCameras, existingCamerasAsElements);

            // Формируем текст BEFORE
            StringBuilder log = new StringBuilder();

            // Starts the block with a blank line and a 120-wide rule, which sets each operation
            // apart in the file.
            log.AppendLine($"{StringLookup.cob(996068804)}{StringLookup.cob(996077011),-120}");
            log.AppendLine(StringLookup.cob(996074512) + operationId + StringLookup.cob(996074520) + operationName + StringLookup.cob(996070413) + stateBefore.Timestamp.ToString(StringLookup.cob(996074536)));
            log.AppendLine($"{StringLookup.cob(996077011),-120}");

            log.AppendLine(StringLookup.cob(996074949));
            log.AppendLine(StringLookup.cob(996074966) + stateBefore.SettingsItemsCount + StringLookup.cob(996074887));
            // Logs the raw settings.Count next to the sds-based total so the two sources can be
            // compared.
            log.AppendLine(StringLookup.cob(996074890) + (settings?.Count ?? 0) + StringLookup.cob(996074887));
            log.AppendLine(StringLookup.cob(996074939) + stateBefore.PlacedItemsCount);
            log.AppendLine(StringLookup.cob(996074856) + stateBefore.NotPlacedItemsCount);
            log.AppendLine(StringLookup.cob(996074777) + stateBefore.ExistingCamerasCount + StringLookup.cob(996069799));
            log.AppendLine(StringLookup.cob(996080334) + stateBefore.ExistingCamerasAsElementsCount + StringLookup.cob(996080383));

            // The target section is written only when a target item is passed. Its fields are read
            // live, not from the snapshot.
            if (targetItem != null)
            {
                log.AppendLine(StringLookup.cob(996080271));
                log.AppendLine(StringLookup.cob(996080283) + targetItem.Name);
                log.AppendLine(StringLookup.cob(996080304) + targetItem.LinkedId);
                // A null ElementId prints a looked-up placeholder instead of an empty value.
                log.AppendLine(StringLookup.cob(996080201) + (targetItem.ElementId?.ToString() ?? StringLookup.cob(996080230)));
                log.AppendLine(StringLookup.cob(996080245) + targetItem.ModelName);
                // Uses the same placed test as CaptureState, so null and -1 both take the
                // not-placed text.
                log.AppendLine(StringLookup.cob(996080130) + ((targetItem.ElementId == null || targetItem.ElementId == -1L) ? StringLookup.cob(996080155) : StringLookup.cob(996080170)));
            }

            // Сохраняем в файл
            string text = log.ToString();
            // Write failures are swallowed by AppendToLog, so logging never makes the operation
            // itself fail.
            AppendToLog(text);
            // The snapshot taken above is not returned. Callers must call CaptureState themselves
            // to get the beforeState that LogAfterOperation needs.
            return operationId;
        }

        /// <summary>
        /// Логирует КОНЕЦ операции (после её выполнения) + сравнивает с BEFORE
        /// </summary>
        /// <param name="operationId">ID операции (возвращённый LogBeforeOperation)</param>
        /// <param name="operationName">Название операции</param>
        /// <param name="sds">SiteDesignerSettings после операции</param>
        /// <param name="settings">settings после операции</param>
        /// <param name="existingCameras">existingCameras после операции</param>
        /// <param name="existingCamerasAsElements">existingCamerasAsElements после операции</param>
        /// <param name="beforeState">Состояние ДО операции</param>
        /// <param name="targetItem">Целевой элемент (если операция была с конкретным элементом)</param>
        public static void LogAfterOperation(
            int operationId,
            string operationName,
            SiteDesignerSettings sds,
            System.ComponentModel.BindingList<SiteDesignerSettingsItem> settings,
            BindingList<Element> existingCameras,
            BindingList<SiteDesignerElement> existingCamerasAsElements,
            SDState beforeState,
            SiteDesignerSettingsItem targetItem = null)
        {
            // Создаём снимок ПОСЛЕ
            SDState stateAfter = CaptureState(sds, settings, existingCameras, existingCamerasAsElements);

            StringBuilder log = new StringBuilder();

            // Opens with the same id that LogBeforeOperation returned, which lets BEFORE and AFTER
            // blocks be paired in the file.
            log.AppendLine(StringLookup.cob(996080185) + operationId + StringLookup.cob(996080576) + operationName + StringLookup.cob(996070413) + stateAfter.Timestamp.ToString(StringLookup.cob(996074536)));
            log.AppendLine($"{StringLookup.cob(996071673),-120}");

            log.AppendLine(StringLookup.cob(996074949));
            // Each line prints the new value followed by its delta against beforeState.
            // beforeState must not be null, or reading its counts throws here.
            log.AppendLine(StringLookup.cob(996074966) + stateAfter.SettingsItemsCount + StringLookup.cob(996080593) + FormatDelta(beforeState.SettingsItemsCount, stateAfter.SettingsItemsCount) + StringLookup.cob(996077524));
            // The delta for the raw list count is taken against the before snapshot's
            // SettingsItemsCount, because the snapshot keeps no raw list count.
            log.AppendLine(StringLookup.cob(996074890) + (settings?.Count ?? 0) + StringLookup.cob(996080593) + FormatDelta(beforeState.SettingsItemsCount, settings?.Count ?? 0) + StringLookup.cob(996077524));
            log.AppendLine(StringLookup.cob(996074939) + stateAfter.PlacedItemsCount + StringLookup.cob(996080609) + FormatDelta(beforeState.PlacedItemsCount, stateAfter.PlacedItemsCount) + StringLookup.cob(996077524));
            log.AppendLine(StringLookup.cob(996074856) + stateAfter.NotPlacedItemsCount + StringLookup.cob(996080609) + FormatDelta(beforeState.NotPlacedItemsCount, stateAfter.NotPlacedItemsCount) + StringLookup.cob(996077524));
            log.AppendLine(StringLookup.cob(996074777) + stateAfter.ExistingCamerasCount + StringLookup.cob(996080619) + FormatDelta(beforeState.ExistingCamerasCount, stateAfter.ExistingCamerasCount) + StringLookup.cob(996077524));
            log.AppendLine(StringLookup.cob(996080334) + stateAfter.ExistingCamerasAsElementsCount + StringLookup.cob(996080517) + FormatDelta(beforeState.ExistingCamerasAsElementsCount, stateAfter.ExistingCamerasAsElementsCount) + StringLookup.cob(996077524));

            // Ключевые изменения в Items
            List<string> list = FindElementIdChanges(beforeState, stateAfter);
            // The section is written only when at least one item shared by both snapshots changed
            // its ElementId.
            if (list.Count > 0)
            {
                log.AppendLine(StringLookup.cob(996080534) + list.Count + StringLookup.cob(996080559));
                foreach (string i in list)
                    log.AppendLine(StringLookup.cob(996074742) + i);
            }

            // Новые элементы
            List<string> list2 = stateAfter.Items.Keys.Except(beforeState.Items.Keys).ToList();
            if (list2.Count > 0)
            {
                log.AppendLine(StringLookup.cob(996080566) + list2.Count + StringLookup.cob(996080559));
                foreach (string key in list2)
                {
                    // New keys exist only in the after snapshot, so their details are read from
                    // stateAfter.
                    ItemSnapshot itemSnapshot = stateAfter.Items[key];
                    log.AppendLine(StringLookup.cob(996080461) + itemSnapshot.Name + StringLookup.cob(996080470) + key + StringLookup.cob(996080483) + (itemSnapshot.ElementId?.ToString() ?? StringLookup.cob(996080230)) + StringLookup.cob(996077524));
                }
            }

            // Удалённые элементы
            List<string> list3 = beforeState.Items.Keys.Except(stateAfter.Items.Keys).ToList();
            if (list3.Count > 0)
            {
                log.AppendLine(StringLookup.cob(996080511) + list3.Count + StringLookup.cob(996080559));
                foreach (string key2 in list3)
                {
                    // Removed keys exist only in the before snapshot, so their last known name and
                    // ElementId come from beforeState.
                    ItemSnapshot itemSnapshot2 = beforeState.Items[key2];
                    log.AppendLine(StringLookup.cob(996080404) + itemSnapshot2.Name + StringLookup.cob(996080470) + key2 + StringLookup.cob(996080483) + (itemSnapshot2.ElementId?.ToString() ?? StringLookup.cob(996080230)) + StringLookup.cob(996077524));
                }
            }

            // Детали целевого элемента
            if (targetItem != null)
            {
                // Shows the target item as it is after the operation, using the same field layout
                // as the BEFORE block.
                log.AppendLine(StringLookup.cob(996080409));
                log.AppendLine(StringLookup.cob(996080283) + targetItem.Name);
                log.AppendLine(StringLookup.cob(996080304) + targetItem.LinkedId);
                log.AppendLine(StringLookup.cob(996080201) + (targetItem.ElementId?.ToString() ?? StringLookup.cob(996080230)));
                log.AppendLine(StringLookup.cob(996080245) + targetItem.ModelName);
                log.AppendLine(StringLookup.cob(996080130) + ((targetItem.ElementId == null || targetItem.ElementId == -1L) ? StringLookup.cob(996080155) : StringLookup.cob(996080170)));
            }

            // Итоговый статус
            log.AppendLine(StringLookup.cob(996080435));
            // The first check compares the sds-based total with the raw list count. The status
            // text depends on whether they are equal.
            log.AppendLine(StringLookup.cob(996079820) + (((stateAfter.SettingsItemsCount == (settings?.Count ?? 0)) ? StringLookup.cob(996079754) : StringLookup.cob(996079869))));
            // The second check compares placed plus not-placed with the list count. Both sides
            // come from the same settings list.
            log.AppendLine(StringLookup.cob(996079774) + ((stateAfter.PlacedItemsCount + stateAfter.NotPlacedItemsCount == (settings?.Count ?? 0)) ? StringLookup.cob(996079754) : StringLookup.cob(996079869)));
            // Closes the block with a 120-wide rule and a trailing line break.
            log.AppendLine($"{StringLookup.cob(996077011),-120}{StringLookup.cob(996068804)}");
            string text = log.ToString();
            AppendToLog(text);
        }

        /// <summary>
        /// The first argument is the before snapshot and the second is the after snapshot. Only
        /// keys present in both are compared, and additions or removals are reported elsewhere.
        /// </summary>
        private static List<string> FindElementIdChanges(SDState sdState, SDState sdstate)
        {
            // === НАХОДИМ КЛЮЧЕВЫЕ ИЗМЕНЕНИЯ В ELEMENTID ===
            List<string> changes = new List<string>();

            IEnumerable<string> commonKeys = sdState.Items.Keys.Intersect(sdstate.Items.Keys);
            foreach (string key in commonKeys)
            {
                var beforeItem = sdState.Items[key];
                var afterItem = sdstate.Items[key];

                // The lifted comparison on long? treats two nulls as equal and null versus any
                // value as unequal. So null to -1 is logged as a change even though both are
                // unplaced.
                if (beforeItem.ElementId != afterItem.ElementId)
                {
                    string oldId = beforeItem.ElementId?.ToString() ?? StringLookup.cob(996080230);
                    string newId = afterItem.ElementId?.ToString() ?? StringLookup.cob(996080230);

                    // Builds the placed-state transition from IsPlaced on each side. For example,
                    // -1 to 42 gives the not-placed text, then the separator, then the placed
                    // text.
                    string status = (beforeItem.IsPlaced ? StringLookup.cob(996080170) : StringLookup.cob(996079695)) + StringLookup.cob(996079711) + (afterItem.IsPlaced ? StringLookup.cob(996080170) : StringLookup.cob(996079695));
                    changes.Add(StringLookup.cob(996079713) + afterItem.Name + StringLookup.cob(996079722) + oldId + StringLookup.cob(996079626) + newId + StringLookup.cob(996077517) + status + StringLookup.cob(996077524));
                }
            }

            return changes;
        }

        /// <summary>
        /// Returns the signed change from valueA to valueB, formatted for the log.
        /// </summary>
        private static string FormatDelta(int valueA, int valueB)
        {
            // Example: before 3 and after 5 gives 2, which is printed with the looked-up prefix.
            // Before 5 and after 3 gives -2.
            int delta = valueB - valueA;
            string result;
            if (delta > 0)
            {
                result = StringLookup.cob(996079647) + delta;
            }
            else if (delta < 0)
            {
                // A negative delta already carries its minus sign from ToString, so no prefix is
                // added.
                result = delta.ToString();
            }
            else
            {
                // A zero delta is shown as a fixed looked-up string, not as 0.
                result = StringLookup.cob(996079655);
            }
            return result;
        }

        /// <summary>
        /// Every log write goes through this method, so all appends share one lock and one error
        /// policy.
        /// </summary>
        private static void AppendToLog(string text)
        {
            try
            {
                // The static lock serializes appends within this process, so blocks written from
                // different threads do not interleave.
                lock (logLock)
                {
                    // Uses the path set by the static constructor. AppendAllText creates the file
                    // again if it was deleted.
                    System.IO.File.AppendAllText(logFilePath, text);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Простой метод для логирования произвольного сообщения
        /// </summary>
        public static void LogMessage(string message)
        {
            // Unlike the operation methods, this writes a single line with no operation id or
            // snapshot.
            string timeStamp;
            System.DateTime timestamp = DateTime.Now;
            timeStamp = timestamp.ToString(StringLookup.cob(996074536));
            // Uses the same timestamp format as the operation headers and ends with the looked-up
            // line ending used elsewhere.
            string line = StringLookup.cob(996074512) + timeStamp + StringLookup.cob(996075391) + message + StringLookup.cob(996068804);
            AppendToLog(line);
        }

        /// <summary>
        /// Снимок состояния SD в разные моменты времени
        /// </summary>
        public class SDState
        {
            /// <summary>
            /// Время снимка (когда произошло изменение)
            /// </summary>
            public DateTime Timestamp { get; set; }

            /// <summary>
            /// Общее количество элементов в SDS.Settings.items.All
            /// </summary>
            public int SettingsItemsCount { get; set; }

            /// <summary>
            /// Количество элементов с ElementId != -1 (placed в Revit)
            /// </summary>
            public int PlacedItemsCount { get; set; }

            /// <summary>
            /// Количество элементов с ElementId == -1 (не размещены)
            /// </summary>
            public int NotPlacedItemsCount { get; set; }

            /// <summary>
            /// Количество Element камер в модели (existingCameras)
            /// </summary>
            public int ExistingCamerasCount { get; set; }

            /// <summary>
            /// Количество SiteDesignerElement в модели (existingCamerasAsElements)
            /// </summary>
            public int ExistingCamerasAsElementsCount { get; set; }

            /// <summary>
            /// Список ключевых событий, которые привели к этому состоянию
            /// </summary>
            public List<string> RecentChanges { get; set; } = new List<string>();

            /// <summary>
            /// Словарь для хранения информации об элементах (LinkedId -> снимок элемента)
            /// </summary>
            public Dictionary<string, ItemSnapshot> Items { get; set; } = new Dictionary<string, ItemSnapshot>();
        }

        /// <summary>
        /// Снимок одного элемента
        /// </summary>
        public class ItemSnapshot
        {
            public string LinkedId { get; set; }
            public long? ElementId { get; set; }
            public string Name { get; set; }
            public string ModelName { get; set; }
            /// <summary>
            /// Derived on each read from ElementId, matching the placed predicate in CaptureState.
            /// Null and -1 both mean not placed.
            /// </summary>
            public bool IsPlaced => ElementId != null && ElementId != -1L;
        }
    }
}
