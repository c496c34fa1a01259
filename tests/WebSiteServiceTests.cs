/*
 * Tests the web login service by rewriting config/UnifiedLogin.json, loading the plugin through
 * the example host's Build, and checking the authorize URL and the result of decrypting a login
 * code. MakeCode builds a code in a form these tests expect the service to accept. The user info
 * is signed with SHA-1 over its JSON plus a secret. Then that JSON, now holding the sign, is
 * AES-ECB encrypted under the secret zero-padded to 24 bytes and Base64 encoded. Refusals come
 * back as a result with Success false and the reason in code_verifier, not as exceptions.
 */
using Microsoft.Extensions.DependencyInjection;
using NormeLor.Frame.Core.Common.Helper;
using NormeLor.Service.Plugin.UnifiedLogin;
using NormeLor.Service.Plugin.UnifiedLogin.DTO;
using System;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace NormeLor.Service.Plugin.UnifiedLogin.Tests;

/// <summary>
/// 登录网址与授权码登录;各测试改写输出目录中的 config/UnifiedLogin.json,故同在一类
/// </summary>
public class WebSiteServiceTests
{
    private static readonly string ConfigPath = Path.Combine(AppContext.BaseDirectory, "config/UnifiedLogin.json");

    /// <summary>
    /// 写入配置,再像宿主一样加载插件
    /// </summary>
    private static IWebSiteService Load(bool isAuthorize = false, string decryptModel = "DecryptDes")
    {
        // Appsecret matches the key and the default sign secret of MakeCode. UnifiedSite keeps a
        // {0} slot, which the first test expects to be filled with that secret.
        File.WriteAllText(ConfigPath, StringHelper.Serialize(new UnifiedConfig { IsAuthorize = isAuthorize, DecryptModel = decryptModel, UserCode = "admin", Appsecret = "jxsdz", UnifiedSite = "https://unifiedlogin.example/?loginCode={0}" }));
        return Loaded();
    }

    /// <summary>
    /// 像宿主一样加载插件
    /// </summary>
    private static IWebSiteService Loaded() => Examples.Host.Program.Build(new HttpClient()).GetRequiredService<IWebSiteService>();

    /// <summary>
    /// 按 README 统一登录方生成授权码:签名、AES(24 字节密钥)、Base64
    /// </summary>
    private static string MakeCode(DateTime time, string signSecret = "jxsdz")
    {
        UnifiedUserInfo info = new UnifiedUserInfo { Success = true, user_id = "zhangsan", name = "张三", Time = time.ToString("yyyy-MM-dd HH:mm:ss") };
        // The sign is computed before Sign is assigned, so it covers the JSON written with Sign
        // still unset.
        info.Sign = SafeSecurityHelper.Sha1(StringHelper.Serialize(info) + signSecret);
        // "jxsdz" is five UTF-8 bytes, so the other 19 key bytes stay zero. The result is a
        // 24-byte AES-192 key.
        byte[] key = new byte[24];
        Encoding.UTF8.GetBytes("jxsdz").CopyTo(key, 0);
        using Aes aes = Aes.Create();
        aes.Key = key;
        // Encrypts the JSON after Sign is set, so the code carries the sign.
        return Convert.ToBase64String(aes.EncryptEcb(Encoding.UTF8.GetBytes(StringHelper.Serialize(info)), PaddingMode.PKCS7));
    }

    [Fact]
    public void AuthorizeUrlFollowsConfig()
    {
        Assert.Equal("https://unifiedlogin.example/?loginCode=jxsdz", Load().WebAuthorizeUrl().Code);
        // In debug mode the URL points at the plugin's own login route rather than at UnifiedSite.
        Assert.Equal("UnifiedLogin/login/?code=jxsdz", Load(isAuthorize: true).WebAuthorizeUrl().Code);
        File.Delete(ConfigPath);
        // With the file deleted, the URL written by the earlier Load is still expected.
        Assert.Equal("https://unifiedlogin.example/?loginCode=jxsdz", Loaded().WebAuthorizeUrl().Code);
    }

    [Fact]
    public async Task GoodCodeLogsInOnce()
    {
        IWebSiteService service = Load();
        // A Time five minutes ahead is accepted, while one in the past is refused as expired in
        // BadLoginsAreRefused.
        string code = MakeCode(DateTime.Now.AddMinutes(5));
        UnifiedUserInfo user = await service.WebDecryptAuthorizeAsync(code);
        Assert.True(user.Success);
        Assert.Equal(("zhangsan", "张三"), (user.user_id, user.name));
        // The second call goes to the same service and provider, so it sees the first use of the
        // code and refuses it.
        Assert.Equal("Code已经登录过,不能重复登录!", (await service.WebDecryptAuthorizeAsync(code)).code_verifier);
    }

    [Fact]
    public async Task NoSecretRefusesCodes()
    {
        File.Delete(ConfigPath);
        UnifiedUserInfo user = await Loaded().WebDecryptAuthorizeAsync(MakeCode(DateTime.Now.AddMinutes(5)));
        Assert.Equal("Config报错!", user.code_verifier);
    }

    [Fact]
    public async Task DebugModeLogsInUserCode()
    {
        // In debug mode any code is accepted and logs in the configured UserCode.
        UnifiedUserInfo user = await Load(isAuthorize: true).WebDecryptAuthorizeAsync("any");
        Assert.True(user.Success);
        Assert.Equal(("admin", "调试模式"), (user.user_id, user.name));
    }

    [Theory]
    [InlineData("past", "DecryptDes", "授权已过期")]
    [InlineData("wrongSign", "DecryptDes", "解码失败")]
    [InlineData("", "DecryptDes", "Config报错!")]
    [InlineData("any", "DecryptOauth2", "DecryptOauth2模式")]
    public async Task BadLoginsAreRefused(string code, string decryptModel, string answer)
    {
        // Only "past" and "wrongSign" are replaced by real codes. "" and "any" are passed through
        // as they are.
        code = code switch
        {
            "past" => MakeCode(DateTime.Now.AddMinutes(-1)),
            "wrongSign" => MakeCode(DateTime.Now.AddMinutes(5), signSecret: "other"),
            _ => code
        };
        UnifiedUserInfo user = await Load(decryptModel: decryptModel).WebDecryptAuthorizeAsync(code);
        Assert.False(user.Success);
        Assert.Equal(answer, user.code_verifier);
    }
}
