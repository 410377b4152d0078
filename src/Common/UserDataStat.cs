/*
 * Writes usage counters through stored procedures: one call logs a program start under today's
 * date, the other records a click for a game ID. Both swallow every exception, so a failed write
 * never reaches the caller.
 */
using System;
using System.Data.SqlClient;
using System.Data;

namespace DorvaRex.Common
{
    class UserDataStat
    {
        public static void SoftStartStat()
        {
            try
            {
                // Formatting then reparsing the date strips the time, giving midnight of today.
                SqlParameter[] param = new SqlParameter[]
                {
                    new SqlParameter("@InsertTime", Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"))),
                    new SqlParameter("@Indentity", 1)
                };
                DbHelper.ExecuteNonQuery(DbHelper.EvbeVexFlash_ConnectString, CommandType.StoredProcedure, "sp_SoftStartStat", param);
            }
            catch { }
        }

        public static void UserPlayFlashClick(int FlashID)
        {
            try
            {
                SqlParameter[] param = new SqlParameter[]
                {
                    new SqlParameter("@FlashID", FlashID)
                };
                DbHelper.ExecuteNonQuery(DbHelper.EvbeVexFlash_ConnectString, CommandType.StoredProcedure, "sp_UpdateFlashHit", param);
            }
            catch { }
        }
    }
}
