/*
 * Three serializable data classes for a point-of-sale request. PacotePdv holds the header values,
 * a list of PacotePdvProduto lines, the amounts and a Conexao. Conexao carries database connection
 * details. None of them has behaviour beyond empty constructors.
 */
using System;
using System.Collections.Generic;

namespace DRABERIX.NFe40.Classes
{
    [Serializable]
    public class PacotePdv
    {
        /// <summary>
        /// Leaves produto and conexao null until assigned.
        /// </summary>
        public PacotePdv()
        {
        }
        public int IdEmpresa { get; set; }
        
        //*** DadosDEntrada + opcionais --------------------------------------------------
        public int codPDV { get; set; }
        public int idOperador { get; set; }      
        /// <summary>
        /// Both timestamps are DateTime, so they default to DateTime.MinValue when never set.
        /// </summary>
        public DateTime dataHoraEmissao { get; set; }
        public DateTime dataHoraMov { get; set; }
        public String naturezaOperacao { get; set; }
        //------------------------------------------------------
        public EnmFormaPagamento indFormaPGTO { get; set; }
        public EnmFormaEmissaoNFE tipoEmissao { get; set; }
        public EnmIndicadorPresencaConsumidor indPresencaCons { get; set; }
        public String idConsumidor { get; set; }
        //------------------------------------------------------
        public List< PacotePdvProduto> produto { get; set; }
        /// <summary>
        /// The subtotal and total amounts are decimal. Each has its own discount and surcharge
        /// values, and nothing here computes one from another.
        /// </summary>
        public decimal vlrSubtotal { get; set; }
        public decimal vlrDescSubtotal { get; set; }
        public decimal vlrAcrescSubtotal { get; set; }
        public decimal vlrTotal { get; set; }
        public decimal vlrDescTotal { get; set; }
        public decimal vlrAcrescTotal { get; set; }
        //------------------------------------------------------
        public EnmFormaDePagamento formaPGTO { get; set; }
        public int idCredenciadora { get; set; } //NÃO É OBRIGATORIO. SOMENTE USADO QUANDO O CARTÃO NÃO ESTA CADASTRADO NO SISTEMA
        /// <summary>
        /// Serialized together with the rest of the package, including the password string.
        /// </summary>
        public Conexao conexao { get; set; }
    }

    [Serializable]
    public class PacotePdvProduto
    {
        public PacotePdvProduto()
        {

        }
        /// <summary>
        /// The product code is a string, while quantity and unit value are decimal.
        /// </summary>
        public string codProduto { get; set; }
        public decimal quantidade { get; set; }
        public decimal vlrUnitario { get; set; }
        /// <summary>
        /// An int with no range checked here.
        /// </summary>
        public int indTotal { get; set; }
    }

    [Serializable]
    public class Conexao
    {
        public Conexao()
        {
            
        }
        /// <summary>
        /// All five values are plain strings, the password among them.
        /// </summary>
        public String ServerDbName { get; set; }
        public String ServerDbUserName { get; set; }
        public String ServerDbHostName { get; set; }
        public String ServerDbProviderName { get; set; }
        public String ServerDbPassword { get; set; }
    }

}
