/*
 * Looks up a user's record by account through the shared base HTTP service. Any thrown exception
 * becomes a logged failure result instead of escaping to the caller.
 */
using NormeLor.Frame.Core;
using NormeLor.Frame.Core.Common.Extensions;
using NormeLor.Frame.Core.Common.Helper;
using NormeLor.Frame.Core.Common.Model;
using NormeLor.Frame.Core.Services;
using NormeLor.Service.Plugin.Caches;
using NormeLor.Service.Plugin.Interface;
using NormeLor.Service.Plugin.Interface.Model;
using NormeLor.Service.Plugin.UnifiedLogin.DTO;
using Microsoft.Extensions.Logging;
using System;
using System.Threading.Tasks;

namespace NormeLor.Service.Plugin.UnifiedLogin.Implementation;

public class UserService : ServiceBase, IUserService
{
    private readonly ILogger _logger;
    private readonly INormeLorBaseService normeLorBaseService;

    public UserService(ILoggerFactory loggerFactory, INormeLorBaseService _normeLorBaseService)
    {
        this._logger = loggerFactory.CreateLogger<UserService>();
        normeLorBaseService = _normeLorBaseService;
    }

    /// <summary>
    /// 获取用户信息
    /// </summary>
    /// <param name="infoRequest"></param>
    /// <returns></returns>
    public async Task<ResultBaseTModel<UserInfoReqly>> GetUserInfoAsync(UserInfoRequest infoRequest)
    {
        // Created up front so the catch block has a result to fill; a successful call replaces it
        // with the service's own result.
        ResultBaseTModel<UserInfoReqly> result = new ResultBaseTModel<UserInfoReqly>();
        try
        {
            // The account goes into the query string, and the whole request object is also passed
            // to the call.
            string api = $"api/User/Info/?Account={infoRequest.Account}";
            result = await normeLorBaseService.HttpAsync<UserInfoReqly>(HttpMethodStatus.Query, api, infoRequest);
        }
        catch (Exception ex)
        {
            // Records the time, the serialized request and both the outer and inner exception
            // messages; Success keeps its default.
            result.Msg = $"HttpPost:{DateTime.Now} Url:GetUserInfo Post:{StringHelper.Serialize(infoRequest)} Exception: {ex.Message}  InnerException: {ex.InnerException?.Message}";
            _logger.LogError(result.Msg);
            return result;
        }
        return result;
    }



}
