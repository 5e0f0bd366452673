using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Client_App.Commands.AsyncCommands.ExcelExport.Snk;
using Microsoft.EntityFrameworkCore;
using Models.DBRealization;

namespace Client_App.Tests
{
    /// <summary>
    /// A new database file in a folder of its own, with data/sample.sql loaded where asked.
    /// </summary>
    internal static class TestDb
    {
        public static DBModel Create(out string path, bool sample = true)
        {
            path = Path.Combine(Directory.CreateTempSubdirectory().FullName, "client.db");
            var db = new DBModel(path);
            db.Database.EnsureCreated();
            if (sample)
            {
                db.Database.ExecuteSqlRaw(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "../../../../../data/sample.sql")));
            }
            return db;
        }
    }

    /// <summary>
    /// Opens the protected queries of the SNK base command to the tests.
    /// </summary>
    internal class SnkProbe : ExcelExportSnkBaseAsyncCommand
    {
        public override Task AsyncExecute(object? parameter) => Task.CompletedTask;

        public Task<List<ShortFormDTO>> ShortForm(List<int> reportIds, SnkParamsDto snkParams, DateOnly first, DateOnly end, string formNum, DBModel db) =>
            GetShortFormDataFromDb(reportIds, snkParams, first, end, formNum, db, new CancellationTokenSource());

        public Task<List<ShortFormDTO>> FormList(string formNum, SnkParamsDto snkParams, DBModel db, CancellationTokenSource cts) =>
            GetFormList(0, formNum, snkParams, DateOnly.MinValue, DateOnly.MaxValue, db, cts);
    }
}
