using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Timers;
using Draberix.Balance.Application;
using Draberix.Balance.Application.Services;
using Draberix.Erp.Hub.Model;
using Draberix.Fiscal.Application;
using Draberix.Fiscal.Application.Services;
using Draberix.Payment.Application;
using Draberix.Payment.Application.Services;
using Draberix.Printer.Application;
using Draberix.Printer.Application.Services;
using Draberix.OrderCheck.Application;
using Draberix.OrderCheck.Application.Services;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Core.Helpers;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using Refit;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel : BaseViewModel<OperationStateModel>,
    IObserver<IEnumerable<ProductComboModel>>,
    IObserver<IEnumerable<MarketingClassificationModel>>,
    IObserver<IEnumerable<ProductModel>>,
    IObserver<IEnumerable<PromotionModel>>,
    IObserver<IEnumerable<PrinterModel>>,
    IObserver<IEnumerable<ServiceChargeModel>>,
    INotificationScreen<String>
    {
        #region PrivateMethods

        #endregion
    }
}
