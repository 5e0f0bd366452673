using System;

namespace Client_App.ViewModels
{
    /// <summary>
    /// The bounds of the report search; a null bound does not limit it.
    /// </summary>
    public class Report_SearchDataGridViewModel
    {
        public DateTime? LastChange_From { get; set; }
        public DateTime? LastChange_To { get; set; }
        public DateTime? DtFrom { get; set; }
        public DateTime? DtTo { get; set; }
        public DateTime? DocFromDate { get; set; }
        public DateTime? DocToDate { get; set; }
    }
}
