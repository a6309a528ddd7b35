using System;
using System.Reflection;
using PelteDex.PluginSettings.Core.Attributes;

namespace PelteDex.PluginSettings.Core.Helpers;

/// <summary>
/// Хелпер для работы с отображением перечислений
/// </summary>
public static class EnumDisplayHelper
{
    /// <summary>
    /// Получает отображаемое имя для значения перечисления
    /// </summary>
    /// <typeparam name="T">Тип перечисления</typeparam>
    /// <param name="enumValue">Значение перечисления</param>
    /// <returns>Имя для отображения</returns>
    public static string GetDisplayName<T>(T enumValue) where T : System.Enum
    {
        // An enum value with no declared field, such as a combined flag or an undefined number,
        // gives a null field here and falls back to the raw name.
        var field = enumValue.GetType().GetField(enumValue.ToString());
        var displayAttribute = field?.GetCustomAttribute<DisplayAttribute>();
        // Without a Display attribute the enum member name itself is shown.
        return displayAttribute?.Name ?? enumValue.ToString();
    }

    /// <summary>
    /// Получает описание для значения перечисления
    /// </summary>
    /// <typeparam name="T">Тип перечисления</typeparam>
    /// <param name="enumValue">Значение перечисления</param>
    /// <returns>Описание для отображения</returns>
    public static string GetDescription<T>(T enumValue) where T : System.Enum
    {
        // Same lookup as GetDisplayName, repeated so each method stands alone.
        var field = enumValue.GetType().GetField(enumValue.ToString());
        var displayAttribute = field?.GetCustomAttribute<DisplayAttribute>();
        // A missing attribute or a null Description both fall back to the member name, never to an
        // empty string.
        return displayAttribute?.Description ?? enumValue.ToString();
    }
}
