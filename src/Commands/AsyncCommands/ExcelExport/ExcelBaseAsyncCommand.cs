using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Input;
using MiniExcelLibs;

namespace Client_App.Commands.AsyncCommands.ExcelExport
{
    /// <summary>
    /// The base of the Excel export commands that the window's buttons bind to.
    /// </summary>
    public abstract class ExcelBaseAsyncCommand : ICommand
    {
        /// <summary>
        /// How long one database operation of an export may take.
        /// </summary>
        protected const int dbOpsTimeoutSec = 300;

        /// <summary>
        /// The date written where an act has none: the first date of Excel.
        /// </summary>
        public static readonly DateOnly FirstDateCell = new(1900, 1, 1);

        public event EventHandler? CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object? parameter) => true;

        public async void Execute(object? parameter)
        {
            try
            {
                await AsyncExecute(parameter);
            }
            catch (Exception ex)
            {
                ErrorHelper.MessageError(ex);
            }
        }

        public abstract Task AsyncExecute(object? parameter);

        /// <summary>
        /// Writes the rows to a new .xlsx beside the database file and gives back its path.
        /// </summary>
        protected static string SaveExcel<T>(string dbPath, string name, IEnumerable<T> rows)
        {
            var path = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(dbPath))!, $"{name}_{DateTime.Now:yyyyMMdd_HHmmss}.xlsx");
            MiniExcel.SaveAs(path, rows, overwriteFile: true);
            return path;
        }
    }
}
