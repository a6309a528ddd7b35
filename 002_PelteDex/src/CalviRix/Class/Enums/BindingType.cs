/*
 * Names three binding targets: Element, Instance and Type.
 */
namespace CalviRix.Class.Enums
{
    public enum BindingType
    {
        Element,
        Instance,
        Type,
    }
}
