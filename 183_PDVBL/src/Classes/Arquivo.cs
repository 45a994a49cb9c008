/*
 * Holds the data of the PDV files for layouts 102 to 106 as plain serializable objects. Each
 * ArquivoNNN class extends ArquivoPdv and joins one header record to lists of detail rows, using
 * row classes defined here and in PDV.BL.Classes.TabelasArquivo. The matching
 * GravaArquivo102SqlLite to GravaArquivo106SqlLite operations of IServiceSynoza each take one of
 * these objects. The classes hold only properties. The constructors create the lists, and in
 * layout 105 the two single records, so callers can start adding rows right away.
 */
using PDV.BL.Classes.TabelasArquivo;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PDV.BL.Classes
{
    /// <summary>
    /// Classe que representa o arquivo referente ao layout 102
    /// </summary>
    [Serializable]
    public class Arquivo102 : ArquivoPdv
    {
        /// <summary>
        /// Only the payment list is created, so Sangria stays null until a caller assigns it. A
        /// file with a header and no payment rows still has an empty, non-null list.
        /// </summary>
        public Arquivo102() : base()
        {
            this.SangriaFormaPgto = new List<ArqPdvSangriaPgto>();
        }

        /// <summary>
        /// Single withdrawal header. Its split by payment form goes in SangriaFormaPgto, and
        /// nothing here checks that the split adds up to VlrTotal.
        /// </summary>
        public ArqPdvSangria Sangria { get; set; }

        public List<ArqPdvSangriaPgto> SangriaFormaPgto { get; set; }
    }

    /// <summary>
    /// Classe que representa o arquivo referente ao layout 103
    /// </summary>
    [Serializable]
    public class Arquivo103 : ArquivoPdv
    {
        /// <summary>
        /// Same pattern as Arquivo102: SuprimentoPgto starts empty and Suprimento starts null.
        /// </summary>
        public Arquivo103() : base()
        {
            this.SuprimentoPgto = new List<ArqPdvSuprimentoPgto>();
        }

        public ArqPdvSuprimento Suprimento { get; set; }

        public List<ArqPdvSuprimentoPgto> SuprimentoPgto { get; set; }
    }

    /// <summary>
    /// Classe que representa o arquivo 104
    /// </summary>
    [Serializable]
    public class Arquivo104 : ArquivoPdv
    {
        /// <summary>
        /// All four detail lists start empty, but Fechamento stays null until it is assigned.
        /// </summary>
        public Arquivo104() : base()
        {
            this.FechaCxPgto = new List<ArqPdvFecCaixaForma>();
            this.FechaCxProduto = new List<ArqPdvFecCaixaProd>();
            this.FechaCxTipo = new List<ArqPdvFecCaixaTipo>();
            this.FecCaixaProdutosVendidos = new List<ArqPdvFecCaixaProdutoEstoque>();
        }

        /// <summary>
        /// Cash-closing header. The ArqPdvFecCaixaProd, Forma and Tipo rows also carry IdEmpresa
        /// and IdPdvFechCaixa, and nothing here makes them match this header.
        /// </summary>
        public ArqPdvFecCaixa Fechamento { get; set; }

        public List<ArqPdvFecCaixaForma> FechaCxPgto { get; set; }

        public List<ArqPdvFecCaixaProd> FechaCxProduto { get; set; }

        public List<ArqPdvFecCaixaTipo> FechaCxTipo { get; set; }

        /// <summary>
        /// Each row holds only a product id and a quantity, with no closing id or timestamp, so
        /// rows connect to the closing only through this list.
        /// </summary>
        public List<ArqPdvFecCaixaProdutoEstoque> FecCaixaProdutosVendidos { get; set; }
    }

    /// <summary>
    /// Classe que representa o arquivo 105
    /// </summary>
    [Serializable]
    public class Arquivo105 : ArquivoPdv
    {
        /// <summary>
        /// Unlike layouts 102 to 104, this constructor also creates the single records RZ and
        /// RzContadores, so they are non-null from the start unless a caller replaces them.
        /// </summary>
        public Arquivo105() : base()
        {
            this.RZ = new ArqPdvRz();
            this.RzContadores = new ArqPdvRzContador();
            this.RzCons = new List<ArqPdvRzCon>();
            this.RzCrgs = new List<ArqPdvRzCrg>();
            this.RzTotalizadores = new List<ArqPdvRzTotalizador>();
        }

        public ArqPdvRz RZ { get; set; }

        public ArqPdvRzContador RzContadores { get; set; }

        public List<ArqPdvRzCon> RzCons { get; set; }

        public List<ArqPdvRzCrg> RzCrgs { get; set; }

        public List<ArqPdvRzTotalizador> RzTotalizadores { get; set; }
    }

    /// <summary>
    /// Classe que representa o arquivo 106
    /// </summary>
    [Serializable]
    public class Arquivo106 : ArquivoPdv
    {
        /// <summary>
        /// Nothing is created here: Cnf, CnfItem and CnfPgto all start null, so a caller must
        /// assign CnfPgto a list before adding payment rows to it.
        /// </summary>
        public Arquivo106() : base()
        { }

        public ArqPdvCnf Cnf { get; set; }
       
        /// <summary>
        /// A single item record, not a list, unlike the payment rows in CnfPgto.
        /// </summary>
        public ArqPdvCnfItem CnfItem { get; set; }
        
        public List<ArqPdvCnfPgto> CnfPgto { get; set; }
      
    }

    /// <summary>
    /// Per-product closing row that sets the quantity the system calculated (QtdeCalculado) next to
    /// the quantity the operator entered (QtdeInformado).
    /// </summary>
    [Serializable]
    public class ArqPdvFecCaixaProd
    {
        public int IdEmpresa { get; set; }
        public int IdPdvFechCaixa { get; set; }
        public int IdPdvFechCaixaProduto { get; set; }
        public int IdProduto { get; set; }
        public decimal QtdeCalculado { get; set; }
        public decimal QtdeInformado { get; set; }
        public string DatahoraInsercao { get; set; }
    }

    /// <summary>
    /// Closing header with the opening amount, movement totals and the cash amount the operator
    /// entered. It does not derive any total from another here.
    /// </summary>
    [Serializable]
    public class ArqPdvFecCaixa
    {

        public int IdEmpresa { get; set; }
        public int IdPdvFechCaixa { get; set; }
        public string CodPdv { get; set; }
        public int IdOperadorCaixa { get; set; }
        public string DatahoraEmissao { get; set; }
        public string DataMovto { get; set; }
        public decimal VlrAbertura { get; set; }
        public decimal VlrTotalVenda { get; set; }
        public decimal VlrTotalSuprimento { get; set; }
        public decimal VlrTotalSangria { get; set; }
        public decimal VlrTotalContraVale { get; set; }
        public decimal VlrTotalDescontoVenda { get; set; }
        public decimal VlrTotalAcrescimoVenda { get; set; }
        public decimal VlrTotalCancVenda { get; set; }
        public decimal VlrTotalCancItem { get; set; }
        public decimal VlrTotalRecargaCelular { get; set; }
        public decimal VlrTotalBaixaTitulo { get; set; }
        public int NumTotalCancVenda { get; set; }
        public decimal VlrInformadoCaixa { get; set; }
        public decimal VlrTroco { get; set; }
        public decimal VlrTrocoRecarga { get; set; }
        public string DatahoraInsercao { get; set; }
        public string VersaoPdv { get; set; }
    }

    /// <summary>
    /// Per-payment-form closing row with the calculated and entered amounts and the sales,
    /// withdrawal, supply and top-up values for that form.
    /// </summary>
    [Serializable]
    public class ArqPdvFecCaixaForma
    {
        public int IdEmpresa { get; set; }
        public int IdPdvFechCaixa { get; set; }
        public int IdPdvFechCaixaPgto { get; set; }
        public int IdFormaPgto { get; set; }
        public string DescricaoForma { get; set; }
        public decimal VlrCalculado { get; set; }
        public decimal VlrInformado { get; set; }
        public decimal VlrTotalVendaForma { get; set; }
        public decimal VlrSangria { get; set; }
        public decimal VlrSuprimento { get; set; }
        public decimal VlrRecarga { get; set; }
        public string DatahoraEmissao { get; set; }
        public string DatahoraInsercao { get; set; }
        public int IdAdministradora { get; set; }
    }

    
    /// <summary>
    /// Unlike ArqPdvFecCaixaProd, the quantities are nullable, so null (no value) stays distinct
    /// from zero. IdTipoFechProduto is a string, not an int.
    /// </summary>
    public class ArqPdvFecCaixaTipo
    {
        public int IdEmpresa { get; set; }
        public int IdPdvFechCaixa { get; set; }
        public int IdPdvFechCaixa_tipo { get; set; }
        public string IdTipoFechProduto { get; set; }
        public decimal? QtdeCalculado { get; set; }
        public decimal? QtdeInformado { get; set; }
        public string DatahoraInsercao { get; set; }
        public string DatahoraAlteracao { get; set; }
    }

    /// <summary>
    /// Header of the RZ record: the opening and closing VlrGTi/VlrGTf values, gross and net sales,
    /// and cancellation, discount, surcharge and total values split by ICMS, ISSQN and Opnf.
    /// </summary>
    [Serializable]
    public class ArqPdvRz
    {
        public string CodPDV { get; set; }
        public int IdOperadorCaixa { get; set; }
        public string DataHoraEmissao { get; set; }
        public string DataMovto { get; set; }
        public decimal VlrGTi { get; set; }
        public decimal VlrGTf { get; set; }
        public decimal VlrVendaBruto { get; set; }
        public decimal VlrVendaLiquido { get; set; }
        public decimal VlrIcmsCanc { get; set; }
        public decimal VlrIcmsDesconto { get; set; }
        public decimal VlrIcmsAcrescimo { get; set; }
        public decimal VlrIcmsTotal { get; set; }
        public decimal VlrIcmsTotalTributado { get; set; }
        public decimal VlrIssqnCanc { get; set; }
        public decimal VlrIssqnDesconto { get; set; }
        public decimal VlrIssqnAcrescimo { get; set; }
        public decimal VlrIssqnTotal { get; set; }
        public decimal VlrIssqnTotalTributado { get; set; }
        public decimal VlrOpnfTotal { get; set; }
        public decimal VlrOpnfDesconto { get; set; }
        public decimal VlrOpnfAcrescimo { get; set; }
        public decimal VlrOpnfCanc { get; set; }
        public decimal VlrIofTotal { get; set; }
        public string DataHoraInsercao { get; set; }
        public string DataHoraAlteracao { get; set; }
        public string NumSerieEcf { get; set; }
        public string VersaoPdv { get; set; }
    }

    /// <summary>
    /// One named counter row. Arquivo105 keeps a list of these beside the fixed counters in
    /// ArqPdvRzContador.
    /// </summary>
    [Serializable]
    public class ArqPdvRzCon
    {
        public string Nome { get; set; }
        public int Contador { get; set; }
        public string DataHoraInsercao { get; set; }
        public string DataHoraAlteracao { get; set; }
    }

    /// <summary>
    /// Fixed set of integer counters, one per property, with a single instance per Arquivo105.
    /// </summary>
    [Serializable]
    public class ArqPdvRzContador
    {
        public int Crz { get; set; }
        public int CrzRestante { get; set; }
        public int Cro { get; set; }
        public int CooInicio { get; set; }
        public int CooFinal { get; set; }
        public int Cfc { get; set; }
        public int Cvc { get; set; }
        public int Gnf { get; set; }
        public int Grg { get; set; }
        public int Nfc { get; set; }
        public int Cnc { get; set; }
        public int Ccf { get; set; }
        public int Cfd { get; set; }
        public int Cbp { get; set; }
        public int Cmv { get; set; }
        public int Cbc { get; set; }
        public int Ncn { get; set; }
        public int Cdc { get; set; }
        public string DataHoraInsercao { get; set; }
        public string DataHoraAlteracao { get; set; }
    }

    /// <summary>
    /// Row that pairs a name with the integer CER.
    /// </summary>
    [Serializable]
    public class ArqPdvRzCrg
    {
        public int CER { get; set; }
        public string Nome { get; set; }
        public string DataHoraInsercao { get; set; }
        public string DataHoraAlteracao { get; set; }
    }

    /// <summary>
    /// Totalizer row with its code, name, value and base value, all kept as given.
    /// </summary>
    [Serializable]
    public class ArqPdvRzTotalizador
    {
        public string Totalizador { get; set; }
        public string Nome { get; set; }
        public decimal Valor { get; set; }
        public decimal VlrBaseCalculo { get; set; }
        public string DataHoraInsercao { get; set; }
        public string DataHoraAlteracao { get; set; }
    }
}
