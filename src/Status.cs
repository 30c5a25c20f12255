/// <summary>
/// Outcome code for a request, ranging from success to the various failure kinds.
/// </summary>
public enum Status
{
    Success,            //成功
    Failed,             //失败
    Unallowed,          //条件不满足
    WebError,           //网络出错
    OtherError,         //其他错误
};
