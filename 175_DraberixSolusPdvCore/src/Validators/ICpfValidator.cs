/*
 * Contract that takes a cpf string and answers with a bool.
 */
namespace Draberix.Solus.Pdv.Core.Validators
{
    public interface ICpfValidator
    {
        bool Validate(string cpf);
    }
}
