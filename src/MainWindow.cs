/*
 * Builds the main window in code: a toolbar of inputs and two export buttons, a status line, and
 * side-by-side lists of reports and acts. One MainWindowViewModel is both the DataContext of the
 * bindings and the parameter of both commands, so the exports read the inputs and write Status
 * through it. The lists stay empty until the window opens, then fill from a context of their own.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Client_App.Commands.AsyncCommands.ExcelExport.Snk;
using Client_App.DBAPIFactory;
using Client_App.ViewModels;
using Microsoft.EntityFrameworkCore;
using Models;
using Models.Collections;
using Models.DBRealization;

namespace Client_App
{
    /// <summary>
    /// Lists the stored reports and acts, and exports them to Excel.
    /// </summary>
    public class MainWindow : Window
    {
        private readonly MainWindowViewModel _viewModel;

        public MainWindow(string dbPath)
        {
            _viewModel = new MainWindowViewModel { DbPath = dbPath };
            DataContext = _viewModel;
            Title = "Client_App";
            Width = 1000;
            Height = 600;
            // Multiple selection lets the exports narrow to several reports; with none selected,
            // ReportIds falls back to all of them.
            var reports = new ListBox
            {
                SelectionMode = SelectionMode.Multiple,
                ItemTemplate = new FuncDataTemplate<Report>((x, _) => new TextBlock { Text = $"Report {x.Number}, formed {x.FormationDate:dd.MM.yyyy}" })
            };
            // Selecting an act writes it into SelectedAct through the binding; the form-list
            // export stops with a message without one.
            var acts = new ListBox
            {
                ItemTemplate = new FuncDataTemplate<Repair>((x, _) => new TextBlock { Text = $"Act {x.Id}: form {x.FormNum}, {x.Doer}, worked {x.DateWork:dd.MM.yyyy}" }),
                [!ListBox.SelectedItemProperty] = new Binding(nameof(MainWindowViewModel.SelectedAct))
            };
            // The view model keeps the list box's own SelectedItems list, so ReportIds sees the
            // selection current at each export without any binding.
            _viewModel.SelectedReports = reports.SelectedItems!;
            // The date pickers bind SnkFirst, SnkEnd and, through Search, the bounds of the
            // SnkParamsDto; an empty SNK picker leaves that end of the period open.
            Content = new DockPanel
            {
                Children =
                {
                    new WrapPanel
                    {
                        [DockPanel.DockProperty] = Dock.Top,
                        Children =
                        {
                            new TextBox { Watermark = "Form number", Width = 150, Margin = new Thickness(4), [!TextBox.TextProperty] = new Binding(nameof(MainWindowViewModel.FormNum)) },
                            DateInput("SNK first date", nameof(MainWindowViewModel.SnkFirst)),
                            DateInput("SNK end date", nameof(MainWindowViewModel.SnkEnd)),
                            DateInput("Changed from", "Search.LastChangeDate_From"),
                            DateInput("Changed to", "Search.LastChangeDate_To"),
                            DateInput("Formed from", "Search.FormationDate_From"),
                            DateInput("Formed to", "Search.FormationDate_To"),
                            DateInput("Document from", "Search.DocDate_From"),
                            DateInput("Document to", "Search.DocDate_To"),
                            new Button { Content = "SNK short form to Excel", Margin = new Thickness(4), Command = new ExcelExportSnkShortFormAsyncCommand(), CommandParameter = _viewModel },
                            new Button { Content = "Acts of the form to Excel", Margin = new Thickness(4), Command = new ExcelExportSnkFormListAsyncCommand(), CommandParameter = _viewModel }
                        }
                    },
                    new TextBlock { [DockPanel.DockProperty] = Dock.Bottom, Margin = new Thickness(4), [!TextBlock.TextProperty] = new Binding(nameof(MainWindowViewModel.Status)) },
                    new UniformGrid { Columns = 2, Children = { reports, acts } }
                }
            };
            // Database work waits for Opened; the context is disposed when the handler finishes,
            // after both lists are read.
            Opened += async (_, _) =>
            {
                await using var db = new DBModel(dbPath);
                // Kept on the view model, as ReportIds falls back to this list when nothing is
                // selected.
                _viewModel.Reports = await EssenceMethods.ReportEssence.GetCollectionAsync(db);
                reports.ItemsSource = _viewModel.Reports;
                acts.ItemsSource = await db.Repairs.ToListAsync();
            };
        }

        /// <summary>
        /// SelectedDate is a nullable DateTime, so it binds straight to the nullable DateTime
        /// fields of the view model and SnkParamsDto.
        /// </summary>
        private static CalendarDatePicker DateInput(string watermark, string path) => new()
        {
            Watermark = watermark,
            Width = 150,
            Margin = new Thickness(4),
            [!CalendarDatePicker.SelectedDateProperty] = new Binding(path)
        };
    }
}
