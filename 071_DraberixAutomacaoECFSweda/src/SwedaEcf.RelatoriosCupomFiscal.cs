/*
 * Drives a fiscal printer through the Convecf library for X and Z readings, fiscal memory
 * readings, cash supply and withdrawal, management reports and fiscal coupon sales, and turns each
 * integer library return into a RetornoIF. Most methods follow one pattern. They seed the result
 * with Z0001_SEM_RETORNO, then run validators or status checks that must each yield their OK code.
 * They call EstruturaPastas(true, ...) just before the library call, pass its return through
 * TrataRetorno, and call EstruturaPastas(false, ...) after the try/catch. Exceptions become
 * Z0000_RETORNO_EXCEPTION, with the exception attached to Erros as X0002. Composite methods such
 * as ImprimeRG and the summary-map overload of ImprimeReducaoZ chain the single-step methods and
 * stop at the first result that is not the expected OK code.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Draberix.Framework.Core;
using Draberix.Framework.IO;
using Draberix.Automacao.ECF.Structs;
using Draberix.Automacao.ECF.Sweda.Drivers;

namespace Draberix.Automacao.ECF.Sweda
{
    public partial class SwedaEcf : ECF, IECF
    {
        /// <summary>
        /// Retorna qual o ultimo tipo documento impresso (CF = Cupom Fiscal, NF = Nota Fiscal de Consumidor, NI = Não Identificado)
        /// </summary>
        /// <returns></returns>
        private RetornoIF RetornaTipoDocumentoAtualECF()
        {
            // The result starts without a Retorno message; if the printer status is neither "0"
            // nor "2" and the document status is not "00", the method returns it unchanged.
            RetornoIF retorno = new RetornoIF();
            try
            {
                // Paired with the EstruturaPastas(false, ...) call after the catch, which runs on
                // both the normal and the exception path.
                EstruturaPastas(true, "Sweda");
                StringBuilder Status_Impressora = new StringBuilder();
                StringBuilder Status_Documento = new StringBuilder();
                StringBuilder Num_Docto = new StringBuilder();
                StringBuilder Num_Fase = new StringBuilder();
                // The library fills four output buffers; only the printer status and the document
                // status are inspected below, and Num_Docto and Num_Fase are ignored.
                Convecf.ECF_UltimoDocumento(Status_Impressora, Status_Documento, Num_Docto, Num_Fase);
                // Document status "00" is checked first and maps to X1052 whatever the printer
                // status is, so the switch below only sees other document codes.
                if (Status_Documento.ToString().Equals("00"))
                    retorno.Retorno = RetornoIF.RetornaMensagem((int)CodMensagemECF.X1052_FORMA_PAGTO_ABERTA);
                else if ((Status_Impressora.ToString().Equals("0") || Status_Impressora.ToString().Equals("2")) && (!Status_Documento.ToString().Equals("00")))
                {
                    // Document codes map to messages: "02" to an open fiscal coupon, "03" to an
                    // open consumer note, "06" and "14" both to C1054, "08" to C1050. Any other
                    // code maps to E1030_SEM_CUPOM_ABERTURA.
                    switch (Status_Documento.ToString())
                    {
                        case "02":
                            retorno.Retorno = RetornoIF.RetornaMensagem((int)CodMensagemECF.C2001_CUPOM_FISCAL_ABERTO);
                            break;
                        case "03":
                            retorno.Retorno = RetornoIF.RetornaMensagem((int)CodMensagemECF.C2015_NOTA_DE_CONSUMIDOR_ABERTA);
                            break;
                        case "06":
                            retorno.Retorno = RetornoIF.RetornaMensagem((int)CodMensagemECF.C1054_FORMA_PAGTO_ABERTA);
                            break;
                        case "08":
                            retorno.Retorno = RetornoIF.RetornaMensagem((int)CodMensagemECF.C1050_FIM_MF);
                            break;
                        case "14":
                            retorno.Retorno = RetornoIF.RetornaMensagem((int)CodMensagemECF.C1054_FORMA_PAGTO_ABERTA);
                            break;
                        default:
                            retorno.Retorno = RetornoIF.RetornaMensagem((int)CodMensagemECF.E1030_SEM_CUPOM_ABERTURA);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from the library call replaces whatever Retorno was set and adds
                // the exception detail as an error entry.
                retorno.Retorno = RetornoIF.RetornaMensagem((int)CodMensagemECF.Z0000_RETORNO_EXCEPTION);
                retorno.Erros.Add(RetornoIF.RetornaMensagem((int)CodMensagemECF.X0002_EXCEPTION,ex));
            }
            EstruturaPastas(false, "Sweda");
            return retorno;
        }
        /// <summary>
        /// Antes de enviar comando verificar status impressora para qualquer tipo de documento
        /// </summary>
        /// <returns></returns>
        private RetornoIF RetornaStatusImpLeituraX()
        {
            // Status checks run in a fixed order, and each one runs only if the previous one
            // returned its own OK code (X1062, then X1064, then X1065). The first check that fails
            // is the one whose result is returned.
            RetornoIF retorno = RetornaStatus((int)StatusIF.PreCupomGerencialMedioPagamento);
            if (retorno.Retorno.Codigo == (int)CodMensagemECF.X1062_STATUS_OK)
            {
                retorno = RetornaStatus((int)StatusIF.PreCupomGerencial);
                if (retorno.Retorno.Codigo == (int)CodMensagemECF.X1064_STATUS_OK)
                {
                    retorno = RetornaStatus((int)StatusIF.MemoriaFiscalCheia);
                    if (retorno.Retorno.Codigo == (int)CodMensagemECF.X1065_STATUS_OK)
                    {
                        // The last check reuses code X1052 as its failure signal and reports it as
                        // C1006_DOC_FINALIZADO_NAO_IMP; any other result of this check is returned
                        // as is.
                        retorno = RetornaStatus((int)StatusIF.DocFinalizadoNaoImpresso);
                        if (retorno.Retorno.Codigo == (int)CodMensagemECF.X1052_FORMA_PAGTO_ABERTA)
                            retorno.Retorno = RetornoIF.RetornaMensagem((int)CodMensagemECF.C1006_DOC_FINALIZADO_NAO_IMP);
                    }
                }
            }
            return retorno;
        }
        public RetornoIF ImprimeLeituraX()
        {
            int ret = 0;
            RetornoIF retorno = new RetornoIF();
            // Z0001_SEM_RETORNO remains the result only if the code never reaches TrataRetorno or
            // the catch block.
            retorno.Retorno = RetornoIF.RetornaMensagem((int)CodMensagemECF.Z0001_SEM_RETORNO);
            try
            {
                // Levantar base
                EstruturaPastas(true, "Sweda");

                // Runs the X reading without any prior status check; success or failure is decided
                // entirely by TrataRetorno from the library's return code.
                ret = Convecf.ECF_LeituraX();

                // Verificar retorno
                TrataRetorno(ret, out retorno);
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem((int)CodMensagemECF.Z0000_RETORNO_EXCEPTION);
                retorno.Erros.Add(RetornoIF.RetornaMensagem((int)CodMensagemECF.X0002_EXCEPTION, ex));
            }
            EstruturaPastas(false, "Sweda");
            return retorno;
        }
        public RetornoIF ImprimeLeituraMemoriaFiscal(DateTime dataInicial, DateTime dataFinal, LMF_IF tipoLeitura)
        {
            int ret = 0;
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem((int)CodMensagemECF.Z0001_SEM_RETORNO);
            try
            {
                // Valida se data final é maior que inicial
                if ((dataFinal.Date - dataInicial.Date).Days >= 0)
                {
                    // ToShortDateString follows the current culture, so the text passed to the
                    // library depends on the machine's regional settings.
                    string dtInicialString = dataInicial.ToShortDateString();
                    string dtFinalString = dataFinal.ToShortDateString();
                    //Verifica o status (Inicio de Emissão)
                    retorno = RetornaStatus((int)StatusIF.InicioEmissão);
                    // The reading is sent only when the status check returns C1055_INICIO_EMISSAO;
                    // any other status is converted to the standard return shape instead.
                    if (retorno.Retorno.Codigo == (int)CodMensagemECF.C1055_INICIO_EMISSAO)
                    {
                        // Levantar base
                        EstruturaPastas(true, "Sweda");

                        if (tipoLeitura == LMF_IF.Simplificada)
                        {
                            // The third argument selects the reading mode: "S" when tipoLeitura is
                            // Simplificada, "C" for every other LMF_IF value.
                            ret = Convecf.ECF_LeituraMemoriaFiscalDataMFD(dtInicialString, dtFinalString, "S");

                            // Verificar retorno
                            TrataRetorno(ret, out retorno);
                        }
                        else 
                        { 
                            ret = Convecf.ECF_LeituraMemoriaFiscalDataMFD(dtInicialString, dtFinalString, "C");

                            // Verificar retorno
                            TrataRetorno(ret, out retorno);
                        }
                    }
                    else
                    {
                        // This branch is reached without the EstruturaPastas(true, ...) call, but
                        // the closing EstruturaPastas(false, ...) after the catch still runs.
                        retorno = ConverteRetornoStatusEmRetornoPadrao(retorno);
                    }
                }
                else
                {
                    // An inverted date range is reported as an exception-class result carrying
                    // X0029_DATA_INV_LEITURA, without contacting the printer.
                    retorno.Retorno = RetornoIF.RetornaMensagem((int)CodMensagemECF.Z0000_RETORNO_EXCEPTION);
                    retorno.Erros.Add(RetornoIF.RetornaMensagem((int)CodMensagemECF.X0029_DATA_INV_LEITURA));
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem((int)CodMensagemECF.Z0000_RETORNO_EXCEPTION);
                retorno.Erros.Add(RetornoIF.RetornaMensagem((int)CodMensagemECF.X0002_EXCEPTION, ex));
            }
            EstruturaPastas(false, "Sweda");
            return retorno;
        }
        public RetornoIF ImprimeLeituraMemoriaFiscal(int crzInicial, int crzFinal, LMF_IF tipoLeitura)
        {
            int ret = 0;
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem((int)CodMensagemECF.Z0001_SEM_RETORNO);
            try
            {
                // Valida os contadores
                string contadorInicial;
                string contadorFinal;
                // ValidarContadorReducaoZ turns the two Z-reduction counters into the strings sent
                // to the library; the range check below compares those strings after converting
                // them back to Int16.
                ValidarContadorReducaoZ(crzInicial,crzFinal,out contadorInicial,out contadorFinal);
                // Equal counters pass, so a single reduction can be read; a final counter lower
                // than the initial one is rejected with the same X0029 code that the date overload
                // uses.
                if (contadorFinal.ToInt16() >= contadorInicial.ToInt16())
                {
                    //Verifica o status (Inicio de Emissão)
                    retorno = RetornaStatus((int)StatusIF.InicioEmissão);
                    if (retorno.Retorno.Codigo == (int)CodMensagemECF.C1055_INICIO_EMISSAO)
                    {
                        // Levantar base
                        EstruturaPastas(true, "Sweda");

                        if (tipoLeitura == LMF_IF.Simplificada)
                        {
                            // Same mode convention as the date overload: "S" for Simplificada, "C"
                            // otherwise.
                            ret = Convecf.ECF_LeituraMemoriaFiscalReducaoMFD(contadorInicial, contadorFinal, "S");

                            // Verificar retorno
                            TrataRetorno(ret, out retorno);
                        }
                        else 
                        { 
                            ret = Convecf.ECF_LeituraMemoriaFiscalReducaoMFD(contadorInicial, contadorFinal, "C");

                            // Verificar retorno
                            TrataRetorno(ret, out retorno);
                        }
                    }
                    else
                    {
                        retorno = ConverteRetornoStatusEmRetornoPadrao(retorno);
                    }
                }
                else
                {
                    retorno.Retorno = RetornoIF.RetornaMensagem((int)CodMensagemECF.Z0000_RETORNO_EXCEPTION);
                    retorno.Erros.Add(RetornoIF.RetornaMensagem((int)CodMensagemECF.X0029_DATA_INV_LEITURA));
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem((int)CodMensagemECF.Z0000_RETORNO_EXCEPTION);
                retorno.Erros.Add(RetornoIF.RetornaMensagem((int)CodMensagemECF.X0002_EXCEPTION, ex));
            }
            EstruturaPastas(false, "Sweda");
            return retorno;
        }
        public RetornoIF ImprimeSuprimento(decimal vlrSuprimento, int idxFormaPagto)
        {
            int ret = 0;
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem((int)CodMensagemECF.Z0001_SEM_RETORNO);
            try
            {
                // Replaces the seeded result before validation, so a result with no Retorno is
                // what the catch block sees if ValidaValorTnf throws.
                retorno = new RetornoIF();
                
                // Validar valor
                string vlrFormatado;
                // The amount must pass ValidaValorTnf, which also produces the formatted string
                // sent to the library; if validation fails, the validator's own result is returned
                // unchanged.
                retorno = ValidaValorTnf(vlrSuprimento, out vlrFormatado);
                if (retorno.Retorno.Codigo == (int)CodMensagemECF.X1063_STATUS_OK)
                {
                    // Validar FPGTO
                    string descFPGTO;
                    // The payment-method index is validated and resolved to its description, and
                    // that description, not the index, is what ECF_Suprimento receives.
                    retorno = ValidaFPGTO(idxFormaPagto, out descFPGTO);
                    if (retorno.Retorno.Codigo == (int)CodMensagemECF.X1063_STATUS_OK)
                    {
                        // Levantar base
                        EstruturaPastas(true, "Sweda");

                        // Chamada da funçao DLL
                        ret = Convecf.ECF_Suprimento(vlrFormatado, descFPGTO);
                        
                        // Verificar retorno
                        TrataRetorno(ret, out retorno);
                    }
                    else
                    {
                        // Only a failed payment-method check is converted to the standard return
                        // shape; a failed amount check is passed through as produced.
                        retorno = ConverteRetornoStatusEmRetornoPadrao(retorno);
                    }
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem((int)CodMensagemECF.Z0000_RETORNO_EXCEPTION);
                retorno.Erros.Add(RetornoIF.RetornaMensagem((int)CodMensagemECF.X0002_EXCEPTION, ex));
            }
            EstruturaPastas(false, "Sweda");
            return retorno;
        }
        public RetornoIF ImprimeSangria(decimal vlrSangria)
        {
            int ret = 0;
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem((int)CodMensagemECF.Z0001_SEM_RETORNO);
            try
            {
                retorno = new RetornoIF();

                // Validar valor
                string vlrFormatado;
                // Withdrawal takes no payment method, only the amount validated and formatted by
                // ValidaValorTnf; when validation fails, its result is returned as is.
                retorno = ValidaValorTnf(vlrSangria, out vlrFormatado);
                if (retorno.Retorno.Codigo == (int)CodMensagemECF.X1063_STATUS_OK)
                {
                    // Levantar base
                    EstruturaPastas(true, "Sweda");

                    // Chamada da funçao DLL
                    ret = Convecf.ECF_Sangria(vlrFormatado);

                    // Verificar retorno
                    TrataRetorno(ret, out retorno);
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem((int)CodMensagemECF.Z0000_RETORNO_EXCEPTION);
                retorno.Erros.Add(RetornoIF.RetornaMensagem((int)CodMensagemECF.X0002_EXCEPTION, ex));
            }
            EstruturaPastas(false, "Sweda");
            return retorno;
        }
        public RetornoIF GeraMapaResumo(int cooi, out MapaResumoIF mapaResumo)
        {
            // The new instance is replaced by LeDadosUltimaRZ's out parameter; it exists only
            // because the out parameter must be assigned.
            mapaResumo = new MapaResumoIF();
            // cooi identifies the reduction whose data LeDadosUltimaRZ reads into the summary map;
            // the method itself does not call the library.
            RetornoIF retorno = LeDadosUltimaRZ(cooi, out mapaResumo);
            return retorno;
        }
        public RetornoIF ImprimeReducaoZ(DateTime dataHora, out int cooi)
        {
            // cooi stays 0 unless the COO read succeeds, so callers receive 0 whenever the
            // reduction was not attempted.
            cooi = 0;
            int ret = 0;
            RetornoIF retorno = new RetornoIF() {Retorno = RetornoIF.RetornaMensagem((int)CodMensagemECF.Z0001_SEM_RETORNO)};
            try
            {
                // Valida Tipo Documento
                retorno = RetornaStatus((int)StatusIF.DocFinalizadoNaoImpresso);
                // If the document-status check reports an open fiscal coupon or an open consumer
                // note, CancelaCupom runs first so the reduction is not issued over an open
                // document.
                if ((retorno.Retorno.Codigo == (int)CodMensagemECF.C2001_CUPOM_FISCAL_ABERTO)||(retorno.Retorno.Codigo == (int)CodMensagemECF.C2015_NOTA_DE_CONSUMIDOR_ABERTA))
                    retorno = this.CancelaCupom();

                // Levantar base
                EstruturaPastas(true, "Sweda");
                
                //Captura COO 
                StringBuilder parmCOO = new StringBuilder(6);
                StringBuilder parmCodMensagemECF = new StringBuilder(6);
                // The COO is read before the reduction, so the value returned in cooi is the
                // counter as it stood just before ECF_ReducaoZ ran.
                ret = Convecf.ECF_COO(parmCOO, parmCodMensagemECF);
                // The result of CancelaCupom is overwritten here, so the outcome of the COO read
                // decides whether the reduction is sent.
                TrataRetorno(ret, out retorno);
                if (retorno.Retorno.Codigo == (int)CodMensagemECF.X1063_STATUS_OK)
                {
                    // The COO buffer text is parsed to an int through the ToInt32 extension from
                    // the framework.
                    cooi = parmCOO.ToString().ToInt32();
                    string dtString = dataHora.ToShortDateString();
                    // Drops the first 11 characters of the culture-formatted date-time. With a
                    // dd/MM/yyyy date, the date and the following space take 11 characters,
                    // leaving HH:mm:ss as the hour argument.
                    string hrString = (dataHora.ToString()).Remove(0, 11);
                    ret = Convecf.ECF_ReducaoZ(dtString, hrString);

                    // Verificar retorno
                    TrataRetorno(ret, out retorno);
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem((int)CodMensagemECF.Z0000_RETORNO_EXCEPTION);
                retorno.Erros.Add(RetornoIF.RetornaMensagem((int)CodMensagemECF.X0002_EXCEPTION, ex));
            }
            EstruturaPastas(false, "Sweda");
            return retorno;
        }
        public RetornoIF ImprimeReducaoZ(DateTime dataHora, out MapaResumoIF mapaResumo)
        {
            int ret = 0;
            RetornoIF retorno = new RetornoIF() {Retorno = RetornoIF.RetornaMensagem((int)CodMensagemECF.Z0001_SEM_RETORNO)};
            // Initialized first so the out parameter holds an empty map on every path where the
            // reduction or the summary read does not happen.
            mapaResumo = new MapaResumoIF();
            try
            {
                // Levantar base
                EstruturaPastas(true, "Sweda");

                //Captura COO 
                StringBuilder parmCOO = new StringBuilder(6);
                StringBuilder parmCodMensagemECF = new StringBuilder(6);
                // Unlike the cooi overload, this one does not check for or cancel an open coupon
                // before reading the COO.
                ret = Convecf.ECF_COO(parmCOO, parmCodMensagemECF);
                TrataRetorno(ret, out retorno);
                if (retorno.Retorno.Codigo == (int)CodMensagemECF.X1063_STATUS_OK)
                {
                    string dtString = dataHora.ToShortDateString();
                    // The same 11-character cut as the other overload, so the hour string again
                    // depends on the culture's date-time format.
                    string hrString = (dataHora.ToString()).Remove(0, 11);
                    ret = Convecf.ECF_ReducaoZ(dtString, hrString);

                    // Verificar retorno
                    TrataRetorno(ret, out retorno);

                    // Gera Mapa Resumo
                    if (retorno.Retorno.Codigo == (int)CodMensagemECF.X1063_STATUS_OK)
                    {
                        // The summary map is read only after a successful reduction, keyed by the
                        // COO captured before it; its result then becomes the method's result.
                        retorno = this.GeraMapaResumo(parmCOO.ToString().ToInt32(), out mapaResumo);
                    }
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem((int)CodMensagemECF.Z0000_RETORNO_EXCEPTION);
                retorno.Erros.Add(RetornoIF.RetornaMensagem((int)CodMensagemECF.X0002_EXCEPTION, ex));
            }
            EstruturaPastas(false, "Sweda");
            return retorno;
        }
        public RetornoIF ImprimeConfiguracaoIF()
        {
            int ret = 0;
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem((int)CodMensagemECF.Z0001_SEM_RETORNO);
            try
            {
                // Levantar base
                EstruturaPastas(true, "Sweda");

                // Prints the printer's configuration report; no status or parameter checks come
                // before it.
                ret = Convecf.ECF_ImprimeConfiguracoesImpressora();

                // Verificar retorno
                TrataRetorno(ret, out retorno);
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem((int)CodMensagemECF.Z0000_RETORNO_EXCEPTION);
                retorno.Erros.Add(RetornoIF.RetornaMensagem((int)CodMensagemECF.X0002_EXCEPTION, ex));
            }
            EstruturaPastas(false, "Sweda");
            return retorno;
        }
        public RetornoIF AbreRGX()
        {
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem((int)CodMensagemECF.Z0001_SEM_RETORNO);
            int ret = 0;
            try
            {
                // Levantar base
                EstruturaPastas(true, "Sweda");
                // Opens the generic management report, which takes no report number; AbreRG falls
                // back to this when no report name is given.
                ret = Convecf.ECF_AbreRelatorioGerencial();
                TrataRetorno(ret, out retorno);
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem((int)CodMensagemECF.Z0000_RETORNO_EXCEPTION);
                retorno.Erros.Add(RetornoIF.RetornaMensagem((int)CodMensagemECF.X0002_EXCEPTION, ex));
            }
            EstruturaPastas(false, "Sweda");
            return retorno;
        }
        public RetornoIF AbreRG(string nomeRG)
        {
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem((int)CodMensagemECF.Z0001_SEM_RETORNO);
            int ret = 0;
            try
            {
                // A null or empty name takes the generic-report path, and its result goes through
                // the same X0031 check after the branch.
                if (nomeRG == "" || nomeRG == null)
                    retorno = AbreRGX();
                else
                {
                    // The name is cut to 15 characters and uppercased before comparison, so lookup
                    // is case-insensitive on the caller's side but exact against the stored
                    // entries, which are only trimmed.
                    nomeRG = StringFormatter.GetLeft(nomeRG, 15).ToUpper();
                    string[] arrayCadRG;
                    // LeCadastroRelatoriosGerenciais fills the array of registered report names;
                    // the loop below reads positions 0 to 19 of it.
                    LeCadastroRelatoriosGerenciais(out arrayCadRG);
                    string auxRG = "";
                    // Levantar base
                    EstruturaPastas(true, "Sweda");
                    // Report numbers are 1-based: a match at array index 2 opens report "3".
                    // Before any match, every non-matching slot sets Retorno to Z0000, so a name
                    // found in no slot leaves that code in place.
                    for (int x = 0; x < 20; x++)
                    {
                        auxRG = arrayCadRG[x].Trim();
                        if (auxRG.Equals(nomeRG))
                        {
                            string numRGApuradoP1 = (x + 1).ToString();
                            ret = Convecf.ECF_AbreRelatorioGerencialMFD(numRGApuradoP1);
                            TrataRetorno(ret, out retorno);
                            break;
                        }
                        retorno.Retorno = RetornoIF.RetornaMensagem((int)CodMensagemECF.Z0000_RETORNO_EXCEPTION);
                    }
                }
                // When no slot matched, Retorno is Z0000 and X0031_RG_NAO_CAD is added to Erros to
                // say the report name is not registered.
                if (retorno.Retorno.Codigo == (int)CodMensagemECF.Z0000_RETORNO_EXCEPTION)
                    retorno.Erros.Add(RetornoIF.RetornaMensagem((int)CodMensagemECF.X0031_RG_NAO_CAD));
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem((int)CodMensagemECF.Z0000_RETORNO_EXCEPTION);
                retorno.Erros.Add(RetornoIF.RetornaMensagem((int)CodMensagemECF.X0002_EXCEPTION, ex));
            }
            EstruturaPastas(false, "Sweda");
            return retorno;
        }
        public RetornoIF ImprimeTextoRG(string[] texto, bool impressaoRapida)
        {
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem((int)CodMensagemECF.Z0001_SEM_RETORNO);
            int ret = 0;
            try
            {
                // Levantar base
                EstruturaPastas(true, "Sweda");
                // Normal mode sends each non-null line in its own library call, empty strings
                // included, and the result reflects the last line sent.
                if (!impressaoRapida)
                {
                    string strTmp;
                    for (int x = 0; x < texto.Length; x++)
                    {
                        strTmp = texto[x];
                        if (strTmp != null)
                        {
                            ret = Convecf.ECF_RelatorioGerencial(strTmp);
                            TrataRetorno(ret, out retorno);
                        }
                    }
                }
                else 
                {
                    // Fast mode joins non-empty, accent-normalized lines with newlines and sends
                    // them in batches, so there are fewer library calls.
                    string linha = "";
                    string TextoTag;
                    for (int x = 0; x < texto.Length; x++)
                    {
                        if (texto[x] != null)
                        {
                            if (texto[x].ToString() != "")
                            {
                                TextoTag = texto[x].NormalizeAccentedCharacters();
                                linha = linha + TextoTag + Environment.NewLine;
                            }
                        }
                        // A batch is flushed whenever the index is a multiple of 9. With 20 lines,
                        // index 0 goes alone, indices 1 to 9 go together, 10 to 18 go together,
                        // and 19 is left for the final flush below.
                        if ((x % 9) == 0)
                        {
                            if (linha != "")
                            {
                                ret = Convecf.ECF_RelatorioGerencial(linha);
                                linha = "";
                                TrataRetorno(ret, out retorno);
                            }
                        }
                    }
                    // Sends whatever accumulated after the last multiple-of-9 index.
                    if (linha != "")
                    {
                        ret = Convecf.ECF_RelatorioGerencial(linha);
                        TrataRetorno(ret, out retorno);
                    }
                    // Fast mode always ends with two fixed footer lines sent as separate calls.
                    TextoTag = "********** Exemplo Software Comercial **********";
                    ret = Convecf.ECF_RelatorioGerencial(TextoTag);
                    TextoTag = "************** www.vendor.example **************";
                    ret = Convecf.ECF_RelatorioGerencial(TextoTag);
                }
                // Evaluates ret from the last library call made. In fast mode that is the second
                // footer line; when texto is empty in normal mode it is still 0.
                TrataRetorno(ret, out retorno);
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem((int)CodMensagemECF.Z0000_RETORNO_EXCEPTION);
                retorno.Erros.Add(RetornoIF.RetornaMensagem((int)CodMensagemECF.X0002_EXCEPTION, ex));
            }
            EstruturaPastas(false, "Sweda");
            return retorno;
        }
        public RetornoIF EncerraRG()
        {
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem((int)CodMensagemECF.Z0001_SEM_RETORNO);
            int ret = 0;
            try
            {
                // Levantar base
                EstruturaPastas(true, "Sweda");
                ret = Convecf.ECF_FechaRelatorioGerencial();
                TrataRetorno(ret, out retorno);
                // When closing fails with X0030_RG_NAO_IMP as the first error, that entry is
                // replaced by X1066_RG_ENCERRADO while Retorno stays Z0000.
                if (retorno.Retorno.Codigo == (int)CodMensagemECF.Z0000_RETORNO_EXCEPTION && retorno.Erros[0].Codigo == (int)CodMensagemECF.X0030_RG_NAO_IMP) 
                {
                    retorno.Erros.RemoveRange(0, 1);
                    retorno.Erros.Add(RetornoIF.RetornaMensagem((int)CodMensagemECF.X1066_RG_ENCERRADO));
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem((int)CodMensagemECF.Z0000_RETORNO_EXCEPTION);
                retorno.Erros.Add(RetornoIF.RetornaMensagem((int)CodMensagemECF.X0002_EXCEPTION, ex));
            }
            EstruturaPastas(false, "Sweda");
            return retorno;
        }
        public RetornoIF ImprimeRG(string nomeRG, string[] texto)
        {
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem((int)CodMensagemECF.Z0001_SEM_RETORNO);
            try
            {
                // Opening, printing and closing run in order, and each step runs only if the
                // previous one returned X1063_STATUS_OK. A failure leaves the report open and
                // returns that step's result.
                retorno = this.AbreRG(nomeRG);
                if (retorno.Retorno.Codigo == (int)CodMensagemECF.X1063_STATUS_OK)
                {
                    // Named reports always print in normal mode, one library call per line.
                    retorno = this.ImprimeTextoRG(texto, false);
                    if (retorno.Retorno.Codigo == (int)CodMensagemECF.X1063_STATUS_OK)
                    {
                        retorno = this.EncerraRG();
                    }
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem((int)CodMensagemECF.Z0000_RETORNO_EXCEPTION);
                retorno.Erros.Add(RetornoIF.RetornaMensagem((int)CodMensagemECF.X0002_EXCEPTION, ex));
            }
            return retorno;
        }

        public RetornoIF ImprimeRG(string[] texto, bool impressaoRapida)
        {
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem((int)CodMensagemECF.Z0001_SEM_RETORNO);
            try
            {
                // Always uses the generic report, and the caller picks normal or fast mode.
                retorno = this.AbreRGX();
                if (retorno.Retorno.Codigo == (int)CodMensagemECF.X1063_STATUS_OK)
                {
                    retorno = this.ImprimeTextoRG(texto, impressaoRapida);
                    if (retorno.Retorno.Codigo == (int)CodMensagemECF.X1063_STATUS_OK)
                    {
                        retorno = this.EncerraRG();
                    }
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem((int)CodMensagemECF.Z0000_RETORNO_EXCEPTION);
                retorno.Erros.Add(RetornoIF.RetornaMensagem((int)CodMensagemECF.X0002_EXCEPTION, ex));
            }
            return retorno;
        }
        public RetornoIF RetornaCcfCoo(out int ccf, out int coo)
        {
            ccf = 0;
            coo = 0;
            int ret = 0;
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem((int)CodMensagemECF.Z0001_SEM_RETORNO);
            try
            {
                // Levantar base
                EstruturaPastas(true, "Sweda");
                StringBuilder ccfSB = new StringBuilder(6);
                // ccf is parsed from the buffer before TrataRetorno, so it gets whatever the
                // buffer holds even when the call is later reported as failed.
                ret = Convecf.ECF_ContadorCupomFiscalMFD(ccfSB);
                ccf = ccfSB.ToString().ToInt32();
                TrataRetorno(ret, out retorno);
                if (retorno.Retorno.Codigo == (int)CodMensagemECF.X1063_STATUS_OK)
                {
                    StringBuilder cooSB = new StringBuilder(6);
                    // The COO is read only after the CCF call succeeds; otherwise coo stays 0.
                    ret = Convecf.ECF_RetornaCOO(cooSB);
                    coo = cooSB.ToString().ToInt32();
                    TrataRetorno(ret, out retorno);
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem((int)CodMensagemECF.Z0000_RETORNO_EXCEPTION);
                retorno.Erros.Add(RetornoIF.RetornaMensagem((int)CodMensagemECF.X0002_EXCEPTION, ex));
            }
            EstruturaPastas(false, "Sweda");
            return retorno;
        }
        public RetornoIF AbreCupomFiscal(ConsumidorIF consumidor, out int ccf, out int coo)
        {
            ccf = 0;
            coo = 0;
            int ret = 0;
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem((int)CodMensagemECF.Z0001_SEM_RETORNO);
            try
            {
                // Levantar base
                EstruturaPastas(true, "Sweda");
                // The consumer-identified coupon is used only when a consumer is given and its
                // CpfCnpj is non-blank; otherwise the coupon opens with an empty identification
                // string.
                if (consumidor != null && consumidor.CpfCnpj != null && consumidor.CpfCnpj.Trim() != "")
                {
                    // Fields are cut to 20, 30 and 80 characters on the caller's own object, so
                    // the caller sees the truncated values afterwards.
                    consumidor.CpfCnpj = StringFormatter.GetLeft(consumidor.CpfCnpj, 20);
                    consumidor.RazaoSocial = StringFormatter.GetLeft(consumidor.RazaoSocial, 30);
                    consumidor.Endereco = StringFormatter.GetLeft(consumidor.Endereco, 80);
                    ret = Convecf.ECF_AbreCupomMFD(consumidor.CpfCnpj, consumidor.RazaoSocial, consumidor.Endereco);
                    TrataRetorno(ret, out retorno);
                }
                else 
                { 
                    ret = Convecf.ECF_AbreCupom("");
                    TrataRetorno(ret, out retorno);
                }
                // Recupera CCF/COO
                if (retorno.Retorno.Codigo == (int)CodMensagemECF.X1063_STATUS_OK)
                {
                    // The counters are read only after the coupon opens. RetornaCcfCoo's own
                    // RetornoIF is discarded, so a failed counter read leaves the zeros in ccf and
                    // coo while the result still reports the successful open.
                    RetornaCcfCoo(out ccf, out coo);
                }          
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem((int)CodMensagemECF.Z0000_RETORNO_EXCEPTION);
                retorno.Erros.Add(RetornoIF.RetornaMensagem((int)CodMensagemECF.X0002_EXCEPTION, ex));
            }
            EstruturaPastas(false, "Sweda");
            return retorno;
        }
        public RetornoIF AbreCupomFiscal(out int ccf, out int coo)
        {
            // Passing null sends the coupon down the unidentified-consumer path.
            RetornoIF retorno = this.AbreCupomFiscal(null, out ccf, out coo);
            return retorno;
        }
        public RetornoIF VendeItemCupomFiscal
        (string codigoItem,
         string descricao,
         string unidade,
         string aliquota,
         decimal qtde,
         decimal vlrUnitario,
         IAD_IF indicadorAcresDesc,
         decimal vlrAcresDesc)
        {
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem((int)CodMensagemECF.Z0001_SEM_RETORNO);
            int ret = 0;
            try
            {
                // Valida aliquota
                retorno = ValidaAliquota(ref aliquota);
                if (retorno.Retorno.Codigo == (int)CodMensagemECF.X1063_STATUS_OK)
                {
                    //Valida Qtde
                    string qtdeFormatada;
                    retorno = ValidaQtde(qtde, out qtdeFormatada, configuracao);
                    if (retorno.Retorno.Codigo == (int)CodMensagemECF.X1063_STATUS_OK)
                    {
                        // Valida Valor do Item
                        string vlrFormatado;
                        retorno = ValidaValorItem(vlrUnitario, out vlrFormatado, configuracao);
                        if (retorno.Retorno.Codigo == (int)CodMensagemECF.X1063_STATUS_OK)
                        {
                            // Valida CodDescUnd
                            retorno = ValidaCodDescUnd(ref codigoItem, ref descricao, ref unidade, aliquota, qtdeFormatada, vlrFormatado, configuracao);
                            if (retorno.Retorno.Codigo == (int)CodMensagemECF.X1063_STATUS_OK)
                            {
                                // Levantar base
                                EstruturaPastas(true, "Sweda");

                                // A zero surcharge or discount takes the plain sale path, whatever
                                // indicadorAcresDesc holds; the short overload relies on this by
                                // passing 0.00M.
                                if (vlrAcresDesc == 0.00M)
                                {
                                    // Isso é necessário para identificar o tipo do item na hora de lançar os acréscimos e descontos.
                                    ret = Convecf.ECF_UsaUnidadeMedida(unidade);
                                    TrataRetorno(ret, out retorno);
                                    if (retorno.Retorno.Codigo == (int)CodMensagemECF.X1063_STATUS_OK)
                                    {
                                        // The last two arguments "$" and "0" send the item with no
                                        // surcharge or discount; the quantity and value strings
                                        // come from the validators above.
                                        ret = Convecf.ECF_VendeItem(codigoItem, descricao, aliquota, "F", qtdeFormatada, configuracao.NumDecVlr, vlrFormatado, "$", "0");
                                        // Return codes -3 and -4 are reported as
                                        // X0003_IMPRESSORA_NAO_RESPONDE instead of going through
                                        // TrataRetorno.
                                        if (ret == -3 || ret == -4)
                                        {
                                            retorno.Retorno = RetornoIF.RetornaMensagem((int)CodMensagemECF.Z0000_RETORNO_EXCEPTION);
                                            retorno.Erros.Add(RetornoIF.RetornaMensagem((int)CodMensagemECF.X0003_IMPRESSORA_NAO_RESPONDE));
                                        }
                                        else
                                            TrataRetorno(ret, out retorno);
                                    }
                                }
                                else
                                {
                                    string vlrFormatado2;
                                    // RetornaSimboloDescAcres yields two symbols: ValidaDescAcres
                                    // receives both concatenated, and ValidaAcresDescItem receives
                                    // only the second.
                                    string[] simbolo2 = RetornaSimboloDescAcres(indicadorAcresDesc);
                                    retorno = ValidaDescAcres(vlrAcresDesc, simbolo2[0] + simbolo2[1], out vlrFormatado2);
                                    if (retorno.Retorno.Codigo == (int)CodMensagemECF.X1063_STATUS_OK)
                                    {
                                        // Isso é necessário para identificar o tipo do item na hora de lançar os acréscimos e descontos.
                                        ret = Convecf.ECF_UsaUnidadeMedida(unidade);
                                        TrataRetorno(ret, out retorno);
                                        if (retorno.Retorno.Codigo == (int)CodMensagemECF.X1063_STATUS_OK)
                                        {
                                            // The surcharge or discount is checked against unit
                                            // price, quantity and the configuration's Iat and
                                            // decimal settings before anything is sold.
                                            retorno = ECF.ValidaAcresDescItem(vlrAcresDesc, vlrUnitario,qtde,simbolo2[1],configuracao.Iat, configuracao.NumDecVlr);
                                            if (retorno.Retorno.Codigo == (int)CodMensagemECF.X1063_STATUS_OK)
                                            {
                                                // Percentage types go into ECF_VendeItem itself;
                                                // fixed-value types sell the item plain and then
                                                // apply the amount to it in a separate call.
                                                if (indicadorAcresDesc == IAD_IF.AcresimoPercentual || indicadorAcresDesc == IAD_IF.DescontoPercentual)
                                                {
                                                    ret = Convecf.ECF_VendeItem(codigoItem, descricao, aliquota, "F", qtdeFormatada, configuracao.NumDecVlr, vlrFormatado, simbolo2[1], vlrFormatado2);
                                                    if (ret == -3 || ret == -4)
                                                    {
                                                        retorno.Retorno = RetornoIF.RetornaMensagem((int)CodMensagemECF.Z0000_RETORNO_EXCEPTION);
                                                        retorno.Erros.Add(RetornoIF.RetornaMensagem((int)CodMensagemECF.X0003_IMPRESSORA_NAO_RESPONDE));
                                                    }
                                                    else
                                                        TrataRetorno(ret, out retorno);
                                                }else
                                                {
                                                    ret = Convecf.ECF_VendeItem(codigoItem, descricao, aliquota, "F", qtdeFormatada, configuracao.NumDecVlr, vlrFormatado, "$", "0");
                                                    if (ret == -3 || ret == -4)
                                                    {
                                                        retorno.Retorno = RetornoIF.RetornaMensagem((int)CodMensagemECF.Z0000_RETORNO_EXCEPTION);
                                                        retorno.Erros.Add(RetornoIF.RetornaMensagem((int)CodMensagemECF.X0003_IMPRESSORA_NAO_RESPONDE));
                                                    }
                                                    else
                                                        TrataRetorno(ret, out retorno);

                                                    if (retorno.Retorno.Codigo == (int)CodMensagemECF.X1063_STATUS_OK)
                                                    {
                                                        StringBuilder parmNumItemString = new StringBuilder(4);
                                                        // The number of the item just sold is read into a
                                                        // 4-character buffer and passed to
                                                        // ECF_AcrescimoDescontoItemMFD, along with both
                                                        // symbols and the formatted amount.
                                                        ret = Convecf.ECF_UltimoItemVendido(parmNumItemString);
                                                        if (retorno.Retorno.Codigo == (int)CodMensagemECF.X1063_STATUS_OK)
                                                        {
                                                            ret = Convecf.ECF_AcrescimoDescontoItemMFD(parmNumItemString.ToString(), simbolo2[0], simbolo2[1], vlrFormatado2);
                                                            TrataRetorno(ret, out retorno);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // If the sale fails with X0009_ALQ_NAO_PROG as the first error, that
                            // entry is replaced by X0005_ALIQUOTA_NAO_CADASTRADA.
                            if (retorno.Retorno.Codigo == (int)CodMensagemECF.Z0000_RETORNO_EXCEPTION && retorno.Erros[0].Codigo == (int)CodMensagemECF.X0009_ALQ_NAO_PROG)
                            {
                                retorno.Erros.RemoveRange(0, 1);
                                retorno.Erros.Add(RetornoIF.RetornaMensagem((int)CodMensagemECF.X0005_ALIQUOTA_NAO_CADASTRADA));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem((int)CodMensagemECF.Z0000_RETORNO_EXCEPTION);
                retorno.Erros.Add(RetornoIF.RetornaMensagem((int)CodMensagemECF.X0002_EXCEPTION, ex));
            }
            EstruturaPastas(false, "Sweda");
            return retorno;
        }
        public RetornoIF VendeItemCupomFiscal
        (string codigoItem,
         string descricao,
         string unidade,
         string aliquota,
         decimal qtde,
         decimal vlrUnitario)
        {
            // Calls the full overload with a zero amount, so the indicator passed here has no
            // effect.
            RetornoIF retorno = this.VendeItemCupomFiscal(codigoItem, descricao, unidade, aliquota, qtde, vlrUnitario, IAD_IF.AcresimoPercentual, 0.00M);
            return retorno;
        }
        /// <summary>
        /// The library gives the coupon's running total through ECF_SubTotal.
        /// </summary>
        public RetornoIF LeVlrTotalCupomFiscal(out decimal vlrTotal)
        {
            // The coupon total is reported as the running subtotal and goes through the same
            // library call.
            return LeVlrSubTotalCupomFiscal(out vlrTotal);
        }

        /// <summary>
        /// The library gives only the number of the last item (ECF_UltimoItemVendido), not its value.
        /// </summary>
        public RetornoIF LeVlrTotalUltimoItemCupomFiscal(out decimal vlrTotal)
        {
            // Makes no library call: vlrTotal is always 0.00M, and the fixed messages 0 and 54 are
            // returned.
            vlrTotal = 0.00M;
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(0);
            retorno.Erros.Add(RetornoIF.RetornaMensagem(54));
            return retorno;
        }

        public RetornoIF LeVlrSubTotalCupomFiscal(out decimal vlrSubTotal)
        {
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem((int)CodMensagemECF.Z0001_SEM_RETORNO);
            int ret = 0;
            vlrSubTotal = 0.00M;
            try
            {
                // Levantar base
                EstruturaPastas(true, "Sweda");
                // 14-character buffer for the subtotal text, which FormataDecimal converts only
                // when the call succeeds.
                StringBuilder SubTotal = new StringBuilder(14);
                ret = Convecf.ECF_SubTotal(SubTotal);
                TrataRetorno(ret, out retorno);
                if (retorno.Retorno.Codigo == (int)CodMensagemECF.X1063_STATUS_OK)
                {
                    vlrSubTotal = FormataDecimal(SubTotal.ToString());
                }
                else 
                { 
                    // A failed subtotal read is converted to the standard return shape, and
                    // vlrSubTotal stays 0.00M.
                    retorno = ConverteRetornoStatusEmRetornoPadrao(retorno);
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem((int)CodMensagemECF.Z0000_RETORNO_EXCEPTION);
                retorno.Erros.Add(RetornoIF.RetornaMensagem((int)CodMensagemECF.X0002_EXCEPTION, ex));
            }
            EstruturaPastas(false, "Sweda");
            return retorno;
        }
        public RetornoIF LeVlrSaldoPagarCupomFiscal(out decimal vlrSaldoPagar)
        {
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem((int)CodMensagemECF.Z0001_SEM_RETORNO);
            int ret = 0;
            vlrSaldoPagar = 0.00M;
            try
            {

                // Levantar base
                EstruturaPastas(true, "Sweda");
                StringBuilder valorPago = new StringBuilder(14);
                // Amount paid and subtotal are read in two separate calls; the subtotal is read
                // only after the paid amount is read successfully.
                ret = Convecf.ECF_ValorPagoUltimoCupom(valorPago);
                TrataRetorno(ret, out retorno);
                if (retorno.Retorno.Codigo == (int)CodMensagemECF.X1063_STATUS_OK)
                {
                    StringBuilder SubTotal = new StringBuilder(14);
                    ret = Convecf.ECF_SubTotal(SubTotal);
                    TrataRetorno(ret, out retorno);
                    if (retorno.Retorno.Codigo == (int)CodMensagemECF.X1063_STATUS_OK)
                    {
                        decimal subTotal = FormataDecimal(SubTotal.ToString());
                        decimal vlrPago = FormataDecimal(valorPago.ToString());
                        // Balance is subtotal minus amount paid, clamped at zero: subtotal 50.00
                        // with 20.00 paid gives 30.00, and 60.00 paid gives -10.00, returned as
                        // 0.00.
                        vlrSaldoPagar = subTotal - vlrPago;
                        if (vlrSaldoPagar < 0.00M)
                            vlrSaldoPagar = 0.00M;
                    }
                }
                else
                {
                    retorno = ConverteRetornoStatusEmRetornoPadrao(retorno);
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem((int)CodMensagemECF.Z0000_RETORNO_EXCEPTION);
                retorno.Erros.Add(RetornoIF.RetornaMensagem((int)CodMensagemECF.X0002_EXCEPTION, ex));
            }
            EstruturaPastas(false, "Sweda");
            return retorno;
        }
        public RetornoIF LeVlrTrocoCupomFiscal(out decimal vlrTroco)
        {
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem((int)CodMensagemECF.Z0001_SEM_RETORNO);
            int ret = 0;
            vlrTroco = 0.00M;
            try
            {
                retorno = RetornaStatusCupomFiscal();
                // Levantar base
                EstruturaPastas(true, "Sweda");
                StringBuilder valorPago = new StringBuilder(14);
                StringBuilder SubTotal = new StringBuilder(14);
                decimal troco = 0.00M;
                //  Captura Valor Pago Cupom
                ret = Convecf.ECF_ValorPagoUltimoCupom(valorPago);
                TrataRetorno(ret, out retorno);
                if (retorno.Retorno.Codigo == (int)CodMensagemECF.X1063_STATUS_OK)
                {
                    // Captura Valor Total da venda
                    ret = Convecf.ECF_SubTotal(SubTotal);
                    TrataRetorno(ret, out retorno);
                    if (retorno.Retorno.Codigo == (int)CodMensagemECF.X1063_STATUS_OK)
                    {
                        // Change is amount paid minus subtotal, clamped at zero: 100.00 paid on
                        // 87.50 gives 12.50, and 50.00 paid on 87.50 gives -37.50, returned as
                        // 0.00.
                        troco = FormataDecimal(valorPago.ToString()) - FormataDecimal(SubTotal.ToString());
                        vlrTroco =troco;
                        if (vlrTroco < 0.00M)
                            vlrTroco = 0.00M;
                    }
                }
                else
                {
                    retorno = ConverteRetornoStatusEmRetornoPadrao(retorno);
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem((int)CodMensagemECF.Z0000_RETORNO_EXCEPTION);
                retorno.Erros.Add(RetornoIF.RetornaMensagem((int)CodMensagemECF.X0002_EXCEPTION, ex));
            }
            EstruturaPastas(false, "Sweda");
            return retorno;
        }
        public RetornoIF LeNumUltimoItemCupomFiscal(out int numItem)
        {
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem((int)CodMensagemECF.Z0001_SEM_RETORNO);
            int ret = 0;
            numItem = 0;
            try
            {
                retorno = RetornaStatusCupomFiscal();
                // The last item number is read unless the coupon status is C2010_VENDA_OFF; in
                // that case the status result is converted and numItem stays 0.
                if (retorno.Retorno.Codigo != (int)CodMensagemECF.C2010_VENDA_OFF)
                {
                    // Levantar base
                    EstruturaPastas(true, "Sweda");
                    StringBuilder numItemString = new StringBuilder(4);
                    ret = Convecf.ECF_UltimoItemVendido(numItemString);
                    TrataRetorno(ret, out retorno);
                    // numItem is set only when the read succeeds, so a failed call leaves it at 0.
                    if (retorno.Retorno.Codigo == (int)CodMensagemECF.X1063_STATUS_OK)
                        numItem = numItemString.ToString().ToInt32();
                }
                else
                {
                    retorno = ConverteRetornoStatusEmRetornoPadrao(retorno);
                }
            }
            catch (Exception ex)
            {
                retorno.Retorno = RetornoIF.RetornaMensagem((int)CodMensagemECF.Z0000_RETORNO_EXCEPTION);
                retorno.Erros.Add(RetornoIF.RetornaMensagem((int)CodMensagemECF.X0002_EXCEPTION, ex));
            }
            EstruturaPastas(false, "Sweda");
            return retorno;
        }
    }
}
