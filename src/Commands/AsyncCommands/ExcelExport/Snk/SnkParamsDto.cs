using System;
using Models;

namespace Client_App.Commands.AsyncCommands.ExcelExport.Snk
{
    /// <summary>
    /// The bounds of the report search and the attributes of an act that an SNK export filters by.
    /// </summary>
    public class SnkParamsDto
    {
        public DateTime? LastChangeDate_From { get; set; }
        public DateTime? LastChangeDate_To { get; set; }
        public DateTime? FormationDate_From { get; set; }
        public DateTime? FormationDate_To { get; set; }
        public DateTime? DocDate_From { get; set; }
        public DateTime? DocDate_To { get; set; }
        public int? CContractId { get; set; }
        public string? Doer { get; set; }
        public string? Customer { get; set; }
        public EKau? EKau { get; set; }
        public int? DocType { get; set; }
        public int? AccessPointId { get; set; }
        public string? Executor { get; set; }
        public string? Checker { get; set; }
        public string? Position { get; set; }
    }
}
