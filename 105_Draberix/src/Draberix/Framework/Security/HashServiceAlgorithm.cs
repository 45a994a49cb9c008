/*
 * Selects which digest Hash.ToHash computes for its input.
 */
namespace Draberix.Framework.Security
{
    public enum HashServiceAlgorithm
    {
        SHA1,
        SHA256,
        SHA384,
        SHA512,
        MD5
    }
}
