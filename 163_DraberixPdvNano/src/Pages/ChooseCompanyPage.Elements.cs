using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Xamarin.Forms;

namespace Draberix.Pdv.Nano.Pages
{
    /// <summary>
    /// The named elements and row templates that the page built in code (ChooseCompanyPage.xaml.cs) uses.
    /// </summary>
    public partial class ChooseCompanyPage
    {
        private Entry TxbFilterCompany;
        private CollectionView CollectionListCompanies;
        private CollectionView CollectionFilterCompanies;
        private Grid GridNoPos;
        private CollectionView ListPos;

        /// <summary>
        /// Typing a name shows the filtered list instead of the full one.
        /// </summary>
        private void TxtFilterCompany_TextChanged(object sender, TextChangedEventArgs e)
        {
            ViewModel.FilterCompanies = !string.IsNullOrEmpty(e.NewTextValue);
        }

        /// <summary>Rows of the company list (ChooseCompanyPage.CompanyTemplate).</summary>
        private class CompaniesItemTemplate
        {
            public ChooseCompanyPage root;
            public object[] parentValues;
            public object LoadDataTemplate() => root.LoadCompanyItemTemplate();
        }

        /// <summary>Rows of the filtered company list (ChooseCompanyPage.FilteredCompanyTemplate).</summary>
        private class FilteredCompaniesItemTemplate
        {
            public ChooseCompanyPage root;
            public object[] parentValues;
            public object LoadDataTemplate() => root.CreateCompanyItemTemplate().CreateContent();
        }

        /// <summary>Rows of the POS list: a tap binds the POS.</summary>
        private class PosItemTemplate
        {
            public ChooseCompanyPage root;
            public object[] parentValues;

            public object LoadDataTemplate()
            {
                var name = new Label { VerticalTextAlignment = TextAlignment.Center, Margin = new Thickness(10d, 0d) };
                name.SetBinding(Label.TextProperty, nameof(PosModel.Name));
                var grid = new Grid { HeightRequest = 50d, Children = { name } };
                grid.SetBinding(VisualElement.BackgroundColorProperty, new Binding(".", converter: (IValueConverter)Application.Current.Resources["IndexToColorConverterGrid"], converterParameter: root.ListPos));
                var tap = new TapGestureRecognizer();
                tap.Tapped += async (s, e) => await root.ViewModel.ExecuteConfirmPdvCommand((PosModel)grid.BindingContext);
                grid.GestureRecognizers.Add(tap);
                return grid;
            }
        }
    }
}
