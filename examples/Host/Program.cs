// 示例宿主:做宿主框架的那一份(注册宿主提供的服务、按优先级执行插件注册),再逐行执行标准输入的命令
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using NormeLor.Frame.Core.Common.Helper;
using NormeLor.Service.Plugin.Caches;
using NormeLor.Service.Plugin.Interface;
using NormeLor.Service.Plugin.UnifiedLogin;
using NormeLor.Service.Plugin.UnifiedLogin.DTO;
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace NormeLor.Examples.Host;

/// <summary>
/// 示例宿主
/// </summary>
public static class Program
{
    /// <summary>
    /// 像宿主一样加载插件,baseSystem 指向基础系统
    /// </summary>
    public static ServiceProvider Build(HttpClient baseSystem)
    {
        ServiceCollection services = new ServiceCollection();
        services.AddLogging(logging => logging.AddConsole());
        // Registered as a singleton, so one cache lives as long as the provider built here and is
        // shared by every command in Main; each Build call starts with a new one.
        services.AddSingleton<IRedisCachesService, RedisCachesService>();
        // This one instance, and with it the caller's HttpClient and its BaseAddress, is given to
        // every consumer.
        services.AddSingleton<INormeLorBaseService>(new NormeLorBaseService(baseSystem));
        // Plugin actions run in ascending key order, and equal keys keep their listed order. They
        // run after the host's own registrations, so a plugin that registers one of those
        // interfaces again is the one GetRequiredService returns.
        foreach (var action in new ModuleInitializer().ConfigureServicesActionsByPriorities.OrderBy(action => action.Key)) { action.Value(services); }
        return services.BuildServiceProvider();
    }

    /// <summary>
    /// 命令:url / login CODE / user ACCOUNT;参数一为基础系统地址
    /// </summary>
    public static async Task Main(string[] args)
    {
        using ServiceProvider provider = Build(new HttpClient { BaseAddress = new Uri(args.Length > 0 ? args[0] : "http://localhost:5080/") });
        string line;
        // Reads until the end of input, where ReadLine returns null.
        while ((line = Console.ReadLine()) != null)
        {
            // Splits at the first space only: for "user  zhang san" the command is "user" and the
            // trimmed argument is "zhang san". An empty line gives one empty word, which falls to
            // the usage text.
            string[] words = line.Trim().Split(' ', 2);
            string argument = words.Length > 1 ? words[1].Trim() : "";
            // Any exception from a command is printed as its message, and the loop goes on to the
            // next line.
            try
            {
                object result = words[0] switch
                {
                    "url" => provider.GetRequiredService<IWebSiteService>().WebAuthorizeUrl(),
                    "login" => await provider.GetRequiredService<IWebSiteService>().WebDecryptAuthorizeAsync(argument),
                    "user" => await provider.GetRequiredService<IUserService>().GetUserInfoAsync(new UserInfoRequest { Account = argument }),
                    _ => "url | login CODE | user ACCOUNT"
                };
                // Every result is printed as JSON, the usage string included, so the usage string
                // appears in quotes.
                Console.WriteLine(StringHelper.Serialize(result));
            }
            catch (Exception ex) { Console.WriteLine(ex.Message); }
        }
    }
}
