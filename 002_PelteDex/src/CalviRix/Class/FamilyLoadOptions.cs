namespace CalviRix.Class
{
    /// <summary>
    /// Family load options of the family update: the same answers as AlwaysReloadFamilyOptions.
    /// </summary>
    public class FamilyLoadOptions : global::CalviRix.Class.Commands.AlwaysReloadFamilyOptions
    {
    }
}
