/*
 * Holds the add-in's settings as static fields with built-in defaults. They are exposed through
 * public static properties that Save and Load hand to RegisterBase by reflection, so each public
 * static property is a persisted setting. The Get and Set list methods are not persisted
 * themselves; they work on the semicolon-separated strings behind CollisionCategories and
 * CollisionCategoriesSubZones. Load replaces a field only when a stored value is found, so the
 * defaults below survive for anything never saved.
 */
namespace PelteDex.RenraBex {
    using Autodesk.Revit.DB;
    using System;
    using System.Collections.Generic;
    using System.IO;
    
    
    /// <summary>
    /// Settings class to added autosave and load from windows registry
    /// </summary>
    public static class Settings {
        
        /// <summary>
        /// Empty means no override, and the LocalFolder getter then falls back to
        /// Global.localFolder.
        /// </summary>
        private static string _localFolder = string.Empty;
        
        /// <summary>
        /// Backs ResetFilterOnOfflineMode; the registry value is stored under that property name,
        /// not the field name.
        /// </summary>
        private static bool _resetFilterOnOffline = false;
        
        private static bool _overwriteSharedFamilies = true;
        
        private static bool _useImperial = false;
        
        private static string _defaultSystem = EncodedStrings.qq(1896806361);
        
        /// <summary>
        /// Starts as a new TempClass, so SubSection is not null by default.
        /// </summary>
        private static TempClass _selectedMember1 = new TempClass();
        
        /// <summary>
        /// Holds semicolon-separated category ids, each followed by ';', as written by
        /// SetCollisionCategoriesList; empty means no categories.
        /// </summary>
        private static string _collCategories = string.Empty;
        
        private static string _collSubZoneCategories = string.Empty;
        
        /// <summary>
        /// Backs UseClassicApi, which is the name the registry value is stored under.
        /// </summary>
        private static bool _usePreviousApi = false;
        
        private static bool _onlyLoadableFamilies = true;
        
        private static bool _useAxisFileBlob = true;
        
        private static bool _useRedisCache = true;

        /// <summary>
        /// Local folder in computer for models and images
        /// </summary>
        public static string LocalFolder {
            // Environment variables in either source are expanded on every read. Save stores this
            // expanded result, so after a Save and Load the field holds the expanded fallback path
            // and Global.localFolder is no longer consulted.
            get {
                if (string.IsNullOrEmpty(_localFolder)) {
                    return System.Environment.ExpandEnvironmentVariables(Global.localFolder);
                }
                else {
                    return System.Environment.ExpandEnvironmentVariables(_localFolder);
                }
            }
            set {
                _localFolder = value;
            }
        }

        /// <summary>
        /// Browse in offline mode
        /// </summary>
        public static bool ResetFilterOnOfflineMode {
            get {
                return _resetFilterOnOffline;
            }
            set {
                _resetFilterOnOffline = value;
            }
        }

        /// <summary>
        /// If it's true, add-in is going to overwrite the shared families
        /// </summary>
        public static bool OverwriteSharedFamilies {
            get {
                return _overwriteSharedFamilies;
            }
            set {
                _overwriteSharedFamilies = value;
            }
        }

        public static bool UseImperial {
            get {
                return _useImperial;
            }
            set {
                _useImperial = value;
            }
        }

        /// <summary>
        /// Default browse mode
        /// </summary>
        public static string DefaultSystem {
            get {
                return _defaultSystem;
            }
            set {
                _defaultSystem = value;
            }
        }

        /// <summary>
        /// In-memory data ;)
        /// </summary>
        public static TempClass SubSection {
            get {
                return _selectedMember1;
            }
            set {
                _selectedMember1 = value;
            }
        }

        /// <summary>
        /// Collission categories List
        /// </summary>
        public static System.Collections.Generic.List<int> GetCollisionCategoriesList() {
            // Splits on ';' and maps each piece that fails int.TryParse to -1. Because the setters
            // end every id with ';', the last piece is empty: "3;5;" gives [3, 5, -1], and the
            // "-1;" written for an empty list gives [-1, -1]. An empty or null string gives an
            // empty list.
            System.Collections.Generic.List<int> result;
            if (string.IsNullOrEmpty(_collCategories)) {
                result = new List<int>();
            }
            else {
                string[] vals = _collCategories.Split(new char[] {
                            ';'});
                System.Collections.Generic.List<int> resultList = new List<int>();
                foreach (string value in vals) {
                    int parsed;
                    bool tryParse = int.TryParse(value, out parsed);
                    if (tryParse) {
                        resultList.Add(parsed);
                    }
                    else {
                        resultList.Add(-1);
                    }
                }
                result = resultList;
            }
            return result;
        }

        /// <summary>
        /// Collission SubZone categories List
        /// </summary>
        public static System.Collections.Generic.List<int> GetCollisionCategoriesSubZonesList() {
            // Uses the same parsing as GetCollisionCategoriesList, applied to the sub-zone string.
            System.Collections.Generic.List<int> result;
            if (string.IsNullOrEmpty(_collSubZoneCategories)) {
                result = new List<int>();
            }
            else {
                string[] vals = _collSubZoneCategories.Split(new char[] {
                            ';'});
                System.Collections.Generic.List<int> resultList = new List<int>();
                foreach (string value in vals) {
                    int parsed = -1;
                    bool tryParse = int.TryParse(value, out parsed);
                    if (tryParse) {
                        resultList.Add(parsed);
                    }
                    else {
                        resultList.Add(-1);
                    }
                }
                result = resultList;
            }
            return result;
        }

        /// <summary>
        /// If it's true, add-in is going to use classic api
        /// </summary>
        public static bool UseClassicApi {
            get {
                return _usePreviousApi;
            }
            set {
                _usePreviousApi = value;
            }
        }

        /// <summary>
        /// Only shows families that can be loaded
        /// </summary>
        public static bool OnlyLoadableFamilies {
            get {
                return _onlyLoadableFamilies;
            }
            set {
                _onlyLoadableFamilies = value;
            }
        }

        /// <summary>
        /// Download local install files from azure-to-local instead of directly
        /// </summary>
        public static bool UseAxisFileBlob {
            get {
                return _useAxisFileBlob;
            }
            set {
                _useAxisFileBlob = value;
            }
        }

        /// <summary>
        /// Use redis cache for getting mods, verticals, and systems
        /// </summary>
        public static bool UseRedisCache {
            get {
                return _useRedisCache;
            }
            set {
                _useRedisCache = value;
            }
        }

        /// <summary>
        /// For comparison functionality
        /// </summary>
        /// <returns></returns>
        public static System.Collections.Generic.List<Autodesk.Revit.DB.BuiltInCategory> GetCollisionCategoriesList2() {
            // Converts the parsed ids to BuiltInCategory and keeps only values the enum defines.
            // The trailing -1 entries from parsing are therefore dropped unless the enum defines
            // -1. For "3;5;" the result holds the members for 3 and 5 if both are defined.
            var BuiltInCategroriesList = new System.Collections.Generic.List<Autodesk.Revit.DB.BuiltInCategory>();
            System.Collections.Generic.List<int> indexList = GetCollisionCategoriesList();
            System.Collections.Generic.List<Autodesk.Revit.DB.BuiltInCategory> result;
            if ((indexList == null)) {
                result = null;
            }
            else {
                foreach (int index in indexList) {
                    // Enum.IsDefined checks for a named member with exactly this value, so an
                    // unknown id is skipped instead of being cast to an unnamed value.
                    bool defined = System.Enum.IsDefined(typeof(Autodesk.Revit.DB.BuiltInCategory), System.Enum.ToObject(typeof(Autodesk.Revit.DB.BuiltInCategory), index));
                    if (defined) {
                        BuiltInCategroriesList.Add(((Autodesk.Revit.DB.BuiltInCategory)(index)));
                    }
                }
                result = BuiltInCategroriesList;
            }
            return result;
        }

        /// <summary>
        /// For comparison functionality
        /// </summary>
        /// <returns></returns>
        public static System.Collections.Generic.List<Autodesk.Revit.DB.BuiltInCategory> GetCollisionCategoriesSubZonesList2() {
            // Applies the same filtering as GetCollisionCategoriesList2 to the sub-zone ids.
            var BuiltInCategroriesList = new System.Collections.Generic.List<Autodesk.Revit.DB.BuiltInCategory>();
            System.Collections.Generic.List<int> indexList = GetCollisionCategoriesSubZonesList();
            System.Collections.Generic.List<Autodesk.Revit.DB.BuiltInCategory> result;
            if ((indexList == null)) {
                result = null;
            }
            else {
                foreach (int index in indexList) {
                    bool defined = System.Enum.IsDefined(typeof(Autodesk.Revit.DB.BuiltInCategory), System.Enum.ToObject(typeof(Autodesk.Revit.DB.BuiltInCategory), index));
                    if (defined) {
                        BuiltInCategroriesList.Add(((Autodesk.Revit.DB.BuiltInCategory)(index)));
                    }
                }
                result = BuiltInCategroriesList;
            }
            return result;
        }

        /// <summary>
        /// Set the selected categories
        /// </summary>
        /// <param name="CategoriesList"></param>
        public static void SetCollisionCategoriesList(System.Collections.Generic.List<int> CategoriesList) {
            // Writes each id followed by ';', so [3, 5] becomes "3;5;"; an empty list is stored as
            // "-1;" instead of an empty string. A null list throws at Count. The change reaches
            // the registry only on the next Save.
            string resultString = string.Empty;
            if ((CategoriesList.Count == 0)) {
                resultString = (resultString + "-1;");
            }
            else {
                foreach (int i in CategoriesList) {
                    resultString = (resultString + (i.ToString() + ";"));
                }
            }
            _collCategories = resultString;
        }

        public static void SetCollisionCategoriesSubZonesList(System.Collections.Generic.List<int> CategoriesList) {
            // Uses the same encoding as SetCollisionCategoriesList and stores it in the sub-zone
            // string.
            string resultString = string.Empty;
            if ((CategoriesList.Count == 0)) {
                resultString = (resultString + "-1;");
            }
            else {
                foreach (int i in CategoriesList) {
                    resultString = (resultString + (i.ToString() + ";"));
                }
            }
            _collSubZoneCategories = resultString;
        }

        /// <summary>
        /// This is the raw form of the collision list. Because it is a public static string
        /// property, RegisterBase persists it, and the list survives Save and Load through it.
        /// </summary>
        public static string CollisionCategories {
            get {
                return _collCategories;
            }
            set {
                _collCategories = value;
            }
        }

        /// <summary>
        /// This is the persisted raw form of the sub-zone list, matching CollisionCategories.
        /// </summary>
        public static string CollisionCategoriesSubZones {
            get {
                return _collSubZoneCategories;
            }
            set {
                _collSubZoneCategories = value;
            }
        }
        /// <summary>
        /// Computed once when the type initializes, under the current user's roaming application
        /// data folder.
        /// </summary>
        private static string _localAzureContentFolder = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), EncodedStrings.qq(1896806185));
        
        /// <summary>
        /// Built with the same first segment as the content folder's default. Setting
        /// LocalAzureContentFolder later does not move this path or the installs path.
        /// </summary>
        private static string _localAzureImagesFolder = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), EncodedStrings.qq(1896806185), EncodedStrings.qq(1896806158));
        
        private static string _localAzureInstallsFolder = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), EncodedStrings.qq(1896806185), EncodedStrings.qq(1896806147));

        /// <summary>
        /// Persisted like every public static property, so a stored value replaces the computed
        /// default on Load.
        /// </summary>
        public static string LocalAzureContentFolder {
            get {
                return _localAzureContentFolder;
            }
            set {
                _localAzureContentFolder = value;
            }
        }

        public static string LocalAzureImagesFolder {
            get {
                return _localAzureImagesFolder;
            }
            set {
                _localAzureImagesFolder = value;
            }
        }

        public static string LocalAzureInstallsFolder {
            get {
                return _localAzureInstallsFolder;
            }
            set {
                _localAzureInstallsFolder = value;
            }
        }
        private static bool _useTxtVersion = true;

        public static bool UseTxtVersion {
            get {
                return _useTxtVersion;
            }
            set {
                _useTxtVersion = value;
            }
        }
        private static bool _cutFOVin3dView = false;

        /// <summary>
        /// If it's true, add-in is going to cut the FOV of the 3D bounding box to match a specific view pane
        /// with respect to the aspect ratio of the 3D view/model.
        /// </summary>
        public static bool CutFOVin3dView {
            get {
                return _cutFOVin3dView;
            }
            set {
                _cutFOVin3dView = value;
            }
        }

        /// <summary>
        /// Save on windows registry all the properties declared on this class
        /// </summary>
        public static void Save() {
            RegisterBase.SaveToRegistry(typeof(Settings), Global.registryPath);
        }

        /// <summary>
        /// Load from windows registry all the properties declared on this class
        /// </summary>
        public static void Load() {
            RegisterBase.LoadFromRegistry(typeof(Settings), Global.registryPath);
        }
    }
}
