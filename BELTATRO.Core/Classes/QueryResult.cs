namespace BELTATRO.Core.Classes
{
    /// <summary>
    /// Outcome a procedure returns in its @o_result output parameter; 0 is success.
    /// </summary>
    public enum QueryResult
    {
        Success = 0
    }
}
