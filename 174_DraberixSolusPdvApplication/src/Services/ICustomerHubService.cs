/*
 * Starts a customer hub session for a company and bound point of sale, and raises
 * GetCustomerAction with each customer received.
 */
using System;
using System.Threading.Tasks;
using Draberix.Solus.Pdv.Application.ViewModels.Models;

namespace Draberix.Solus.Pdv.Application.Services
{
    public interface ICustomerHubService
    {
        Task Run(string companyId, string bindedPosId, string hubUrl);
        event Action<CustomerModel> GetCustomerAction;
    }
}
