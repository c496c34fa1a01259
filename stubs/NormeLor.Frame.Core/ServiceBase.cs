// 替身(stand-in):宿主框架的服务基类
namespace NormeLor.Frame.Core.Services;

/// <summary>
/// 服务基类
/// </summary>
public abstract class ServiceBase
{
}
