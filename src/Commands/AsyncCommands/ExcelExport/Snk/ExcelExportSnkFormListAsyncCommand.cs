/*
 * Exports to Excel the acts that share the selected act's attributes. It reloads the chosen act in
 * a new context, copies its contract, parties, look-up and sign-off fields into an SnkParamsDto,
 * and hands them to GetFormList with the typed form number, the SNK period and one report id. The
 * status line then gives the row count and file path, or says that nothing was written.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Client_App.Application;
using Client_App.ViewModels;
using Models.DBRealization;

namespace Client_App.Commands.AsyncCommands.ExcelExport.Snk
{
    /// <summary>
    /// Exports to Excel the acts of the window's form number and SNK period that share the
    /// selected act's contract, doer, customer and the other attributes of GetFormList.
    /// </summary>
    public class ExcelExportSnkFormListAsyncCommand : ExcelExportSnkBaseAsyncCommand
    {
        public override async Task AsyncExecute(object? parameter)
        {
            var viewModel = (MainWindowViewModel)parameter!;
            if (viewModel.SelectedAct == null)
            {
                viewModel.Status = "Select an act first.";
                return;
            }
            await using var db = new DBModel(viewModel.DbPath);
            var act = (await db.Repairs.FindAsync(viewModel.SelectedAct.Id))!;
            var snkParams = new SnkParamsDto
            {
                CContractId = act.CContractId,
                Doer = act.Doer,
                Customer = act.Customer,
                EKau = act.EKau,
                DocType = act.DocTypeId,
                AccessPointId = act.AccessPointId,
                Executor = act.Executor,
                Checker = act.Checker,
                Position = act.Position
            };
            // Only one report id goes on: the first selected report, else the first of all
            // reports; with no reports at all, FirstOrDefault gives 0.
            var dtos = await GetFormList(viewModel.ReportIds.FirstOrDefault(), OKPDfunction.rForms(viewModel.FormNum), snkParams,
                viewModel.FirstSnkDate, viewModel.EndSnkDate, db, new CancellationTokenSource());
            viewModel.Status = dtos == null
                ? "Nothing written: the search timed out, was cancelled or failed."
                : $"{dtos.Count} rows written to {SaveExcel(viewModel.DbPath, "FormList", dtos)}";
        }
    }
}
