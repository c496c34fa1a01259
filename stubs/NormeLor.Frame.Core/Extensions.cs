// 替身(stand-in):宿主框架的类型转换扩展
using System;
using System.Globalization;

namespace NormeLor.Frame.Core.Common.Extensions;

/// <summary>
/// 字符串转换扩展
/// </summary>
public static class StringExtensions
{
    /// <summary>
    /// 转换为 T,为空或无法转换时返回 defaultValue
    /// </summary>
    public static T To<T>(this string value, T defaultValue)
    {
        if (string.IsNullOrEmpty(value)) { return defaultValue; }
        try { return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture); }
        catch { return defaultValue; }
    }
}
