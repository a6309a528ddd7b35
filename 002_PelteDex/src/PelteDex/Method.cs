/*
 * Modes a product action can take, with fixed numeric values 0 to 6.
 */
namespace PelteDex;

public enum Method
{
    Place = 0,
    Load = 1,
    Both = 2,
    Inactive = 3,
    Replace = 4,
    PlaceSelected = 5,
    PlaceSelectedAllTypes = 6
}
