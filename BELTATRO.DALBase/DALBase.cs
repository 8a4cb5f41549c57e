using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace BELTATRO.DALBase
{
    /// <summary>
    /// Base of every DAL: builds stored procedure commands and runs each on its own connection to the
    /// App.config connection string "BELTATRO". Opening the connection enlists it in the ambient
    /// TransactionScope when there is one, so a service's scope commits or rolls back all its calls.
    /// </summary>
    public class DALBase
    {
        #region 명령
        /// <summary>A command for the named stored procedure (or text when commandType says so).</summary>
        public SqlCommand GetSqlCommand(string commandText, CommandType commandType = CommandType.StoredProcedure)
        {
            return new SqlCommand(commandText) { CommandType = commandType };
        }
        #endregion

        #region 파라미터
        /// <summary>Adds an input parameter; a null value is sent as DBNull.Value.</summary>
        public SqlParameter AddSqlParameter(SqlCommand command, string name, SqlDbType type, object value)
        {
            return AddSqlParameter(command, name, type, value, ParameterDirection.Input);
        }

        public SqlParameter AddSqlParameter(SqlCommand command, string name, SqlDbType type, int size, object value)
        {
            return AddSqlParameter(command, name, type, size, value, ParameterDirection.Input);
        }

        public SqlParameter AddSqlParameter(SqlCommand command, string name, SqlDbType type, int size, object value, ParameterDirection direction)
        {
            SqlParameter parameter = AddSqlParameter(command, name, type, value, direction);
            parameter.Size = size;
            return parameter;
        }

        /// <summary>Table-valued parameter (SqlDbType.Structured) of the table type typeName, e.g. "dbo.Codes".</summary>
        public SqlParameter AddSqlParameter(SqlCommand command, string name, SqlDbType type, string typeName, object value, ParameterDirection direction = ParameterDirection.Input)
        {
            SqlParameter parameter = AddSqlParameter(command, name, type, value, direction);
            parameter.TypeName = typeName;
            return parameter;
        }

        public SqlParameter AddSqlParameter(SqlCommand command, string name, SqlDbType type, byte precision, byte scale, object value, ParameterDirection direction)
        {
            SqlParameter parameter = AddSqlParameter(command, name, type, value, direction);
            parameter.Precision = precision;
            parameter.Scale = scale;
            return parameter;
        }

        private SqlParameter AddSqlParameter(SqlCommand command, string name, SqlDbType type, object value, ParameterDirection direction)
        {
            SqlParameter parameter = command.Parameters.Add(name, type);
            parameter.Value = value ?? DBNull.Value;
            parameter.Direction = direction;
            return parameter;
        }
        #endregion

        #region 실행
        public DataSet ExecuteDataSet(SqlCommand command)
        {
            return ExecuteDataSet(command, new string[0]);
        }

        /// <summary>Fills a DataSet; the i-th result table is named tableNames[i] when given, else Table, Table1, ...</summary>
        public DataSet ExecuteDataSet(SqlCommand command, string[] tableNames)
        {
            DataSet dataSet = new DataSet();
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            {
                command.Connection = connection;
                new SqlDataAdapter(command).Fill(dataSet);
            }
            for (int i = 0; i < tableNames.Length && i < dataSet.Tables.Count; i++)
                dataSet.Tables[i].TableName = tableNames[i];
            return dataSet;
        }

        /// <summary>Runs the command; output parameters hold their values afterwards.</summary>
        public int ExecuteNonQuery(SqlCommand command)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            {
                command.Connection = connection;
                connection.Open();
                return command.ExecuteNonQuery();
            }
        }

        private static string ConnectionString
        {
            get { return ConfigurationManager.ConnectionStrings["BELTATRO"].ConnectionString; }
        }
        #endregion
    }
}
