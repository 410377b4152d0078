using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace DorvaRex.Tests
{
    /// <summary>
    /// Starts the stand-ins the jobs talk to: the SQL Server stand-in on 127.0.0.1:1433 with the
    /// shipped schema and sample data, and the game web site stand-in on port 80.
    /// </summary>
    public sealed class StandIns : IDisposable
    {
        public static readonly string BaseDir = ProgramBase();
        public static readonly string RepoRoot = FindRoot();
        public readonly string WebRoot = Path.Combine(Path.GetTempPath(), "dorvarex-web-" + Process.GetCurrentProcess().Id);
        private Process Database;
        private readonly Process Web;

        public StandIns()
        {
            Directory.CreateDirectory(Path.Combine(WebRoot, "games"));
            foreach (string game in Directory.GetFiles(Path.Combine(RepoRoot, "stubs", "web", "www", "games")))
                File.Copy(game, Path.Combine(WebRoot, "games", Path.GetFileName(game)), true);
            Web = Python(Path.Combine("stubs", "web", "server.py"), "--port 80 --root \"" + WebRoot + "\"", 80);
            StartDatabase();
        }

        public void StartDatabase()
        {
            System.Data.SqlClient.SqlConnection.ClearAllPools();
            Database = Python(Path.Combine("stubs", "sqlserver", "tds_server.py"), "src/Database/FlashDb.sql stubs/sqlserver/sample.sql", 1433);
        }

        public void StopDatabase()
        {
            Database.Kill();
            Database.WaitForExit();
        }

        public void Dispose()
        {
            StopDatabase();
            Web.Kill();
            Directory.Delete(WebRoot, true);
        }

        private static bool Listening(int port)
        {
            try { using (new TcpClient("127.0.0.1", port)) return true; }
            catch (SocketException) { return false; }
        }

        private static Process Python(string script, string args, int port)
        {
            if (Listening(port))
                throw new InvalidOperationException("port " + port + " is taken: stop what listens there first");
            ProcessStartInfo info = new ProcessStartInfo("python3", "\"" + Path.Combine(RepoRoot, script) + "\" " + args);
            info.WorkingDirectory = RepoRoot;
            info.UseShellExecute = false;
            Process p = Process.Start(info);
            for (int i = 0; i < 100; i++)
            {
                if (Listening(port)) return p;
                Thread.Sleep(100);
            }
            throw new InvalidOperationException(script + " did not start on port " + port);
        }

        /// <summary>
        /// The program builds its paths as base directory + name; a program's own base directory
        /// ends in a separator, the test domain's (under Mono) does not, so it is given one.
        /// </summary>
        private static string ProgramBase()
        {
            AppDomainSetup setup = (AppDomainSetup)typeof(AppDomain).GetMethod("getSetup", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(AppDomain.CurrentDomain, null);
            if (!setup.ApplicationBase.EndsWith(Path.DirectorySeparatorChar.ToString()))
                setup.ApplicationBase += Path.DirectorySeparatorChar;
            return AppDomain.CurrentDomain.BaseDirectory;
        }

        private static string FindRoot()
        {
            string dir = BaseDir;
            while (!File.Exists(Path.Combine(dir, "DorvaRex.csproj")))
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            return dir;
        }
    }

    [CollectionDefinition("program")]
    public class ProgramCollection : ICollectionFixture<StandIns> { }

    /// <summary>Reaches Main's private parts the way its own event handlers do.</summary>
    public static class Its
    {
        public static T Get<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        public static object Call(object target, string name, params object[] args)
        {
            return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        /// <summary>A clean program folder: no Game.log, no Data\, no game records kept.</summary>
        public static void Clean()
        {
            File.Delete(Path.Combine(StandIns.BaseDir, "Game.log"));
            if (Directory.Exists(Path.Combine(StandIns.BaseDir, "Data")))
                Directory.Delete(Path.Combine(StandIns.BaseDir, "Data"), true);
            Common.FlashDownLoad.DicFlashInfo.Clear();
        }

        /// <summary>Main built as Program builds it, its tree loaded as its start-up timer loads it.</summary>
        public static Main LoadedMain()
        {
            Main main = new Main();
            Call(main, "timer_AsycGetData_Tick", main, EventArgs.Empty);
            return main;
        }

        /// <summary>Runs the answer on the next modal dialog that opens while the loop is pumped.</summary>
        public static void Answer(Action<Form> answer)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 200;
            timer.Tick += delegate
            {
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                {
                    timer.Dispose();
                    answer(dialog);
                }
            };
            timer.Start();
        }

        /// <summary>Pumps the message loop until the condition holds or the seconds are up.</summary>
        public static bool Until(Func<bool> condition, int seconds = 10)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.Elapsed.TotalSeconds > seconds) return false;
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }
    }
}
