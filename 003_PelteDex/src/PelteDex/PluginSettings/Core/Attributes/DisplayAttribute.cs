using System;

namespace PelteDex.PluginSettings.Core.Attributes;

/// <summary>
/// Атрибут для отображения имени и описания перечисления
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class DisplayAttribute : Attribute 
{
    /// <summary>
    /// Получает имя для отображения
    /// </summary>
    public string Name { get; private set; }

    /// <summary>
    /// Получает описание для отображения
    /// </summary>
    public string Description { get; set; }

    /// <summary>
    /// Конструктор атрибута
    /// </summary>
    /// <param name="name">Имя для отображения</param>
    public DisplayAttribute(string name)
    {
        // Name is fixed at construction; Description stays settable so it can be given as a named
        // argument on the attribute.
        Name = name;
    }
}
