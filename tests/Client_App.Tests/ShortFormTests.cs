/*
 * Checks the SNK short form on the sample database in two ways. The export command is run end to
 * end: it writes an xlsx next to the database and reports its row count in Status. SnkProbe's
 * direct query is also tested, fixing how the dates and numbers of an act's reports are merged and
 * how search dates, the period and the form number narrow the acts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Client_App.Commands.AsyncCommands.ExcelExport.Snk;
using Client_App.ViewModels;
using MiniExcelLibs;
using Xunit;

namespace Client_App.Tests
{
    public class ShortFormTests
    {
        private static readonly List<int> AllReports = new() { 1, 2, 3 };

        [Fact]
        public async Task CommandWritesOneRowPerActWithMergedDates()
        {
            using var db = TestDb.Create(out var path);
            // The padded form number still filters: act 4, which appears only when no form number
            // is given, is absent from the output.
            var viewModel = new MainWindowViewModel { DbPath = path, FormNum = " 12 ", Reports = db.Reports.ToList() };
            await new ExcelExportSnkShortFormAsyncCommand().AsyncExecute(viewModel);
            // Each database has its own temp folder, so exactly one file matches.
            var file = Directory.GetFiles(Path.GetDirectoryName(path)!, "ShortForm_*.xlsx").Single();
            var rows = MiniExcel.Query(file, useHeaderRow: true).Cast<IDictionary<string, object>>().ToList();
            Assert.Equal($"4 rows written to {file}", viewModel.Status);
            // Values are compared as doubles, whatever numeric type the cell is read as.
            Assert.Equal(new[] { 1.0, 2, 3, 6 }, rows.Select(x => Convert.ToDouble(x["RepairId"])));
            Assert.Equal("31.03.2026---30.04.2026", rows[0]["FormationDates"]);
            Assert.Equal("Feeder 7", rows[0]["Ps"]);
        }

        [Fact]
        public async Task MergesTheDatesOfTheReportsOfAnAct()
        {
            using var db = TestDb.Create(out _);
            var dtos = await new SnkProbe().ShortForm(AllReports, new SnkParamsDto(), DateOnly.MinValue, DateOnly.MaxValue, "12", db);
            var act1 = dtos[0].Dates!;
            var act2 = dtos[1].Dates!;
            // Differing values of an act's reports are joined as first---last, while a value
            // shared by all of them, as in act 2's FormationDates, appears once.
            Assert.Equal("31.03.2026---30.04.2026", act1.FormationDates);
            Assert.Equal("01.04.2026---01.05.2026", act1.DTDataStrs);
            Assert.Equal("R-2", act1.Numbers);
            Assert.Equal("02.04.2026", act1.DocDate);
            Assert.Equal("31.03.2026", act2.FormationDates);
            Assert.Equal("R-1---R-2", act2.Numbers);
            Assert.Equal("-", act2.DocName);
        }

        [Fact]
        public async Task FiltersReportsAndActs()
        {
            using var db = TestDb.Create(out _);
            var probe = new SnkProbe();
            async Task<IEnumerable<int>> Acts(SnkParamsDto search, DateOnly first, DateOnly end, string formNum, List<int>? reportIds = null) =>
                (await probe.ShortForm(reportIds ?? AllReports, search, first, end, formNum, db)).Select(x => x.RepairId);

            // An empty form number applies no form filter and yields all five acts.
            Assert.Equal(new[] { 1, 2, 3, 4, 6 }, await Acts(new SnkParamsDto(), DateOnly.MinValue, DateOnly.MaxValue, ""));
            Assert.Equal(new[] { 1, 3, 6 }, await Acts(new SnkParamsDto { FormationDate_From = new DateTime(2026, 4, 15) }, DateOnly.MinValue, DateOnly.MaxValue, "12"));
            Assert.Equal(new[] { 2 }, await Acts(new SnkParamsDto { LastChangeDate_To = new DateTime(2026, 3, 10) }, DateOnly.MinValue, DateOnly.MaxValue, ""));
            Assert.Equal(new[] { 1, 2, 4 }, await Acts(new SnkParamsDto { DocDate_To = new DateTime(2026, 4, 30) }, DateOnly.MinValue, DateOnly.MaxValue, ""));
            Assert.Equal(new[] { 1, 2 }, await Acts(new SnkParamsDto(), new DateOnly(2026, 3, 1), new DateOnly(2026, 3, 12), "12"));
            // Narrowing the report list to id 2 with form 9 leaves only act 4.
            Assert.Equal(new[] { 4 }, await Acts(new SnkParamsDto(), DateOnly.MinValue, DateOnly.MaxValue, "9", new List<int> { 2 }));
        }
    }
}
