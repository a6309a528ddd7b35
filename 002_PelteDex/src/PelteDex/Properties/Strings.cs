namespace PelteDex.Properties
{
    /// <summary>
    /// Strongly typed string resources. Each property looks its text up in the assembly's
    /// "PelteDex.Properties.Strings" resources; the texts are not in the repo in plain text, so
    /// when the resource is missing a property returns its own name.
    /// </summary>
    public class Strings
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("PelteDex.Properties.Strings", typeof(Strings).Assembly);
                }
                return resourceMan;
            }
        }

        public static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        private static string GetString(string name)
        {
            try
            {
                return ResourceManager.GetString(name, resourceCulture) ?? name;
            }
            catch (global::System.Resources.MissingManifestResourceException)
            {
                return name;
            }
        }

        /// <summary>The separator of a class name and its method name in telemetry operation names.</summary>
        public static string Dot => ".";
        public static string SD_Import_Process_Title => GetString(nameof(SD_Import_Process_Title));
        public static string SD_Import_R_Download_Families_Message => GetString(nameof(SD_Import_R_Download_Families_Message));
        public static string SD_Import_R_Store_Settings_Message => GetString(nameof(SD_Import_R_Store_Settings_Message));
        public static string SD_Import_SD_Not_Uploaded_Camera_Title => GetString(nameof(SD_Import_SD_Not_Uploaded_Camera_Title));
        public static string SD_Import_SD_Not_Uploaded_Camera_Message_Part1_after_upload => GetString(nameof(SD_Import_SD_Not_Uploaded_Camera_Message_Part1_after_upload));
        public static string SD_Import_SD_Not_Uploaded_Camera_Message_Part1_after_upload_Second => GetString(nameof(SD_Import_SD_Not_Uploaded_Camera_Message_Part1_after_upload_Second));
        public static string SD_Import_SD_Not_Uploaded_Camera_Message_Part2_after_upload => GetString(nameof(SD_Import_SD_Not_Uploaded_Camera_Message_Part2_after_upload));
        public static string SD_Import_SD_Not_Uploaded_Camera_Message_Part1_after_download => GetString(nameof(SD_Import_SD_Not_Uploaded_Camera_Message_Part1_after_download));
        public static string SD_Import_SD_Not_Uploaded_Camera_Message_Part2_after_download => GetString(nameof(SD_Import_SD_Not_Uploaded_Camera_Message_Part2_after_download));
        public static string SD_Import_SD_Not_Uploaded_Camera_End => GetString(nameof(SD_Import_SD_Not_Uploaded_Camera_End));
        public static string SD_Import_T_Export_result_title_update => GetString(nameof(SD_Import_T_Export_result_title_update));
    }
}
