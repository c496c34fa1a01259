/*
 * Registers this module's two services at priority 20500. Both are transient, so every resolution
 * builds a new WebSiteService, which reads its configuration file again in its constructor.
 */
using Microsoft.Extensions.DependencyInjection;
using NormeLor.Frame.Core.Modules;
using NormeLor.Service.Plugin.UnifiedLogin.Implementation;
using System;
using System.Collections.Generic;

namespace NormeLor.Service.Plugin.UnifiedLogin;

public class ModuleInitializer : ModuleInitializerBase
{
    public override IEnumerable<KeyValuePair<int, Action<IServiceCollection>>> ConfigureServicesActionsByPriorities => new Dictionary<int, Action<IServiceCollection>>
    {
        { 20500, AddCoreServices }
    };

    private void AddCoreServices(IServiceCollection services)
    {
        services.AddTransient<IWebSiteService, WebSiteService>();
        services.AddTransient<IUserService, UserService>();
    }
}
