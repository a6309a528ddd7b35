/*
 * Static helpers for lists, arrays and byte arrays. Each method throws ArgumentNullException when
 * given a null argument, so null is never treated the same as an empty collection.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 集合辅助方法
/// </summary>
internal static class CollectionHelpers
{
    /// <summary>
    /// 获取列表第一个元素，列表为空时返回默认值
    /// </summary>
    internal static T GetFirstOrDefault<T>(List<T> list)
    {
        // A null list throws here and an empty list returns default, so callers can tell a missing
        // list from an empty one.
        if (list == null)
            throw new ArgumentNullException();

        if (list.Count > 0)
            return list[0];

        // For an empty List<int> this returns 0, which looks the same as a stored first element of
        // 0.
        return default(T);
    }

    /// <summary>
    /// 获取数组第一个元素，数组为空时返回默认值
    /// </summary>
    internal static T GetFirstOrDefault<T>(T[] array)
    {
        if (array == null)
            throw new ArgumentNullException();

        if (array.Length == 0)
            return default(T);

        return array[0];
    }

    /// <summary>
    /// 比较两个字节数组内容是否相同
    /// </summary>
    internal static bool ByteArraysEqual(byte[] first, byte[] second)
    {
        if (first == null || second == null)
            throw new ArgumentNullException();

        // When both arguments are the same reference, the method returns before scanning any
        // elements.
        if (first == second)
            return true;

        // Arrays of different lengths are unequal without a scan; for example, {1,2} against
        // {1,2,3} returns false here.
        if (first.Length != second.Length)
            return false;

        for (int i = 0; i < first.Length; i++)
        {
            // The loop returns at the first index that differs, so the running time depends on
            // where the arrays first diverge.
            if (first[i] != second[i])
                return false;
        }

        return true;
    }

    /// <summary>
    /// 判断列表是否包含元素
    /// </summary>
    internal static bool HasItems<T>(List<T> list)
    {
        if (list == null)
            throw new ArgumentNullException();

        return list.Count != 0;
    }
}
