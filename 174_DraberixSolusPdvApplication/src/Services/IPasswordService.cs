using Draberix.Solus.Pdv.Application.ViewModels.Enums;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Draberix.Solus.Pdv.Application.Services
{
	/// <summary>
	/// Order password generation and checks for the POS and the cloud setting.
	/// </summary>
	public interface IPasswordService
	{
        /// <summary>
        /// This method is responsible for checking the passwords. If the verification fails, a new password is generated.
        /// </summary>
        /// <param name="passwordTypePos"></param>
        /// <param name="passwordTypeCloud"></param>
        /// <returns></returns>
		Task<bool> CheckPasswords(int?  passwordTypePos, int? passwordTypeCloud);

        /// <summary>
        /// This method is responsible for generating the passwords.
        /// </summary>
        /// <param name="passwordType"></param>
        /// <param name="passwordsUsed"></param>
        /// <returns></returns>
        Task<List<int>> GeneratePassword(int? passwordType, List<int> passwordsUsed);
    }
}
