/*
 * Holds the add-in's user settings as static fields with built-in defaults, and exposes them
 * through properties. Save and Load move these values to and from the registry by handing the type
 * to RegisterBase. LocalFolder expands environment variables on every read. If nothing has been
 * set, it falls back to Global.localFolder. The two collision category settings are stored as
 * semicolon strings. The Set methods write these strings. The Get methods parse them into lists of
 * longs, and the "2" methods then narrow those lists to defined BuiltInCategory values. The raw
 * string properties read and write the same fields with no checks.
 */
using PelteDex.RenraBex;
using System;

namespace PelteDex.RenraBex
{
       public static class Settings
       {
              /// <summary>
              /// An empty value means "not set", and LocalFolder then reads Global.localFolder
              /// instead.
              /// </summary>
              private static string _localFolder = string.Empty;
              private static bool _OfflineMode = false;
              private static bool _resetFilterOnOfflineMode = false;
              private static bool _overwriteSharedFamilies = true;
              private static bool _useImperial = false;
              private static string _defaultSystem = "Automatic";
              /// <summary>
              /// TempClass has only static properties, so the instance held here carries no values
              /// of its own.
              /// </summary>
              private static TempClass _subsection = new TempClass();
              /// <summary>
              /// Semicolon-separated category ids, each followed by ';', or the marker "empty". An
              /// empty string and "empty" both read back as no categories.
              /// </summary>
              private static string _collisionCategories = String.Empty;
              /// <summary>
              /// Same format as _collisionCategories, kept separately for sub-zones.
              /// </summary>
              private static string _collisionCategoriesSubZones = String.Empty;
              private static bool _useClassicApi = false;
              private static bool _onlyLoadableFamilies = true;
              private static bool _useAxisFileBlob = true;
              private static bool _useRedisCache = true;

        /// <summary>
        /// The setter stores the raw text, and expansion happens on each read. For example,
        /// "%TEMP%\x" returns the current temp path joined with "x". Setting null or "" restores
        /// the fallback to Global.localFolder.
        /// </summary>
        public static string LocalFolder
              {
                     get
                     {
                            if (String.IsNullOrEmpty(_localFolder))
                                   return Environment.ExpandEnvironmentVariables(Global.localFolder);
                            else
                                   return Environment.ExpandEnvironmentVariables(_localFolder);
                     }
                     set
                     {
                            _localFolder = value;
                     }

              }

              public static bool OfflineMode
              {
                     get
                     {
                            return _OfflineMode;
                     }
                     set
                     {
                            _OfflineMode = value;
                     }
              }

              public static bool ResetFilterOnOfflineMode
              {
                     get
                     {
                            return _resetFilterOnOfflineMode;
                     }
                     set
                     {
                            _resetFilterOnOfflineMode = value;
                     }
              }

              public static bool OverwriteSharedFamilies
              {
                     get
                     {
                            return _overwriteSharedFamilies;
                     }
                     set
                     {
                            _overwriteSharedFamilies = value;
                     }
              }

              public static bool UseImperial
              {
                     get
                     {
                            return _useImperial;
                     }
                     set
                     {
                            _useImperial = value;
                     }
              }

              public static string DefaultSystem
              {
                     get
                     {
                            return _defaultSystem;
                     }
                     set
                     {
                            _defaultSystem = value;
                     }
              }

              public static TempClass SubSection
              {
                     get
                     {
                            return _subsection;
                     }
                     set
                     {
                            _subsection = value;
                     }
              }

              /// <summary>
              /// Turns the stored string into ids in stored order and returns a new list on each
              /// call. For example, "5;abc;7;" gives [5, -1, 7]: "abc" fails to parse and becomes
              /// -1, while the trailing empty piece is dropped.
              /// </summary>
              public static System.Collections.Generic.List<long> GetCollisionCategoriesList()
              {
                     if (String.IsNullOrEmpty(_collisionCategories))
                            return new System.Collections.Generic.List<long>();

                     // The setters write a trailing ';', so "1;2;" splits into "1", "2" and "",
                     // and the last piece is skipped.
                     var parts = _collisionCategories.Split(';');
                     var categoryIds = new System.Collections.Generic.List<long>();

                     foreach (var part in parts)
                     {
                            long longValue;
                            if (long.TryParse(part, out longValue))
                            {
                                   categoryIds.Add(longValue);
                            }
                            else if (part.Length != 0 && part != "empty")
                            {
                                   // Any other failed parse adds -1 rather than skipping, so positions
                                   // are kept. Empty pieces and the marker "empty" are skipped, so
                                   // "1;2;" reads back as [1, 2] and "empty" as an empty list.
                                   categoryIds.Add(-1);
                            }
                     }
                     return categoryIds;
              }

              /// <summary>
              /// Sub-zone counterpart of GetCollisionCategoriesList, with the same parsing rules:
              /// an empty piece or "empty" is skipped, and any other unparsable piece becomes -1.
              /// </summary>
              public static System.Collections.Generic.List<long> GetCollisionCategoriesSubZonesList()
              {
                     if (String.IsNullOrEmpty(_collisionCategoriesSubZones))
                            return new System.Collections.Generic.List<long>();

                     var parts = _collisionCategoriesSubZones.Split(';');
                     var categoryIds = new System.Collections.Generic.List<long>();

                     foreach (var part in parts)
                     {
                            long longValue;
                            if (long.TryParse(part, out longValue))
                            {
                                   categoryIds.Add(longValue);
                            }
                            else if (part.Length != 0 && part != "empty")
                            {
                                   categoryIds.Add(-1);
                            }
                     }
                     return categoryIds;
              }

              public static bool UseClassicApi
              {
                     get
                     {
                            return _useClassicApi;
                     }
                     set
                     {
                            _useClassicApi = value;
                     }
              }

              public static bool OnlyLoadableFamilies
              {
                     get
                     {
                            return _onlyLoadableFamilies;
                     }
                     set
                     {
                            _onlyLoadableFamilies = value;
                     }
              }
              public static bool UseAxisFileBlob
              {
                     get
                     {
                            return _useAxisFileBlob;
                     }
                     set
                     {
                            _useAxisFileBlob = value;
                     }
              }

              public static bool UseRedisCache
              {
                     get
                     {
                            return _useRedisCache;
                     }
                     set
                     {
                            _useRedisCache = value;
                     }
              }






              /// <summary>
              /// Keeps only those ids that match a defined BuiltInCategory, in stored order. Every
              /// other id, including a -1 placeholder that BuiltInCategory does not define, is
              /// dropped silently, so positions are not kept here as they are in the long list.
              /// </summary>
              public static System.Collections.Generic.List<Autodesk.Revit.DB.BuiltInCategory> GetCollisionCategoriesList2()
              {
                     System.Collections.Generic.List<Autodesk.Revit.DB.BuiltInCategory> categories = new System.Collections.Generic.List<Autodesk.Revit.DB.BuiltInCategory>();
                     System.Collections.Generic.List<long> categoryIds = GetCollisionCategoriesList();
                     if (categoryIds == null) return null;

                     foreach (long item in categoryIds)
                     {
                            // A cast from long to int is unchecked by default, so an id outside
                            // the int range wraps to another value before the enum lookup.
                            int value = (int)item;
                            // Enum.IsDefined checks for a named member with exactly this value. A
                            // number that is not a member fails, even though casting it to the
                            // enum would succeed.
                            if (Enum.IsDefined(typeof(Autodesk.Revit.DB.BuiltInCategory), Enum.ToObject(typeof(Autodesk.Revit.DB.BuiltInCategory), value)))
                            {
                                   categories.Add((Autodesk.Revit.DB.BuiltInCategory)((long)value));
                            }
                     }
                     return categories;
              }
              /// <summary>
              /// Sub-zone counterpart of GetCollisionCategoriesList2, built on
              /// GetCollisionCategoriesSubZonesList and using the same filtering rules.
              /// </summary>
              public static System.Collections.Generic.List<Autodesk.Revit.DB.BuiltInCategory> GetCollisionCategoriesSubZonesList2()
              {
                     System.Collections.Generic.List<Autodesk.Revit.DB.BuiltInCategory> categories = new System.Collections.Generic.List<Autodesk.Revit.DB.BuiltInCategory>();
                     System.Collections.Generic.List<long> categoryIds = GetCollisionCategoriesSubZonesList();
                     if (categoryIds == null) return null;

                     foreach (long item in categoryIds)
                     {
                            int value = (int)item;
                            if (Enum.IsDefined(typeof(Autodesk.Revit.DB.BuiltInCategory), Enum.ToObject(typeof(Autodesk.Revit.DB.BuiltInCategory), value)))
                            {
                                   categories.Add((Autodesk.Revit.DB.BuiltInCategory)((long)value));
                            }
                     }
                     return categories;
              }

              /// <summary>
              /// Writes the list in the format that GetCollisionCategoriesList reads. For example,
              /// [1, 2] is stored as "1;2;", and [] is stored as "empty". A null list throws on the
              /// Count access, and the stored value then stays unchanged.
              /// </summary>
              public static void SetCollisionCategoriesList(System.Collections.Generic.List<long> CategoriesList)
              {
                     string collString = string.Empty;
                     // An empty list is stored as the marker rather than as "", and both read back
                     // as an empty list.
                     if (CategoriesList.Count == 0)
                     {
                            collString += "empty";
                     }
                     else
                     {
                            foreach (long item in CategoriesList)
                            {
                                   collString += item.ToString();
                                   collString += ";";
                            }
                     }
                     _collisionCategories = collString;
              }

              /// <summary>
              /// Sub-zone counterpart of SetCollisionCategoriesList, writing "empty" for an empty
              /// list and "id;" for each item otherwise.
              /// </summary>
              public static void SetCollisionCategoriesSubZonesList(System.Collections.Generic.List<long> CategoriesList)
              {
                     string collString = string.Empty;
                     if (CategoriesList.Count == 0)
                     {
                            collString += "empty";
                     }
                     else
                     {
                            foreach (long item in CategoriesList)
                            {
                                   collString += item.ToString();
                                   collString += ";";
                            }
                     }
                     _collisionCategoriesSubZones = collString;
              }






              /// <summary>
              /// Raw access to the stored string. Whatever is assigned here is what the Get methods
              /// parse later, so a value in any other format is handled only by their skip and -1
              /// rules.
              /// </summary>
              public static string CollisionCategories
              {
                     get
                     {
                            return _collisionCategories;
                     }
                     set
                     {
                            _collisionCategories = value;
                     }
              }

              public static string CollisionCategoriesSubZones
              {
                     get
                     {
                            return _collisionCategoriesSubZones;
                     }
                     set
                     {
                            _collisionCategoriesSubZones = value;
                     }
              }


              /// <summary>
              /// The defaults are built once, when the type is first used, under the user's roaming
              /// AppData. Images and Installs are subfolders of the content folder. Each setter
              /// replaces only its own path, so changing the content folder does not move the other
              /// two.
              /// </summary>
              private static string _localAzureContentFolder = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "axis\\azure content");
              private static string _localAzureImagesFolder = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "axis\\azure content", "Images");
              private static string _localAzureInstallsFolder = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "axis\\azure content", "Installs");

              public static string LocalAzureContentFolder
              {
                     get
                     {
                            return _localAzureContentFolder;
                     }
                     set
                     {
                            _localAzureContentFolder = value;
                     }
              }

              public static string LocalAzureImagesFolder
              {
                     get
                     {
                            return _localAzureImagesFolder;
                     }
                     set
                     {
                            _localAzureImagesFolder = value;
                     }
              }
              public static string LocalAzureInstallsFolder
              {
                     get
                     {
                            return _localAzureInstallsFolder;
                     }
                     set
                     {
                            _localAzureInstallsFolder = value;
                     }
              }



              /// <summary>
              /// The backing field is declared below this property. That order does not matter,
              /// because the property reads the field only when it is called.
              /// </summary>
              public static bool UseTxtVersion
              {
                     get
                     {
                            return _useTxtVersion;
                     }
                     set
                     {
                            _useTxtVersion = value;
                     }
              }

              private static bool _useTxtVersion = true;

              /// <summary>
              /// How many whole days a product counts as recently added in the product selector's
              /// export.
              /// </summary>
              public static int MaxDays { get; set; } = 30;

              /// <summary>
              /// Off by default.
              /// </summary>
              private static bool cutFOVin3dView = false;
              public static bool CutFOVin3dView { get { return cutFOVin3dView; } set { cutFOVin3dView = value; } }



              /// <summary>
              /// Save and Load pass the same type and the same Global.registryPath to the paired
              /// RegisterBase calls, so Load reads back from the place that Save writes to.
              /// </summary>
              public static void Save()
              {
                     RegisterBase.SaveSettingsToRegistry(typeof(Settings), Global.registryPath);
              }
              public static void Load()
              {
                     RegisterBase.LoadSettingsFromRegistry(typeof(Settings), Global.registryPath);
              }
       }

       /// <summary>
       /// Value1 and Value2 are static and keep their defaults until they are assigned. They are
       /// shared across all instances, so replacing Settings.SubSection with a new TempClass does
       /// not change them.
       /// </summary>
       public class TempClass
       {
              public TempClass() { }

              public static string Value1 { get; set; } = "val1";
              public static string Value2 { get; set; } = "val2";
       }
}
