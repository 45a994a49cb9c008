using System;
using PDV.BL.Classes.TabelasArquivo;

namespace PDV.BL.Classes.TabelasArquivo
{
    /// <summary>
    /// Classe que representa uma linha do arquivo referente ao registro 102 PDV - Sangria
    /// </summary>
    [Serializable]
    public class ArqPdvSangria
    {
        /// <summary>
        /// There is one withdrawal header per Arquivo102. The split by payment method goes in
        /// ArqPdvSangriaPgto rows.
        /// </summary>
        public string CodPdv { get; set; }
        public int IdOperadorCaixa { get; set; }
        public string DatahoraEmissao { get; set; }
        public string DataMovto { get; set; }
        /// <summary>
        /// This type does not require VlrTotal to equal the sum of the payment rows' Valor.
        /// </summary>
        public decimal VlrTotal { get; set; }
        public string DataHoraInsercao {get; set; }
        /// <summary>
        /// Obs exists only on withdrawals; ArqPdvSuprimento has no free-text field.
        /// </summary>
        public string Obs { get; set; }
        public string VersaoPdv { get; set; }
    }

    /// <summary>
    /// Classe que representa uma linha do arquivo referente ao registro 102 PDV - Formas de pagamento da sangria
    /// </summary>
    [Serializable]
    public class ArqPdvSangriaPgto
    {
        public int IdFormaPgto { get; set; }
        public decimal Valor { get; set; }
        public string DataHoraEmissao { get; set; }
        public string DataHoraInsercao { get; set; }
    }

    /// <summary>
    /// Classe que representa uma linha do arquivo referente ao registro 103 PDV - Suprimento
    /// </summary>
    [Serializable]
    public class ArqPdvSuprimento
    {
        public string CodPdv { get; set; }
        public int IdOperadorCaixa { get; set; }
        public string DataHoraEmissao { get; set; }
        public string DataMovto { get; set; }
        /// <summary>
        /// As with withdrawals, VlrTotal is not tied here to the ArqPdvSuprimentoPgto values.
        /// </summary>
        public decimal VlrTotal { get; set; }
        public string DataHoraInsercao { get; set; }
        
        public string VersaoPdv { get; set; }
    }

    /// <summary>
    /// Classe que representa uma linha do arquivo referente ao registro 103 PDV - Formas de pagamento do suprimento
    /// </summary>
    [Serializable]
    public class ArqPdvSuprimentoPgto
    {
        public int IdFormaPgto { get; set; }
        public decimal Valor { get; set; }
        public string DataHoraEmissao { get; set; }
        public string DataHoraInsercao { get; set;}
    }
}
