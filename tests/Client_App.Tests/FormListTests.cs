/*
 * Tests the form-list export: the command's written file and status line, which acts
 * SnkProbe.FormList keeps for form 9 and how their start and end dates fall back, and a run
 * cancelled before it starts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Client_App.Commands.AsyncCommands.ExcelExport;
using Client_App.Commands.AsyncCommands.ExcelExport.Snk;
using Client_App.ViewModels;
using MiniExcelLibs;
using Models;
using Xunit;

namespace Client_App.Tests
{
    public class FormListTests
    {
        [Fact]
        public async Task CommandWritesTheActsOfTheSelectedActsForm()
        {
            using var db = TestDb.Create(out var path);
            // No report is selected, so ReportIds falls back to all reports and the command passes
            // on the first.
            var viewModel = new MainWindowViewModel { DbPath = path, FormNum = "12", Reports = db.Reports.ToList(), SelectedAct = new Repair { Id = 1 } };
            await new ExcelExportSnkFormListAsyncCommand().AsyncExecute(viewModel);
            var file = Directory.GetFiles(Path.GetDirectoryName(path)!, "FormList_*.xlsx").Single();
            var rows = MiniExcel.Query(file, useHeaderRow: true).Cast<IDictionary<string, object>>().ToList();
            Assert.Equal($"4 rows written to {file}", viewModel.Status);
            // Compared in the order written, not sorted, so the export's row order is part of the
            // check.
            Assert.Equal(new[] { 4.0, 1, 2, 3 }, rows.Select(x => Convert.ToDouble(x["RepairId"])));
        }

        [Fact]
        public async Task KeepsMatchingNumberedActsOnceInNumberOrder()
        {
            using var db = TestDb.Create(out _, sample: false);
            var ekau = new EKau();
            var docType = new DocType();
            var reason = new Reason();
            var affiliation = new Affiliation();
            // Every act is registered, worked on the same day and shares one set of look-up rows;
            // it gets a Forms1 of the same id and formPs Forms1p rows.
            void Act(int id, string formNum, string? forms1Num, string? forms1Num1 = null, string doer = "A", DateTime? start = null, int formPs = 0)
            {
                db.Repairs.Add(new Repair { Id = id, Doer = doer, FormNum = formNum, Registered = 1, DateWork = new DateOnly(2026, 3, 1), DateStart = start, EKau = ekau, DocType = docType, Reason = reason, Affiliation = affiliation });
                db.Forms1s.Add(new Forms1 { _id = id, RepairId = id, FormNum = forms1Num, FormNum1 = forms1Num1 });
                for (var i = 0; i < formPs; i++)
                {
                    db.Forms1ps.Add(new Forms1p { Forms1Id = id, Date = new DateTime(2026, 2, 1) });
                }
            }
            // Only acts 1, 2 and 9 are expected back: 3 differs by doer, 4 to 6 by Forms1 numbers
            // with more than 9 in them, and 7 and 8, unlike act 2, have no Forms1 FormNum beside
            // their FormNum1 of 9.
            Act(1, "9", "9", formPs: 1);
            Act(2, "10", "10", "9", start: new DateTime(2026, 2, 20), formPs: 2);
            Act(3, "9", "9", doer: "B");
            Act(4, "9", "9/1");
            Act(5, "9", "9 Special");
            Act(6, "9", "Compl 9");
            Act(7, "abc", null, "9");
            Act(8, "0", null, "9");
            Act(9, "9", null);
            // A second Forms1 of act 1 with an earlier Forms1p date; act 1 must still come back
            // once, with the date under Forms1 1.
            db.Forms1s.Add(new Forms1 { _id = -1, RepairId = 1, FormNum = "9/2" });
            db.Forms1ps.Add(new Forms1p { Forms1Id = -1, Date = new DateTime(2026, 1, 5) });
            db.SaveChanges();
            // DocType is matched by id, which SaveChanges has assigned by now.
            var snkParams = new SnkParamsDto { Doer = "A", EKau = ekau, DocType = docType.Id };

            var acts = await new SnkProbe().FormList("9", snkParams, db, new CancellationTokenSource());

            Assert.Equal(new[] { 9.0, 9, 10 }, acts.Select(x => x.FormNum));
            Assert.Equal(new[] { 1, 2, 9 }, acts.Select(x => x.RepairId).Order());
            Assert.Equal(new DateOnly(2026, 2, 1), acts.Single(x => x.RepairId == 1).DateStart);
            Assert.Equal(new DateOnly(2026, 2, 20), acts.Single(x => x.RepairId == 2).DateStart);
            Assert.Equal(ExcelBaseAsyncCommand.FirstDateCell, acts.Single(x => x.RepairId == 9).DateStart);
            // Act 1 has no end and its Forms1p no Date2, so its end falls back to FirstDateCell.
            Assert.Equal(ExcelBaseAsyncCommand.FirstDateCell, acts.Single(x => x.RepairId == 1).DateEnd);
        }

        [Fact]
        public async Task CancelledRunGivesNull()
        {
            using var db = TestDb.Create(out _);
            var cts = new CancellationTokenSource();
            // Cancelled before the call; FormList must then give null.
            cts.Cancel();
            Assert.Null(await new SnkProbe().FormList("12", new SnkParamsDto(), db, cts));
        }
    }
}
