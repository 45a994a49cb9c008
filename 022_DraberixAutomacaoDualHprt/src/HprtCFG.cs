/*
 * Supplies fixed font values for the Hprt printer configuration behind ICFGDUAL, and HprtDual
 * creates one as its default Configuracao. Each font getter returns a literal computed on every
 * read, so the class holds no state and needs no call order.
 */
using System;

namespace Draberix.Automacao.Dual.Hprt
{
    /// <summary>
    /// There are no fields or constructor, so every instance behaves the same and can be swapped
    /// through the HprtDual.Configuracao setter.
    /// </summary>
    public class HprtCFG : Structs.ICFGDUAL
    {
        /// <summary>
        /// 048 is a decimal literal because C# has no octal literals, so the leading zero is
        /// ignored and this returns 48; likewise 032 gives 32 and 016 gives 16.
        /// </summary>
        public int FontePequena { get { return 048; } }

        public int FonteNormal { get { return 032; } }

         /// <summary>
         /// The values fall from FontePequena to FonteGrande (48, 32, 16), so ordering fonts by
         /// this number reverses the order of their names.
         /// </summary>
         public int FonteGrande { get { return 016; } }

        public string Aguardar_Processo
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public string CodePageAutomatico
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public string EnterFinal
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public string LinhasGuilhotina
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public string ModoGaveta
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public string PortaSerial
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }


        public RetornoDual Salvar()
        {
            throw new NotImplementedException();
        }

        public RetornoDual Carregar()
        {
            throw new NotImplementedException();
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
    }
}
