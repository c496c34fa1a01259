/*
 * Builds the login address and turns an encrypted login code into user data, using settings read
 * once in the constructor from config/UnifiedLogin.json. With IsAuthorize set, decoding returns a
 * debug user. Otherwise it decrypts the code, checks its signature, rejects expired data, and uses
 * a cache hash keyed by the signature to refuse a code seen before.
 */
using NormeLor.Frame.Core;
using NormeLor.Frame.Core.Common.Extensions;
using NormeLor.Frame.Core.Common.Helper;
using NormeLor.Frame.Core.Common.Model;
using NormeLor.Frame.Core.Services;
using NormeLor.Service.Plugin.Caches;
using NormeLor.Service.Plugin.UnifiedLogin.DTO;
using Microsoft.Extensions.Logging;
using System;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace NormeLor.Service.Plugin.UnifiedLogin.Implementation;

public class WebSiteService : ServiceBase, IWebSiteService
{
    private readonly IRedisCachesService redisCachesService;
    private readonly ILogger _logger;
    private readonly UnifiedConfig Config;
    /// <summary>
    /// 保存授权码的缓存Key
    /// </summary>
    private readonly string CacheKey = "DecryptAuthorize";

    public WebSiteService(ILoggerFactory loggerFactory, IRedisCachesService _redisCachesService)
    {
        redisCachesService = _redisCachesService;
        this._logger = loggerFactory.CreateLogger<WebSiteService>();
        Config = ReadConfig();
    }

    /// <summary>
    /// 读取配置
    /// </summary>
    /// <returns></returns>
    public UnifiedConfig ReadConfig()
    {
        // Config is still null when the constructor calls this, so the file is read then; later
        // calls return the stored settings.
        if (Config == null)
        {
            string configpath = "config/UnifiedLogin.json";
            ConfigHelper configHelper = new ConfigHelper();
            UnifiedConfig config = new UnifiedConfig();
            try { config = configHelper.Reader<UnifiedConfig>(configpath); }
            catch (Exception ex) { _logger.LogError(ex, "读取配置 {configpath} 失败,使用默认配置", configpath); }
            // If Reader throws, the defaults are returned; if it returns null, Config stays null
            // and both public methods report failure.
            return config;
        }
        else { return Config; }
    }

    /// <summary>
    /// 获取登录Url
    /// </summary>
    /// <returns></returns>
    public ResultBaseModel WebAuthorizeUrl()
    {
        ResultBaseModel result = new ResultBaseModel();
        if (Config != null)
        {
            result.Success = true;
            // With IsAuthorize set, the address points to this system's own login path; otherwise
            // LoginCode fills the {0} in UnifiedSite, so the defaults give loginCode=jxsdz.
            if (Config.IsAuthorize) { result.Code = "UnifiedLogin/login/?code=" + Config.LoginCode; }
            else { result.Code = string.Format(Config.UnifiedSite, Config.LoginCode); }
        }
        return result;
    }


    /// <summary>
    /// 以AES方式解密授权码
    /// </summary>
    /// <param name="Code"></param>
    /// <returns></returns>
    public async virtual Task<UnifiedUserInfo> WebDecryptAuthorizeAsync(string Code)
    {
        // code_verifier starts as error text, so any path that sets no result returns it with
        // Success false.
        UnifiedUserInfo result = new UnifiedUserInfo { code_verifier = "Config报错!" };
        string Sign = string.Empty;
        if (Config != null && !string.IsNullOrEmpty(Code))
        {
            if (Config.IsAuthorize)
            {
                result.Success = true;
                // The debug time lies two minutes ahead, so it passes the expiry check below.
                result.Time = DateTime.Now.AddMinutes(2).ToString("yyyy-MM-dd HH:mm:ss");
                result.user_id = Config.UserCode;
                result.name = "调试模式";
            }
            else
            {
                if (Config.DecryptModel != "DecryptDes") { result.code_verifier = Config.DecryptModel + "模式"; }
                else if (!string.IsNullOrEmpty(Config.Appsecret))
                {
                    //解密
                    UnifiedUserInfo? userinfo = StringHelper.Deserialize<UnifiedUserInfo>(SafeSecurityHelper.DecryptAes(SafeSecurityHelper.FromBase64(Code), Config.Appsecret, 24));
                    if (userinfo != null)
                    {
                        // The expected signature is SHA-1 of the object re-serialized with Sign
                        // emptied, plus Appsecret, so the sender must have hashed the same JSON.
                        string cSign = userinfo.Sign;
                        userinfo.Sign = "";
                        string sjson = StringHelper.Serialize(userinfo);
                        Sign = SafeSecurityHelper.Sha1(sjson + Config.Appsecret);
                        // Only a matching signature makes the decoded object the result; its own
                        // Success and Time then drive the checks below.
                        if (Sign != null && cSign != null && CryptographicOperations.FixedTimeEquals(Encoding.UTF8.GetBytes(Sign), Encoding.UTF8.GetBytes(cSign))) { result = userinfo; }
                        else { result.code_verifier = "解码失败"; }
                    }
                }
            }
        }
        //缓存Key
        if (result.Success)
        {
            // A past Time counts as expired, and so does the fallback of a day ago if Time cannot
            // be converted.
            if (result.Time.To<DateTime>(DateTime.Now.AddDays(-1)) <= DateTime.Now) { result = new UnifiedUserInfo(); result.code_verifier = "授权已过期"; }
            //存在Code(授权码) 以Sha1(解码后的数据对象，Json型态,appsecret);调试模式不限单次使用
            else if (!Config.IsAuthorize)
            {
                // Sign is the hash computed above; a stored value above zero means the code was
                // already used, otherwise it is stored as 1.
                if (await redisCachesService.HashMinutehGetAsync<int>(CacheKey, Sign, 0) > 0) { result = new UnifiedUserInfo(); result.code_verifier = "Code已经登录过,不能重复登录!"; }
                else { await redisCachesService.HashMinutehAddAsync(CacheKey, Sign, 1, 10, true); }
            }
        }
        return result;
    }

}
