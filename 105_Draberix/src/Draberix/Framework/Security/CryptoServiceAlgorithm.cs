/*
 * Selects the symmetric cipher that Crypto uses for text encryption.
 */
namespace Draberix.Framework.Security
{
    public enum CryptoServiceAlgorithm
    {
        Rinjdael,
        RC2,
        DES,
        TripleDES
    }
}
