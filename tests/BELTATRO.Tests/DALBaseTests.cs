/*
 * Builds commands through DALBase and inspects the resulting SqlParameter objects without
 * executing anything: one test covers null values, output direction, size and scale across several
 * AddSqlParameter overloads, the other a table-valued parameter.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Xunit;

namespace BELTATRO.Tests
{
    /// <summary>
    /// DALBase rules that hold without a server: how commands and parameters are built.
    /// </summary>
    public class DALBaseTests
    {
        [Fact]
        public void NullValuesAreSentAsDBNullAndOutputParametersKeepDirectionAndSize()
        {
            // Nothing here executes the command, so the test runs without a database server.
            var dal = new DALBase.DALBase();
            // No command type is passed, yet the command must come out as a stored procedure call,
            // which the first assertion checks.
            SqlCommand command = dal.GetSqlCommand("USP_Distribution_UpdateInventTrans");

            // Null arrives in three forms, a null int?, a null string with a size, and a null
            // value after two numeric arguments, and all three must reach the command as
            // DBNull.Value.
            dal.AddSqlParameter(command, "@customer_id", SqlDbType.Int, (int?)null);
            dal.AddSqlParameter(command, "@memo", SqlDbType.NVarChar, 1000, (string)null);
            // The output parameter starts with an empty string, but its Direction must stay Output
            // and its Size 50.
            dal.AddSqlParameter(command, "@o_sequence_number", SqlDbType.NVarChar, 50, "", ParameterDirection.Output);
            // The 4 given after 18 must land in the parameter's Scale.
            dal.AddSqlParameter(command, "@qty", SqlDbType.Decimal, 18, 4, null, ParameterDirection.Input);

            Assert.Equal(CommandType.StoredProcedure, command.CommandType);
            Assert.Equal(DBNull.Value, command.Parameters["@customer_id"].Value);
            Assert.Equal(DBNull.Value, command.Parameters["@memo"].Value);
            Assert.Equal(DBNull.Value, command.Parameters["@qty"].Value);
            Assert.Equal(ParameterDirection.Output, command.Parameters["@o_sequence_number"].Direction);
            Assert.Equal(50, command.Parameters["@o_sequence_number"].Size);
            Assert.Equal(4, command.Parameters["@qty"].Scale);
        }

        [Fact]
        public void TableValuedParameterCarriesItsTableType()
        {
            var dal = new DALBase.DALBase();
            // This call passes the command type explicitly, unlike the test above.
            SqlCommand command = dal.GetSqlCommand("USP_Distribution_GetSalesOrdersByFilter", CommandType.StoredProcedure);
            var codes = new DataTable();

            // With SqlDbType.Structured the string argument must become the parameter's TypeName,
            // and the DataTable must be passed through as the same object, which Assert.Same
            // checks.
            dal.AddSqlParameter(command, "@sales_type_filter", SqlDbType.Structured, "dbo.Codes", codes);

            SqlParameter parameter = command.Parameters["@sales_type_filter"];
            Assert.Equal("dbo.Codes", parameter.TypeName);
            Assert.Same(codes, parameter.Value);
        }
    }
}
