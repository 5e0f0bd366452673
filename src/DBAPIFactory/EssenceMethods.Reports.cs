using Models.Collections;

namespace Client_App.DBAPIFactory
{
    public static partial class EssenceMethods
    {
        /// <summary>
        /// The storage of reports.
        /// </summary>
        public static IEssenceMethods<Report> ReportEssence { get; } = new ReportEssenceMethods();
    }
}
