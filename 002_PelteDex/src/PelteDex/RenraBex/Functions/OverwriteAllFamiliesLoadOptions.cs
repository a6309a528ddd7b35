namespace PelteDex.RenraBex.Functions
{
    /// <summary>
    /// Family load options that overwrite a family already in the document: the same answers as AlwaysReloadFamilyOptions (written from its callers; no copy was in the repo).
    /// </summary>
    public class OverwriteAllFamiliesLoadOptions : global::CalviRix.Class.Commands.AlwaysReloadFamilyOptions
    {
    }
}
