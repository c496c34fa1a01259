// 替身(stand-in):接口插件的请求方式
namespace NormeLor.Service.Plugin.Interface.Model;

/// <summary>
/// 请求方式
/// </summary>
public enum HttpMethodStatus
{
    /// <summary>
    /// 查询(GET)
    /// </summary>
    Query
}
