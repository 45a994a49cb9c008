/*
 * Supplies the configuration object that ESCPOS installs as its Configuracao when it is
 * constructed. Its three font properties are getter-only and return fixed values: 63, 47 and 24.
 * Every instance reports the same values on every read, and none of them can be changed through
 * this type.
 */
using System;




using Draberix.Automacao.Dual;

namespace Draberix.Automacao.Dual.EscPos
{
    /// <summary>
    /// The interface comes from the Structs namespace by its full name, because only
    /// Draberix.Automacao.Dual is imported here.
    /// </summary>
    public class ESCPOSCFG : Draberix.Automacao.Dual.Structs.ICFGDUAL
    {
        public int FontePequena
        {
            // A constant, with no backing field and no setter: every instance always returns 63.
            get { return 63; }
        }

        public int FonteNormal
        {
            // A constant, with no backing field and no setter: every instance always returns 47.
            get { return 47; }
        }

        public int FonteGrande
        {
            // A constant, with no backing field and no setter: every instance always returns 24,
            // the smallest of the three values.
            get { return 24; }
        }
        #region Interface
        public string Aguardar_Processo
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string CodePageAutomatico
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string EnterFinal
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string LinhasGuilhotina
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string ModoGaveta
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string PortaSerial
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string Tabulacao
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string Termica
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string Velocidade
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string ZeroCortado
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public RetornoDual Salvar()
        {
            throw new NotImplementedException();
        }

        public RetornoDual Carregar()
        {
            throw new NotImplementedException();
        }

        public bool GuilhotinaHabilitada
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        #endregion
    }
}
