using System;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    /// <summary>
    /// Operation reason of the company (GET /PosService/OperationReason): the general list the
    /// operator picks from.
    /// </summary>
    public class OperationReasonModel
    {
    }
}
