/*
 * Exposes CartViewModel state to the cart page through pairs of static functions. In each pair, a
 * selector returns the view model unchanged, and a getter returns a tuple of one property's value
 * plus a flag. The flag is true when the view model exists; when it is null, the getter returns
 * the tuple's default with the flag false. A few properties also have setters that write the value
 * back, and they do nothing when the view model is null. Many getters under different names read
 * the same property, so those targets always show the same state.
 */
using Draberix.Solus.Pdv.Application.ViewModels;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;
using MvvmCross.Commands;
using MvvmCross.Forms.Views;

namespace Draberix.Pdv.Nano.Pages
{
    public partial class CartPage : MvxContentPage<CartViewModel>
    {
        #region Binds

        #region Labels
        
        /// <summary>
        /// The selector hands back the view model unchanged. The getter on the next line then picks
        /// out the property, so the selector and its getter are used together.
        /// </summary>
        private static object itemSource(CartViewModel vm) => vm;
        /// <summary>
        /// The second element separates "no view model" from a real value. A null vm yields (false,
        /// false), while a live vm whose flag is false yields (false, true).
        /// </summary>
        private static (bool isVisible, bool) multipleOrdersSelectIsVisible(CartViewModel vm) => vm != null ? (vm.MultipleOrdersSelectIsVisible, true) : default;

        private static object headerText(CartViewModel vm) => vm;
        /// <summary>
        /// Reads DigitTitle. A null vm gives (null, false), so the caller can tell this case apart
        /// from a title that is really null.
        /// </summary>
        private static (string digitTitle, bool) tableName(CartViewModel vm) => vm != null ? (vm.DigitTitle, true) : default;

        #region Botões
        private static object attachPropertyChanged(CartViewModel vm) => vm;
        /// <summary>
        /// Returns GoBackCommand. backCommnad, actualizarImpressaoCommand, fecharCommand,
        /// backCommand1, ResultButtonImageSourceKey, obsBackCommand and obsBackCommand1 return this
        /// same command, so every one of those targets runs the same action.
        /// </summary>
        private static (MvxAsyncCommand command, bool) backTapCommand(CartViewModel vm) => vm != null ? (vm.GoBackCommand, true) : default;

        private static object BackCommand(CartViewModel vm) => vm;
        private static (MvxAsyncCommand command, bool) backCommnad(CartViewModel vm) => vm != null ? (vm.GoBackCommand, true) : default;

        private static object btnLancarPedidoCommand(CartViewModel vm) => vm;
        /// <summary>
        /// Reads MessageOrderCheckNotExists. btnFecharComandaOpacity and searchIsVisible read this
        /// same flag too, so a change to it affects all three at once.
        /// </summary>
        private static (bool, bool) btnLancarPedidoNotShow(CartViewModel vm) => vm != null ? (vm.MessageOrderCheckNotExists, true) : default;
        private static object btnLancarPedidoIconSource(CartViewModel vm) => vm;
        /// <summary>
        /// Returns the OrderChecksSelected collection itself. The setter below and setSource both
        /// replace this property, so a new collection assigned through either one reaches every
        /// getter that reads it.
        /// </summary>
        private static (CustomObservableCollection<OrderCheckModel> enableButton, bool) btnLancarPedidoIcon(CartViewModel vm) => vm != null ? (vm.OrderChecksSelected, true) : default;

        /// <summary>
        /// When vm is null, the assignment is skipped without an error. A null x is stored as
        /// given.
        /// </summary>
        private static void SetObrderCheckSource(CartViewModel vm, CustomObservableCollection<OrderCheckModel> x) { if (vm != null) vm.OrderChecksSelected = x; }
        
        private static object magnetObjectSource(CartViewModel vm) => vm;
        /// <summary>
        /// Reads ConfirmOrderChecksCommandIsEnable. isEnabled, magnetObject2IsEnabled and
        /// isEnabled1 read the same flag.
        /// </summary>
        private static (bool, bool) magnetObject(CartViewModel vm) => vm != null ? (vm.ConfirmOrderChecksCommandIsEnable, true) : default;

        private static object orderAddCommandSource(CartViewModel vm) => vm;
        /// <summary>
        /// The command comes from ConfirmOrderChecksCommand, but its enabled state comes from a
        /// separate property, read by isEnabled. The button's action and its enabled look match
        /// only while the view model keeps both in step.
        /// </summary>
        private static (MvxAsyncCommand command, bool) orderAddCommand(CartViewModel vm) => vm != null ? (vm.ConfirmOrderChecksCommand, true) : default;
        private static object isEnabledSource(CartViewModel vm) => vm;
        private static (bool enableButton, bool) isEnabled(CartViewModel vm) => vm != null ? (vm.ConfirmOrderChecksCommandIsEnable, true) : default;

        private static object totalValueSource(CartViewModel vm) => vm;
        /// <summary>
        /// Reads TotalOrdersValue as a double. A null vm gives (0.0, false), whereas a real zero
        /// total gives (0.0, true).
        /// </summary>
        private static (double totalValue, bool) totalValue(CartViewModel vm) => vm != null ? (vm.TotalOrdersValue, true) : default;

        /// <summary>
        /// SetTotalValue1 writes the same TotalOrdersValue. Both setters therefore update one
        /// shared total.
        /// </summary>
        private static void SetTotalValue(CartViewModel vm, double x) { if (vm != null) vm.TotalOrdersValue = x; }

        private static object isVisibleSource(CartViewModel vm) => vm;
        /// <summary>
        /// Reads ShowGroupOrderCheck. isVisible1 reads ConsultOrderVisible instead, so the two are
        /// not interchangeable despite their similar names.
        /// </summary>
        private static (bool enableButton, bool) isVisible(CartViewModel vm) => vm != null ? (vm.ShowGroupOrderCheck, true) : default;


        private static object AddTableErrorSource(CartViewModel vm) => vm;
        /// <summary>
        /// AddTableError and MessageTableError are read here and again by addTableError1 and
        /// erroMessage1, so both pairs of targets show the same error state and text.
        /// </summary>
        private static (bool, bool) AddTableError(CartViewModel vm) => vm != null ? (vm.AddTableError, true) : default;
        private static object ErroMessageSource(CartViewModel vm) => vm;
        private static (string, bool) ErroMessage(CartViewModel vm) => vm != null ? (vm.MessageTableError, true) : default;

        private static object actualizarImpressaoCommandSource(CartViewModel vm) => vm;
        private static (MvxAsyncCommand command, bool) actualizarImpressaoCommand(CartViewModel vm) => vm != null ? (vm.GoBackCommand, true) : default;

        private static object fecharCommandSource(CartViewModel vm) => vm;
        private static (MvxAsyncCommand command, bool) fecharCommand(CartViewModel vm) => vm != null ? (vm.GoBackCommand, true) : default;

        private static object btnFecharComandaOpacitySource(CartViewModel vm) => vm;
        private static (bool, bool) btnFecharComandaOpacity(CartViewModel vm) => vm != null ? (vm.MessageOrderCheckNotExists, true) : default;


        private static object magnetObject1(CartViewModel vm) => vm;
        /// <summary>
        /// Reads TransferTableIsVisible; magnetObject1 serves as this getter's selector.
        /// </summary>
        private static (bool, bool) transferTableIsVisible(CartViewModel vm) => vm != null ? (vm.TransferTableIsVisible, true) : default;

        private static object numeroMesaSource(CartViewModel vm) => vm;
        /// <summary>
        /// Reads TableNumber. A null vm yields (0, false); a live vm holding table 0 yields (0,
        /// true).
        /// </summary>
        private static (int mesaNumero, bool) numeroMesa(CartViewModel vm) => vm != null ? (vm.TableNumber, true) : default;
        /// <summary>
        /// Writes the bound integer back to TableNumber, but only when vm is not null.
        /// </summary>
        private static void SetNumeroMesa(CartViewModel vm, int x) { if (vm != null) vm.TableNumber = x; }

        private static object AddTableError1(CartViewModel vm) => vm;
        private static (bool, bool) addTableError1(CartViewModel vm) => vm != null ? (vm.AddTableError, true) : default;

        private static object ErroMessage1(CartViewModel vm) => vm;
        private static (string, bool) erroMessage1(CartViewModel vm) => vm != null ? (vm.MessageTableError, true) : default;

        private static object BackCommand1(CartViewModel vm) => vm;
        private static (MvxAsyncCommand command, bool) backCommand1(CartViewModel vm) => vm != null ? (vm.GoBackCommand, true) : default;

        private static object ResultButtonImageSourceKeySource(CartViewModel vm) => vm;
        private static (MvxAsyncCommand command, bool) ResultButtonImageSourceKey(CartViewModel vm) => vm != null ? (vm.GoBackCommand, true) : default;

        #region Obs
        private static object cmdProximo(CartViewModel vm) => vm;
        /// <summary>
        /// Reads LinkOrderCheckIsVisible; cmdProximo is its selector.
        /// </summary>
        private static (bool isVisible, bool) linkOrderCheckIsVisible(CartViewModel vm) => vm != null ? (vm.LinkOrderCheckIsVisible, true) : default;

        private static object obsBackCommandSource(CartViewModel vm) => vm;
        private static (MvxAsyncCommand command, bool) obsBackCommand(CartViewModel vm) => vm != null ? (vm.GoBackCommand, true) : default;

        private static object obsBackCommand1Source(CartViewModel vm) => vm;
        private static (MvxAsyncCommand command, bool) obsBackCommand1(CartViewModel vm) => vm != null ? (vm.GoBackCommand, true) : default;

        #endregion

        #endregion

        #region Search
        private static object IsVisible(CartViewModel vm) => vm;
        /// <summary>
        /// Visibility here follows MessageOrderCheckNotExists, the same flag that
        /// btnLancarPedidoNotShow reads.
        /// </summary>
        private static (bool isVisible, bool) searchIsVisible(CartViewModel vm) => vm != null ? (vm.MessageOrderCheckNotExists, true) : default;

        private static object listaCardapioSource(CartViewModel vm) => vm;
        /// <summary>
        /// Reads the same OrderChecksSelected collection as btnLancarPedidoIcon. setSource below
        /// writes it the same way SetObrderCheckSource does.
        /// </summary>
        private static (CustomObservableCollection<OrderCheckModel> cartItems, bool) listaCardapio(CartViewModel vm) => vm != null ? (vm.OrderChecksSelected, true) : default;
        private static void setSource(CartViewModel vm, CustomObservableCollection<OrderCheckModel> orders) { if (vm != null) vm.OrderChecksSelected = orders; }



        #endregion

        #region  ModalBalanca
        private static object magnetObject2(CartViewModel vm) => vm;
        /// <summary>
        /// Reads the same enable flag as isEnabled above, so this group's controls enable and
        /// disable together with the main ones.
        /// </summary>
        private static (bool, bool) magnetObject2IsEnabled(CartViewModel vm) => vm != null ? (vm.ConfirmOrderChecksCommandIsEnable, true) : default;

        private static object orderAddCommand1Source(CartViewModel vm) => vm;
        /// <summary>
        /// Returns the same ConfirmOrderChecksCommand as orderAddCommand, so both buttons run one
        /// action.
        /// </summary>
        private static (MvxAsyncCommand command, bool) orderAddCommand1(CartViewModel vm) => vm != null ? (vm.ConfirmOrderChecksCommand, true) : default;
        private static object isEnabled1Source(CartViewModel vm) => vm;
        private static (bool enableButton, bool) isEnabled1(CartViewModel vm) => vm != null ? (vm.ConfirmOrderChecksCommandIsEnable, true) : default;

        private static object totalValue1Source(CartViewModel vm) => vm;
        private static (double totalValue, bool) totalValue1(CartViewModel vm) => vm != null ? (vm.TotalOrdersValue, true) : default;

        private static void SetTotalValue1(CartViewModel vm, double x) { if (vm != null) vm.TotalOrdersValue = x; }

        private static object isVisible1Source(CartViewModel vm) => vm;
        /// <summary>
        /// Reads ConsultOrderVisible, unlike isVisible, which reads ShowGroupOrderCheck.
        /// </summary>
        private static (bool enableButton, bool) isVisible1(CartViewModel vm) => vm != null ? (vm.ConsultOrderVisible, true) : default;
        #endregion

        #region HolderConsult
        private static object btnFecharConsultSource(CartViewModel vm) => vm;
        /// <summary>
        /// CloseConsultCommand is an MvxCommand, unlike the MvxAsyncCommand values above, so its
        /// tuple type differs. btnFecharConsultMap returns the same command.
        /// </summary>
        private static (MvxCommand command, bool) btnFecharConsult(CartViewModel vm) => vm != null ? (vm.CloseConsultCommand, true) : default;

        private static object headerText1Source(CartViewModel vm) => vm;
        /// <summary>
        /// Reads OrderCheckTitle, a different property from the DigitTitle returned by tableName.
        /// </summary>
        private static (string, bool) headerText1(CartViewModel vm) => vm != null ? (vm.OrderCheckTitle, true) : default;

        private static object mapVisibleSource(CartViewModel vm) => vm;
        /// <summary>
        /// mapVisible and OrderCheckMapIsVisible both read OrderCheckMapIsVisible, so they always
        /// agree.
        /// </summary>
        private static (bool enableButton, bool) mapVisible(CartViewModel vm) => vm != null ? (vm.OrderCheckMapIsVisible, true) : default;

        private static object OrderCheckMapIsVisibleSource(CartViewModel vm) => vm;
        private static (bool, bool) OrderCheckMapIsVisible(CartViewModel vm) => vm != null ? (vm.OrderCheckMapIsVisible, true) : default;

        private static object TablePasswordConsultSource(CartViewModel vm) => vm;
        private static (string, bool) TablePasswordConsult(CartViewModel vm) => vm != null ? (vm.TablePasswordConsult, true) : default;
        /// <summary>
        /// Stores the bound string into TablePasswordConsult when vm exists. A null or empty string
        /// is written as given.
        /// </summary>
        private static void SetTablePasswordConsult(CartViewModel vm, string x) { if (vm != null) vm.TablePasswordConsult = x; }

        private static object cartItemsSource(CartViewModel vm) => vm;
        /// <summary>
        /// Reads CartItemsOrderCheckMap, a collection of CartModel. It is separate from the
        /// OrderCheckModel collection in OrderChecksSelected.
        /// </summary>
        private static (CustomObservableCollection<CartModel> cartItems, bool) cartItems(CartViewModel vm) => vm != null ? (vm.CartItemsOrderCheckMap, true) : default;
        /// <summary>
        /// Replaces CartItemsOrderCheckMap with the given collection; a null vm skips the write.
        /// </summary>
        private static void SetCartItems(CartViewModel vm, CustomObservableCollection<CartModel> x) { if (vm != null) vm.CartItemsOrderCheckMap = x; }

        private static object btnFecharConsultMapSource(CartViewModel vm) => vm;
        private static (MvxCommand command, bool) btnFecharConsultMap(CartViewModel vm) => vm != null ? (vm.CloseConsultCommand, true) : default;

        /// <summary>
        /// Returns the view model unchanged, like the other selectors.
        /// </summary>
        private static object holderConsultSource(CartViewModel vm) => vm;
        #endregion
        #endregion
        #endregion
    }
}
