/*
 * Marks a property with its field type, length, decimal-place count and fixed-length flag. Each
 * value is wrapped in a small nested holder whose value is set once in its constructor and is
 * read-only afterward.
 */
using System;
using Draberix.Models;

namespace Draberix.Solus.EFD.PisCofins
{
    /// <summary>
    /// AllowMultiple lets one property carry several of these attributes, each with its own
    /// settings.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    internal sealed class RAttribute : Attribute
    {
        public TamanhoCampo Tamanho { get; set; }
        public QtdeCasaDecimalCampo QtdeCasaDecimal { get; set; }
        public TipoCampo Tipo { get; set; }
        public TamanhoFixoCampo IsTamanhoFixo { get; set; }

        /// <summary>
        /// Length and decimal count default to -1 and are stored as passed, without range checks.
        /// </summary>
        public RAttribute(FieldType tipo, int tamanho = -1, bool isTamanhoFixo = false, int qtdeCasaDecimal = -1)
        {
            Tipo = new TipoCampo(tipo);
            Tamanho = new TamanhoCampo(tamanho);
            QtdeCasaDecimal = new QtdeCasaDecimalCampo(qtdeCasaDecimal);

            // A fixed length needs a positive size: (tipo, 8, true) keeps true, while (tipo, -1,
            // true) or (tipo, 0, true) stores false.
            isTamanhoFixo = isTamanhoFixo && tamanho > 0;
            IsTamanhoFixo = new TamanhoFixoCampo(isTamanhoFixo);
        }

        /// <summary>
        /// Exposes only a getter, so the size cannot change after construction.
        /// </summary>
        public class TamanhoCampo
        {
            private int _valor;
            
            public int Valor { get { return _valor; } }

            public TamanhoCampo(int valor)
            {
                _valor = valor;
            }
        }

        public class QtdeCasaDecimalCampo
        {
            private int _valor;

            public int Valor { get { return _valor; } }

            public QtdeCasaDecimalCampo(int valor)
            {
                _valor = valor;
            }
        }

        public class TipoCampo
        {
            private FieldType _valor;

            public FieldType Valor { get { return _valor; } }

            public TipoCampo(FieldType valor)
            {
                _valor = valor;
            }
        }

        /// <summary>
        /// Holds the flag already adjusted by the constructor, not the raw argument.
        /// </summary>
        public class TamanhoFixoCampo
        {
            private bool _valor;

            public bool Valor { get { return _valor; } }

            public TamanhoFixoCampo(bool valor)
            {
                _valor = valor;
            }
        }
    }
}
