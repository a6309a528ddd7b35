/*
 * Wraps one public string that ToString returns unchanged, even when null.
 */
namespace PelteDex;

public class Panoramics
{
    public string value;

    public override string ToString()
    {
        var res = value;

        return res;
    }
}
