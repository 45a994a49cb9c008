// The balance (scale) library of the mobile POS is not in this code base: its contracts, with the members 174/176 call.
using System.Threading.Tasks;

namespace Draberix.Balance.Application.Enums
{
    public enum BalanceType
    {
        Simulated
    }
}

namespace Draberix.Balance.Application.Models
{
    using Draberix.Balance.Application.Enums;

    public class BalanceModel
    {
        public string Name { get; set; }
        public int Port { get; set; }
        public int BaudRate { get; set; }
        public int DataBit { get; set; }
        public int Parity { get; set; }
    }

    public class BalanceConfiguration
    {
        public BalanceModel BalanceModel { get; set; }
        public BalanceType BalanceType { get; set; }
    }

    public class BalanceResult
    {
        public int Code { get; set; }
        public string Message { get; set; }
        public decimal WeightValue { get; set; }
    }
}

namespace Draberix.Balance.Application.Services
{
    using Draberix.Balance.Application.Models;

    /// <summary>A scale: reads the weight on the plate.</summary>
    public interface IBalanceDevice
    {
        Task<BalanceResult> ReadWeight(BalanceModel balance);
    }

    public interface IBalanceService
    {
        Task<BalanceResult> BalanceCatchWeight(BalanceConfiguration balanceConfiguration);
    }

    /// <summary>Reads the weight through the device the chooser gave for this POS.</summary>
    public class AndroidBalanceService : IBalanceService
    {
        private readonly BalanceConfiguration _balanceConfiguration;
        private readonly IBalanceDevice _balanceDevice;

        public AndroidBalanceService(BalanceConfiguration balanceConfiguration, IBalanceDevice balanceDevice)
        {
            _balanceConfiguration = balanceConfiguration;
            _balanceDevice = balanceDevice;
        }

        public Task<BalanceResult> BalanceCatchWeight(BalanceConfiguration balanceConfiguration)
            => _balanceDevice.ReadWeight((balanceConfiguration ?? _balanceConfiguration).BalanceModel);
    }
}

namespace Draberix.Balance.Application { }
