/*
 * Supports a client that loads Flash games. It decides whether a local copy needs downloading by
 * comparing its size with the server's Content-Length. It keeps an encrypted, append-only history
 * in Game.log and reads it back as a stack of unique entries whose files still exist. It also
 * queries the category and game tables through DbHelper. Every operation catches its own
 * exceptions and returns false, an empty stack or an empty table, so callers cannot tell a failure
 * from missing data.
 */
using System;
using System.Net;
using System.IO;
using System.Data.SqlClient;
using System.Data;
using System.Collections.Generic;

namespace DorvaRex.Common
{
    class FlashDownLoad
    {
        /// <summary>
        /// 日志加密密钥
        /// </summary>
        private static readonly string LogKey = "LOG_KEY_PLACEHOLDER";
        /// <summary>
        /// Flash游戏信息集合
        /// </summary>
        public static Dictionary<int, FlashInfo> DicFlashInfo = new Dictionary<int, FlashInfo>();
        /// <summary>
        /// 是否需要下载游戏，如果有本地游戏，省略该该游戏的下载步骤
        /// </summary>
        /// <param name="TempFlash"></param>
        /// <returns></returns>
        public static bool IsNeedDown(FlashInfo TempFlash)
        {

            // Returns true only when no local copy exists or the online sizes differ. When offline
            // with a local copy, or when any error occurs, it returns false.
            try
            {
                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + @"Data\" + TempFlash.FlashID + ".EvbeVex"))
                {
                    if (NetWork.IsConnectedInternet())
                    {
                        // Only the response headers are used, and Abort stops the transfer.
                        // ContentLength is -1 when the server sends no length, so the sizes then
                        // differ and a download is requested.
                        HttpWebRequest FlashRequest = (HttpWebRequest)WebRequest.Create(TempFlash.NetPath);
                        HttpWebResponse FlashReponse = (HttpWebResponse)FlashRequest.GetResponse();
                        bool SameLength = File.ReadAllBytes(AppDomain.CurrentDomain.BaseDirectory + @"Data\" + TempFlash.FlashID + ".EvbeVex").LongLength == FlashReponse.ContentLength;
                        FlashRequest.Abort();
                        FlashReponse.Close();
                        return !SameLength;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 加载游戏时写入游戏信息
        /// </summary>
        /// <param name="Title">游戏名称</param>
        /// <param name="FileName">目标文件</param>
        public static void SetGameLog(string Title, string FileName)
        {
            try
            {
                // Each entry is Title|FileName|LogKey encrypted to one Base64 line. GetGameLog
                // keeps only lines that split into exactly three fields, so a '|' inside Title or
                // FileName makes the entry unreadable.
                string Log = Bll.DesEncrypt(Title + "|" + FileName + "|" + LogKey);
                string FilePath = AppDomain.CurrentDomain.BaseDirectory + "Game.log";
                // Append mode creates Game.log if it is missing and otherwise adds to its end.
                StreamWriter Writer = new StreamWriter(FilePath, true, System.Text.Encoding.Default);
                Writer.WriteLine(Log);
                Writer.Flush();
                Writer.Close();
                Writer.Dispose();
            }
            catch { }
        }
        /// <summary>
        /// 在程序启动时读取上次游戏的游戏信息
        /// </summary>
        /// <returns></returns>
        public static Stack<string> GetGameLog()
        {
            // Pushing lines in file order leaves the later surviving entries on top, so popping
            // yields newer games first.
            Stack<string> Stack_Log = new Stack<string>();
            try
            {
                string FilePath = AppDomain.CurrentDomain.BaseDirectory + "Game.log";
                if (File.Exists(FilePath))
                {
                    StreamReader Reader = new StreamReader(FilePath);
                    while (!Reader.EndOfStream)
                    {
                        string Log = Reader.ReadLine().Trim();
                        if (Log.Length > 0)
                        {
                            string PlainLog;
                            // A line that fails Base64 decoding or decryption is skipped on its
                            // own without ending the read.
                            try { PlainLog = Bll.DesDecrypt(Log); }
                            catch { continue; }
                            string[] Info = PlainLog.Split('|');
                            if (Info.Length == 3)
                            {
                                // Duplicates are compared by full plaintext and only the first
                                // occurrence is pushed. For lines A, B, A the stack holds B on
                                // top, then A.
                                if (!Stack_Log.Contains(PlainLog))
                                {
                                    // Entries whose target file (Info[1]) no longer exists are
                                    // dropped.
                                    if (File.Exists(Info[1]))
                                        Stack_Log.Push(PlainLog);
                                }
                            }
                        }
                    }
                    Reader.Close();
                    Reader.Dispose();
                }
            }
            catch { }
            return Stack_Log;
        }
        /// <summary>
        /// 获得游戏类别
        /// </summary>
        /// <returns></returns>
        public static DataTable Fun_Dt_GetFlashType()
        {
            DataTable dt_Flash_Type = new DataTable();
            // When offline, or when the query fails, the result is an empty table with no columns.
            // The query uses a 10-second timeout and no parameters.
            if (NetWork.IsConnectedInternet())
                try
                {
                    dt_Flash_Type = DbHelper.GetDataTable(DbHelper.EvbeVexFlash_ConnectString, CommandType.Text, "SELECT [TypeID],[TypeName] FROM [Flash_Type]", 10, null);
                }
                catch { }
            return dt_Flash_Type;
        }
        /// <summary>
        /// 获得游戏列表
        /// </summary>
        /// <returns></returns>
        public static DataTable Fun_Dt_GetFlashList(int TypeID)
        {
            DataTable Flash_info = new DataTable();
            if (NetWork.IsConnectedInternet())
                try
                {
                    // Games are ordered by Hit in descending order, with TypeID bound as a
                    // parameter.
                    Flash_info = DbHelper.GetDataTable(DbHelper.EvbeVexFlash_ConnectString, CommandType.Text, @"SELECT [FlashID],[Title],[TypeID],[LinkUrl],[Introduce],[Operate]
                                     FROM [Flash_Lists] WHERE [TypeID]=@TypeID ORDER BY Hit DESC", 10, DbHelper.AddInParameter("@TypeID", TypeID));
                }
                catch { }
            return Flash_info;
        }

        /// <summary>
        /// Returns 0 for a missing file, so a missing file and an empty file give the same result.
        /// </summary>
        public static long FileLength(string LocalPath)
        {
            if (File.Exists(LocalPath))
            {
                return File.ReadAllBytes(LocalPath).Length;
            }
            else
                return 0;
        }

    }
}
