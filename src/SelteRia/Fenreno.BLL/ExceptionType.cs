namespace Fenreno.BLL
{
    /// <summary>
    /// 异常类别
    /// </summary>
    public enum ExceptionType
    {
        Deal
    }
}
