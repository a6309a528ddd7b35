using Autodesk.Revit.DB;
using TelnoBex.Classes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;

namespace PelteDex.RenraBex.Functions
{
    /// <summary>
    /// Service responsible for migrating families with old Design Standard Numbers to new ones.
    /// </summary>
    public class DesignStandardMigrationService
    {
        /// <summary>
        /// Results of a migration operation
        /// </summary>
        public class MigrationResult
        {
            /// <summary>
            /// Total number of families checked
            /// </summary>
            public int TotalFamiliesChecked { get; set; } = 0;

            /// <summary>
            /// Number of families that needed migration
            /// </summary>
            public int FamiliesNeedingMigration { get; set; } = 0;

            /// <summary>
            /// Number of families successfully migrated
            /// </summary>
            public int FamiliesSuccessfullyMigrated { get; set; } = 0;

            /// <summary>
            /// Number of families that failed to migrate
            /// </summary>
            public int FamiliesFailed { get; set; } = 0;

            /// <summary>
            /// Number of families skipped (element not found, no Design Standard Number, no family file)
            /// </summary>
            public int FamiliesSkipped { get; set; } = 0;

            /// <summary>
            /// List of successfully migrated family names
            /// </summary>
            public List<string> SuccessfulFamilies { get; set; } = new List<string>();

            /// <summary>
            /// List of families that failed to migrate
            /// </summary>
            public List<string> FailedFamilies { get; set; } = new List<string>();

            /// <summary>
            /// List of families that were skipped
            /// </summary>
            public List<string> SkippedFamilies { get; set; } = new List<string>();

            /// <summary>
            /// Any general errors that occurred
            /// </summary>
            public List<string> Errors { get; set; } = new List<string>();

            /// <summary>
            /// Whether any family failed or any general error occurred
            /// </summary>
            public bool HasErrors => FamiliesFailed > 0 || Errors.Count > 0;

            /// <summary>
            /// Whether all families were migrated successfully
            /// </summary>
            public bool IsFullySuccessful => FamiliesNeedingMigration > 0 && FamiliesFailed == 0 && FamiliesSkipped == 0;
        }

        /// <summary>
        /// Migrates all families in the document that have non-adopted Design Standard Numbers
        /// to use the latest approved Design Standard Numbers from Cloud Kitchen catalog.
        /// This method is SYNCHRONOUS and should only be called from Revit's execution context (NOT background threads).
        /// </summary>
        /// <param name="doc">The Revit document</param>
        /// <param name="progress">Optional progress callback (familyName, currentCount, totalCount)</param>
        /// <param name="locker">Optional cancellation source</param>
        /// <returns>Migration results</returns>
        public MigrationResult MigrateFamilies(Document doc, Action<string, int, int> progress = null, ILocked locker = null)
        {
            // A result object is always returned, never null. Failures are reported through its
            // lists and counters.
            var result = new MigrationResult();

            if (doc == null)
            {
                result.Errors.Add("Document is null");
                return result;
            }

            // The migration opens transactions on this document, so a read-only document is
            // rejected before any work starts.
            if (doc.IsReadOnly)
            {
                result.Errors.Add("Document is read-only");
                return result;
            }

            try
            {
                // Step 1: Build adoption map to find families needing migration
                var adoptionMap = DesignStandardAdoptionChecker.BuildAdoptionMap(doc);
                // This counts every family in the adoption map, including those already adopted.
                result.TotalFamiliesChecked = adoptionMap.Count;

                // Step 2: Get families that need migration (not adopted)
                var familiesNeedingMigration = adoptionMap
                    .Where(kvp => kvp.Value.NeedsAdoption)
                    .ToList();

                result.FamiliesNeedingMigration = familiesNeedingMigration.Count;

                // Returning here skips the catalog download and ClearCache. HasErrors is false,
                // and IsFullySuccessful is also false because nothing needed migration.
                if (familiesNeedingMigration.Count == 0)
                {
                    // No families need migration - this is success, not an error
                    return result;
                }

                // Step 3: Get download path and catalog once
                string downloadPath = ProductDownloader.GetStandardFolder();

                BindingList<ProductNew> allCloudKitchenProducts = GetCloudKitchenCatalog();

                // GetCloudKitchenCatalog returns null when loading throws, so an unreachable
                // catalog and an empty one give the same error.
                if (allCloudKitchenProducts == null || allCloudKitchenProducts.Count == 0)
                {
                    result.Errors.Add("No Cloud Kitchen catalog products available");
                    return result;
                }

                // Step 4: Migrate each family
                int currentCount = 0;
                foreach (var kvp in familiesNeedingMigration)
                {
                    // CRITICAL: Check for cancellation before each family
                    if (locker != null && locker.IsCanceled)
                    {
                        // Families after a cancel are left out of every counter, so the success,
                        // failure and skip counts can add up to less than
                        // FamiliesNeedingMigration.
                        break; // Stop processing immediately
                    }

                    currentCount++;
                    ElementId familyId = kvp.Key;
                    var adoptionInfo = kvp.Value;
                    // A null name becomes empty so that progress and the result messages can still
                    // be built.
                    string familyName = adoptionInfo.FamilyName ?? string.Empty;

                    // Progress callback is optional
                    if (progress != null)
                    {
                        // The current count includes families that are later skipped or fail. The
                        // total is the number needing migration, not TotalFamiliesChecked.
                        progress(familyName, currentCount, familiesNeedingMigration.Count);
                    }

                    // Per-family errors are caught here so one bad family does not stop the rest
                    // of the loop.
                    try
                    {
                        // Step 4a: Get family and current Design Standard Number
                        var family = doc.GetElement(familyId) as Family;
                        if (family == null)
                        {
                            result.SkippedFamilies.Add($"{familyName} (Element not found)");
                            result.FamiliesSkipped++;
                            continue;
                        }

                        long currentDsn = GetCurrentDesignStandardNumber(family);
                        // Zero is treated as "no number", so the family is skipped rather than
                        // counted as failed.
                        if (currentDsn == 0)
                        {
                            result.SkippedFamilies.Add($"{familyName} (No Design Standard Number found)");
                            result.FamiliesSkipped++;
                            continue;
                        }

                        // Step 4b: Determine unit system from Revit document
                        string unitSystem = DetermineUnitSystem(family);

                        // Step 4c: Find latest product in Cloud Kitchen catalog using Id
                        var productInfo = allCloudKitchenProducts.FirstOrDefault(p =>
                            p.Id == currentDsn &&
                            p.ProductSystem.Equals(unitSystem, StringComparison.OrdinalIgnoreCase));

                        // Both the Id and the unit system must match, and the first match is
                        // taken. No match is a failure, while a match without a file further down
                        // is only a skip.
                        if (productInfo == null)
                        {
                            result.FailedFamilies.Add($"{familyName} (No product found in catalog with Id={currentDsn}");
                            result.FamiliesFailed++;
                            continue;
                        }

                        // Step 4d: Get family file path
                        if (productInfo.Files == null || string.IsNullOrEmpty(productInfo.Files.Filename))
                        {
                            result.SkippedFamilies.Add($"{familyName} (No family file in catalog)");
                            result.FamiliesSkipped++;
                            continue;
                        }

                        // Download the product files and wait for the family file to be available
                        var availableFiles = ProductDownloader.DownloadProductFiles(downloadPath, productInfo);
                        // Non-.rfa entries are ignored, and the first .rfa that exists (or appears
                        // within the wait) is used. A null result from the downloader counts as a
                        // missing file, not an exception.
                        var installedFile = availableFiles?.FirstOrDefault(file =>
                        {
                            if (file == null || !file.Extension.Equals(".rfa", StringComparison.OrdinalIgnoreCase))
                            {
                                return false;
                            }

                            // Each candidate .rfa is polled up to 10 times at 100 ms, so a missing
                            // file costs about one second before the next file is tried. Refresh
                            // is needed because FileInfo caches Exists.
                            int retries = 10;
                            while (retries > 0 && !file.Exists)
                            {
                                Thread.Sleep(100);
                                file.Refresh();
                                retries--;
                            }

                            return file.Exists;
                        });

                        if (installedFile == null || !installedFile.Exists)
                        {
                            result.FailedFamilies.Add($"{familyName} (Family file not found)");
                            result.FamiliesFailed++;
                            continue;
                        }

                        // Step 4e: Validate family name will match file name
                        string familyFilePath = FamilyResolver.EnsureFamilyFile("Migration", family.Name, currentDsn, productInfo.Name, installedFile.FullName, doc, null);
                        var familyFile = new FileInfo(familyFilePath);
                        // Revit names a loaded family after its file, so the load can only
                        // overwrite this family when the file name matches the family name,
                        // ignoring case. Otherwise a second family would be added.
                        if (!Path.GetFileNameWithoutExtension(familyFile?.Name).Equals(family.Name, StringComparison.OrdinalIgnoreCase))
                        {
                            result.FailedFamilies.Add($"{familyName} (Family name does not match file: " + productInfo.Files.Filename);
                            result.FamiliesFailed++;
                            continue;
                        }

                        // Step 4f: Load family with overwrite option
                        bool loadSuccess = LoadFamilyWithFabricationData(doc, familyFilePath, familyName);

                        if (loadSuccess)
                        {
                            result.SuccessfulFamilies.Add(familyName);
                            result.FamiliesSuccessfullyMigrated++;
                        }
                        else
                        {
                            result.FailedFamilies.Add($"{familyName} (Load family failed)");
                            result.FamiliesFailed++;
                        }
                    }
                    catch (Exception ex)
                    {
                        result.FailedFamilies.Add($"{familyName} (Exception: {ex.Message}");
                        result.FamiliesFailed++;
                    }
                }

                // Clear cache after migration
                DesignStandardAdoptionChecker.ClearCache();
            }
            catch (Exception ex)
            {
                // An exception that reaches here bypasses ClearCache, and partial counts gathered
                // so far are still returned.
                result.Errors.Add($"Migration failed: {ex.Message}");
            }

            return result;
        }

        /// <summary>
        /// Gets the Design Standard Number from a family
        /// </summary>
        private long GetCurrentDesignStandardNumber(Family family)
        {
            return FamilyResolver.GetPiaId(family);
        }

        /// <summary>
        /// Loads a family from file, overwriting the existing family and its parameter values.
        /// NOTE: This must be called from within Revit's execution context (synchronous)
        /// </summary>
        private bool LoadFamilyWithFabricationData(Document doc, string filePath, string familyName)
        {
            try
            {
                using (var transaction = new Transaction(doc, $"Migrate Family: {familyName}"))
                {
                    // Each family gets its own transaction, so families loaded earlier stay
                    // committed when a later one fails or the run is cancelled.
                    transaction.Start();

                    Family loadedFamily;
                    bool loaded = doc.LoadFamily(filePath, new OverwriteAllFamiliesLoadOptions(), out loadedFamily);

                    if (loaded)
                    {
                        transaction.Commit();
                        return true;
                    }
                    else
                    {
                        transaction.RollBack();
                        return false;
                    }
                }
            }
            catch (Exception)
            {
                // Any exception while loading is reported to the caller as a plain "Load family
                // failed".
                return false;
            }
        }

        /// <summary>
        /// Determines the unit system (Metric or Imperial) from the Revit family
        /// </summary>
        private string DetermineUnitSystem(Family family)
        {
            // First, check if family name indicates Metric or Imperial
            if (family.Name.Contains("Metric"))
            {
                // The name checks are ordinal and case-sensitive, and "Metric" is tested first, so
                // a name containing both words resolves to Metric.
                return "Metric";
            }
            
            if (family.Name.Contains("Imperial"))
            {
                return "Imperial";
            }
            
            // Fallback: detect from document display unit system
            var unitSystem = family.Document.DisplayUnitSystem;

            // When the name gives no hint, the display units of the document that owns the family
            // are used.
            if (unitSystem == DisplayUnit.METRIC)
            {
                return "Metric";
            }

            if (unitSystem == DisplayUnit.IMPERIAL)
            {
                return "Imperial";
            }

            // Default to Metric if we can't determine
            return "Metric";
        }

        /// <summary>
        /// Gets the Cloud Kitchen catalog for migration purposes.
        /// </summary>
        /// <returns>BindingList of Cloud Kitchen products</returns>
        private BindingList<ProductNew> GetCloudKitchenCatalog()
        {
            try
            {
                var searchParamList = new Dictionary<string, string>();
                // All catalog items are requested, so the match below sees every product rather
                // than a filtered view.
                bool viewAllItems = true;

                return ProductDownloader.LoadProducts(viewAllItems, false, ref searchParamList, false);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
