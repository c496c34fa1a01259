using NormeLor.Frame.Core.Common.Model;
using NormeLor.Service.Plugin.UnifiedLogin.DTO;
using System.Threading.Tasks;

namespace NormeLor.Service.Plugin.UnifiedLogin;

/// <summary>
/// Builds the login URL and turns an authorization code into user info; on failure, code_verifier
/// holds the reason.
/// </summary>
public interface IWebSiteService
{
    /// <summary>
    /// 获取登录Url
    /// </summary>
    /// <returns></returns>
    ResultBaseModel WebAuthorizeUrl();


    /// <summary>
    /// 以AES方式解密授权码
    /// </summary>
    /// <param name="Code"></param>
    /// <returns></returns>
    Task<UnifiedUserInfo> WebDecryptAuthorizeAsync(string Code);

}
