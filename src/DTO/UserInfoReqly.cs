/*
 * Describes the user record returned by the account lookup, adding name, account and mobile number
 * to the base result model.
 */
using NormeLor.Frame.Core.Common.Model;
using System.ComponentModel;

namespace NormeLor.Service.Plugin.UnifiedLogin.DTO;

public class UserInfoReqly:ResultBaseModel
{

    /// <summary>
    ///姓名
    /// </summary>
    [Description("姓名")]
    public string Name { get; set; }
    /// <summary>
    /// 账号
    /// </summary>
    [Description("帐号")]
    public string Account { get; set; }
    /// <summary>
    /// 手机号
    /// </summary>
    [Description("手机号")]
    public string Mobile { get; set; }
}
