using System.Collections.Generic;
using System.Threading.Tasks;
using Draberix.Solus.Pdv.Application.ViewModels.Models;

namespace Draberix.Solus.Pdv.Application.Services
{
	/// <summary>
	/// Payment setup lists for the company.
	/// </summary>
	public interface IPosPaymentService
	{
		/// <summary>
		/// Gets all payment forms.
		/// </summary>
		/// <param name="companySimplifiedId">The company sımplified id.</param>
		/// <returns></returns>
		Task<IEnumerable<PaymentFormModel>> GetAllPaymentForms(int companySimplifiedId);

		/// <summary>
		/// Gets the payment groups.
		/// </summary>
		/// <param name="companySimplifiedId">The company sımplified id.</param>
		/// <returns></returns>
		Task<IEnumerable<PaymentFormGroupModel>> GetPaymentGroups(int companySimplifiedId);

		/// <summary>
		/// Gets the payment terms.
		/// </summary>
		/// <param name="companySimplifiedId">The company sımplified id.</param>
		/// <returns></returns>
		Task<IEnumerable<PaymentTermModel>> GetPaymentTerms(int companySimplifiedId);
	}
}
