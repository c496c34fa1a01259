// 替身(stand-in):宿主框架的返回结果模型
namespace NormeLor.Frame.Core.Common.Model;

/// <summary>
/// 返回结果
/// </summary>
public class ResultBaseModel
{
    public bool Success { get; set; }
    public string Code { get; set; }
    public string Msg { get; set; }
}

/// <summary>
/// 带数据的返回结果
/// </summary>
public class ResultBaseTModel<T> : ResultBaseModel
{
    public T Data { get; set; }
}
