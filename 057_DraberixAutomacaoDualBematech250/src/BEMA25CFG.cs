using System;
using Draberix.Automacao.Dual.Structs;
using Draberix.Framework.Windows;

namespace Draberix.Automacao.Dual.Bematech2500
{
    /// <summary>
    /// Printer configuration used by BEMA25. The three font properties give the line width in
    /// columns that callers use for each text size.
    /// </summary>
    public class BEMA25CFG : Draberix.Automacao.Dual.Structs.ICFGDUAL
    {
        #region ICFGDUAL Members

        /// <summary>
        /// Método que retorna o tamanho do texto para 
        /// que a impressora possa ser alimentada corretamente
        /// A impressora Bematech 2500 tem o Texto de 56 colunas
        /// Texto Expandido de 24 colunas e 56 para o Texto Condensado
        /// </summary>
        public int FontePequena
        {
            // Small (condensed) text wraps at 56 columns. Example: a 60-character line needs two
            // lines.
            get { return 56;}
        }//método FontePequena

        /// <summary>
        /// Método que retorna o tamanho do texto para 
        /// que a impressora possa ser alimentada corretamente
        /// A impressora Bematech 2500 tem o Texto de 56 colunas
        /// Texto Expandido de 24 colunas e 56 para o Texto Condensado
        /// </summary>
        public int FonteNormal
        {
            // Same width as FontePequena, so switching between small and normal text does not
            // change where callers wrap lines.
            get { return 56; }
        }//método FonteNormal

        /// <summary>
        /// Método que retorna o tamanho do texto para 
        /// que a impressora possa ser alimentada corretamente
        /// A impressora Bematech 2500 tem o Texto de 56 colunas
        /// Texto Expandido de 24 colunas e 56 para o Texto Condensado
        /// </summary>
        public int FonteGrande
        {
            // Large text fits 24 columns, so a line formatted for 56 columns has to be split
            // before it is sent in the large size.
            get { return 24; }
        }//método FonteGrande

        /// <summary>
        /// Propriedade que seta se o aplicativo irá aguardar ou não o equipamento fiscal termine de imprimir.
        /// </summary>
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
        }//método Aguardar_Processo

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
        }//método CodePageAutomatico

        /// <summary>
        /// Propriedade que seta os caracteres de finalização do textos 
        /// Deve conter todos os caracteres de controle, exemplo:
        /// Enter: ASCII(13) e Line Feed: ASCII(10).
        /// </summary>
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
        }//método EnterFinal
        
        /// <summary>
        /// Propriedade que seta quantas linhas serão 
        /// liberadas antes do equipamento guilhotinar.
        /// </summary>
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
	    }//método LinhasGuilhotina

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
	    }//método ModoGaveta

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
	    }//método PortaSerial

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
	    }//método Tabulacao
        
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
	    }//método Termica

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
	    }//método Velocidade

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
	    }//método ZeroCortado

        public RetornoDual Salvar()
        {
            throw new NotImplementedException();
        }//método Salvar

        public RetornoDual Carregar()
        {
            throw new NotImplementedException();
        }//método Carregar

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
        }//método GuilhotinaHabilitada

        #endregion
    }
}
