/*
 * Carries one act as a row of the SNK Excel files, with the form number already parsed to a double
 * and dates cut to days; MiniExcel turns its public properties into columns.
 */
using System;
using MiniExcelLibs.Attributes;

namespace Client_App.Commands.AsyncCommands.ExcelExport.Snk
{
    /// <summary>
    /// One act of an SNK export, as a row of the Excel file.
    /// </summary>
    public class ShortFormDTO
    {
        public int RepairId { get; set; }
        public double FormNum { get; set; }
        public DateOnly DateStart { get; set; }
        public DateOnly DateEnd { get; set; }
        public string? Prim { get; set; }
        public string? DocTypeDoer { get; set; }
        public string? DocTypeCustomer { get; set; }
        public string? Reason { get; set; }
        public string? Ps { get; set; }
        public int? PsFidersId { get; set; }
        public bool? WarrantyCase { get; set; }
        public string? DispatcherNumber { get; set; }
        public string? Affiliation { get; set; }
        public string? EKau { get; set; }
        public DateOnly DateWork { get; set; }
        public string? FileName { get; set; }
        public DateTime? DefectStartDate { get; set; }
        public DateTime? ReturnVoltageDate { get; set; }

        /// <summary>
        /// Kept out of the sheet; the short-form export copies the joined report texts from it into
        /// columns of its own.
        /// </summary>
        [ExcelIgnore]
        public ShortFormStringDatesDTO? Dates { get; set; }
    }
}
