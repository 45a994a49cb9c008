/*
 * Encrypts and decrypts strings with RC2 through the framework Crypto class; both directions use
 * the one constant key, so Decriptar reads text with the same key Encriptar used.
 */
using System;
using Draberix.Framework.Security.Cryptography;

namespace Draberix.Solus.GB
{
    public class bsSeguranca
    {
        const string CHAVE_ENCRIPTACAO = "CHAVE_PLACEHOLDER";

        public static string Decriptar(string valorEncriptado)
        {
            // Any exception inside the try, from AsString or the cipher, leaves the result as the
            // empty string, so a failed decryption looks the same as empty plaintext.
            string result = "";
            try
            {
                valorEncriptado = valorEncriptado.AsString();
                result = Crypto.DecryptRC2(valorEncriptado, CHAVE_ENCRIPTACAO);
            }
            catch 
            { 
            }
            return result;
        }
        public static string Encriptar(string valorDecriptado)
        {
            string result = "";
            try
            {
                valorDecriptado = valorDecriptado.AsString();
                result = Crypto.EncryptRC2(valorDecriptado, CHAVE_ENCRIPTACAO);
            }
            catch 
            { 
            }
            return result;
        }
    }
}
