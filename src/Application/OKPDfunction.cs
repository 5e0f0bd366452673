using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Client_App.Commands.AsyncCommands.ExcelExport;
using Client_App.Commands.AsyncCommands.ExcelExport.Snk;
using Client_App.ViewModels;
using Models;
using Models.Collections;
using Models.DBRealization;

namespace Client_App.Application
{
    /// <summary>
    /// The queries behind the SNK exports.
    /// </summary>
    public static class OKPDfunction
    {
        /// <summary>
        /// One report that an act stands in, each value as text, "-" where it is absent.
        /// </summary>
        public record DatesRow(int Row, string Date, string Number, string DTFrom, string DTTo, string DTData, string DocDate, string DocName);

        /// <summary>
        /// The form filter for a form number as the user typed it.
        /// </summary>
        public static string rForms(string formNum) => formNum.Trim().ToLower();

        /// <summary>
        /// One row per act of the SNK period and form that stands in the reports searched for,
        /// ordered by the act.
        /// </summary>
        public static List<ShortFormDTO> exportSNKDataForShortForm(List<int> reportIds, Report_SearchDataGridViewModel search,
            DateOnly firstSnkDate, DateOnly endSnkDate, string forms, DBModel db)
        {
            return SnkActsInReports(reportIds, search, firstSnkDate, endSnkDate, forms, db)
                .Select(x => x.Act)
                .DistinctBy(x => x.Id)
                .Select(x => ToShortForm(x, db))
                .ToList();
        }

        /// <summary>
        /// One row per pair of such an act and a report it stands in, ordered by act, then report.
        /// </summary>
        public static List<DatesRow> exportSNKDatesForShortForm(List<int> reportIds, Report_SearchDataGridViewModel search,
            DateOnly firstSnkDate, DateOnly endSnkDate, string forms, DBModel db)
        {
            return SnkActsInReports(reportIds, search, firstSnkDate, endSnkDate, forms, db)
                .Select(x => new DatesRow(x.Act.Id, Text(x.Rep.FormationDate), x.Rep.Number ?? "-", Text(x.Rep.StartPeriod),
                    Text(x.Rep.EndPeriod), Text(x.Rep.LastChange), Text(x.Rep.DocDate), x.Rep.DocName ?? "-"))
                .ToList();
        }

        private static List<(Repair Act, Report Rep)> SnkActsInReports(List<int> reportIds, Report_SearchDataGridViewModel search,
            DateOnly firstSnkDate, DateOnly endSnkDate, string forms, DBModel db)
        {
            return db.Reports
                .Where(rep => reportIds.Contains(rep.Id)
                              && (search.LastChange_From == null || rep.LastChange >= search.LastChange_From)
                              && (search.LastChange_To == null || rep.LastChange <= search.LastChange_To)
                              && (search.DtFrom == null || rep.FormationDate >= search.DtFrom)
                              && (search.DtTo == null || rep.FormationDate <= search.DtTo)
                              && (search.DocFromDate == null || rep.DocDate >= search.DocFromDate)
                              && (search.DocToDate == null || rep.DocDate <= search.DocToDate))
                .SelectMany(rep => rep.Repairs, (rep, r) => new { rep, r })
                .Where(x => x.r.Deleted == 0
                            && x.r.Registered == 1
                            && x.r.DateWork >= firstSnkDate
                            && x.r.DateWork <= endSnkDate
                            && (forms == "" || x.r.FormNum!.Trim().ToLower() == forms))
                .OrderBy(x => x.r.Id)
                .ThenBy(x => x.rep.Id)
                .AsEnumerable()
                .Select(x => (x.r, x.rep))
                .ToList();
        }

        /// <summary>
        /// Fills the row as GetFormList does: a missing form number comes from Forms1, a missing
        /// start or end from Forms1p, and a date still missing is FirstDateCell.
        /// </summary>
        private static ShortFormDTO ToShortForm(Repair r, DBModel db)
        {
            var form = db.Forms1s.FirstOrDefault(f => f.RepairId == r.Id);
            var formP = form == null ? null : db.Forms1ps.FirstOrDefault(p => p.Forms1Id == form._id);
            return new ShortFormDTO
            {
                RepairId = r.Id,
                FormNum = double.TryParse((r.FormNum ?? form?.FormNum1)?.Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out var formNum) ? formNum : 0,
                DateStart = Day(r.DateStart ?? formP?.Date),
                DateEnd = Day(r.DateEnd ?? formP?.Date2),
                Prim = r.MoreInfo,
                DocTypeDoer = r.DocType?.DocTypeComplexDoer,
                DocTypeCustomer = r.DocType?.DocTypeComplexCustomer,
                Reason = r.Reason?.Reason1,
                Ps = r.PsFiders != null ? r.PsFiders.Name : r.PsReiki?.Name,
                PsFidersId = r.PsFidersId,
                WarrantyCase = r.WarrantyCase,
                DispatcherNumber = r.DispatcherNumber,
                Affiliation = r.Affiliation?.Name,
                EKau = r.EKau?.Name,
                DateWork = r.DateWork ?? ExcelBaseAsyncCommand.FirstDateCell,
                FileName = r.FormType == "СкПВ-С" || (r.FormType == "СкВВ" && r.Psbuildings != null) ? r.FileName : null,
                DefectStartDate = r.DefectStartDate,
                ReturnVoltageDate = r.ReturnVoltageDate
            };
        }

        private static DateOnly Day(DateTime? date) => date == null ? ExcelBaseAsyncCommand.FirstDateCell : DateOnly.FromDateTime(date.Value);

        private static string Text(DateTime? date) => date?.ToString("dd.MM.yyyy") ?? "-";
    }
}
