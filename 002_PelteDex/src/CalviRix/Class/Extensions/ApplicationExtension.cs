using Autodesk.Revit.DB;
using CalviRix.Class.Enums;
using System.IO;
using System.Reflection;


namespace CalviRix.Class.Extensions
{
    /// <summary>
    /// Extension helpers on the Revit application for choosing and reading the shared parameter
    /// file.
    /// </summary>
    public static class ApplicationExtension
    {
        /// <summary>
        /// Access or create a shared parameter file.
        /// </summary>
        public static DefinitionFile AccessOrCreateSharedParameterFile(this Autodesk.Revit.ApplicationServices.Application app, bool useCurrentIfExists)
        {
            string filepath, filePathAttribute;
            // An existing current file wins; only when none is set, or its path does not exist on
            // disk, does the fallback file beside the assembly take over.
            if (useCurrentIfExists)
            {
                filePathAttribute = app.SharedParametersFilename;
                if (filePathAttribute != string.Empty)
                {
                    FileInfo fileInfo = new FileInfo(filePathAttribute);
                    if (fileInfo.Exists)
                    {
                        // Sets the same name again before opening the file.
                        app.SharedParametersFilename = filePathAttribute;
                        return app.OpenSharedParameterFile();
                    }
                }
            }
            //open or create the transaction parameter file beside the executing assembly
            string executingAssemblyPath = Assembly.GetExecutingAssembly().Location;
            filepath = Path.GetDirectoryName(executingAssemblyPath);
            // The fallback file name is fixed, so every call without a usable current file shares
            // one file in the assembly folder.
            filepath += @"\transactionsparameters.txt";

            FileInfo info = new FileInfo(filepath);
            if (!info.Exists)
            {
                // Creates an empty file so that OpenSharedParameterFile has a file to open; the
                // stream is closed at once so the file is not left locked.
                FileStream stream = File.Create(filepath);
                stream.Close();

            }

            // This replaces the application's shared parameter file setting for the rest of the
            // session, not just for this call.
            app.SharedParametersFilename = filepath;
            return app.OpenSharedParameterFile();
        }

        /// <summary>
        /// This method will return the definition group with the given group name, creating it if it does not exist.
        /// </summary>
        public static DefinitionGroup GetDefinitionGroupFromSharedParameterFile(this Autodesk.Revit.ApplicationServices.Application app, string GroupName)
        {
            // Depends on a shared parameter file already being set;
            // AccessOrCreateSharedParameterFile is what sets one up.
            DefinitionFile defFile = app.OpenSharedParameterFile();
            //whether the definitiongroup in the file already exists or not. If not, we are creating new one.
            DefinitionGroups dGroups = defFile.Groups;
            DefinitionGroup definitionGroup = dGroups[GroupName];
            if (definitionGroup == null)
                definitionGroup = dGroups.Create(GroupName);
            return definitionGroup;
        }
        /// <summary>
        /// method to process a categorySet object so that it will contain all the categories required for a particular parameter
        /// </summary>
        public static CategorySet CreateCategorySet(this Autodesk.Revit.ApplicationServices.Application app, Document doc, SharedParameters sharedParameter)
        {
            CategorySet catSet = app.Create.NewCategorySet();
            // Every category the document returns for the parameter is inserted into the set.
            foreach (Category category in doc.GetCategories(sharedParameter))
                catSet.Insert(category);
            return catSet;
        }
    }
}
