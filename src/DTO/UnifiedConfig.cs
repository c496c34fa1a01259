using NormeLor.Frame.Core.Common.Helper;
using System.Security.Cryptography;

namespace NormeLor.Service.Plugin.UnifiedLogin.DTO;


/// <summary>
/// 登录配置信息
/// </summary>
public class UnifiedConfig
{
    /// <summary>
    /// "是否跳过统一登录,<br/>
    /// ture直接登录系统<br/>
    /// false请求统一登录跳转网址"
    /// <para>config:IsAuthorize</para>
    /// </summary>
    public bool IsAuthorize { get; set; }

    /// <summary>
    /// "IsAuthorize=false才生效,<br/>
    /// 测试跳过统一登录的用户,各系统按用户账号与这个用户一致,<br/> 
    /// 在系统上登录登录到测试的账号上,<br/> 
    /// 方便在统一登录上测试系统功能"
    /// <para>config:UserCode</para>
    /// </summary>
    public string UserCode { get; set; }
    /// <summary>
    /// "IsAuthorize=false才生效,<br/>
    /// 统一登录获取用户姓名时,统一登录发送过来的姓名，<br/>
    /// 匹配成功之后将发送过来的姓名替换掉系统原来的姓名，<br/>
    /// 在各系统用到的用户姓名显示不会出错!"
    /// <para>config:UserName</para>
    /// </summary>
    public string UserName { get; set; }


    /// <summary>
    /// 统一登录网址,IsAuthorize=false才生效
    /// <para>config:UnifiedSite</para>
    /// </summary>
    public string UnifiedSite { get; set; } = "https://unifiedlogin.example/?loginCode={0}";

    /// <summary>
    /// 系统在统一登录注册的登录编号<br/>
    /// 也就是登录网址loginCode<br/>
    /// 如：(?loginCode=jxsdz)<br/>
    /// 那么该配置值为：jxsdz
    /// <para>config:WebSite</para>
    /// </summary>
    public string LoginCode { get; set; } = "jxsdz";

    /// <summary>
    /// 统一登录分配给系统用于解密统一登录网址获取到的解密字段“?code=”<br/>
    /// 后追加的用于解密统一登录网址上的授权码的密钥
    /// <para>config:Appsecret</para>
    /// <para>DES/AES(DecryptModel=DecryptDes 解密模式才生效)</para>
    /// <para>无默认值,未配置时不受理授权码</para>
    /// </summary>
    public string Appsecret { get; set; }


    /// <summary>
    /// 解密模式
    /// DecryptDes/DecryptOauth2-暂不支持
    /// </summary>
    public string DecryptModel { get; set; } = "DecryptDes";
}
