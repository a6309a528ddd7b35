/*
 * Declares three binding kinds, Element, Instance and Type, with no logic.
 */
using System;


namespace CalviRix.Class.Enums {
    public enum BindingType {
        Element,
        Instance,
        Type
    }
}
