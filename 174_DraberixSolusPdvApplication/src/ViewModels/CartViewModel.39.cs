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
using Draberix.Solus.Pdv.Application.Handlers;
using Draberix.Solus.Pdv.Application.Messenger;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Application.ViewModels.Models.Balance;
using Draberix.Solus.Pdv.Application.ViewModels.Models.Enums;
using Draberix.Solus.Pdv.Application.ViewModels.Models.Receipt;
using Draberix.Solus.Pdv.Core;
using Draberix.Solus.Pdv.Core.Interfaces;
using Draberix.Solus.Pdv.Core.Models;
using Newtonsoft.Json;
using IPrintingService = Draberix.Printer.Application.IPrintingService;
using Draberix.Payment.Application.PaymentMedia;
using MvvmCross.Commands;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel : BaseViewModel<OperationStateModel>, IObserver<IEnumerable<ProductComboModel>>, IObserver<IEnumerable<MarketingClassificationModel>>, 
                                                                      IObserver<IEnumerable<ProductModel>>, IObserver<IEnumerable<PromotionModel>>, 
                                                                      IObserver<IEnumerable<PrinterModel>>, IObserver<IEnumerable<ServiceChargeModel>>,
                                                                      INotificationScreen<string>
    {
    }
}
