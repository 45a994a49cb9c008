/*
 * Holds the header of one issued note: numbering, model, operation, dates, status, access key
 * parts, environment and emission indicators, intermediary data, signature, receipt, protocol and
 * contingency. It holds no references to emitter, recipient, items or totals; those classes share
 * its IdEmpresa and IdNotaFiscalEmissao pair.
 */
using System;

namespace DRABERIX.NFe40.Classes.CRUD.DADOS
{
    public class Nota
    {
        public int IdEmpresa { get; set; }
        public int IdNotaFiscalEmissao { get; set; }
        public int NumDocumento { get; set; }
        public string Serie { get; set; }
        public string CodModeloDocumentoFiscal { get; set; }
        public int IdFisOperacao { get; set; }
        public string NaturezaOperacao { get; set; }
        public string TipoEntradaSaida { get; set; }
        public DateTime DataHoraEmissao { get; set; }
        public DateTime DataHoraEntradaSaida { get; set; }
        public DateTime DataHoraUltimoMovto { get; set; }
        public int CodStatus { get; set; }
        public string ChaveAcesso { get; set; }
        public string VersaoLeiaute { get; set; }
        /// <summary>
        /// CodigoChaveAcesso and DigitoChaveAcesso are stored apart from ChaveAcesso, and nothing
        /// in this class keeps the three consistent.
        /// </summary>
        public int CodigoChaveAcesso { get; set; }
        public int DigitoChaveAcesso { get; set; }
        public int IdentificadorLocalDestino { get; set; }
        public int Ambiente { get; set; }
        public int TipoDanfe { get; set; }
        public int TipoEmissao { get; set; }
        public int FinalidadeEmissao { get; set; }
        public int IndicadorConsumidorFinal { get; set; }
        public int IndicadorPresenca { get; set; }
        public int IndicadorFormaPgto { get; set; }
        public int IndicadorIntermediador { get; set; }
        public string CnpjIntermediador { get; set; }
        public string IdentificadorIntermediador { get; set; }
        public int ProcessoEmissao { get; set; }
        public string VersaoProcesso { get; set; }
        public string Assinatura { get; set; }
        public string Recibo { get; set; }
        public string NumProtocolo { get; set; }
        /// <summary>
        /// Non-nullable, so a note without contingency still has a value here, which is
        /// DateTime.MinValue unless set.
        /// </summary>
        public DateTime DatahoraContingencia { get; set; }
        public string JustificativaContingencia { get; set; }

        /// <summary>
        /// Starts null; when set, it carries the InfoAdic block with its CampoLivre and
        /// ProcessoReferenciado.
        /// </summary>
        public InfoAdic Info { get; set; }        

        /// <summary>NFC-e supplementary group (infNFeSupl); the till sends it empty.</summary>
        public InformacoesSuplementares InfoSupl { get; set; }
    }

    public class InformacoesSuplementares
    {
    }
}
