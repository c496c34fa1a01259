// 替身(stand-in):接口插件访问基础系统的 HTTP 客户端
using NormeLor.Frame.Core.Common.Helper;
using NormeLor.Frame.Core.Common.Model;
using NormeLor.Service.Plugin.Interface.Model;
using System.Net.Http;
using System.Threading.Tasks;

namespace NormeLor.Service.Plugin.Interface;

/// <summary>
/// 基础系统接口
/// </summary>
public interface INormeLorBaseService
{
    Task<ResultBaseTModel<T>> HttpAsync<T>(HttpMethodStatus method, string api, object data);
}

/// <summary>
/// 经 HTTP 请求基础系统,httpClient.BaseAddress 为基础系统地址
/// </summary>
public class NormeLorBaseService : INormeLorBaseService
{
    private readonly HttpClient httpClient;

    public NormeLorBaseService(HttpClient _httpClient)
    {
        httpClient = _httpClient;
    }

    /// <summary>
    /// Query:GET api,应答的 JSON 读为 ResultBaseTModel
    /// </summary>
    public async Task<ResultBaseTModel<T>> HttpAsync<T>(HttpMethodStatus method, string api, object data)
        => StringHelper.Deserialize<ResultBaseTModel<T>>(await httpClient.GetStringAsync(api));
}
