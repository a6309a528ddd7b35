namespace PelteDex.Properties
{
    /// <summary>
    /// The add-in's application settings. User-scoped values persist through Save() in the user's
    /// settings file. File names are the local catalogue files; the product API addresses default
    /// to the local stand-in of the maker's service (stubs/CatalogueServer).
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
        /// Address of the product API's token endpoint (the maker's is not in this repo: the default is
        /// the local stand-in, stubs/CatalogueServer).
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:5077/api/token")]
        public string apiTokenURL
        {
            get { return ((string)(this["apiTokenURL"])); }
        }

        // The product service's other addresses and its Redis cache, read by Global and TelnoBex's
        // ApiClient/ApiService; the defaults are the local stand-ins (stubs/CatalogueServer/start.sh).
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:5077/api/products")]
        public string apiProductsURL
        {
            get { return ((string)(this["apiProductsURL"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:5077/api/config")]
        public string apiConfigURL
        {
            get { return ((string)(this["apiConfigURL"])); }
        }

        /// <summary>
        /// Base address of the catalogue API (PIA items, categories, content and download files).
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:5077/")]
        public string apiBaseURL
        {
            get { return ((string)(this["apiBaseURL"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:5077/api/support")]
        public string apiSupportURL
        {
            get { return ((string)(this["apiSupportURL"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("127.0.0.1:6380,abortConnect=False")]
        public string RedisConnectionString
        {
            get { return ((string)(this["RedisConnectionString"])); }
        }

        /// <summary>
        /// Address of the blob container the content manager, the catalogue and the sync code use
        /// (AzureBlobRestAPI.DataTypes.Classes.Global); the maker's storage is not in this repo: the
        /// default is container peltedex of the local storage emulator (stubs/azurite/start.sh),
        /// account devstoreaccount1.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:10000/devstoreaccount1/peltedex")]
        public string BlobContainerURL
        {
            get { return ((string)(this["BlobContainerURL"])); }
        }

        /// <summary>
        /// SAS token appended to every blob request; the default is the emulator account's token
        /// (stubs/azurite/sas.js).
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("sv=2020-10-02&ss=b&srt=sco&sp=rwdlac&se=2099-12-31T00%3A00%3A00Z&spr=https%2Chttp&sig=N75K8hUVFiOP%2BTfe%2F77qyzjox%2FEgrRTgUl7%2Bu7TfkZ0%3D")]
        public string BlobSasToken
        {
            get { return ((string)(this["BlobSasToken"])); }
        }

        /// <summary>
        /// Address of the newest-version file the start's update check reads (UpdateChecker.CheckForUpdates
        /// adds ?v= and the add-in's version). The default is the maker's address, which these machines
        /// cannot reach; the host example's config and the tests (TestSettings) point it at the catalogue stand-in.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://axisfile.azure-api.net/versionupdate/blob/peltedexupdate.json")]
        public string VersionUpdateURL
        {
            get { return ((string)(this["VersionUpdateURL"])); }
        }

        /// <summary>
        /// Address of the folder the content manager's "File Existence Only" item downloads each catalogue
        /// item's hash list from (it adds "&lt;id&gt;_hash.json"); default and config as VersionUpdateURL.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://blobstore.example/installerfiles/")]
        public string InstallerFilesURL
        {
            get { return ((string)(this["InstallerFilesURL"])); }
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
