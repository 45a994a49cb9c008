/*
 * Builds the company and POS selection page in code and binds each control to view-model
 * properties. The company panel and the POS panel share row 1 of the main grid, and bound
 * visibility flags pick which one shows. Error, warning and loading overlays sit on top of both.
 */
using System.Runtime.CompilerServices;
using Xamarin.Forms.Xaml;
using Draberix.Solus.Pdv.Application.ViewModels;
using Draberix.Pdv.Nano.Mobile_Controls;
using Draberix.Pdv.Nano.Converters;
using System;
using Xamarin.Forms;


namespace Draberix.Pdv.Nano.Pages
{
    using MvvmCross.Forms.Presenters.Attributes;
    using MvvmCross.Forms.Views;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxContentPagePresentation(WrapInNavigationPage = false)]
    [XamlFilePath("Pages\\ChooseCompanyPage.xaml")]
    public partial class ChooseCompanyPage : MvxContentPage<ChooseCompanyViewModel>
    {
        /// <summary>
        /// The error, warning and loading overlays are added to rootGrid after mainGrid, so they
        /// draw above it. Each item-template loader gets its template, its list, the enclosing
        /// grids and the page through parentValues.
        /// </summary>
        private void InitializeComponent()
        {
            const string lightIconFont = "Font Awesome 6 Pro-Light-300.otf#Font Awesome 6 Pro Light";
            object Resource(string key) => Application.Current.Resources[key];

            Resources.Add("IndexToColorConverterGrid", new IndexToColorConverter { EvenColor = (Color)Resource("Gray2"), OddColor = Color.White });

            var rootGrid = new Grid();

            var mainGrid = new Grid();
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(2, GridUnitType.Star) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(7, GridUnitType.Star) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });

            // Header with back button and logo
            var headerGrid = new Grid();
            Grid.SetRow(headerGrid, 0);
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(45) });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            var goBackButton = new Button
            {
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.Start,
                Style = (Style)Resource("ButtonReverseGoBack"),
                VerticalOptions = LayoutOptions.Start,
                FontFamily = lightIconFont,
            };
            goBackButton.SetBinding(Button.CommandProperty, "GoBackCommand");
            goBackButton.SetBinding(VisualElement.IsVisibleProperty, "PosVisible");
            headerGrid.Children.Add(goBackButton);
            var logo = new Image
            {
                Margin = new Thickness(20d, 20d, 20d, 0d),
                Aspect = Aspect.AspectFit,
                HeightRequest = 100d,
                HorizontalOptions = LayoutOptions.Center,
                Source = ImageSource.FromFile("logoPos500_167.png"),
                VerticalOptions = LayoutOptions.Start,
            };
            Grid.SetColumn(logo, 0);
            Grid.SetColumnSpan(logo, 2);
            headerGrid.Children.Add(logo);
            mainGrid.Children.Add(headerGrid);

            // Company selection
            var companiesGrid = new Grid { Margin = new Thickness(5d) };
            Grid.SetRow(companiesGrid, 1);
            companiesGrid.SetBinding(VisualElement.IsVisibleProperty, "CompaniesVisible");
            companiesGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            companiesGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1.4, GridUnitType.Star) });
            companiesGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(6, GridUnitType.Star) });
            companiesGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

            var companiesTitleGrid = new Grid();
            companiesTitleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40) });
            companiesTitleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            companiesTitleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60) });
            var companiesTitle = new Label { Style = (Style)Resource("TextBlockBlueStyle"), Text = "Selecione a Empresa" };
            Grid.SetColumn(companiesTitle, 0);
            Grid.SetColumnSpan(companiesTitle, 2);
            companiesTitleGrid.Children.Add(companiesTitle);
            var refreshCompaniesButton = new Button
            {
                Style = (Style)Resource("ButtonRefresh"),
                VerticalOptions = LayoutOptions.Center,
                FontFamily = lightIconFont,
            };
            Grid.SetColumn(refreshCompaniesButton, 2);
            refreshCompaniesButton.SetBinding(Button.CommandProperty, "RefreshCompaniesCommand");
            companiesTitleGrid.Children.Add(refreshCompaniesButton);
            companiesGrid.Children.Add(companiesTitleGrid);

            var companiesFilterGrid = new Grid();
            Grid.SetRow(companiesFilterGrid, 1);
            companiesFilterGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
            companiesFilterGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) });
            TxbFilterCompany = new Entry
            {
                Margin = new Thickness(0d, 0d, 0d, 5d),
                HorizontalTextAlignment = TextAlignment.Center,
                Placeholder = "Pesquise a empresa",
                VerticalTextAlignment = TextAlignment.Center,
            };
            Grid.SetColumn(TxbFilterCompany, 0);
            Grid.SetColumnSpan(TxbFilterCompany, 2);
            TxbFilterCompany.SetBinding(VisualElement.IsEnabledProperty, new Binding("FilterAvailable", BindingMode.OneWay));
            TxbFilterCompany.SetBinding(VisualElement.IsVisibleProperty, "FilterCompaniesChange");
            TxbFilterCompany.SetBinding(Entry.TextProperty, new Binding("NameFilteredCompany", BindingMode.TwoWay));
            TxbFilterCompany.TextChanged += TxtFilterCompany_TextChanged;
            var filterFrame = new Frame
            {
                Padding = new Thickness(1d),
                BackgroundColor = (Color)Resource("Gray1"),
                CornerRadius = 5f,
                Content = TxbFilterCompany,
            };
            Grid.SetColumn(filterFrame, 0);
            Grid.SetColumnSpan(filterFrame, 2);
            companiesFilterGrid.Children.Add(filterFrame);
            var cleanSearchButton = new Button
            {
                Margin = new Thickness(0d, 0d, 0d, 5d),
                Style = (Style)Resource("ButtonCleanBlue"),
                Text = "\uF00D",
                FontFamily = lightIconFont,
            };
            Grid.SetColumn(cleanSearchButton, 1);
            cleanSearchButton.SetBinding(Button.CommandProperty, "CleanSearchFilter");
            cleanSearchButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowCleanSearch", BindingMode.OneWay));
            companiesFilterGrid.Children.Add(cleanSearchButton);
            companiesGrid.Children.Add(companiesFilterGrid);

            var noCompaniesLoaded = new Grid();
            Grid.SetRow(noCompaniesLoaded, 2);
            noCompaniesLoaded.SetBinding(VisualElement.IsVisibleProperty, "NoCompanies");
            noCompaniesLoaded.Children.Add(new Label { Style = (Style)Resource("TitleBlackStyle"), Text = "Nao existem empresas cadastradas" });
            companiesGrid.Children.Add(noCompaniesLoaded);

            CollectionListCompanies = new CollectionView
            {
                BackgroundColor = Color.Transparent,
                SelectionMode = SelectionMode.Single,
                ItemsLayout = new LinearItemsLayout(ItemsLayoutOrientation.Vertical) { ItemSpacing = 0d },
            };
            Grid.SetRow(CollectionListCompanies, 2);
            CollectionListCompanies.SetBinding(VisualElement.IsVisibleProperty, "LoadedCompanies");
            CollectionListCompanies.SetBinding(ItemsView.ItemsSourceProperty, "Companies");
            CollectionListCompanies.SetBinding(SelectableItemsView.SelectedItemProperty, new Binding("SelectedCompany", BindingMode.TwoWay));
            var companiesTemplateLoader = new CompaniesItemTemplate { root = this };
            var companiesTemplate = new DataTemplate(companiesTemplateLoader.LoadDataTemplate);
            companiesTemplateLoader.parentValues = new object[] { companiesTemplate, CollectionListCompanies, companiesGrid, mainGrid, rootGrid, this };
            CollectionListCompanies.ItemTemplate = companiesTemplate;
            companiesGrid.Children.Add(CollectionListCompanies);

            CollectionFilterCompanies = new CollectionView
            {
                BackgroundColor = Color.Transparent,
                SelectionMode = SelectionMode.Single,
                ItemsLayout = new LinearItemsLayout(ItemsLayoutOrientation.Vertical) { ItemSpacing = 0d },
            };
            Grid.SetRow(CollectionFilterCompanies, 2);
            CollectionFilterCompanies.SetBinding(VisualElement.IsVisibleProperty, "FilterCompanies");
            CollectionFilterCompanies.SetBinding(ItemsView.ItemsSourceProperty, "CompanyFilterList");
            CollectionFilterCompanies.SetBinding(SelectableItemsView.SelectedItemProperty, new Binding("SelectedCompany", BindingMode.TwoWay));
            var filteredCompaniesTemplateLoader = new FilteredCompaniesItemTemplate { root = this };
            var filteredCompaniesTemplate = new DataTemplate(filteredCompaniesTemplateLoader.LoadDataTemplate);
            filteredCompaniesTemplateLoader.parentValues = new object[] { filteredCompaniesTemplate, CollectionFilterCompanies, companiesGrid, mainGrid, rootGrid, this };
            CollectionFilterCompanies.ItemTemplate = filteredCompaniesTemplate;
            companiesGrid.Children.Add(CollectionFilterCompanies);
            mainGrid.Children.Add(companiesGrid);

            // POS selection
            var posGrid = new Grid { Margin = new Thickness(5d) };
            Grid.SetRow(posGrid, 1);
            posGrid.SetBinding(VisualElement.IsVisibleProperty, "PosVisible");
            posGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            posGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            posGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(6, GridUnitType.Star) });
            posGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.8, GridUnitType.Star) });

            var posTitleGrid = new Grid();
            Grid.SetRowSpan(posTitleGrid, 2);
            posTitleGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.8, GridUnitType.Star) });
            posTitleGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.8, GridUnitType.Star) });
            posTitleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40) });
            posTitleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            posTitleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60) });
            var selectedCompanyLabel = new Label { Style = (Style)Resource("TextBlockBlueStyle") };
            Grid.SetColumn(selectedCompanyLabel, 0);
            Grid.SetColumnSpan(selectedCompanyLabel, 3);
            selectedCompanyLabel.SetBinding(Label.TextProperty, "SelectedCompany.Name");
            posTitleGrid.Children.Add(selectedCompanyLabel);
            var selectPosLabel = new Label { Style = (Style)Resource("TextBlockBlueStyle"), Text = "Selecione o POS:" };
            Grid.SetRow(selectPosLabel, 1);
            Grid.SetColumn(selectPosLabel, 0);
            Grid.SetColumnSpan(selectPosLabel, 2);
            posTitleGrid.Children.Add(selectPosLabel);
            var refreshPosButton = new Button
            {
                Style = (Style)Resource("ButtonRefresh"),
                FontFamily = lightIconFont,
            };
            Grid.SetRow(refreshPosButton, 1);
            Grid.SetColumn(refreshPosButton, 2);
            refreshPosButton.SetBinding(Button.CommandProperty, "RefreshPosListCommand");
            posTitleGrid.Children.Add(refreshPosButton);
            posGrid.Children.Add(posTitleGrid);

            var noPosLoaded = new Grid();
            Grid.SetRow(noPosLoaded, 2);
            noPosLoaded.SetBinding(VisualElement.IsVisibleProperty, "NoPos");
            noPosLoaded.RowDefinitions.Add(new RowDefinition());
            noPosLoaded.RowDefinitions.Add(new RowDefinition());
            noPosLoaded.RowDefinitions.Add(new RowDefinition());
            noPosLoaded.RowDefinitions.Add(new RowDefinition());
            noPosLoaded.Children.Add(new Label { Style = (Style)Resource("TextBlockMediumIconStyle"), Text = "\uF071", FontFamily = lightIconFont });
            var noPosMessage = new Label { Style = (Style)Resource("TextBlockBlueStyle"), Text = "Ops, parece que não há um POS disponível para vincular a este dispositivo." };
            Grid.SetRow(noPosMessage, 1);
            noPosLoaded.Children.Add(noPosMessage);
            var noPosHint = new Label { Style = (Style)Resource("TextBlockBlueStyle"), Text = "Desvincule ou adicione um no menu POS através da" };
            Grid.SetRow(noPosHint, 2);
            noPosLoaded.Children.Add(noPosHint);
            GridNoPos = new Grid();
            Grid.SetRow(GridNoPos, 3);
            GridNoPos.Children.Add(new Label { Style = (Style)Resource("TextBlockBlueStyle"), Text = "plataforma", VerticalTextAlignment = TextAlignment.Start });
            noPosLoaded.Children.Add(GridNoPos);
            posGrid.Children.Add(noPosLoaded);

            ListPos = new CollectionView
            {
                BackgroundColor = Color.Transparent,
                SelectionMode = SelectionMode.Single,
                VerticalOptions = LayoutOptions.StartAndExpand,
                ItemsLayout = new LinearItemsLayout(ItemsLayoutOrientation.Vertical) { ItemSpacing = 0d },
            };
            Grid.SetRow(ListPos, 2);
            ListPos.SetBinding(VisualElement.IsVisibleProperty, "LoadedPos");
            ListPos.SetBinding(ItemsView.ItemsSourceProperty, "PosList");
            var posTemplateLoader = new PosItemTemplate { root = this };
            var posTemplate = new DataTemplate(posTemplateLoader.LoadDataTemplate);
            posTemplateLoader.parentValues = new object[] { posTemplate, ListPos, posGrid, mainGrid, rootGrid, this };
            ListPos.ItemTemplate = posTemplate;
            posGrid.Children.Add(ListPos);
            mainGrid.Children.Add(posGrid);
            rootGrid.Children.Add(mainGrid);

            // Overlays
            var errorView = new MessageBox();
            errorView.SetBinding(VisualElement.IsVisibleProperty, new Binding("ApplicationError", BindingMode.OneWay));
            rootGrid.Children.Add(errorView);
            var warningView = new NotificationScreen();
            warningView.SetBinding(VisualElement.IsVisibleProperty, "ApplicationWarning");
            rootGrid.Children.Add(warningView);

            var loadingView = new Grid { BackgroundColor = Color.Black, Opacity = 0.8 };
            loadingView.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsLoading", BindingMode.OneWay));
            var loadingIndicatorGrid = new Grid { HeightRequest = 64d, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, WidthRequest = 64d };
            var activityIndicator = new ActivityIndicator { IsRunning = true, IsVisible = true, Color = Color.FromHex("#426db2") };
            loadingIndicatorGrid.Children.Add(activityIndicator);
            loadingView.Children.Add(loadingIndicatorGrid);
            rootGrid.Children.Add(loadingView);

            Content = rootGrid;
        }
    }
}
