using Draberix.Solus.Pdv.Core;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Draberix.Solus.Pdv.Application.Messages;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Application.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.IoC;
using MvvmCross.Base;
using Draberix.Printer.Application.Services;
using Draberix.Printer.Application.Models;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Akavache;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using Punchclock;
using System.Dynamic;
using ServiceChargeModel = Draberix.Solus.Pdv.Application.ViewModels.Models.ServiceChargeModel;
using PrinterModel = Draberix.Solus.Pdv.Application.ViewModels.Models.PrinterModel;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel :
       BaseViewModel<OperationStateModel>,
       IObserver<IEnumerable<ProductComboModel>>,
       IObserver<IEnumerable<MarketingClassificationModel>>,
       IObserver<IEnumerable<ProductModel>>,
       IObserver<IEnumerable<PromotionModel>>,
       IObserver<IEnumerable<PrinterModel>>,
       IObserver<IEnumerable<ServiceChargeModel>>,
       INotificationScreen<string>
    {
            #region Attributes initialization
            #endregion Attributes initialization

    }
}
