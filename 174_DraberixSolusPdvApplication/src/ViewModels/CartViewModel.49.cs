using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Threading.Tasks;
using Draberix.Payment.Application.Services;
using Draberix.Printer.Application;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Core;
using Draberix.Solus.Pdv.Core.Validators;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.ViewModels;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel : BaseViewModel<OperationStateModel>,
        IObserver<IEnumerable<ProductComboModel>>,
        IObserver<IEnumerable<MarketingClassificationModel>>,
        IObserver<IEnumerable<ProductModel>>,
        IObserver<IEnumerable<PromotionModel>>,
        IObserver<IEnumerable<PrinterModel>>, 
        IObserver<IEnumerable<ServiceChargeModel>>,
        INotificationScreen<string>
    {
    }
}
