using System;
using System.Windows;
using System.Windows.Controls;
using Draberix.Framework.Handling;

namespace Draberix.Framework.Windows.Handling
{
    /// <summary>
    /// ExceptionHandler for WPF programs: the exception goes through the registered policies
    /// (log outputs) and is then shown in a window, one ReportItemControl per detail.
    /// </summary>
    public class WindowExceptionHandler : ExceptionHandler
    {
        public void AddDraberixHandlerPolicies(HandlerOutput outputs)
        {
            AddDraberixHandlerPolicies(outputs, null);
        }

        public new void Handle(Exception exception)
        {
            base.Handle(exception);
            ShowReport(exception);
        }

        /// <summary>
        /// Shows the report only where a WPF application is running, on its UI thread.
        /// </summary>
        private static void ShowReport(Exception exception)
        {
            Application app = Application.Current;
            if (app == null || exception == null)
                return;

            app.Dispatcher.Invoke(new Action(() =>
            {
                StackPanel panel = new StackPanel { Margin = new Thickness(10) };
                panel.Children.Add(new ReportItemControl { Description = "Mensagem", Value = exception.Message });
                panel.Children.Add(new ReportItemControl { Description = "Tipo", Value = exception.GetType().FullName });
                panel.Children.Add(new ReportItemControl { Description = "Origem", Value = exception.Source });
                panel.Children.Add(new ReportItemControl { Description = "Pilha", Value = exception.StackTrace });

                Window window = new Window
                {
                    Title = "Erro",
                    Content = panel,
                    SizeToContent = SizeToContent.WidthAndHeight,
                    WindowStartupLocation = WindowStartupLocation.CenterScreen
                };
                window.ShowDialog();
            }));
        }
    }
}
