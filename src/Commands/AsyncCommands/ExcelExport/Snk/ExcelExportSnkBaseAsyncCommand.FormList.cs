/*
 * Builds the list of acts for one Excel export section in two database passes and returns them
 * sorted by numeric act number. The first pass matches repairs against the contract, parties,
 * document type, access point and staff values in snkParams, the work-date window and the
 * requested form number. It collects the ids of Forms1 records whose numbers carry no "/",
 * "special" or "compl" marks and parse as numbers. The second pass reloads those forms with their
 * repairs and optional Forms1p rows, then drops non-numeric or zero numbers, keeps one row per
 * repair and maps it to ShortFormDTO. A null result means a timeout, a cancellation or a reported
 * error, while an empty list means nothing matched.
 */
using Microsoft.EntityFrameworkCore;
using Models.DBRealization;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Avalonia.Controls;

namespace Client_App.Commands.AsyncCommands.ExcelExport.Snk
{
    public abstract partial class ExcelExportSnkBaseAsyncCommand : ExcelBaseAsyncCommand
    {
        /// <summary>
        /// Получает список актов по отчетному представлению и параметрам формы.
        /// Выполняет асинхронный запрос к БД, отменяемый через CancellationToken.
        /// </summary>
        /// <param name="repsId">ID отчетного представления</param>
        protected async Task<List<ShortFormDTO>> GetFormList(int repsId, string formNum, SnkParamsDto snkParams, DateOnly firstSnkDate, DateOnly endSnkDate, DBModel db, CancellationTokenSource cts)
        {
            // formNum is compared with trimmed, lower-cased FormNum and FormNum1 values, so it
            // must already be lower case to match anything. Repairs whose FormNum starts with "кс"
            // also admit Forms1 rows of type "АВ" whether or not their numbers equal formNum. The
            // left join to Forms1ps can repeat a form id once per Forms1p row, which the final
            // Distinct removes. Cancelling cts aborts the query, and exceeding dbOpsTimeoutSec
            // raises TimeoutException; both end in a null result through the catch blocks below.
            try
            {
                // В случае, если тип формы является повторным или нулевая корректировка - получаем список актов первички и корректировок
                // First pass only collects form ids; the numeric check on FormNum/FormNum1
                // cannot be translated to SQL, so it runs in memory after ToListAsync and is
                // bounded by dbOpsTimeoutSec through WaitAsync.
                List<int> id_firstFormList = await Task.Run(async () => (await db.Repairs
                                          .Where(r => r.CContractId == snkParams.CContractId 
                                                      && r.Doer == snkParams.Doer
                                                      && r.Customer == snkParams.Customer
                                                      && r.EKau == snkParams.EKau
                                                      && r.DocTypeId == snkParams.DocType
                                                      && r.AccessPointId == snkParams.AccessPointId
                                                      && r.Executor == snkParams.Executor
                                                      && r.Checker == snkParams.Checker
                                                      && r.Position == snkParams.Position
                                                      && r.Deleted == 0
                                                      && r.Registered == 1
                                                      && r.DateWork >= firstSnkDate
                                                      && r.DateWork <= endSnkDate
                                                      && r.FormNum != null)
                                          .GroupJoin(db.Forms1s,
                                                     r => r.Id,
                                                     f => f.RepairId,
                                                     (r, forms1Group) => new { r, forms1Group })
                                          .SelectMany(
                                              x => x.forms1Group.DefaultIfEmpty(),
                                              (x, form) => new { x.r, form })
                                          .GroupJoin(db.Forms1ps,
                                                     x => x.form._id,
                                                     p => p.Forms1Id,
                                                     (x, forms1pGroup) => new { x.r, x.form, forms1pGroup })
                                          .SelectMany(
                                              x => x.forms1pGroup.DefaultIfEmpty(),
                                              (x, formP) => new { x.r, x.form, formP })
                                          .Where(x => x.form != null 
                                                      && (x.r.FormNum.Trim().ToLower() == formNum || x.form.FormNum1.Trim().ToLower() == formNum || ((x.r.FormNum.Trim().ToLower().StartsWith("кс") && x.form.FormType.Trim() == "АВ"))) 
                                                      && ((x.form.FormNum == null || (!x.form.FormNum.Trim().Contains("/") && !x.form.FormNum.Trim().ToLower().Contains("special") && !x.form.FormNum.Trim().ToLower().Contains("compl")))
                                                              && (x.form.FormNum1 == null || (!x.form.FormNum1.Trim().Contains("/") && !x.form.FormNum1.Trim().ToLower().Contains("special") && !x.form.FormNum1.Trim().ToLower().Contains("compl")))) 
                                          )
                                          .Select(x => new { x.form._id, x.form.FormNum, x.form.FormNum1 })
                                          .ToListAsync(cts.Token)
                                          .WaitAsync(TimeSpan.FromSeconds(dbOpsTimeoutSec), cts.Token))
                                          .Where(x => (x.FormNum == null || double.TryParse(x.FormNum.Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out _))
                                                      && (x.FormNum1 == null || double.TryParse(x.FormNum1.Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out _)))
                                          .Select(x => x._id)
                                          .Distinct()
                                          .ToList(), cts.Token);

                // With no matching form ids the second pass is skipped and the empty list below is
                // returned. Inside the second pass, FormNum takes the form's FormNum1 when the
                // repair's is null. DateStart and DateEnd take the Forms1p Date and Date2 when the
                // repair lacks them and a Forms1p row exists. Ps prefers the PsFiders name over
                // the PsReiki name. FileName is kept only for form type "СкПВ-С", or for "СкВВ"
                // when Psbuildings is set. The GroupBy and everything after it runs in memory
                // after AsEnumerable.
                if (id_firstFormList.Count > 0)
                {
                    // Second pass reloads full rows for the forms found above. The repair is
                    // joined to those forms and left-joined to their Forms1ps, so one repair can
                    // yield several rows, one per joined form pair; only the first is kept below.
                    var formsList = await Task.Run(() => db.Repairs
                                                     .Where(r => db.Forms1s.Any(f => f.RepairId == r.Id && id_firstFormList.Contains(f._id)))
                                                     .GroupJoin(db.Forms1s.Where(f => id_firstFormList.Contains(f._id)),
                                                                r => r.Id,
                                                                f => f.RepairId,
                                                                (r, forms1Group) => new { r, forms1Group })
                                                     .SelectMany(
                                                         x => x.forms1Group.DefaultIfEmpty(),
                                                         (x, form) => new { x.r, form })
                                                     .GroupJoin(db.Forms1ps,
                                                                x => x.form._id,
                                                                p => p.Forms1Id,
                                                                (x, forms1pGroup) => new { x.r, x.form, forms1pGroup })
                                                     .SelectMany(
                                                         x => x.forms1pGroup.DefaultIfEmpty(),
                                                         (x, formP) => new { x.r, x.form, formP })
                                                     .AsEnumerable()
                                                     .GroupBy(x => x.r.FormNum)
                                                     .SelectMany(x => x.OrderBy(y => string.IsNullOrEmpty(y.r.FormNum) ? y.form.FormNum1 : y.r.FormNum)
                                                     .Select(y => new ShortFormStringDatesDTO()
                                                     {
                                                          RepairId = y.r.Id,
                                                          FormNum = y.r.FormNum == null ? y.form.FormNum1 : y.r.FormNum,
                                                          DateStart = y.r.DateStart == null ? y.formP != null ? y.formP.Date : null : y.r.DateStart,
                                                          DateEnd = y.r.DateEnd == null ? y.formP != null ? y.formP.Date2 : null : y.r.DateEnd,
                                                          Prim = y.r.MoreInfo,
                                                          DocTypeDoer = y.r.DocType.DocTypeComplexDoer,
                                                          DocTypeCustomer = y.r.DocType.DocTypeComplexCustomer,
                                                          Reason = y.r.Reason.Reason1,
                                                          Ps =y.r.PsFiders != null ? y.r.PsFiders.Name : y.r.PsReiki != null ? y.r.PsReiki.Name : null,
                                                          PsFidersId = y.r.PsFidersId,
                                                          WarrantyCase = y.r.WarrantyCase,
                                                          DispatcherNumber = y.r.DispatcherNumber,
                                                          Affiliation = y.r.Affiliation.Name,
                                                          EKau = y.r.EKau.Name,
                                                          DateWork = y.r.DateWork?.ToDateTime(TimeOnly.MinValue),
                                                          FileName = (y.r.FormType == "СкПВ-С" || (y.r.FormType == "СкВВ" && y.r.Psbuildings != null)) 
                                                                     ? y.r.FileName : null,
                                                          DefectStartDate = y.r.DefectStartDate,
                                                          ReturnVoltageDate = y.r.ReturnVoltageDate
                                                     })).ToList(), cts.Token);

                    // Rows that belong to one repair share its FormNum and so land in the same
                    // group. DistinctBy keeps the first of them that passes this filter, that is,
                    // the first Forms1 and Forms1p pairing in the order produced above. It
                    // discards the rest, so each RepairId appears once in the result.
                    List<ShortFormStringDatesDTO> formsWithNumericFormNums = formsList
                                                                 .Where(item =>
                                                                 {
                                                                     // Acts whose number is not a number under invariant
                                                                     // culture are dropped. NumberStyles.Any permits
                                                                     // exponents and thousands separators, so "12.5" and
                                                                     // "1e3" pass, and "12,5" reads as 125.
                                                                     if (!double.TryParse(item.FormNum.Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out var parsedFormNum))
                                                                     {
                                                                         // Numbers that do not parse, such as text with
                                                                         // letters, are excluded here before the zero check.
                                                                         return false;
                                                                     }

                                                                     // A value equal to zero, such as "0" or "0.00", is
                                                                     // also dropped. Negative numbers parse under
                                                                     // NumberStyles.Any and are kept.
                                                                     return parsedFormNum != 0;
                                                                 })
                                                                 .DistinctBy(item => item.RepairId)
                                                                 .ToList();

                    // FormNum is parsed again to a double. The filter above already required it to
                    // parse, so the 0 fallback is not reached for these rows. Missing DateStart,
                    // DateEnd or DateWork become FirstDateCell, and present values lose their time
                    // part through DateOnly.FromDateTime. The final OrderBy is numeric, so act "9"
                    // precedes "10", whereas text order would put "10" first.
                    return formsWithNumericFormNums.Select(x => new ShortFormDTO()
                    {
                        RepairId = x.RepairId,
                        FormNum = double.TryParse(x.FormNum.Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out var parsedFormNum) ? parsedFormNum : 0,
                        DateStart = x.DateStart == null ? FirstDateCell : DateOnly.FromDateTime((DateTime)x.DateStart),
                        DateEnd = x.DateEnd == null ? FirstDateCell : DateOnly.FromDateTime((DateTime)x.DateEnd),
                        Prim = x.Prim,
                        DocTypeDoer = x.DocTypeDoer,
                        DocTypeCustomer = x.DocTypeCustomer,
                        Reason = x.Reason,
                        Ps = x.Ps,
                        PsFidersId = x.PsFidersId,
                        WarrantyCase = x.WarrantyCase,
                        DispatcherNumber = x.DispatcherNumber,
                        Affiliation = x.Affiliation,
                        EKau = x.EKau,
                        DateWork = x.DateWork == null ? FirstDateCell : DateOnly.FromDateTime((DateTime)x.DateWork),
                        FileName = x.FileName,
                        DefectStartDate = x.DefectStartDate,
                        ReturnVoltageDate = x.ReturnVoltageDate
                    }).OrderBy(x => x.FormNum).ToList();
                }

                // An empty list rather than null tells the caller that the query succeeded but
                // found no acts.
                return new();

            }
            catch (TimeoutException) { return null; }
            catch (OperationCanceledException) { return null; }
            catch (Exception ex)
            {
                // Exceptions other than a timeout or a cancellation are shown to the user through
                // ErrorHelper before the method gives up.
                ErrorHelper.MessageError(ex);
                // Null is the same failure signal returned by the timeout and cancellation
                // handlers, so callers must check for it before using the list.
                return null;
            }
        }
    }
}
