/*
 * Holds the account used to look up a user's information.
 */
using System.ComponentModel;

namespace NormeLor.Service.Plugin.UnifiedLogin.DTO;

public class UserInfoRequest
{
    /// <summary>
    /// 账号
    /// </summary>
    [Description("帐号")]
    public string Account { get; set; }
}
