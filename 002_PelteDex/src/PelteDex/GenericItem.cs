/*
 * Holds one string, which ToString returns unchanged, null included.
 */
namespace PelteDex;

public class GenericItem
{
    #region Properties
    public string value;
    #endregion

    #region Overrides
    public override string ToString()
    {
        return this.value;
    }
    #endregion
}
