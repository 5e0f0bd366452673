using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Media;
using Avalonia.Threading;

namespace Client_App
{
    public static class ErrorHelper
    {
        /// <summary>
        /// Shows the error to the user in a small window, on the UI thread.
        /// </summary>
        public static void MessageError(Exception ex)
        {
            Dispatcher.UIThread.Post(() => new Window
            {
                Title = "Error",
                Width = 400,
                SizeToContent = SizeToContent.Height,
                Content = new TextBlock { Text = ex.Message, TextWrapping = TextWrapping.Wrap, Margin = new Thickness(12) }
            }.Show());
        }
    }
}
