// 替身(stand-in):宿主框架的配置、JSON 与加解密帮助类
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace NormeLor.Frame.Core.Common.Helper;

/// <summary>
/// 配置读取
/// </summary>
public class ConfigHelper
{
    /// <summary>
    /// 读取程序目录下 path 处的 JSON 配置
    /// </summary>
    public T Reader<T>(string path) => StringHelper.Deserialize<T>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, path)));
}

/// <summary>
/// JSON 序列化(中文不转义)
/// </summary>
public static class StringHelper
{
    private static readonly JsonSerializerOptions Options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping, PropertyNameCaseInsensitive = true };

    public static string Serialize(object value) => JsonSerializer.Serialize(value, Options);

    public static T Deserialize<T>(string json) => JsonSerializer.Deserialize<T>(json, Options);
}

/// <summary>
/// 加解密
/// </summary>
public static class SafeSecurityHelper
{
    public static byte[] FromBase64(string value) => Convert.FromBase64String(value);

    /// <summary>
    /// AES(ECB,PKCS7)解密,密钥为 key 的 UTF-8 字节,截断或补零到 keyLength 字节
    /// </summary>
    public static string DecryptAes(byte[] data, string key, int keyLength)
    {
        byte[] keyBytes = new byte[keyLength];
        byte[] given = Encoding.UTF8.GetBytes(key);
        Array.Copy(given, keyBytes, Math.Min(given.Length, keyLength));
        using Aes aes = Aes.Create();
        aes.Key = keyBytes;
        return Encoding.UTF8.GetString(aes.DecryptEcb(data, PaddingMode.PKCS7));
    }

    /// <summary>
    /// SHA-1 的小写十六进制
    /// </summary>
    public static string Sha1(string value) => Convert.ToHexStringLower(SHA1.HashData(Encoding.UTF8.GetBytes(value)));
}
