using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Client_App.Commands.AsyncCommands.ExcelExport.Snk;
using Models;
using Models.Collections;

namespace Client_App.ViewModels
{
    /// <summary>
    /// What the main window holds for the exports, and its status line.
    /// </summary>
    public class MainWindowViewModel : INotifyPropertyChanged
    {
        private string _status = "";

        public event PropertyChangedEventHandler? PropertyChanged;

        public string DbPath { get; set; } = "client.db";
        public string FormNum { get; set; } = "";
        public DateTime? SnkFirst { get; set; }
        public DateTime? SnkEnd { get; set; }
        public SnkParamsDto Search { get; } = new();
        public List<Report> Reports { get; set; } = new();
        public IList SelectedReports { get; set; } = new List<Report>();
        public Repair? SelectedAct { get; set; }

        /// <summary>
        /// The SNK period; an empty end leaves that side open.
        /// </summary>
        public DateOnly FirstSnkDate => DateOnly.FromDateTime(SnkFirst ?? DateTime.MinValue);
        public DateOnly EndSnkDate => DateOnly.FromDateTime(SnkEnd ?? DateTime.MaxValue);

        /// <summary>
        /// The ids of the selected reports; with none selected, of all of them.
        /// </summary>
        public List<int> ReportIds => (SelectedReports.Count > 0 ? SelectedReports.Cast<Report>() : Reports).Select(x => x.Id).ToList();

        public string Status
        {
            get => _status;
            set
            {
                _status = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Status)));
            }
        }
    }
}
