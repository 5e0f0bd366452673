using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Client_App.ViewModels;
using Models.DBRealization;

namespace Client_App.Commands.AsyncCommands.ExcelExport.Snk
{
    /// <summary>
    /// Exports the SNK short form of the window's form number, period and reports to Excel: one
    /// row per act, with the dates and numbers of the reports it stands in.
    /// </summary>
    public class ExcelExportSnkShortFormAsyncCommand : ExcelExportSnkBaseAsyncCommand
    {
        public override async Task AsyncExecute(object? parameter)
        {
            var viewModel = (MainWindowViewModel)parameter!;
            await using var db = new DBModel(viewModel.DbPath);
            var dtos = await GetShortFormDataFromDb(viewModel.ReportIds, viewModel.Search, viewModel.FirstSnkDate,
                viewModel.EndSnkDate, viewModel.FormNum, db, new CancellationTokenSource());
            var rows = dtos.Select(x => new
            {
                x.RepairId, x.FormNum, x.DateStart, x.DateEnd, x.Prim, x.DocTypeDoer, x.DocTypeCustomer, x.Reason, x.Ps,
                x.PsFidersId, x.WarrantyCase, x.DispatcherNumber, x.Affiliation, x.EKau, x.DateWork, x.FileName,
                x.DefectStartDate, x.ReturnVoltageDate, x.Dates!.DocDate, x.Dates.DocName, x.Dates.FormationDates,
                x.Dates.Numbers, x.Dates.DTFromStrs, x.Dates.DTToStrs, x.Dates.DTDataStrs
            }).ToList();
            viewModel.Status = $"{rows.Count} rows written to {SaveExcel(viewModel.DbPath, "ShortForm", rows)}";
        }
    }
}
