/*
 * Declares a hub connection started for one point of sale and hub URL, exposing PaymentEvent with
 * a bool and a string.
 */
using System;
using System.Threading.Tasks;

namespace Draberix.Solus.Pdv.Application.Services
{
    public interface IPaymentTransactionApiHubService
    {
        Task Run(string pointOfSaleId, string hubUrl);

        event Action<bool, string> PaymentEvent;
    }
}
