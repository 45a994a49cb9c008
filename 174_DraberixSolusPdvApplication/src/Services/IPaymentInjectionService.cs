using Draberix.Payment.Application.Enums;
using Draberix.Payment.Application.Models;
using Draberix.Payment.Application.Services;

namespace Draberix.Solus.Pdv.Application.Services
{
	/// <summary>
	/// Picks and wires up the TEF implementation.
	/// </summary>
	public interface IPaymentInjectionService
    {
		/// <summary>
		/// Configures injection by type payment tef.
		/// </summary>
		/// <param name="paymentConfiguration">The payment configuration.</param>
		/// <returns></returns>
		IPaymentTefBaseService ConfigurePaymentsTefInjection(PaymentConfiguration paymentConfiguration);

		/// <summary>
		/// Chooses the type payment tef.
		/// </summary>
		/// <param name="tefType">Type of the tef.</param>
		/// <returns></returns>
		TefType ChoosePaymentTefType(string tefType);
	}
}
