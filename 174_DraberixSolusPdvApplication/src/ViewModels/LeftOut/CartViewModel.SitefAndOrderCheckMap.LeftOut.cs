/*
 * Exposes SetInfoToSitefService and FillOrderCheckMap as awaitables configured with
 * ConfigureAwait(false), so code awaiting them continues without returning to the captured
 * synchronization context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Draberix.Solus.Pdv.Application.Services;
using Draberix.Solus.Pdv.Application.ViewModels.Models;
using Draberix.Solus.Pdv.Application.ViewModels.Models.OrderCheckModels;

namespace Draberix.Solus.Pdv.Application.ViewModels
{
    public partial class CartViewModel
    {

    private ConfiguredTaskAwaitable<bool> SendInfoToSitef()
        => SetInfoToSitefService()
            .ConfigureAwait(false);

    /// <summary>
    /// FillOrderCheckMap always receives an empty string here.
    /// </summary>
    private ConfiguredTaskAwaitable<bool> LoadOrderCheckMap()
        => FillOrderCheckMap("")
            .ConfigureAwait(false);
    }
}
