/*
 * Carries an act before conversion, with the form number as text and dates as full DateTime
 * values, and adds the document fields and the dates and numbers of its reports, each joined into
 * one string. It reaches the short-form export through ShortFormDTO.Dates, and that export reads
 * only DocDate, DocName and the five joined strings from it.
 */
using System;

namespace Client_App.Commands.AsyncCommands.ExcelExport.Snk
{
    /// <summary>
    /// An act as read from the database, and the dates and numbers of the reports it stands in,
    /// joined as text.
    /// </summary>
    public class ShortFormStringDatesDTO
    {
        public int RepairId { get; set; }
        /// <summary>
        /// Text here; ShortFormDTO holds the same number parsed to a double.
        /// </summary>
        public string? FormNum { get; set; }
        public DateTime? DateStart { get; set; }
        public DateTime? DateEnd { get; set; }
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
        public DateTime? DateWork { get; set; }
        public string? FileName { get; set; }
        public DateTime? DefectStartDate { get; set; }
        public DateTime? ReturnVoltageDate { get; set; }
        public string? DocDate { get; set; }
        public string? DocName { get; set; }
        public string? FormationDates { get; set; }
        public string? Numbers { get; set; }
        public string? DTFromStrs { get; set; }
        public string? DTToStrs { get; set; }
        public string? DTDataStrs { get; set; }
    }
}
