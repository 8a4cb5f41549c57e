// 거래 처리 구분
namespace BELTATRO.Core.Distribution.Models
{
    /// <summary>
    /// 거래 처리 구분: what a dialog opened with the "transaction" parameter is asked to do.
    /// None, the default, is what a caller gets that passes no value.
    /// </summary>
    public enum Transaction
    {
        None,
        Load
    }
}
