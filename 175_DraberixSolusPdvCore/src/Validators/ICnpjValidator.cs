/*
 * Contract that takes a cnpj string and answers with a bool.
 */
namespace Draberix.Solus.Pdv.Core.Validators
{
    public interface ICnpjValidator
    {
        bool Validate(string cnpj);
    }
}
