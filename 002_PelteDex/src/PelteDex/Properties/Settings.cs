namespace PelteDex.Properties
{
    /// <summary>
    /// The add-in's application settings (the designer-generated settings class was not in the
    /// repo; written from its callers). User-scoped values persist through Save() in the user's
    /// settings file. File names are the local catalogue files; the product API addresses are left
    /// empty in this repo, as Global's URLs are.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// The shared instance, the same as Default.
        /// </summary>
        public static Settings GetInstance()
        {
            return defaultInstance;
        }

        /// <summary>
        /// Local file of the online product catalogue.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("products_online.json")]
        public string ProductsOnlineFile
        {
            get { return ((string)(this["ProductsOnlineFile"])); }
        }

        /// <summary>
        /// Local file of the products stored on this machine.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("products.json")]
        public string ProductsFile
        {
            get { return ((string)(this["ProductsFile"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("config.json")]
        public string ConfigFile
        {
            get { return ((string)(this["ConfigFile"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("config_online.json")]
        public string ConfigOnlineFile
        {
            get { return ((string)(this["ConfigOnlineFile"])); }
        }

        /// <summary>
        /// Address of the product API's token endpoint (not in this repo: empty).
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string apiTokenURL
        {
            get { return ((string)(this["apiTokenURL"])); }
        }

        /// <summary>
        /// When the product selector last checked the catalogue for updates (it checks once a day).
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2000-01-01")]
        public global::System.DateTime LastUpdateCheck
        {
            get { return ((global::System.DateTime)(this["LastUpdateCheck"])); }
            set { this["LastUpdateCheck"] = value; }
        }

        /// <summary>
        /// Last family folder chosen in the add-parameters form.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string FamilyPath
        {
            get { return ((string)(this["FamilyPath"])); }
            set { this["FamilyPath"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool CleanupBackupFiles
        {
            get { return ((bool)(this["CleanupBackupFiles"])); }
            set { this["CleanupBackupFiles"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SkipParameter
        {
            get { return ((bool)(this["SkipParameter"])); }
            set { this["SkipParameter"] = value; }
        }
    }
}
