using Akavache;
using Microsoft.AspNetCore.SignalR.Client;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Draberix.Balance.Application.Models;
using Draberix.Fiscal.Application;
using Draberix.Printer.Application;
using Draberix.Printer.Application.Models;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Core;
using Newtonsoft.Json;
using MvvmCross.Commands;
using ServiceChargeModel = Draberix.Solus.Pdv.Application.ViewModels.Models.ServiceChargeModel;
using PrinterModel = Draberix.Solus.Pdv.Application.ViewModels.Models.PrinterModel;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel : BaseViewModel<OperationStateModel>, IObserver<IEnumerable<ProductComboModel>>, IObserver<IEnumerable<MarketingClassificationModel>>, 
                                                                      IObserver<IEnumerable<ProductModel>>, IObserver<IEnumerable<PromotionModel>>, 
                                                                      IObserver<IEnumerable<PrinterModel>>, IObserver<IEnumerable<ServiceChargeModel>>,
                                                                      INotificationScreen<string>
    {
    }
}
