/*
 * Declares the account-based user lookup that UserService implements and ModuleInitializer
 * registers as a transient service.
 */
using NormeLor.Frame.Core;
using NormeLor.Frame.Core.Common.Model;
using NormeLor.Service.Plugin.UnifiedLogin.DTO;
using System.Threading.Tasks;

namespace NormeLor.Service.Plugin.UnifiedLogin;

public interface IUserService
{
    /// <summary>
    /// 获取用户信息
    /// </summary>
    /// <param name="infoRequest"></param>
    /// <returns></returns>
    Task<ResultBaseTModel<UserInfoReqly>> GetUserInfoAsync(UserInfoRequest infoRequest);


}
