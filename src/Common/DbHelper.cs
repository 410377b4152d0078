/*
 * Wraps SQL Server access in static helpers that open a new connection for each command. The
 * overloads form a chain: the versions without a command type fix CommandType.Text, the versions
 * without a timeout supply 60 seconds, and only the timeout overloads do the work. Those overloads
 * attach parameters through AttachParameters, run the command and then clear the command's
 * parameter collection. The factory methods build input and output SqlParameter objects for
 * callers to pass in. The connection string field is read from application settings when the class
 * is first used.
 */
using System;
using System.Data;
using System.Data.SqlClient;
namespace DorvaRex.Common
{
    /// <summary>
    /// 数据库访问类
    /// </summary>
    class DbHelper
    {
        /// <summary>
        /// EvbeVexFlash 数据库连接字符串
        /// </summary>
        public static readonly string EvbeVexFlash_ConnectString = DorvaRex.Properties.Settings.Default.EvbeVexFlash_ConnectString;

        #region -- public static DataTable GetDataTable(string ConnectionString, string cmdText, params SqlParameter[] Parameters) -- 获得数据表
        public static DataTable GetDataTable(string ConnectionString, string cmdText, params SqlParameter[] Parameters)
        {
            return GetDataTable(ConnectionString, CommandType.Text, cmdText, Parameters);
        }
        #endregion

        #region -- public static SqlDataReader GetDataReader(string ConnectionString, string cmdText, params SqlParameter[] Parameters) -- 获得数据流
        /// <summary>
        /// Returns an open reader whose connection stays open until the caller closes the reader.
        /// </summary>
        public static SqlDataReader GetDataReader(string ConnectionString, string cmdText, params SqlParameter[] Parameters)
        {
            return GetDataReader(ConnectionString, CommandType.Text, cmdText, Parameters);
        }
        #endregion

        #region -- public static int ExecuteNonQuery(string ConnectionString, string cmdText, params SqlParameter[] Parameters) -- 执行命令
        public static int ExecuteNonQuery(string ConnectionString, string cmdText, params SqlParameter[] Parameters)
        {
            return ExecuteNonQuery(ConnectionString, CommandType.Text, cmdText, Parameters);
        }
        #endregion

        #region -- public static object ExecuteScalar(string ConnectionString, string cmdText, params SqlParameter[] Parameters)  -- 获得单一数据
        public static object ExecuteScalar(string ConnectionString, string cmdText, params SqlParameter[] Parameters)
        {
            return ExecuteScalar(ConnectionString, CommandType.Text, cmdText, Parameters);
        }
        #endregion

        #region -- public static DataTable GetDataTable(string ConnectionString, CommandType cmdType, string cmdText, params SqlParameter[] Parameters) -- 获得数据表
        public static DataTable GetDataTable(string ConnectionString, CommandType cmdType, string cmdText, params SqlParameter[] Parameters)
        {
            // CommandTimeout is measured in seconds, so 60 here means one minute.
            return GetDataTable(ConnectionString, cmdType, cmdText, 60, Parameters);
        }
        #endregion

        #region -- public static DataTable GetDataTable(string ConnectionString, CommandType cmdType, string cmdText, int timeOut, params SqlParameter[] Parameters) -- 获得数据表
        /// <summary>
        /// Because the connection is opened before Fill, the adapter leaves it open afterwards. The
        /// using block disposes it even if Fill throws.
        /// </summary>
        public static DataTable GetDataTable(string ConnectionString, CommandType cmdType, string cmdText, int timeOut, params SqlParameter[] Parameters)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand(cmdText, conn);
                cmd.CommandType = cmdType;
                cmd.CommandTimeout = timeOut;
                AttachParameters(cmd, Parameters);
                SqlDataAdapter adapter = new SqlDataAdapter(cmd);
                DataTable table = new DataTable();
                conn.Open();
                adapter.Fill(table);
                // Detaches the caller's SqlParameter objects from this command. A parameter can
                // belong to only one collection at a time, so clearing lets the same objects be
                // added to another command later.
                if (Parameters != null)
                {
                    cmd.Parameters.Clear();
                }
                conn.Close();
                return table;
            }
        }
        #endregion

        #region -- public static SqlDataReader GetDataReader(string ConnectionString, CommandType cmdType, string cmdText, params SqlParameter[] Parameters) -- 获得数据流
        public static SqlDataReader GetDataReader(string ConnectionString, CommandType cmdType, string cmdText, params SqlParameter[] Parameters)
        {
            return GetDataReader(ConnectionString, cmdType, cmdText, 60, Parameters);
        }
        #endregion

        #region -- public static SqlDataReader GetDataReader(string ConnectionString, CommandType cmdType, string cmdText, int timeOut, params SqlParameter[] Parameters) -- 获得数据流
        /// <summary>
        /// The connection is not in a using block because the reader outlives this method.
        /// CommandBehavior.CloseConnection closes the connection when the caller closes or disposes
        /// the reader.
        /// </summary>
        public static SqlDataReader GetDataReader(string ConnectionString, CommandType cmdType, string cmdText, int timeOut, params SqlParameter[] Parameters)
        {
            SqlConnection conn = new SqlConnection(ConnectionString);
            SqlCommand cmd = new SqlCommand(cmdText, conn);
            cmd.CommandType = cmdType;
            cmd.CommandTimeout = timeOut;
            AttachParameters(cmd, Parameters);
            try
            {
                conn.Open();
                SqlDataReader reader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                if (Parameters != null)
                {
                    cmd.Parameters.Clear();
                }
                return reader;
            }
            catch (Exception ex)
            {
                // If opening or executing fails, no reader exists to close the connection, so it
                // is closed here before the exception goes on to the caller.
                conn.Close();
                throw ex;
            }
        }
        #endregion

        #region -- public static int ExecuteNonQuery(string ConnectionString, CommandType cmdType, string cmdText, params SqlParameter[] Parameters) -- 执行命令
        public static int ExecuteNonQuery(string ConnectionString, CommandType cmdType, string cmdText, params SqlParameter[] Parameters)
        {
            return ExecuteNonQuery(ConnectionString, cmdType, cmdText, 60, Parameters);
        }
        #endregion

        #region -- public static int ExecuteNonQuery(string ConnectionString, CommandType cmdType, string cmdText, int timeOut, params SqlParameter[] Parameters) -- 执行命令
        /// <summary>
        /// Returns the number of rows affected, or -1 for statements that are not INSERT, UPDATE or
        /// DELETE.
        /// </summary>
        public static int ExecuteNonQuery(string ConnectionString, CommandType cmdType, string cmdText, int timeOut, params SqlParameter[] Parameters)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand(cmdText, conn);
                cmd.CommandType = cmdType;
                AttachParameters(cmd, Parameters);
                conn.Open();
                // The timeout only has to be set before execution, so setting it after Open still
                // takes effect.
                cmd.CommandTimeout = timeOut;
                int returnValue = cmd.ExecuteNonQuery();
                if (Parameters != null)
                {
                    cmd.Parameters.Clear();
                }
                conn.Close();
                return returnValue;
            }
        }
        #endregion

        #region -- public static object ExecuteScalar(string ConnectionString, CommandType cmdType, string cmdText, params SqlParameter[] Parameters) -- 获得单一数据
        public static object ExecuteScalar(string ConnectionString, CommandType cmdType, string cmdText, params SqlParameter[] Parameters)
        {
            return ExecuteScalar(ConnectionString, cmdType, cmdText, 60, Parameters);
        }
        #endregion

        #region -- public static object ExecuteScalar(string ConnectionString, CommandType cmdType, string cmdText, int timeOut, params SqlParameter[] Parameters) -- 获得单一数据
        /// <summary>
        /// Returns the first column of the first row: null when there are no rows, DBNull.Value
        /// when that value is SQL NULL.
        /// </summary>
        public static object ExecuteScalar(string ConnectionString, CommandType cmdType, string cmdText, int timeOut, params SqlParameter[] Parameters)
        {
            using (SqlConnection cnn = new SqlConnection(ConnectionString))
            {
                SqlCommand cmd = new SqlCommand(cmdText, cnn);
                cmd.CommandType = cmdType;
                AttachParameters(cmd, Parameters);
                cnn.Open();
                cmd.CommandTimeout = timeOut;
                object returnValue = cmd.ExecuteScalar();
                if (Parameters != null)
                {
                    cmd.Parameters.Clear();
                }
                cnn.Close();
                return returnValue;
            }
        }
        #endregion

        #region -- public static SqlParameter AddInParameter(string paramName, object value) -- 创建输入参数
        /// <summary>
        /// The SQL type is inferred from the CLR type of value. FlashDownLoad uses this to bind an
        /// int TypeID.
        /// </summary>
        public static SqlParameter AddInParameter(string paramName, object value)
        {
            return new SqlParameter(paramName, value);
        }
        #endregion

        #region -- public static SqlParameter AddInParameter(string paramName, SqlDbType dbType, int size, object value) -- 创建输入参数
        public static SqlParameter AddInParameter(string paramName, SqlDbType dbType, int size, object value)
        {
            SqlParameter returnValue;
            // A size of 0 or less uses the constructor without a length, for fixed-size types.
            if (size > 0)
                returnValue = new SqlParameter(paramName, dbType, size);
            else
                returnValue = new SqlParameter(paramName, dbType);
            returnValue.Value = value;
            return returnValue;
        }
        #endregion

        #region -- public static SqlParameter AddOutParameter(string paramName, SqlDbType dbType, int size) -- 创建输出参数
        /// <summary>
        /// After execution the caller reads the result from the Value of the same object it kept,
        /// since the object itself is added to the command.
        /// </summary>
        public static SqlParameter AddOutParameter(string paramName, SqlDbType dbType, int size)
        {
            SqlParameter returnValue;
            if (size > 0)
                returnValue = new SqlParameter(paramName, dbType, size);
            else
                returnValue = new SqlParameter(paramName, dbType);
            returnValue.Direction = ParameterDirection.Output;
            return returnValue;
        }
        #endregion

        #region -- Private Section --
        #region -- private static void AttachParameters(SqlConmand cmd, SqlParameter[] Parameters) -- 组装
        /// <summary>
        /// A null array, as FlashDownLoad passes for queries without parameters, attaches nothing.
        /// </summary>
        private static void AttachParameters(SqlCommand cmd, SqlParameter[] Parameters)
        {
            if (Parameters != null)
            {
                foreach (SqlParameter param in Parameters)
                {
                    // A parameter whose Value is null is not sent at all, so Input parameters get
                    // DBNull.Value to send SQL NULL instead. Output parameters are left as they
                    // are.
                    if (param.Direction == ParameterDirection.Input && param.Value == null)
                        param.Value = System.DBNull.Value;
                    cmd.Parameters.Add(param);
                }
            }
        }
        #endregion
        #endregion
    }
}
