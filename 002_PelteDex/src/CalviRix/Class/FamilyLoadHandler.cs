namespace CalviRix.Class
{
    /// <summary>
    /// Answers the host when the family update loads its source family into the open family: the same answers as AlwaysReloadFamilyOptions.
    /// </summary>
    public class FamilyLoadHandler : global::CalviRix.Class.Commands.AlwaysReloadFamilyOptions
    {
    }
}
