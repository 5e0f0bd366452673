/*
 * Takes the database path from the first argument, makes sure the SQLite file and its tables
 * exist, then runs the Avalonia desktop app.
 */
using System;
using Avalonia;
using Models.DBRealization;

namespace Client_App
{
    public static class Program
    {
        /// <summary>
        /// The database file: the first argument, else client.db.
        /// </summary>
        public static string DbPath { get; private set; } = "client.db";

        [STAThread]
        public static void Main(string[] args)
        {
            if (args.Length > 0)
            {
                DbPath = args[0];
            }
            using (var db = new DBModel(DbPath))
            {
                // Creates nothing when the database already exists, so an existing schema is left
                // as it is.
                db.Database.EnsureCreated();
            }
            AppBuilder.Configure<App>().UsePlatformDetect().StartWithClassicDesktopLifetime(args);
        }
    }
}
