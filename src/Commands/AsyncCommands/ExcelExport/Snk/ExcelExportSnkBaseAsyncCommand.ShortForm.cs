/*
 * Fetches the short-form export rows for the given reports and attaches to each row its merged
 * date strings. Both queries run through OKPDfunction on a pool thread with the same search
 * filter, form string and date window. The first query returns date records tagged with a Row key,
 * which are folded into one ShortFormStringDatesDTO per row. The second returns the data rows,
 * which are then matched to the folded dates by position.
 */
using Client_App.Application;
using Client_App.ViewModels;
using Models.DBRealization;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Client_App.Commands.AsyncCommands.ExcelExport.Snk
{
    public abstract partial class ExcelExportSnkBaseAsyncCommand : ExcelBaseAsyncCommand
    {
        protected async Task<List<ShortFormDTO>> GetShortFormDataFromDb(List<int> reportIds,
            SnkParamsDto snkParams, DateOnly firstSnkDate, DateOnly endSnkDate, string formNum, DBModel db,
            CancellationTokenSource cts)
        {
            // Copies the date filters from snkParams into the search model that both queries take.
            var param_report_search = new Report_SearchDataGridViewModel
            {
                LastChange_From = snkParams.LastChangeDate_From,
                LastChange_To = snkParams.LastChangeDate_To,
                DtFrom = snkParams.FormationDate_From,
                DtTo = snkParams.FormationDate_To,
                DocFromDate = snkParams.DocDate_From,
                DocToDate = snkParams.DocDate_To
            };
            // An empty form number skips rForms and passes an empty form string to both queries.
            string forms = formNum == "" ? "" : OKPDfunction.rForms(formNum);
            // The token only keeps the task from starting if it is already cancelled; the running
            // query does not observe it.
            var dates = await Task.Run(() => OKPDfunction.exportSNKDatesForShortForm(
                reportIds, param_report_search, firstSnkDate, endSnkDate, forms, db), cts.Token);
            Dictionary<int, ShortFormStringDatesDTO> DictDates = new Dictionary<int, ShortFormStringDatesDTO>();

            // The first record for a Row seeds every field, "-" values included, and is the only
            // source of DocDate and DocName. Later records append each non-"-" value after "---",
            // or replace a stored "-" or null. For example, dates "01.02", "-" and "05.03" for one
            // Row give "01.02---05.03".
            foreach (var item in dates)
            {
                if (DictDates.ContainsKey(item.Row))
                {
                    if (item.Date != "-")
                    {
                        if (DictDates[item.Row].FormationDates == "-" | DictDates[item.Row].FormationDates == null)
                            DictDates[item.Row].FormationDates = item.Date;
                        else
                            DictDates[item.Row].FormationDates += "---" + item.Date;
                    }

                    if (item.Number != "-")
                    {
                        if (DictDates[item.Row].Numbers == "-" | DictDates[item.Row].Numbers == null)
                            DictDates[item.Row].Numbers = item.Number;
                        else
                            DictDates[item.Row].Numbers += "---" + item.Number;
                    }

                    if (item.DTFrom != "-")
                    {
                        if (DictDates[item.Row].DTFromStrs == "-" | DictDates[item.Row].DTFromStrs == null)
                            DictDates[item.Row].DTFromStrs = item.DTFrom;
                        else
                            DictDates[item.Row].DTFromStrs += "---" + item.DTFrom;
                    }

                    if (item.DTTo != "-")
                    {
                        if (DictDates[item.Row].DTToStrs == "-" | DictDates[item.Row].DTToStrs == null)
                            DictDates[item.Row].DTToStrs = item.DTTo;
                        else
                            DictDates[item.Row].DTToStrs += "---" + item.DTTo;
                    }

                    if (item.DTData != "-")
                    {
                        if (DictDates[item.Row].DTDataStrs == "-" | DictDates[item.Row].DTDataStrs == null)
                            DictDates[item.Row].DTDataStrs = item.DTData;
                        else
                            DictDates[item.Row].DTDataStrs += "---" + item.DTData;
                    }
                    
                }
                else
                {
                    ShortFormStringDatesDTO newDate = new ShortFormStringDatesDTO();
                    newDate.DocDate = item.DocDate;
                    newDate.DocName = item.DocName;
                    newDate.FormationDates = item.Date;
                    newDate.Numbers = item.Number;
                    newDate.DTFromStrs = item.DTFrom;
                    newDate.DTToStrs = item.DTTo;
                    newDate.DTDataStrs = item.DTData;
                    DictDates.Add(item.Row, newDate);
                }
            }

            // Flattens the grouped rows in the dictionary's enumeration order, which the index
            // pairing below relies on.
            List<ShortFormStringDatesDTO> datesList = new List<ShortFormStringDatesDTO>();
            foreach (var item in DictDates)
            {
                datesList.Add(item.Value);
            }

            // Uses the same reports, filter, dates and forms as the dates query, so both describe
            // the same rows.
            var DTOs = await Task.Run(() => OKPDfunction.exportSNKDataForShortForm(reportIds, param_report_search,
                    firstSnkDate, endSnkDate, forms, db),
                cts.Token);

            // Pairs by index, so the i-th data row takes the i-th grouped dates. Both queries must
            // yield rows in matching order, and datesList needs at least DTOs.Count entries.
            for (int i = 0; i < DTOs.Count; i++)
            {       
                DTOs[i].Dates = datesList[i];
            }
            return DTOs;
        }
    }

}
