/*
 * Starts the Avalonia app with the Fluent theme and, only under a classic desktop lifetime, opens
 * the main window on the database path that Program settled before startup.
 */
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Themes.Fluent;

namespace Client_App
{
    public class App : Avalonia.Application
    {
        public override void Initialize() => Styles.Add(new FluentTheme());

        public override void OnFrameworkInitializationCompleted()
        {
            if (ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop)
            {
                desktop.MainWindow = new MainWindow(Program.DbPath);
            }
            base.OnFrameworkInitializationCompleted();
        }
    }
}
