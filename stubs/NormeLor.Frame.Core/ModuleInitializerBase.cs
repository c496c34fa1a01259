// 替身(stand-in):宿主框架的模块初始化基类
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;

namespace NormeLor.Frame.Core.Modules;

/// <summary>
/// 模块初始化:宿主按优先级执行各注册动作
/// </summary>
public abstract class ModuleInitializerBase
{
    public abstract IEnumerable<KeyValuePair<int, Action<IServiceCollection>>> ConfigureServicesActionsByPriorities { get; }
}
