/*
 * One act: the contract, parties and sign-off fields the form-list export matches on, its form
 * number and dates, and virtual navigations that lazy-loading proxies fill on first access.
 */
using System;

namespace Models
{
    public class Repair
    {
        public int Id { get; set; }
        public int? CContractId { get; set; }
        public string? Doer { get; set; }
        public string? Customer { get; set; }
        public virtual EKau? EKau { get; set; }
        public int? DocTypeId { get; set; }
        public virtual DocType? DocType { get; set; }
        public int? AccessPointId { get; set; }
        public string? Executor { get; set; }
        public string? Checker { get; set; }
        public string? Position { get; set; }
        /// <summary>
        /// Plain ints; the SNK report query keeps only rows with Deleted 0 and Registered 1.
        /// </summary>
        public int Deleted { get; set; }
        public int Registered { get; set; }
        public DateOnly? DateWork { get; set; }
        /// <summary>
        /// Text; the short form parses it to a double, so abc becomes 0, and only a null falls back
        /// to Forms1.FormNum1.
        /// </summary>
        public string? FormNum { get; set; }
        public DateTime? DateStart { get; set; }
        public DateTime? DateEnd { get; set; }
        public string? MoreInfo { get; set; }
        public virtual Reason? Reason { get; set; }
        public int? PsFidersId { get; set; }
        public virtual PsFider? PsFiders { get; set; }
        public virtual PsReiki? PsReiki { get; set; }
        public bool? WarrantyCase { get; set; }
        public string? DispatcherNumber { get; set; }
        public virtual Affiliation? Affiliation { get; set; }
        public string? FormType { get; set; }
        public string? Psbuildings { get; set; }
        public string? FileName { get; set; }
        public DateTime? DefectStartDate { get; set; }
        public DateTime? ReturnVoltageDate { get; set; }
    }
}
