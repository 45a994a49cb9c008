using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;
using Draberix.Solus.Pdv.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel : BaseViewModel<OperationStateModel>, IObserver<IEnumerable<ProductComboModel>>,
     IObserver<IEnumerable<MarketingClassificationModel>>, IObserver<IEnumerable<ProductModel>>, IObserver<IEnumerable<PromotionModel>>,
     IObserver<IEnumerable<PrinterModel>>, IObserver<IEnumerable<ServiceChargeModel>>, INotificationScreen<string>
    {
        #region CartOrderCheckChange

        #endregion
    }
}
