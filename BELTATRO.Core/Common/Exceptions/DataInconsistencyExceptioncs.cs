using System;

namespace BELTATRO.Core.Common.Exceptions
{
    /// <summary>
    /// Thrown inside a transaction when the database refuses a step (e.g. no stock for a line), so
    /// that the whole transaction rolls back.
    /// </summary>
    public class DataInconsistencyExceptioncs : Exception
    {
    }
}
