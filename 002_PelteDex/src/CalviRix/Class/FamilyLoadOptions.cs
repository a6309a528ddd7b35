namespace CalviRix.Class
{
    /// <summary>
    /// Family load options of the family update: the same answers as AlwaysReloadFamilyOptions (written from its callers; no copy was in the repo).
    /// </summary>
    public class FamilyLoadOptions : global::CalviRix.Class.Commands.AlwaysReloadFamilyOptions
    {
    }
}
