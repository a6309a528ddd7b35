/*
 * Persists a static settings class to the current user's registry through reflection, reading
 * machine-wide registry values as a fallback, and holds two DevExpress UI pieces: a skin-aware
 * image colorizer and a progress wait form. Settings.Save and Settings.Load pass typeof(Settings)
 * to RegisterBase. RegisterBase walks the type's public static properties, stores each
 * System-typed value as a string under one key, and recurses into other property types as subkeys.
 * Settings fields keep their initial defaults until Load finds a stored value. The wait form is
 * driven through ProcessCommand, and an object sent with SendObject is what its Cancel button
 * flags as canceled.
 */
namespace PelteDex.RenraBex
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Reflection;
    using Autodesk.Revit.DB;
    using DevExpress.Skins;
    using DevExpress.Utils.Colors;
    using DevExpress.XtraWaitForm;
    using Microsoft.Win32;
    using Color = System.Drawing.Color;

    public class RegisterBase
    {
        /// <summary>
        /// Opens the HKCU key, or creates it, then writes every public static property declared
        /// directly on the type. A property whose type lies outside the exact namespace "System" is
        /// not written itself; its type's static properties go under a subkey named after the
        /// property, so Settings.SubSection lands at path\SubSection. Values are stored through
        /// ToString, so a bool becomes "True" or "False".
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal static void SaveToRegistry(Type type, string path)
        {
            var regkey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(path, true);
            if (regkey == null)
            {
                regkey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(path, RegistryKeyPermissionCheck.ReadWriteSubTree);
            }

            foreach (var property in type.GetProperties(BindingFlags.Static | BindingFlags.Public | BindingFlags.DeclaredOnly))
            {
                if (property.PropertyType.Namespace != "System")
                {
                    SaveToRegistry(property.PropertyType, $@"{path}\{property.Name}");
                }
                else
                {
                    // A null value throws in ToString, and any SetValue failure is swallowed, so
                    // that property is simply not written and the walk continues.
                    try
                    {
                        regkey.SetValue(property.Name, property.GetValue(type, null).ToString());
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors SaveToRegistry's walk and subkey naming, so each value returns to the property
        /// it came from. Properties with no stored value in either hive keep their current value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal static void LoadFromRegistry(Type type, string path)
        {
            foreach (var property in type.GetProperties(BindingFlags.Static | BindingFlags.Public | BindingFlags.DeclaredOnly))
            {
                if (property.PropertyType.Namespace != "System")
                {
                    LoadFromRegistry(property.PropertyType, $@"{path}\{property.Name}");
                }
                else
                {
                    object value = ReadRegistryValue(path, property);
                    if (value != null)
                    {
                        // Convert.ChangeType turns the stored string back into the property's
                        // type, e.g. "False" into false. A string that doesn't parse for that type
                        // throws out of Load, since this call sits outside any try.
                        property.SetValue(value, Convert.ChangeType(value, property.PropertyType), null);
                    }
                }
            }
        }

        /// <summary>
        /// Looks the name up in HKCU first and falls back to HKLM when the HKCU key or value is
        /// missing. Because the fallback runs inside the try, an exception from either hive returns
        /// null, the same as an absent value.
        /// </summary>
        internal static object ReadRegistryValue(string path, string name)
        {
            try
            {
                var regkey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(path, false);
                if (regkey != null)
                {
                    object value = regkey.GetValue(name, null);
                    if (value != null)
                    {
                        return value;
                    }
                    else
                    {
                        return ReadFromLocalMachineRegistry(path, name);
                    }
                }
                else
                {
                    return ReadFromLocalMachineRegistry(path, name);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Same lookup as the string overload, keyed by the property's name; LoadFromRegistry uses
        /// this one.
        /// </summary>
        internal static object ReadRegistryValue(string path, PropertyInfo property)
        {
            try
            {
                var regkey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(path, false);
                if (regkey != null)
                {
                    object value = regkey.GetValue(property.Name, null);
                    if (value != null)
                    {
                        return value;
                    }
                    else
                    {
                        return GetRegValue(path, property);
                    }
                }
                else
                {
                    return GetRegValue(path, property);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// HKLM half of the PropertyInfo lookup; returns null when the key or value is absent. It
        /// has no try of its own and relies on the caller's.
        /// </summary>
        private static object GetRegValue(string path, PropertyInfo property)
        {
            var localMachineKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(path, false);
            if (localMachineKey != null)
            {
                object valueFromLocalMachine = localMachineKey.GetValue(property.Name, null);
                if (valueFromLocalMachine != null)
                {
                    return valueFromLocalMachine;
                }
            }

            return null;
        }

        /// <summary>
        /// HKLM-only read; called directly, any exception from opening the key reaches the caller.
        /// </summary>
        public static object ReadFromLocalMachineRegistry(string path, string property)
        {
            var localMachineKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(path, false);
            if (localMachineKey != null)
            {
                object valueFromLocalMachine = localMachineKey.GetValue(property, null);
                if (valueFromLocalMachine != null)
                {
                    return valueFromLocalMachine;
                }
            }

            return null;
        }
    }

    public static class Settings
    {
        #region Settings

        /// <summary>
        /// Empty means not set, which makes LocalFolder fall back to Global.localFolder.
        /// </summary>
        private static string localFolder = string.Empty;

        /// <summary>
        /// Environment variables are expanded on every read, so %APPDATA%\Foo comes back as a full
        /// path. Save stores this expanded getter result, so after a Save/Load round trip the field
        /// holds the expanded path and the Global fallback no longer applies.
        /// </summary>
        public static string LocalFolder
        {
            get
            {
                if (string.IsNullOrEmpty(localFolder))
                {
                    return Environment.ExpandEnvironmentVariables(Global.localFolder);
                }

                return Environment.ExpandEnvironmentVariables(localFolder);
            }

            set => localFolder = value;
        }

        private static bool resetFilterOnOfflineMode = false;

        public static bool ResetFilterOnOfflineMode
        {
            get => resetFilterOnOfflineMode;

            set => resetFilterOnOfflineMode = value;
        }

        private static bool overwriteSharedFamilies = true;

        public static bool OverwriteSharedFamilies
        {
            get => overwriteSharedFamilies;

            set => overwriteSharedFamilies = value;
        }

        private static bool useImperial = false;

        public static bool UseImperial
        {
            get => useImperial;

            set => useImperial = value;
        }

        private static string defaultSystem = "IFC";

        public static string DefaultSystem
        {
            get => defaultSystem;

            set => defaultSystem = value;
        }

        /// <summary>
        /// Only the type matters for persistence: the registry walk reads and writes TempClass's
        /// static Value1 and Value2 under the SubSection subkey, never this instance.
        /// </summary>
        private static TempClass subSection = new TempClass();

        public static TempClass SubSection
        {
            get => subSection;

            set => subSection = value;
        }

        /// <summary>
        /// Both lists are kept as semicolon-separated integer strings; the registry sees them
        /// through CollisionCategories and CollisionCategoriesSubZones.
        /// </summary>
        private static string collisionCategoriesList = string.Empty;
        private static string collisionCategoriesListSubZones = string.Empty;

        /// <summary>
        /// Splits on ';' and keeps entries that parse as int, dropping empty and non-numeric ones.
        /// Example: "5;12;" splits into "5", "12", "" and yields [5, 12]; an empty string yields an
        /// empty list. Duplicates and order are kept.
        /// </summary>
        public static List<int> GetCollisionCategoriesList()
        {
            string[] strList = collisionCategoriesList.Split(';');
            List<int> intList = new List<int>();
            foreach (var collisionCategory in strList)
            {
                if (int.TryParse(collisionCategory, out int val))
                {
                    intList.Add(val);
                }
            }

            return intList;
        }

        /// <summary>
        /// Same parsing as GetCollisionCategoriesList, applied to the sub-zone string.
        /// </summary>
        public static List<int> GetCollisionCategoriesSubZonesList()
        {
            string[] strList = collisionCategoriesListSubZones.Split(';');
            List<int> intList = new List<int>();
            foreach (var collisionCategory in strList)
            {
                var val = -1;
                if (int.TryParse(collisionCategory, out val))
                {
                    intList.Add(val);
                }
            }

            return intList;
        }

        private static bool useClassicApi = false;

        public static bool UseClassicApi
        {
            get => useClassicApi;

            set => useClassicApi = value;
        }

        private static bool onlyLoadableFamilies = true;

        public static bool OnlyLoadableFamilies
        {
            get => onlyLoadableFamilies;

            set => onlyLoadableFamilies = value;
        }

        private static bool useAxisFileBlob = true;

        public static bool UseAxisFileBlob
        {
            get => useAxisFileBlob;

            set => useAxisFileBlob = value;
        }

        private static bool useRedisCache = true;
        /// <summary>
        /// Cache paths are computed once, at type initialization, from the user's ApplicationData
        /// folder, and all of them sit under its AxisCache folder.
        /// </summary>
        private static string local_AzureContentFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "AxisCache");

        public static bool UseRedisCache
        {
            get => useRedisCache;

            set { useRedisCache = value; }
        }

        #endregion Settings

        /// <summary>
        /// Converts the parsed ids to BuiltInCategory and skips any int that isn't a defined enum
        /// member, so unknown ids read from the registry are dropped instead of becoming undefined
        /// enum values. Order is preserved.
        /// </summary>
        public static List<BuiltInCategory> GetCollisionCategoriesList2()
        {
            int catID;
            List<BuiltInCategory> cats = new List<BuiltInCategory>();

            foreach (var val in GetCollisionCategoriesList())
            {
                catID = val;
                if (!Enum.IsDefined(typeof(BuiltInCategory), Enum.ToObject(typeof(BuiltInCategory), catID)))
                {
                    continue;
                }

                cats.Add((BuiltInCategory)catID);
            }

            return cats;
        }

        /// <summary>
        /// Sub-zone counterpart of GetCollisionCategoriesList2, with the same filtering.
        /// </summary>
        public static List<BuiltInCategory> GetCollisionCategoriesSubZonesList2()
        {
            int catID;
            List<BuiltInCategory> cats = new List<BuiltInCategory>();

            foreach (var val in GetCollisionCategoriesSubZonesList())
            {
                catID = val;
                if (!Enum.IsDefined(typeof(BuiltInCategory), Enum.ToObject(typeof(BuiltInCategory), catID)))
                {
                    continue;
                }

                cats.Add((BuiltInCategory)catID);
            }

            return cats;
        }

        /// <summary>
        /// Writes each id followed by ';', so [5, 12] becomes "5;12;" and an empty list becomes "".
        /// The trailing ';' is harmless because the getters skip the empty last piece.
        /// </summary>
        public static void SetCollisionCategoriesList(List<int> CategoriesList)
        {
            int cat;
            string val = string.Empty;
            foreach (var item in CategoriesList)
            {
                cat = item;
                val = val + cat.ToString() + ";";
            }

            collisionCategoriesList = val;
        }

        /// <summary>
        /// Same format as SetCollisionCategoriesList, stored in the sub-zone field.
        /// </summary>
        public static void SetCollisionCategoriesSubZonesList(List<int> CategoriesList)
        {
            int cat;
            string val = string.Empty;
            foreach (var item in CategoriesList)
            {
                cat = item;
                val = val + cat.ToString() + ";";
            }

            collisionCategoriesListSubZones = val;
        }

        /// <summary>
        /// String view over the field the list methods use; the registry walk persists this
        /// property, since it only visits properties.
        /// </summary>
        public static string CollisionCategories
        {
            get
            {
                return collisionCategoriesList;
            }

            set
            {
                collisionCategoriesList = value;
            }
        }

        public static string CollisionCategoriesSubZones
        {
            get
            {
                return collisionCategoriesListSubZones;
            }

            set
            {
                collisionCategoriesListSubZones = value;
            }
        }

        public static string LocalAzureContentFolder
        {
            get
            {
                return local_AzureContentFolder;
            }

            set
            {
                local_AzureContentFolder = value;
            }
        }

        private static string local_AzureImagesFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "AxisCache", "AxisPreviews");

        public static string LocalAzureImagesFolder
        {
            get
            {
                return local_AzureImagesFolder;
            }

            set
            {
                local_AzureImagesFolder = value;
            }
        }

        private static string local_AzureInstallsFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "AxisCache", "AxisInstalls");

        public static string LocalAzureInstallsFolder
        {
            get => local_AzureInstallsFolder; set => local_AzureInstallsFolder = value;
        }

        private static bool useTxtVersion = true;

        public static bool UseTxtVersion
        {
            get => useTxtVersion;

            set => useTxtVersion = value;
        }

        private static bool cutFOVin3dView = false;

        public static bool CutFOVin3dView
        {
            get => cutFOVin3dView;

            set => cutFOVin3dView = value;
        }

        /// <summary>
        /// Writes every public static property of Settings, plus TempClass's under SubSection, to
        /// the key at Global.registryPath.
        /// </summary>
        public static void Save()
        {
            RegisterBase.SaveToRegistry(typeof(Settings), Global.registryPath);
        }

        /// <summary>
        /// Until this runs, every property returns its field initializer, so it must run before any
        /// read that should see persisted values.
        /// </summary>
        public static void Load()
        {
            RegisterBase.LoadFromRegistry(typeof(Settings), Global.registryPath);
        }
    }

    /// <summary>
    /// Its members are static, so all instances share Value1 and Value2; they reach the registry
    /// only through Settings.SubSection's subkey.
    /// </summary>
    public class TempClass
    {
        private static string _Value1 = "195";
        private static string _Value2 = "bunny.rfa";

        public static string Value1
        {
            get
            {
                return _Value1;
            }

            set
            {
                _Value1 = value;
            }
        }

        public static string Value2
        {
            get
            {
                return _Value2;
            }

            set
            {
                _Value2 = value;
            }
        }
    }

    /// <summary>
    /// Recolors skin images. A color equal to the active skin's registered accent is returned as
    /// the mask color unchanged; any other color is hue-shifted by the base class toward a fully
    /// saturated, full-brightness version of the mask.
    /// </summary>
    public class MainThemeColorizer : SkinImageColorizer
    {
        readonly Dictionary<string, Color> skinNameToColor;
        /// <summary>
        /// Maps an incoming mask color to its maxed-out counterpart, so the HSB conversion runs
        /// once per distinct mask.
        /// </summary>
        readonly Dictionary<Color, Color> colorCache;

        public MainThemeColorizer()
        {
            skinNameToColor = new Dictionary<string, Color>();
            colorCache = new Dictionary<Color, Color>();
            FillSkinColors();
        }

        /// <summary>
        /// Looks up the active skin by name; a skin missing from the table gives Color.Empty as the
        /// value to compare against.
        /// </summary>
        Color GetCurrentSkinColor()
        {
            if (!skinNameToColor.ContainsKey(DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName))
            {
                return Color.Empty;
            }

            return skinNameToColor[DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName];
        }

        /// <summary>
        /// The branch is chosen per color: a match with the current skin's accent short-circuits,
        /// and everything else goes through the cached mask conversion before the base hue shift.
        /// </summary>
        protected override Color ConvertColorByHueCore(Color color, Color maskColor)
        {
            if (IsCurrentSkin(color))
            {
                return maskColor;
            }

            return base.ConvertColorByHueCore(color, ConvertSkinMaskToPaletteMask(maskColor));
        }

        bool IsCurrentSkin(Color color)
        {
            return GetCurrentSkinColor() == color;
        }

        /// <summary>
        /// Keeps only the hue and forces saturation and brightness to their maximum of 1. For
        /// example, (0,122,204), with a hue of about 204°, becomes roughly (0,153,255).
        /// </summary>
        static Color GetColorWithMaxBrightnessAndSaturation(Color color)
        {
            HueSatBright hsb = HueSatBright.FromColor(color);
            hsb.Brightness = 1;
            hsb.Saturation = 1;
            return hsb.AsRGB;
        }

        /// <summary>
        /// Memoizes GetColorWithMaxBrightnessAndSaturation. The cache only grows, by one entry per
        /// distinct mask color.
        /// </summary>
        Color ConvertSkinMaskToPaletteMask(Color color)
        {
            Color converted = Color.Empty;
            if (colorCache.TryGetValue(color, out converted))
            {
                return converted;
            }

            converted = GetColorWithMaxBrightnessAndSaturation(color);
            colorCache.Add(color, converted);
            return converted;
        }

        /// <summary>
        /// A later registration replaces an earlier one for the same name, so Office2019Colorful
        /// ends up mapped to (0,122,204).
        /// </summary>
        void FillSkinColors()
        {
            RegistSkin("Office2019Colorful", Color.FromArgb(1, 115, 199));
            RegistSkin("Office2019BlackHC", Color.FromArgb(0, 114, 198));
            RegistSkin("Office2019DarkGraySL", Color.FromArgb(25, 71, 138));
            RegistSkin("Office2019WhiteHC", Color.FromArgb(207, 221, 238));
            RegistSkin("Office2019DarkGrayMC", Color.FromArgb(41, 57, 85));
            RegistSkin("Office2019Colorful", Color.FromArgb(0, 122, 204));
            RegistSkin("Office2019DarkGrayDD", Color.FromArgb(0, 122, 204));
            RegistSkin("Office2019BlackRedSL", Color.FromArgb(43, 59, 88));
            RegistSkin("Office2019BlackGreenHC", Color.FromArgb(128, 0, 128));
            RegistSkin("Office2019WhiteDB", Color.FromArgb(222, 239, 229));
            RegistSkin("Office2019WhitePA", Color.FromArgb(219, 187, 196));
            RegistSkin("Office2019WhiteUS", Color.FromArgb(209, 215, 226));
            RegistSkin("Office2019DarkGrayBV", Color.FromArgb(86, 119, 174));
        }

        /// <summary>
        /// The indexer assignment adds or overwrites, so registering a name again never throws.
        /// </summary>
        void RegistSkin(string name, Color color)
        {
            skinNameToColor[name] = color;
        }
    }

    public partial class WaitForm1 : WaitForm
    {
        /// <summary>
        /// Commands understood by ProcessCommand. SetProgress and SetMaxValue expect an int
        /// argument, SetProgressText and SetDisplayText a string, and SendObject any object.
        /// </summary>
        public enum WaitFormCommand
        {
            SetProgress,
            SetMaxValue,
            SetProgressText,
            SendObject,
            SetDisplayText,
        }

        /// <summary>
        /// Set by SendObject and read by the Cancel button; it stays null until a caller sends an
        /// object.
        /// </summary>
        private object createdObject;

        /// <summary>
        /// InitializeComponent must run first so the controls exist. The designer's "Please wait"
        /// text is then cleared, leaving the top label blank until SetDisplayText arrives.
        /// </summary>
        public WaitForm1()
        {
            InitializeComponent();
            FontApplier.ApplyFont(this, Global.logo);
            this.labelControl1.Text = string.Empty;
        }

        public override void SetCaption(string caption)
        {
            base.SetCaption(caption);
        }

        public override void SetDescription(string description)
        {
            base.SetDescription(description);
        }

        /// <summary>
        /// Base processing runs first, then the command is matched case by case. Each case casts
        /// the argument to the type it expects, so a mismatched argument throws
        /// InvalidCastException. SetProgress moves the bar, SetMaxValue sets its maximum,
        /// SetProgressText fills the centered status label and SetDisplayText fills the top label.
        /// </summary>
        public override void ProcessCommand(Enum cmd, object arg)
        {
            int val;
            string descr;
            base.ProcessCommand(cmd, arg);
            WaitFormCommand command = (WaitFormCommand)cmd;
            if (command == WaitFormCommand.SetProgress)
            {
                val = (int)arg;
                this.progressBarControl1.Position = val;
            }

            if (command == WaitFormCommand.SetProgressText)
            {
                descr = (string)arg;
                this.labelStatus.Text = descr;
            }

            if (command == WaitFormCommand.SetDisplayText)
            {
                string labelText = (string)arg;
                this.labelControl1.Text = labelText;
            }

            if (command == WaitFormCommand.SetProgress)
            {
                int progress = (int)arg;
                this.progressBarControl1.Position = progress;
            }

            if (command == WaitFormCommand.SetMaxValue)
            {
                int max = (int)arg;
                this.progressBarControl1.Properties.Maximum = max;
            }

            if (command == WaitFormCommand.SendObject)
            {
                this.createdObject = arg;
            }
        }


        /// <summary>
        /// Does nothing when no object has been sent. Otherwise the sent object must implement
        /// ILocked, and the click only sets its IsCanceled flag.
        /// </summary>
        private void simpleButton1_Click(object sender, EventArgs e)
        {
            if (this.createdObject != null)
            {
                ((ILocked)this.createdObject).IsCanceled = true;
            }
        }
    }
}
