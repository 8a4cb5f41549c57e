using System;

namespace BELTATRO.Core.Common.Services
{
    /// <summary>
    /// Base of the services: helpers for reading result rows.
    /// </summary>
    public class ServiceBase
    {
        /// <summary>
        /// A column value read through the untyped indexer as a double; null or DBNull give 0.
        /// </summary>
        protected double getDouble(object value)
        {
            return value == null || value == DBNull.Value ? 0 : Convert.ToDouble(value);
        }
    }
}
