/*
 * Contract that groups hashing, compressing to bytes, decompressing from a string, encrypting and
 * decrypting strings with an optional vector that defaults to null, and a bool comparison of a
 * typed password against the operator's password.
 */
namespace Draberix.Solus.Pdv.Core.Validators
{
    public interface IEncryptionValidator
    {
        string GenerateHash(string value);
        byte[] Compress(string hash);
        string Decompress(string hash);
        string DecryptString(string encryptedValue, string vector = null);
        string EncryptString(string encryptedValue, string vector = null);
        bool ValidatePasswordOperator(string passwordTyped, string passwordOperator);
    }
}
