using Draberix.Solus.Pdv.Application.ViewModels;

using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

/** <summary>
	 * namespace Draberix.Pdv.Nano.Pages - Namespace da aplicação PDV, Projeto Nano, nas páginas
	 */
namespace Draberix.Pdv.Nano.Pages
{
    /** <summary>
        * public partial class CartPage - Classe para manipulação do Carrinho de Compras!
        */
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxContentPagePresentation(WrapInNavigationPage = false)]
    public partial class CartPage : MvxContentPage<CartViewModel>
    {
        #region PROPERTIES

        private DataTemplate LoadDataTemplate { get; }

        #endregion

        #region METHODS

        /** <summary>
            * public CartPage() - Método inicializador do carrinho de compras!
            */
        public CartPage()
        {
            // Loads the XAML-defined content before the constructor sets anything else.
            InitializeComponent();

            // Every use of this template builds a new light blue StackLayout, so no view instance
            // is shared.
            LoadDataTemplate = new DataTemplate(() => { return new StackLayout { BackgroundColor = Xamarin.Forms.Color.LightBlue }; });
        }

        /** <summary>
            * protected override void OnAppearing() - Método para exibir o carrinho de compras!
            */
        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Called after the base handler so the page's own appearing work runs first; the view
            // model is then told each time the page appears.
            ViewModel.OnAppearing();
        }

        #endregion
    }
}
