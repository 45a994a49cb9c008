/*
 * Contract that takes an email string and answers with a bool.
 */
namespace Draberix.Solus.Pdv.Core.Validators
{
    public interface IEmailValidator
    {
        bool IsValidEmail(string email);
    }
}
