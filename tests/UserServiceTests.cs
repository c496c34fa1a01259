/*
 * Tests the plugin's user lookup through the example host's Build, so the plugin is loaded the way
 * the host loads it. One test sends the base-system HttpClient to the user API that
 * WebApplicationFactory starts in process; the other sends it to a local port where nothing is
 * expected to listen.
 */
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using NormeLor.Frame.Core.Common.Model;
using NormeLor.Service.Plugin.UnifiedLogin;
using NormeLor.Service.Plugin.UnifiedLogin.DTO;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Xunit;

namespace NormeLor.Service.Plugin.UnifiedLogin.Tests;

/// <summary>
/// 向基础系统(进程内的 stubs/UserApi)取用户信息
/// </summary>
public class UserServiceTests
{
    private static Task<ResultBaseTModel<UserInfoReqly>> GetUserInfo(HttpClient baseSystem, string account)
        => Examples.Host.Program.Build(baseSystem).GetRequiredService<IUserService>().GetUserInfoAsync(new UserInfoRequest { Account = account });

    [Fact]
    public async Task KnownAccountReturnsUser()
    {
        using WebApplicationFactory<Program> baseSystem = new WebApplicationFactory<Program>();
        ResultBaseTModel<UserInfoReqly> result = await GetUserInfo(baseSystem.CreateClient(), "zhangsan");
        Assert.True(result.Success);
        Assert.Equal(("张三", "13800000001"), (result.Data.Name, result.Data.Mobile));
    }

    [Fact]
    public async Task UnreachableBaseSystemGivesException()
    {
        // The lookup is expected to report the failed connection inside the result, with Success
        // false and the exception text in Msg, rather than throw.
        ResultBaseTModel<UserInfoReqly> result = await GetUserInfo(new HttpClient { BaseAddress = new Uri("http://localhost:1/") }, "zhangsan");
        Assert.False(result.Success);
        Assert.Contains("Exception: ", result.Msg);
    }
}
