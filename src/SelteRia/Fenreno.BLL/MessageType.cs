/*
 * Lists message categories, several of which differ only in spelling or case (Info, INFO,
 * Information); each is a distinct enum value.
 */
namespace Fenreno.BLL
{
    /// <summary>
    /// 提示信息类别
    /// </summary>
    public enum MessageType
    {
        Normal,
        Info,
        INFO,
        Information,
        INFORMATION,
        Infomation,
        Notice,
        Notify,
        Tips,
        MessageBox,
        PAGE,
        Success,
        Attention,
        Alert,
        Alarm,
        Warn,
        Warning,
        WARNING,
        Waring,
        WarningBox,
        ValidateInput,
        Debug,
        E_MES02,
        E_MES05,
        Error,
        ERROR,
        Exception,
        DBError,
        FAIL,
        Failure,
        OperationFailed
    }
}
