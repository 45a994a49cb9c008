/*
 * Holds the configuration of one point of sale. It covers identity and order origin, and the
 * fiscal devices (NFC-e and SAT, local or through the Draberix service). It also covers the
 * payment terminal, cash drawer, keyboard, barcode reader, weight balance, binding, printer and
 * feature switches. Only OrderOriginName, SatDeviceName and WeightBalanceModelName raise change
 * notifications; bound views will not see changes to any other member. Many flags are bool?, so
 * null, false and true are three distinct states.
 */
using System;
using MvvmCross.ViewModels;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class PosModel : MvxNotifyPropertyChanged
    {
        private string _orderOriginName;
        private string _satDeviceName;
        private string _weightBalanceModelName;

        public Guid? Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public bool? AllowRemotePrinting { get; set; }
        public bool? AskSeller { get; set; }
        public Guid? OrderOriginId { get; set; }

        public string OrderOriginName
        {
            get => _orderOriginName;
            set
            {
                // SetProperty raises PropertyChanged only when the value differs, and
                // RaisePropertyChanged then raises it again unconditionally, so views hear of
                // every assignment. SatDeviceName and WeightBalanceModelName use the same pattern.
                SetProperty(ref _orderOriginName, value);
                RaisePropertyChanged(() => OrderOriginName);
            }
        }

        /// <summary>
        /// PasswordConfig is a bare int? code; nothing here names or limits its values.
        /// </summary>
        public int? PasswordConfig { get; set; }
        public bool IsPrinterInstalled { get; set; }
        public Guid? PrinterId { get; set; }
        public bool? IsNfceInstalled { get; set; }
        public int? NfceSerialNumber { get; set; }
        public int? NfceReceiptNumber { get; set; }
        /// <summary>
        /// Local SAT device settings. The DraberixService variants below hold the same data when
        /// the device is reached through that service.
        /// </summary>
        public bool? IsSatDeviceInstalled { get; set; }

        public string SatDeviceName
        {
            get => _satDeviceName;
            set
            {
                SetProperty(ref _satDeviceName, value);
                RaisePropertyChanged(() => SatDeviceName);
            }
        }

        public string SatDeviceActivationCode { get; set; }
        public string SatDeviceSerialNumber { get; set; }
        public string SatModelName { get; set; }
        public bool? IsDraberixServiceInstalled { get; set; }
        public string DraberixServiceSatDeviceName { get; set; }
        public string DraberixServiceSatDeviceActivationCode { get; set; }
        public string DraberixServiceSatDeviceSerialNumber { get; set; }
        public string DraberixServiceSatModelName { get; set; }
        public string DraberixServiceAddress { get; set; }
        public string DraberixServiceSatDeviceSignAc { get; set; }
        /// <summary>
        /// These payment-mode fields correspond by name to IpAddress, Identifier, EstablishmentId
        /// and CloudPaymentTerminalId in ParameterizationPaymentModeConfig.
        /// </summary>
        public bool? IsPaymentModeConfigured { get; set; }
        public string PaymentModeName { get; set; }
        public bool? PaymentModeAllowIpConfiguration { get; set; }
        public string PaymentModeIpAddress { get; set; }
        public string PaymentModeIdentifier { get; set; }
        public string PaymentModeEstablishmentId { get; set; }
        public string CloudPaymentTerminalId { get; set; }
        public bool? IsCashDrawerInstalled { get; set; }
        /// <summary>
        /// CashDrawerSignalMode is an int? code; nothing here names or limits its values.
        /// </summary>
        public int? CashDrawerSignalMode { get; set; }
        public bool? IsKeyboardDeviceInstalled { get; set; }
        public string KeyboardDeviceName { get; set; }
        public bool? IsBarcodeReaderInstalled { get; set; }
        public string BarcodeReaderModelName { get; set; }
        public string BarcodeReaderPort { get; set; }
        public int? BarcodeReaderRefreshRate { get; set; }
        public bool? IsWeightBalanceInstalled { get; set; }

        public string WeightBalanceModelName
        {
            get => _weightBalanceModelName;
            set
            {
                SetProperty(ref _weightBalanceModelName, value);
                RaisePropertyChanged(() => WeightBalanceModelName);
            }
        }

        /// <summary>
        /// The balance's serial settings (port, baud rate, data bits, parity, stop bits and
        /// handshaking) are all strings. Any consumer must parse them, and a malformed value
        /// surfaces only at that point.
        /// </summary>
        public string WeightBalancePort { get; set; }
        public string WeightBalanceName { get; set; }
        public string WeightBalanceCode { get; set; }
        public string WeightBalanceBautRate { get; set; }
        public string WeightBalanceDataBits { get; set; }
        public string WeightBalanceParity { get; set; }
        public string WeightBalanceStopBits { get; set; }
        public string WeightBalanceHandshaking { get; set; }
        /// <summary>
        /// IsPosBinded, BindedPosId and BindDate describe the same binding that PosBindModel
        /// carries as a point-of-sale id and a bound id.
        /// </summary>
        public bool? IsPosBinded { get; set; }
        public string BindedPosId { get; set; }
        public DateTime? BindDate { get; set; }
        /// <summary>
        /// ParameterizationModel also has IsPosDetailedClosing and PrintPosItemsSummary. This class
        /// holds its own pair, and nothing here keeps the two pairs in step.
        /// </summary>
        public bool? IsPosDetailedClosing { get; set; }
        public bool? PrintPosItemsSummary { get; set; }
        public int? IntCode { get; set; }
        public string PrinterIpAddress { get; set; }
        /// <summary>
        /// PrinterPort is a string here but an int? in PrinterModel and
        /// PosCompanyOrderCenterConfig.
        /// </summary>
        public string PrinterPort { get; set; }
        public string PrinterTypeName { get; set; }
        public string PrinterModelName { get; set; }
        public string PosVersion { get; set; }
        public string SatDeviceSignAc { get; set; }
        public bool IsPosWaiter { get; set; }
        public bool IsOrderCenterEnabled { get; set; }
        public bool IsOrderModeEnabled { get; set; }
        public bool AllowTipToWaiter { get; set; }
        public bool PrintTakeoutTicket { get; set; }
        /// <summary>
        /// PinpadPort is nullable, so an unset port is null and distinct from port 0.
        /// </summary>
        public int? PinpadPort { get; set; }
        public string FiscalCouponFiscalInformation { get; set; }
        public string FiscalCouponCustomerInformation { get; set; }
    }
}
