namespace PelteDex.RenraBex.Functions
{
    /// <summary>
    /// Family load options that overwrite a family already in the document: the same answers as AlwaysReloadFamilyOptions.
    /// </summary>
    public class OverwriteAllFamiliesLoadOptions : global::CalviRix.Class.Commands.AlwaysReloadFamilyOptions
    {
    }
}
