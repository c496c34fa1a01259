// 替身(stand-in):缓存插件的 Redis 缓存服务,以内存缓存代替 Redis
using Microsoft.Extensions.Caching.Memory;
using System;
using System.Threading.Tasks;

namespace NormeLor.Service.Plugin.Caches;

/// <summary>
/// Redis 缓存服务
/// </summary>
public interface IRedisCachesService
{
    /// <summary>
    /// 取哈希 key 中 field 的值,没有时返回 defaultValue
    /// </summary>
    Task<T> HashMinutehGetAsync<T>(string key, string field, T defaultValue);

    /// <summary>
    /// 在哈希 key 中保存 field,保留 minutes 分钟;overwrite=false 时不覆盖已有的值
    /// </summary>
    Task<bool> HashMinutehAddAsync<T>(string key, string field, T value, int minutes, bool overwrite);
}

/// <summary>
/// 内存中的 Redis 缓存服务
/// </summary>
public class RedisCachesService : IRedisCachesService
{
    private readonly MemoryCache cache = new MemoryCache(new MemoryCacheOptions());

    public Task<T> HashMinutehGetAsync<T>(string key, string field, T defaultValue)
        => Task.FromResult(cache.TryGetValue(key + ":" + field, out T value) ? value : defaultValue);

    public Task<bool> HashMinutehAddAsync<T>(string key, string field, T value, int minutes, bool overwrite)
    {
        if (!overwrite && cache.TryGetValue(key + ":" + field, out _)) { return Task.FromResult(false); }
        cache.Set(key + ":" + field, value, TimeSpan.FromMinutes(minutes));
        return Task.FromResult(true);
    }
}
