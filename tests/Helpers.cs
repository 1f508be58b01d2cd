/*
 * Shared test plumbing: Park points the program at the local MySQL park database and seeds its
 * tables with parameterised SQL, and Screens redirects the console into a buffer so tests can read
 * and wait for the "[BX" lines written there. Screens must be disposed to put the console back.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using MySql.Data.MySqlClient;
using PartialViewInterface;
using Xunit;

// The tests share the database, the service's singleton, the drivers' static state and the console.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The park's database on this machine, as scripts/setup-db.sh creates it.
    /// </summary>
    static class Park
    {
        /// <summary>
        /// The same string is given to the program in Use and used directly by Execute, so seeded
        /// rows and program reads hit one database.
        /// </summary>
        public const string ConnectionString = "server=localhost;database=pms;uid=guide;pwd=guide;CharSet=utf8mb4;SslMode=None";

        public static void Use()
        {
            // ScreenManager reads nothing unless this flag is true, as
            // OutsideTheParkSystemNothingIsRead checks.
            EnvironmentInfo.IsBraroLix3x = true;
            EnvironmentInfo.ConnectionString = ConnectionString;
        }

        public static void Execute(string sql, params MySqlParameter[] parameters)
        {
            MySqlHelper.ExecuteNonQuery(ConnectionString, sql, parameters);
        }

        /// <summary>
        /// Replaces the whole area table; each array is Id, Name, ParentId, Remain in the table's
        /// column order, since the insert names no columns.
        /// </summary>
        public static void Areas(params object[][] areas)
        {
            Execute("delete from pms_area;");
            foreach (object[] area in areas)
            {
                Execute("insert into pms_area values(@Id, @Name, @ParentId, @Remain);", new MySqlParameter("@Id", area[0]),
                    new MySqlParameter("@Name", area[1]), new MySqlParameter("@ParentId", area[2]), new MySqlParameter("@Remain", area[3]));
            }
        }
    }

    /// <summary>
    /// Collects the lines the controller stand-ins write to the console.
    /// </summary>
    sealed class Screens : IDisposable
    {
        /// <summary>
        /// Captured by the field initializer, before the constructor redirects the console, so
        /// Dispose can restore it.
        /// </summary>
        private readonly TextWriter console = Console.Out;
        private readonly StringWriter written = new StringWriter();
        private readonly TextWriter synchronizedWritten;

        public Screens()
        {
            Console.SetOut(written);
            // After SetOut, Console.Out is a synchronized wrapper that locks itself on every
            // write; Lines takes the same lock so it never reads the buffer mid-write.
            synchronizedWritten = Console.Out;
        }

        public string[] Lines
        {
            // Splitting on '\n' and trimming drops a trailing '\r', so "[BX] ok\r\n" becomes "[BX]
            // ok"; lines not starting with "[BX" are ignored.
            get { lock (synchronizedWritten) { return written.ToString().Split('\n').Select(x => x.Trim()).Where(x => x.StartsWith("[BX")).ToArray(); } }
        }

        public int Count(string line)
        {
            return Lines.Count(x => x == line);
        }

        public bool WaitFor(string line, int seconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // Polls every 200 ms; with seconds 0 it checks once and never sleeps.
            while (!Lines.Contains(line) && watch.Elapsed.TotalSeconds < seconds)
            {
                Thread.Sleep(200);
            }
            // Checks once more after the loop, so a line that arrives just at the deadline still
            // counts.
            return Lines.Contains(line);
        }

        public void Dispose()
        {
            // Only restores the console; the buffer keeps what was written.
            Console.SetOut(console);
        }
    }
}
