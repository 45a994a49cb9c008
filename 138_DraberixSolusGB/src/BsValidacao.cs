/*
 * Checks CPF and CNPJ numbers with the framework validators, then also rejects any number whose
 * stripped digits make HasAllCharsOfFirst return true.
 */
using System;

using Draberix.Framework.Core.Util;

namespace Draberix.Solus.GB
{
    public class BsValidacao
    {
        public static bool ValidaCPF(string cpf)
        {
            bool result = Validation.IsValidCPF(cpf);
            // The framework check sees the raw input with its punctuation; only the second check
            // uses the stripped string, and a null argument that gets past IsValidCPF throws
            // NullReferenceException here.
            cpf = cpf.Replace(".", "");
            cpf = cpf.Replace("-", "");
            result = result && !cpf.HasAllCharsOfFirst();
            return result;
        }

        public static bool ValidaCNPJ(string cnpj)
        {
            bool result = Validation.IsValidCNPJ(cnpj);
            cnpj = cnpj.Replace(".", "");
            cnpj = cnpj.Replace("-", "");
            cnpj = cnpj.Replace("/", "");
            result = result && !cnpj.HasAllCharsOfFirst();
            return result;
        }

    }
}
