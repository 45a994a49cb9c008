using System.Windows;
using System.Windows.Controls;
using Draberix.Framework.Core.Reflection;

namespace Draberix.Framework.Windows
{
    /// <summary>
    /// "Sobre" window: name, version, description, company and copyright of the given assembly.
    /// </summary>
    public class DraberixAboutBox : Window
    {
        public DraberixAboutBox(AssemblyData assData)
        {
            Title = "Sobre " + assData.Name;
            Width = 400;
            SizeToContent = SizeToContent.Height;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            var painel = new StackPanel { Margin = new Thickness(12) };
            painel.Children.Add(new TextBlock { Text = assData.Product, FontWeight = FontWeights.Bold });
            painel.Children.Add(new TextBlock { Text = "Versão " + assData.FileVersion });
            painel.Children.Add(new TextBlock { Text = assData.Description, TextWrapping = TextWrapping.Wrap });
            painel.Children.Add(new TextBlock { Text = assData.Company });
            painel.Children.Add(new TextBlock { Text = assData.Copyright });
            var btnOk = new Button { Content = "OK", Width = 80, IsDefault = true, IsCancel = true, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 8, 0, 0) };
            btnOk.Click += (s, e) => Close();
            painel.Children.Add(btnOk);
            Content = painel;
        }
    }
}
