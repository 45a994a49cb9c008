using System;
using System.Collections.Generic;
using Draberix.Framework.Core;

namespace Draberix.Automacao.ECF.Daruma
{
    public partial class DRFRECF : ECF, IECF
    {
        #region "Metodos exportados pela interface IECF"

        #region "Gerenciais"

        /// <summary><para>
        /// Implementa o Suprimento de Caixa.
        /// </para>
        /// </summary>
        /// 
        /// <param name="vlrSuprimento">
        /// Decimal com o valor para suprimento de caixa.
        /// </param>
        /// 
        /// <param name="idxFormaPagto">
        /// Índice da forma de pagamento para suprimento de caixa.
        /// </param>
        /// 
        /// <returns>
        /// Objeto do tipo 'RetornoIF'.
        /// </returns>
        public RetornoIF ImprimeSuprimento(decimal vlrSuprimento, int idxFormaPagto)
        {
            int retorno = 0;
            // Every method that talks to the driver sits between EstruturaPastas(true, ...) and
            // EstruturaPastas(false, ...). The closing call comes after the catch, so it also runs
            // after a handled exception.
            EstruturaPastas(true, Constantes.DARUMA);
            RetornoIF saida = new RetornoIF();
            // RetornaMensagem(-1) is a placeholder. It is returned only if nothing below assigns
            // saida.
            saida.Retorno = RetornoIF.RetornaMensagem(-1);
            try
            {
                saida = new RetornoIF();
                string valor;
                // ValidaValorTnf checks the amount and also gives back the text form sent to the
                // driver. The payment index is checked only after the amount passes.
                saida = ValidaValorTnf(vlrSuprimento, out valor);
                if (saida.Retorno.Codigo == (int)ErrosEPSON.MensagemRetornoIF.SUCESSO)
                {
                    string formaPagamento;
                    saida = ValidaFPGTO(idxFormaPagto, out formaPagamento);
                    if (saida.Retorno.Codigo == (int)ErrosEPSON.MensagemRetornoIF.SUCESSO)
                    {
                        // The payment method name is cut to its first 16 characters before it is
                        // sent.
                        formaPagamento = StringFormatter.GetLeft(formaPagamento, 16);
                        // The AguardarBitmapRZ key is set to "0" only around the deposit call and
                        // back to "1" once the return has been translated.
                        Drivers.DarumaFramework.regAlterarValor_Daruma("ECF\\AguardarBitmapRZ", "0");
                        retorno = Drivers.DarumaFramework.iSuprimento_ECF_Daruma(valor, formaPagamento);
                        TrataRetorno(retorno, out saida);
                        Drivers.DarumaFramework.regAlterarValor_Daruma("ECF\\AguardarBitmapRZ", "1");
                        // Error triage used by most methods in this class. It runs when the driver
                        // reported errors and none of them is ALIQUOTA_INEXISTENTE. A paper status
                        // other than ECF_FALTA_PAPEL replaces the result. Otherwise the
                        // additional-memory status replaces it, unless that status is
                        // ECF_TIPO_PAGAMENTO_INEXISTENTE. If both probes return those two codes,
                        // the driver's own result is kept.
                        if (saida.Erros.Count > 0 && !(saida.Erros.Exists(e => e.Codigo == (int)ErrosEPSON.MensagemRetornoIF.ALIQUOTA_INEXISTENTE)))
                        {
                            // Running out of paper counts as success for a deposit. The code is
                            // rewritten and the first error entry is removed, so the paper error
                            // is expected at index 0.
                            if (retorno == (int)ErrosEPSON.RetornoDaruma.FimPapel)
                            {
                                saida.Retorno.Codigo = (int)ErrosEPSON.MensagemRetornoIF.SUCESSO;
                                saida.Erros.RemoveAt(0);
                                saida.Retorno = RetornoIF.RetornaMensagem((int)ErrosEPSON.MensagemRetornoIF.SUCESSO);
                            }
                            else
                            {
                                RetornoIF retST = RetornaStatus((int)ErrosEPSON.StatusDaruma.StatusPapelDoCupomFiscal);
                                if (retST.Retorno.Codigo != (int)ErrosEPSON.MensagemRetornoIF.ECF_FALTA_PAPEL)
                                {
                                    saida = ECF.ConverteRetornoStatusEmRetornoPadrao(retST);
                                }
                                else
                                {
                                    retST = RetornaStatus((int)ErrosEPSON.StatusDaruma.StatusMFAdicional);
                                    if (retST.Retorno.Codigo != (int)ErrosEPSON.MensagemRetornoIF.ECF_TIPO_PAGAMENTO_INEXISTENTE)
                                    {
                                        saida = ECF.ConverteRetornoStatusEmRetornoPadrao(retST);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Every catch block in this class works the same way. It sets the main result to
                // ERRO_GRAVE_FALHA_DESCONHECIDA, keeps any errors already in Erros, and appends
                // ERRO_ACESSO_ECF carrying the exception.
                saida.Retorno = RetornoIF.RetornaMensagem((int)ErrosEPSON.MensagemRetornoIF.ERRO_GRAVE_FALHA_DESCONHECIDA);
                saida.Erros.Add(RetornoIF.RetornaMensagem((int)ErrosEPSON.MensagemRetornoIF.ERRO_ACESSO_ECF, ex));
            }
            EstruturaPastas(false, Constantes.DARUMA);
            return saida;
        }

        /// <summary><para>
        /// Implementa a Sangria de Caixa.
        /// </para>
        /// </summary>
        /// 
        /// <param name="vlrSangria">
        /// Decimal com o valor para sangria de caixa.
        /// </param>
        /// 
        /// <returns>
        /// Objeto do tipo 'RetornoIF'.
        /// </returns>
        public RetornoIF ImprimeSangria(decimal vlrSangria)
        {
            int retorno = 0;
            EstruturaPastas(true, Constantes.DARUMA);
            RetornoIF saida = new RetornoIF();
            saida.Retorno = RetornoIF.RetornaMensagem(-1);
            try
            {
                saida = new RetornoIF();
                string valor;
                saida = ValidaValorTnf(vlrSangria, out valor);
                if (saida.Retorno.Codigo == (int)ErrosEPSON.MensagemRetornoIF.SUCESSO)
                {
                    // Same "0"/"1" bracket of AguardarBitmapRZ as for the deposit, around the
                    // withdrawal call only.
                    Drivers.DarumaFramework.regAlterarValor_Daruma("ECF\\AguardarBitmapRZ", "0");
                    retorno = Drivers.DarumaFramework.iSangria_ECF_Daruma(valor, "");
                    TrataRetorno(retorno, out saida);
                    Drivers.DarumaFramework.regAlterarValor_Daruma("ECF\\AguardarBitmapRZ", "1");
                }
                // This check sits outside the validation branch, unlike in ImprimeSuprimento. A
                // failed ValidaValorTnf that left entries in Erros is therefore also replaced by
                // the device status. There is no rule here that turns running out of paper into
                // success.
                if (saida.Erros.Count > 0 && !(saida.Erros.Exists(e => e.Codigo == (int)ErrosEPSON.MensagemRetornoIF.ALIQUOTA_INEXISTENTE)))
                {
                    RetornoIF retST = RetornaStatus((int)ErrosEPSON.StatusDaruma.StatusPapelDoCupomFiscal);
                    if (retST.Retorno.Codigo != (int)ErrosEPSON.MensagemRetornoIF.ECF_FALTA_PAPEL)
                    {
                        saida = ECF.ConverteRetornoStatusEmRetornoPadrao(retST);
                    }
                    else
                    {
                        retST = RetornaStatus((int)ErrosEPSON.StatusDaruma.StatusMFAdicional);
                        if (retST.Retorno.Codigo != (int)ErrosEPSON.MensagemRetornoIF.ECF_TIPO_PAGAMENTO_INEXISTENTE)
                        {
                            saida = ECF.ConverteRetornoStatusEmRetornoPadrao(retST);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                saida.Retorno = RetornoIF.RetornaMensagem((int)ErrosEPSON.MensagemRetornoIF.ERRO_GRAVE_FALHA_DESCONHECIDA);
                saida.Erros.Add(RetornoIF.RetornaMensagem((int)ErrosEPSON.MensagemRetornoIF.ERRO_ACESSO_ECF, ex));
            }
            EstruturaPastas(false, Constantes.DARUMA);
            return saida;
        }

        #endregion

        #region "Reducao Z e GT"

        /// <summary><para>
        /// Implementa a busca dos dados referente a ultima RZ.
        /// </para>
        /// </summary>
        /// 
        /// <param name="cooi">
        /// int com o número COO em que foi emitida a RZ.
        /// </param>
        /// 
        /// <param name="mapaResumo">
        /// Objeto do tipo 'MapaResumoIF'.
        /// </param>
        /// 
        /// <returns>
        /// Objeto do tipo 'RetornoIF'.
        /// </returns>
        public RetornoIF GeraMapaResumo(int cooi, out MapaResumoIF mapaResumo)
        {
            // LeDadosUltimaRZ assigns mapaResumo through its out parameter, replacing the instance
            // created here.
            mapaResumo = new MapaResumoIF();
            RetornoIF saida = LeDadosUltimaRZ(cooi,out mapaResumo);
            return saida;
        }

        /// <summary><para>
        /// Implementa a Reducao Z.
        /// </para>
        /// </summary>
        /// 
        /// <param name="dataHora">
        /// DateTime com a data e hora da RZ.
        /// </param>
        /// 
        /// <param name="cooi">
        /// int = número do COO da RZ.
        /// </param>
        /// 
        /// <returns>
        /// Retorna a captura do status da emissão da Redução Z no formato de um objeto do tipo RetornoIF.
        /// </returns>
        public RetornoIF ImprimeReducaoZ(DateTime dataHora, out int cooi)
        {
            RetornoIF retORG = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(-1) };
            // cooi stays 0 when an exception is thrown before the COO is parsed.
            cooi = 0;
            EstruturaPastas(true, Constantes.DARUMA);
            try
            {
                string cooiRZ;
                // The COO is read before iReducaoZ_ECF_Daruma runs, so cooi is taken from the
                // state before the reduction. The RetornoIF from this read is overwritten by
                // TrataRetorno below and is never checked.
                retORG = RetornaInformacaoDaruma((int)ErrosEPSON.MemoriaTrabalhoDaruma.pfCooReinicioOperacaoAtualFd, out cooiRZ);
                cooi = cooiRZ.ToInt32();

                // This expects a dd/MM/yyyy short date pattern. Remove(6, 2) drops the first two
                // year digits and the slashes are then stripped, so dd/MM/yyyy becomes ddMMyy.
                // Under another culture's pattern these positions hold different characters.
                string data = dataHora.ToShortDateString().Remove(6, 2).Replace("/", "");
                // With an HH:mm short time pattern the result is HHmm. Like the date above, the
                // shape depends on the current culture.
                string hora = dataHora.ToShortTimeString().Replace(":", "");
                int retorno = Drivers.DarumaFramework.iReducaoZ_ECF_Daruma(data, hora);

                TrataRetorno(retorno, out retORG);
                if (retORG.Erros.Count > 0 && !(retORG.Erros.Exists(e => e.Codigo == (int)ErrosEPSON.MensagemRetornoIF.ALIQUOTA_INEXISTENTE)))
                {
                    // After a failed reduction, the cash-register status replaces the result
                    // unless that status is ECF_CAIXA_FECHADO.
                    RetornoIF retST = RetornaStatus((int)ErrosEPSON.StatusDaruma.StatusCaixaAberto);
                    if (retST.Retorno.Codigo != (int)ErrosEPSON.MensagemRetornoIF.ECF_CAIXA_FECHADO)
                    {
                        retORG = ECF.ConverteRetornoStatusEmRetornoPadrao(retST);
                    }
                }
            }
            catch (System.Exception ex)
            {
                retORG.Retorno = RetornoIF.RetornaMensagem((int)ErrosEPSON.MensagemRetornoIF.ERRO_GRAVE_FALHA_DESCONHECIDA);
                retORG.Erros.Add(RetornoIF.RetornaMensagem((int)ErrosEPSON.MensagemRetornoIF.ERRO_ACESSO_ECF, ex));
            }
            EstruturaPastas(false, Constantes.DARUMA);
            return retORG;
        }

        public RetornoIF ImprimeReducaoZ(DateTime dataHora, out MapaResumoIF mapaResumo)
        {
            // The summary is built only after a successful reduction, from the COO read just
            // before it. Otherwise mapaResumo stays a new, empty MapaResumoIF.
            int cooi = 0;
            mapaResumo = new MapaResumoIF();
            RetornoIF saida = ImprimeReducaoZ(dataHora, out cooi);
            if (saida.Retorno.Codigo == (int)ErrosEPSON.MensagemRetornoIF.SUCESSO)
            {
                saida = GeraMapaResumo(cooi, out mapaResumo);
            }
            return saida;
        }

        #endregion

        #region "Configuracao"

        /// <summary><para>
        /// Implementa a emissão do relatório de configurações.
        /// </para>
        /// </summary>
        /// 
        /// <returns>
        /// Objeto do tipo 'RetornoIF'.
        /// </returns>
        public RetornoIF ImprimeConfiguracaoIF()
        {
            int retorno = 0;
            RetornoIF saida = new RetornoIF();
            saida.Retorno = RetornoIF.RetornaMensagem(-1);
            EstruturaPastas(true, Constantes.DARUMA);
            try
            {
                retorno = Drivers.DarumaFramework.iRelatorioConfiguracao_ECF_Daruma();
                TrataRetorno(retorno, out saida);
                if (saida.Erros.Count > 0 && !(saida.Erros.Exists(e => e.Codigo == (int)ErrosEPSON.MensagemRetornoIF.ALIQUOTA_INEXISTENTE)))
                {
                    // The configuration report checks only the cash-register status after a
                    // failure. Its result is replaced unless that status is ECF_CAIXA_FECHADO.
                    RetornoIF retST = RetornaStatus((int)ErrosEPSON.StatusDaruma.StatusCaixaAberto);
                    if (retST.Retorno.Codigo != (int)ErrosEPSON.MensagemRetornoIF.ECF_CAIXA_FECHADO)
                    {
                        saida = ECF.ConverteRetornoStatusEmRetornoPadrao(retST);
                    }
                }
            }
            catch (System.Exception ex)
            {
                saida.Retorno = RetornoIF.RetornaMensagem((int)ErrosEPSON.MensagemRetornoIF.ERRO_GRAVE_FALHA_DESCONHECIDA);
                saida.Erros.Add(RetornoIF.RetornaMensagem((int)ErrosEPSON.MensagemRetornoIF.ERRO_ACESSO_ECF, ex));
            }
            EstruturaPastas(false, Constantes.DARUMA);
            return saida;
        }

        #endregion

        #region "Relatorio Gerencial"

        /// <summary><para>
        /// Implementa a Abertura do Relatório Gerencial.
        /// </para>
        /// </summary>
        /// 
        /// <returns>
        /// Objeto do tipo 'RetornoIF'.
        /// </returns>
        public RetornoIF AbreRGX()
        {
            RetornoIF saida = new RetornoIF();
            saida.Retorno = RetornoIF.RetornaMensagem(-1);
            EstruturaPastas(true, Constantes.DARUMA);
            int retorno = 0;
            try
            {
                retorno = Drivers.DarumaFramework.iRGAbrirPadrao_ECF_Daruma();

                TrataRetorno(retorno, out saida);
                if (saida.Erros.Count > 0 && !(saida.Erros.Exists(e => e.Codigo == (int)ErrosEPSON.MensagemRetornoIF.ALIQUOTA_INEXISTENTE)))
                {
                    RetornoIF retST = RetornaStatus((int)ErrosEPSON.StatusDaruma.StatusPapelDoCupomFiscal);
                    if (retST.Retorno.Codigo != (int)ErrosEPSON.MensagemRetornoIF.ECF_FALTA_PAPEL)
                    {
                        saida = ECF.ConverteRetornoStatusEmRetornoPadrao(retST);
                    }
                    else
                    {
                        retST = RetornaStatus((int)ErrosEPSON.StatusDaruma.StatusMFAdicional);
                        if (retST.Retorno.Codigo != (int)ErrosEPSON.MensagemRetornoIF.ECF_TIPO_PAGAMENTO_INEXISTENTE)
                        {
                            saida = ECF.ConverteRetornoStatusEmRetornoPadrao(retST);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                saida.Retorno = RetornoIF.RetornaMensagem((int)ErrosEPSON.MensagemRetornoIF.ERRO_GRAVE_FALHA_DESCONHECIDA);
                saida.Erros.Add(RetornoIF.RetornaMensagem((int)ErrosEPSON.MensagemRetornoIF.ERRO_ACESSO_ECF, ex));
            }
            EstruturaPastas(false, Constantes.DARUMA);
            return saida;
        }

        /// <summary><para>
        /// Implementa a Abertura do Relatório Gerencial.
        /// </para>
        /// </summary>
        /// 
        /// <param name="nomeRG">
        /// String com o nome do Relatório Gerencial. O Padrão é 'RELATORIO GERENCIAL'.
        /// </param>
        /// 
        /// <returns>
        /// Objeto do tipo 'RetornoIF'.
        /// </returns>
        public RetornoIF AbreRG(string nomeRG)
        {
            RetornoIF saida = new RetornoIF();
            saida.Retorno = RetornoIF.RetornaMensagem(-1);
            EstruturaPastas(true, Constantes.DARUMA);
            int retorno = 0;
            try
            {
                // The report name is cut to its first 15 characters before it is sent.
                nomeRG = StringFormatter.GetLeft(nomeRG, 15);
                retorno = Drivers.DarumaFramework.iRGAbrir_ECF_Daruma(nomeRG);

                TrataRetorno(retorno, out saida);
                if (saida.Erros.Count > 0 && !(saida.Erros.Exists(e => e.Codigo == (int)ErrosEPSON.MensagemRetornoIF.ALIQUOTA_INEXISTENTE)))
                {
                    RetornoIF retST = RetornaStatus((int)ErrosEPSON.StatusDaruma.StatusPapelDoCupomFiscal);
                    if (retST.Retorno.Codigo != (int)ErrosEPSON.MensagemRetornoIF.ECF_FALTA_PAPEL)
                    {
                        saida = ECF.ConverteRetornoStatusEmRetornoPadrao(retST);
                    }
                    else
                    {
                        retST = RetornaStatus((int)ErrosEPSON.StatusDaruma.StatusMFAdicional);
                        if (retST.Retorno.Codigo != (int)ErrosEPSON.MensagemRetornoIF.ECF_TIPO_PAGAMENTO_INEXISTENTE)
                        {
                            saida = ECF.ConverteRetornoStatusEmRetornoPadrao(retST);
                        }
                    }
                }
                // When opening a named report ends in ERRO_GRAVE_FALHA_DESCONHECIDA and the first
                // entry is FORMAS_PAGTO_NAO_CADASTRADAS, that entry is swapped for
                // ECF_REL_GERENCIANL_NAO_CONFIGURADO_CONSULTAR_RESPONSAVEL. The new entry is
                // appended, so it ends up last in Erros rather than first.
                if (saida.Retorno.Codigo == (int)ErrosEPSON.MensagemRetornoIF.ERRO_GRAVE_FALHA_DESCONHECIDA)
                {
                    if (saida.Erros[0].Codigo == (int)ErrosEPSON.MensagemRetornoIF.FORMAS_PAGTO_NAO_CADASTRADAS)
                    {
                        saida.Erros.RemoveRange(0, 1);
                        saida.Erros.Add(RetornoIF.RetornaMensagem((int)ErrosEPSON.MensagemRetornoIF.ECF_REL_GERENCIANL_NAO_CONFIGURADO_CONSULTAR_RESPONSAVEL));
                    }
                }
            }
            catch (System.Exception ex)
            {
                saida.Retorno = RetornoIF.RetornaMensagem((int)ErrosEPSON.MensagemRetornoIF.ERRO_GRAVE_FALHA_DESCONHECIDA);
                saida.Erros.Add(RetornoIF.RetornaMensagem((int)ErrosEPSON.MensagemRetornoIF.ERRO_ACESSO_ECF, ex));
            }
            EstruturaPastas(false, Constantes.DARUMA);
            return saida;
        }

        /// <summary><para>
        /// Implementa a impressão de textos não fiscais.
        /// </para>
        /// </summary>
        /// 
        /// <param name="texto">
        /// Matriz de strings com o(s) texto(s) não fiscal(is) a ser(em) impresso(s).
        /// </param>
        /// 
        /// <param name="impressaoRapida">
        /// Bool para habilitar/desabilitar a impressão rápida de RG.
        /// </param>
        /// 
        /// <returns>
        /// Objeto do tipo 'RetornoIF'.
        /// </returns>
        public RetornoIF ImprimeTextoRG(string[] texto, bool impressaoRapida)
        {
            RetornoIF saida = new RetornoIF();
            saida.Retorno = RetornoIF.RetornaMensagem(-1);
            EstruturaPastas(true, Constantes.DARUMA);
            int retorno = 0;
            try
            {
                // When texto is empty or holds only nulls, no driver call is made and saida keeps
                // the placeholder built from RetornaMensagem(-1).
                if (!impressaoRapida)
                {
                    for (int i = 0; i < texto.Length; i++)
                    {
                        if (texto[i] != null)
                        {
                            // Each non-null entry is one driver call; null entries are skipped and
                            // leave saida unchanged.
                            retorno = Drivers.DarumaFramework.iRGImprimirTexto_ECF_Daruma(texto[i]);
                            TrataRetorno(retorno, out saida);
                            if (saida.Erros.Count > 0 && !(saida.Erros.Exists(e => e.Codigo == (int)ErrosEPSON.MensagemRetornoIF.ALIQUOTA_INEXISTENTE)))
                            {
                                RetornoIF retST = RetornaStatus((int)ErrosEPSON.StatusDaruma.StatusPapelDoCupomFiscal);
                                if (retST.Retorno.Codigo != (int)ErrosEPSON.MensagemRetornoIF.ECF_FALTA_PAPEL)
                                {
                                    saida = ECF.ConverteRetornoStatusEmRetornoPadrao(retST);
                                }
                                else
                                {
                                    retST = RetornaStatus((int)ErrosEPSON.StatusDaruma.StatusMFAdicional);
                                    if (retST.Retorno.Codigo != (int)ErrosEPSON.MensagemRetornoIF.ECF_TIPO_PAGAMENTO_INEXISTENTE)
                                    {
                                        saida = ECF.ConverteRetornoStatusEmRetornoPadrao(retST);
                                    }
                                }
                            }
                            // Only ERRO_GRAVE_FALHA_DESCONHECIDA stops the loop. Other failures
                            // let the next entry be sent, and saida then holds the result of the
                            // last entry tried.
                            if (saida.Retorno.Codigo == (int)ErrosEPSON.MensagemRetornoIF.ERRO_GRAVE_FALHA_DESCONHECIDA)
                                break;
                        }
                    }
                }
                else
                {
                    string avancaLinha = Environment.NewLine;
                    string line = "";
                    for (int i = 0; i < texto.Length; i++)
                    {
                        if (texto[i] != null)
                        {
                            if (texto[i].ToString() != "")
                            {
                                // Accents are normalized only in fast mode; the line-by-line
                                // branch sends each entry as given.
                                string t = texto[i].NormalizeAccentedCharacters();
                                line = line + t + avancaLinha;
                            }
                        }
                        // Batches are sent when i is a multiple of 9, so the first batch holds
                        // only the entry at index 0 and later batches hold nine entries each. With
                        // 20 entries the driver gets index 0, then 1 to 9, then 10 to 18, and
                        // index 19 goes out in the send after the loop. Null or empty entries add
                        // no text but still count toward the index.
                        if ((i) % 9 == 0)
                        {
                            if (line != "")
                            {
                                // One driver call per batch; each entry in the batch ends with
                                // Environment.NewLine.
                                retorno = Drivers.DarumaFramework.iRGImprimirTexto_ECF_Daruma(line);
                                // The buffer is cleared before the result is checked. After the
                                // break below, the trailing send has nothing to print and entries
                                // not yet appended are never sent.
                                line = "";
                                TrataRetorno(retorno, out saida);
                                if (saida.Erros.Count > 0 && !(saida.Erros.Exists(e => e.Codigo == (int)ErrosEPSON.MensagemRetornoIF.ALIQUOTA_INEXISTENTE)))
                                {
                                    RetornoIF retST = RetornaStatus((int)ErrosEPSON.StatusDaruma.StatusPapelDoCupomFiscal);
                                    if (retST.Retorno.Codigo != (int)ErrosEPSON.MensagemRetornoIF.ECF_FALTA_PAPEL)
                                    {
                                        saida = ECF.ConverteRetornoStatusEmRetornoPadrao(retST);
                                    }
                                    else
                                    {
                                        retST = RetornaStatus((int)ErrosEPSON.StatusDaruma.StatusMFAdicional);
                                        if (retST.Retorno.Codigo != (int)ErrosEPSON.MensagemRetornoIF.ECF_TIPO_PAGAMENTO_INEXISTENTE)
                                        {
                                            saida = ECF.ConverteRetornoStatusEmRetornoPadrao(retST);
                                        }
                                    }
                                    // In fast mode any failure that survives the status checks
                                    // stops the loop. The line-by-line mode stops only on
                                    // ERRO_GRAVE_FALHA_DESCONHECIDA.
                                    break;
                                }
                            }
                        }
                    }
                    if (line != "")
                    {
                        retorno = Drivers.DarumaFramework.iRGImprimirTexto_ECF_Daruma(line);
                        TrataRetorno(retorno, out saida);
                        if (saida.Erros.Count > 0 && !(saida.Erros.Exists(e => e.Codigo == (int)ErrosEPSON.MensagemRetornoIF.ALIQUOTA_INEXISTENTE)))
                        {
                            RetornoIF retST = RetornaStatus((int)ErrosEPSON.StatusDaruma.StatusPapelDoCupomFiscal);
                            if (retST.Retorno.Codigo != (int)ErrosEPSON.MensagemRetornoIF.ECF_FALTA_PAPEL)
                            {
                                saida = ECF.ConverteRetornoStatusEmRetornoPadrao(retST);
                            }
                            else
                            {
                                retST = RetornaStatus((int)ErrosEPSON.StatusDaruma.StatusMFAdicional);
                                if (retST.Retorno.Codigo != (int)ErrosEPSON.MensagemRetornoIF.ECF_TIPO_PAGAMENTO_INEXISTENTE)
                                {
                                    saida = ECF.ConverteRetornoStatusEmRetornoPadrao(retST);
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                saida.Retorno = RetornoIF.RetornaMensagem((int)ErrosEPSON.MensagemRetornoIF.ERRO_GRAVE_FALHA_DESCONHECIDA);
                saida.Erros.Add(RetornoIF.RetornaMensagem((int)ErrosEPSON.MensagemRetornoIF.ERRO_ACESSO_ECF, ex));
            }
            EstruturaPastas(false, Constantes.DARUMA);
            return saida;
        }

        /// <summary><para>
        /// Implementa o fechamento do Relatório Gerencial.
        /// </para>
        /// </summary>
        /// 
        /// <returns>
        /// Objeto do tipo 'RetornoIF'.
        /// </returns>
        public RetornoIF EncerraRG()
        {
            RetornoIF saida = new RetornoIF();
            saida.Retorno = RetornoIF.RetornaMensagem(-1);
            EstruturaPastas(true, Constantes.DARUMA);
            int retorno = 0;
            try
            {
                retorno = Drivers.DarumaFramework.iRGFechar_ECF_Daruma();
                TrataRetorno(retorno, out saida);
                if (saida.Erros.Count > 0 && !(saida.Erros.Exists(e => e.Codigo == (int)ErrosEPSON.MensagemRetornoIF.ALIQUOTA_INEXISTENTE)))
                {
                    // Closing the report checks only the cash-register status, as the
                    // configuration report does.
                    RetornoIF retST = RetornaStatus((int)ErrosEPSON.StatusDaruma.StatusCaixaAberto);
                    if (retST.Retorno.Codigo != (int)ErrosEPSON.MensagemRetornoIF.ECF_CAIXA_FECHADO)
                    {
                        saida = ECF.ConverteRetornoStatusEmRetornoPadrao(retST);
                    }
                }
            }
            catch (System.Exception ex)
            {
                saida.Retorno = RetornoIF.RetornaMensagem((int)ErrosEPSON.MensagemRetornoIF.ERRO_GRAVE_FALHA_DESCONHECIDA);
                saida.Erros.Add(RetornoIF.RetornaMensagem((int)ErrosEPSON.MensagemRetornoIF.ERRO_ACESSO_ECF, ex));
            }
            EstruturaPastas(false, Constantes.DARUMA);
            return saida;
        }

        /// <summary><para>
        /// Implementa a Impressão do Relatório Gerencial.
        /// </para>
        /// </summary>
        /// 
        /// <param name="nomeRG">
        /// String com o nome do Relatório Gerencial. O Padrão é 'RELATORIO GERENCIAL'.
        /// </param>
        /// 
        /// <param name="texto">
        /// String[] com o(s) texto(s) do relatório gerencial.
        /// </param>
        /// 
        /// <returns>
        /// Objeto do tipo 'RetornoIF'.
        /// </returns>
        public RetornoIF ImprimeRG(string nomeRG, string[] texto)
        {
            RetornoIF saida = new RetornoIF();
            saida.Retorno = RetornoIF.RetornaMensagem(-1);
            try
            {
                // Each step runs only after the previous one returned SUCESSO, and the text is
                // always sent line by line. EncerraRG is not called here when opening or printing
                // failed. There is no EstruturaPastas pair here because each step has its own.
                saida = this.AbreRG(nomeRG);
                if (saida.Retorno.Codigo == (int)ErrosEPSON.MensagemRetornoIF.SUCESSO)
                {
                    saida = this.ImprimeTextoRG(texto, false);
                    if (saida.Retorno.Codigo == (int)ErrosEPSON.MensagemRetornoIF.SUCESSO)
                    {
                        saida = this.EncerraRG();
                    }
                }
            }
            catch (System.Exception ex)
            {
                saida.Retorno = RetornoIF.RetornaMensagem((int)ErrosEPSON.MensagemRetornoIF.ERRO_GRAVE_FALHA_DESCONHECIDA);
                saida.Erros.Add(RetornoIF.RetornaMensagem((int)ErrosEPSON.MensagemRetornoIF.ERRO_ACESSO_ECF, ex));
            }
            return saida;
        }

        /// <summary><para>
        /// Implementa a Impressão do Relatório Gerencial.
        /// </para>
        /// </summary>
        /// 
        /// <param name="texto">
        /// String[] com o(s) texto(s) do relatório gerencial.
        /// </param>
        /// 
        /// <param name="impressaoRapida">
        /// Bool para habilitar/desabilitar a impressão rápida de RG.
        /// </param>
        /// 
        /// <returns>
        /// Objeto do tipo 'RetornoIF'.
        /// </returns>
        public RetornoIF ImprimeRG(string[] texto, bool impressaoRapida)
        {
            RetornoIF saida = new RetornoIF();
            saida.Retorno = RetornoIF.RetornaMensagem(-1);
            try
            {
                // Same sequence as the named overload, but it opens the default report through
                // AbreRGX and passes impressaoRapida on to the text printing.
                saida = this.AbreRGX();
                if (saida.Retorno.Codigo == (int)ErrosEPSON.MensagemRetornoIF.SUCESSO)
                {
                    saida = this.ImprimeTextoRG(texto, impressaoRapida);
                    if (saida.Retorno.Codigo == (int)ErrosEPSON.MensagemRetornoIF.SUCESSO)
                    {
                        saida = this.EncerraRG();
                    }
                }
            }
            catch (System.Exception ex)
            {
                saida.Retorno = RetornoIF.RetornaMensagem((int)ErrosEPSON.MensagemRetornoIF.ERRO_GRAVE_FALHA_DESCONHECIDA);
                saida.Erros.Add(RetornoIF.RetornaMensagem((int)ErrosEPSON.MensagemRetornoIF.ERRO_ACESSO_ECF, ex));
            }
            return saida;
        }

        #endregion

        #region "Cupom fiscal"

        #region "Abertura"

        /// <summary><para>
        /// Implementa a leitura dos numeros CCF e COO.
        /// </para>
        /// </summary>
        /// 
        /// <param name="ccf">
        /// Int que será preenchido com o CCF que está sendo emitido.
        /// </param>
        /// 
        /// <param name="coo">
        /// Int que será preenchido com o COO que está sendo emitido.
        /// </param>
        /// 
        /// <returns>
        /// Objeto do tipo 'RetornoIF'.
        /// </returns>
        public RetornoIF RetornaCcfCoo(out int ccf, out int coo)
        {
            ccf = 0;
            coo = 0;
            EstruturaPastas(true, Constantes.DARUMA);
            int retorno = 0;
            RetornoIF saidaCcf = new RetornoIF();
            saidaCcf.Retorno = RetornoIF.RetornaMensagem(-1);
            try
            {
                // The driver writes into the string passed by ref, so the buffer is pre-sized to 6
                // spaces. ccf is parsed before TrataRetorno checks the call, so it takes whatever
                // the buffer holds even when the call failed.
                string resultado = new string(' ', 6);
                retorno = Drivers.DarumaFramework.rRetornarInformacao_ECF_Daruma("30", ref resultado);
                ccf = resultado.ToInt32();
                TrataRetorno(retorno, out saidaCcf);
                // The COO is read only when the CCF read succeeded; otherwise coo stays 0. The
                // second TrataRetorno replaces the first result.
                if (saidaCcf.Retorno.Codigo == (int)ErrosEPSON.MensagemRetornoIF.SUCESSO)
                {
                    string resultadoCOO = new string(' ', 6);
                    retorno = Drivers.DarumaFramework.rRetornarInformacao_ECF_Daruma("26", ref resultadoCOO);
                    coo = resultadoCOO.ToInt32();
                    TrataRetorno(retorno, out saidaCcf);
                }
            }
            catch (System.Exception ex)
            {
                saidaCcf.Retorno = RetornoIF.RetornaMensagem((int)ErrosEPSON.MensagemRetornoIF.ERRO_GRAVE_FALHA_DESCONHECIDA);
                saidaCcf.Erros.Add(RetornoIF.RetornaMensagem((int)ErrosEPSON.MensagemRetornoIF.ERRO_ACESSO_ECF, ex));
            }
            EstruturaPastas(false, Constantes.DARUMA);
            return saidaCcf;
        }

        /// <summary><para>
        /// Implementa a abertura do Cupom Fiscal.
        /// </para>
        /// </summary>
        /// 
        /// <param name="consumidor">
        /// Objeto do tipo CONSUMIDOR_IF com informações do destinatário.
        /// </param>
        /// 
        /// <param name="ccf">
        /// Int que será preenchido com o CCF que está sendo emitido.
        /// </param>
        /// 
        /// <param name="coo">
        /// Int que será preenchido com o COO que está sendo emitido.
        /// </param>
        /// 
        /// <returns>
        /// Retorna o resultado da solicitação ao ECF Daruma no formato de um objeto do tipo RetornoIF.
        /// </returns>
        public RetornoIF AbreCupomFiscal(ConsumidorIF consumidor, out int ccf, out int coo)
        {
            ccf = 0;
            coo = 0;
            EstruturaPastas(true, Constantes.DARUMA);
            int retorno = 0;
            RetornoIF saida = new RetornoIF();
            saida.Retorno = RetornoIF.RetornaMensagem(-1);
            try
            {
                if (consumidor != null)
                {
                    // The fields are cut to 30, 79 and 19 characters in place on the caller's
                    // ConsumidorIF, so the caller sees the shortened values afterwards. A null
                    // consumidor opens the receipt without customer data.
                    consumidor.RazaoSocial = StringFormatter.GetLeft(consumidor.RazaoSocial, 30);
                    consumidor.Endereco = StringFormatter.GetLeft(consumidor.Endereco, 79);
                    consumidor.CpfCnpj = StringFormatter.GetLeft(consumidor.CpfCnpj, 19);
                    retorno = Drivers.DarumaFramework.iCFAbrir_ECF_Daruma(consumidor.CpfCnpj, consumidor.RazaoSocial, consumidor.Endereco);
                }
                else
                {
                    retorno = Drivers.DarumaFramework.iCFAbrirPadrao_ECF_Daruma();
                }
                TrataRetorno(retorno, out saida);
                // CCF and COO are read only after a successful opening. The RetornoIF from
                // RetornaCcfCoo is discarded, so a failed read leaves ccf and coo at 0 while the
                // opening still reports success. RetornaCcfCoo runs its own EstruturaPastas pair
                // inside this method's pair.
                if (saida.Retorno.Codigo == (int)ErrosEPSON.MensagemRetornoIF.SUCESSO)
                {
                    RetornaCcfCoo(out ccf, out coo);
                }
                if (saida.Erros.Count > 0 && !(saida.Erros.Exists(e => e.Codigo == (int)ErrosEPSON.MensagemRetornoIF.ALIQUOTA_INEXISTENTE)))
                {
                    RetornoIF retST = RetornaStatus((int)ErrosEPSON.StatusDaruma.StatusPapelDoCupomFiscal);
                    if (retST.Retorno.Codigo != (int)ErrosEPSON.MensagemRetornoIF.ECF_FALTA_PAPEL)
                    {
                        saida = ECF.ConverteRetornoStatusEmRetornoPadrao(retST);
                    }
                    else
                    {
                        retST = RetornaStatus((int)ErrosEPSON.StatusDaruma.StatusMFAdicional);
                        if (retST.Retorno.Codigo != (int)ErrosEPSON.MensagemRetornoIF.ECF_TIPO_PAGAMENTO_INEXISTENTE)
                        {
                            saida = ECF.ConverteRetornoStatusEmRetornoPadrao(retST);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                saida.Retorno = RetornoIF.RetornaMensagem((int)ErrosEPSON.MensagemRetornoIF.ERRO_GRAVE_FALHA_DESCONHECIDA);
                saida.Erros.Add(RetornoIF.RetornaMensagem((int)ErrosEPSON.MensagemRetornoIF.ERRO_ACESSO_ECF, ex));
            }
            EstruturaPastas(false, Constantes.DARUMA);
            return saida;
        }

        /// <summary><para>
        /// Implementa a abertura do Cupom Fiscal.
        /// </para>
        /// </summary>
        /// 
        /// <param name="ccf">
        /// Int que será preenchido com o CCF que está sendo emitido.
        /// </param>
        /// 
        /// <param name="coo">
        /// Int que será preenchido com o COO que está sendo emitido.
        /// </param>
        /// 
        /// <returns>
        /// Retorna o resultado da solicitação ao ECF Daruma no formato de um objeto do tipo RetornoIF.
        /// </returns>
        public RetornoIF AbreCupomFiscal(out int ccf, out int coo)
        {
            RetornoIF saida = AbreCupomFiscal(null, out ccf, out coo);
            return saida;
        }

        #endregion

        #region "Venda"

        /// <summary><para>
        /// Implementa a solicitação de venda de item ao ECF Daruma.
        /// </para>
        /// </summary>
        /// 
        /// <param name="codigoItem">
        /// String com o código do item para venda.
        /// </param>
        /// 
        /// <param name="descricao">
        /// String com a descrição do item para venda.
        /// </param>
        /// 
        /// <param name="unidade">
        /// String com a unidade de medida do item para venda.
        /// </param>
        /// 
        /// <param name="aliquota">
        /// String com a alíquota do item para venda.
        /// </param>
        /// 
        /// <param name="qtde">
        /// Decimal com a quantidade do item para venda.
        /// </param>
        /// 
        /// <param name="vlrUnitario">
        /// Decimal com o valor unitário do item para venda.
        /// </param>
        /// 
        /// <param name="indicadorAcresDesc">
        /// Apresenta a definição da abreviatura do tipo de acréscimo ou desconto
        /// </param>
        /// 
        /// <param name="vlrAcresDesc">
        /// Decimal com o valor do acréscimo ou desconto do item.
        /// </param>
        /// 
        /// <returns>
        /// Retorna o resultado da solicitação ao ECF Daruma no formato de um objeto do tipo RetornoIF.
        /// </returns>
        public RetornoIF VendeItemCupomFiscal(string codigoItem, string descricao, string unidade, string aliquota, decimal qtde, decimal vlrUnitario, IAD_IF indicadorAcresDesc, decimal vlrAcresDesc)
        {
            RetornoIF retORG = new RetornoIF();
            retORG.Retorno = RetornoIF.RetornaMensagem(-1);
            int retorno = 0;
            EstruturaPastas(true, Constantes.DARUMA);
            try
            {
                // ValidaAliquota may rewrite aliquota by ref. The validations run in this order
                // because ValidaCodDescUnd takes the already formatted aliquota, quantity and
                // value.
                retORG = ValidaAliquota(ref aliquota);

                if (retORG.Retorno.Codigo == (int)ErrosEPSON.MensagemRetornoIF.SUCESSO)
                {
                    string qtd;
                    retORG = ValidaQtde(qtde, out qtd, this.configuracao);
                    if (retORG.Retorno.Codigo == (int)ErrosEPSON.MensagemRetornoIF.SUCESSO)
                    {
                        string vlrItem;
                        retORG = ValidaValorItem(vlrUnitario, out vlrItem, this.configuracao);
                        if (retORG.Retorno.Codigo == (int)ErrosEPSON.MensagemRetornoIF.SUCESSO)
                        {
                            retORG = ValidaCodDescUnd(ref codigoItem, ref descricao, ref unidade, aliquota, qtd, vlrItem, this.configuracao);
                            if (retORG.Retorno.Codigo == (int)ErrosEPSON.MensagemRetornoIF.SUCESSO)
                            {
                                // A zero amount selects the plain sale, and indicadorAcresDesc is
                                // then ignored. Any other amount, negative ones included, takes
                                // the discount or surcharge path.
                                if (vlrAcresDesc == decimal.Zero)
                                {
                                    retorno = Drivers.DarumaFramework.iCFVenderSemDesc_ECF_Daruma(aliquota, qtd, vlrItem, codigoItem, unidade, descricao);
                                    TrataRetorno(retorno, out retORG);
                                    if (retORG.Erros.Count > 0 && !(retORG.Erros.Exists(e => e.Codigo == (int)ErrosEPSON.MensagemRetornoIF.ALIQUOTA_INEXISTENTE)))
                                    {
                                        // After a failed sale, the cash-register status replaces
                                        // the result unless it is ECF_CAIXA_FECHADO. In that case
                                        // the receipt status replaces it, unless it is
                                        // ECF_ESPERANDO_FORMA_PGTO.
                                        RetornoIF retST = RetornaStatus((int)ErrosEPSON.StatusDaruma.StatusCaixaAberto);
                                        if (retST.Retorno.Codigo != (int)ErrosEPSON.MensagemRetornoIF.ECF_CAIXA_FECHADO)
                                        {
                                            retORG = ECF.ConverteRetornoStatusEmRetornoPadrao(retST);
                                        }
                                        else
                                        {
                                            retST = RetornaStatusCupomFiscal();
                                            if (retST.Retorno.Codigo != (int)ErrosEPSON.MensagemRetornoIF.ECF_ESPERANDO_FORMA_PGTO)
                                            {
                                                retORG = ECF.ConverteRetornoStatusEmRetornoPadrao(retST);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    string descricaoDeAcresDesc = RetornaSimboloDescAcres(indicadorAcresDesc);
                                    // The IAT index is the symbol without its first character.
                                    // Remove(0, 1) throws on an empty symbol, which ends in the
                                    // catch block.
                                    string indiceIAT = descricaoDeAcresDesc.Remove(0, 1);
                                    string total;
                                    retORG = ValidaDescAcres(vlrAcresDesc, descricaoDeAcresDesc, out total);
                                    if (retORG.Retorno.Codigo == (int)ErrosEPSON.MensagemRetornoIF.SUCESSO)
                                    {
                                        // The discount or surcharge is checked against the unit
                                        // value and quantity, using the configured IAT and the
                                        // configured number of value decimals.
                                        retORG = ValidaAcresDescItem(vlrAcresDesc, vlrUnitario, qtde, indiceIAT, this.configuracao.Iat, configuracao.NumDecVlr);
                                        if (retORG.Retorno.Codigo == (int)ErrosEPSON.MensagemRetornoIF.SUCESSO)
                                        {
                                            retorno = Drivers.DarumaFramework.iCFVender_ECF_Daruma(aliquota, qtd, vlrItem, descricaoDeAcresDesc, total, codigoItem, unidade, descricao);
                                            TrataRetorno(retorno, out retORG);
                                            if (retORG.Erros.Count > 0 && !(retORG.Erros.Exists(e => e.Codigo == (int)ErrosEPSON.MensagemRetornoIF.ALIQUOTA_INEXISTENTE)))
                                            {
                                                RetornoIF retST = RetornaStatus((int)ErrosEPSON.StatusDaruma.StatusCaixaAberto);
                                                if (retST.Retorno.Codigo != (int)ErrosEPSON.MensagemRetornoIF.ECF_CAIXA_FECHADO)
                                                {
                                                    retORG = ECF.ConverteRetornoStatusEmRetornoPadrao(retST);
                                                }
                                                else
                                                {
                                                    retST = RetornaStatusCupomFiscal();
                                                    if (retST.Retorno.Codigo != (int)ErrosEPSON.MensagemRetornoIF.ECF_ESPERANDO_FORMA_PGTO)
                                                    {
                                                        retORG = ECF.ConverteRetornoStatusEmRetornoPadrao(retST);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                retORG.Retorno = RetornoIF.RetornaMensagem((int)ErrosEPSON.MensagemRetornoIF.ERRO_GRAVE_FALHA_DESCONHECIDA);
                retORG.Erros.Add(RetornoIF.RetornaMensagem((int)ErrosEPSON.MensagemRetornoIF.ERRO_ACESSO_ECF, ex));
            }
            EstruturaPastas(false, Constantes.DARUMA);
            return retORG;
        }

        /// <summary><para>
        /// Implementa a solicitação de venda de item ao ECF Daruma.
        /// </para>
        /// </summary>
        /// 
        /// <param name="codigoItem">
        /// String com o código do item para venda.
        /// </param>
        /// 
        /// <param name="descricao">
        /// String com a descrição do item para venda.
        /// </param>
        /// 
        /// <param name="unidade">
        /// String com a unidade de medida do item para venda.
        /// </param>
        /// 
        /// <param name="aliquota">
        /// String com a alíquota do item para venda.
        /// </param>
        /// 
        /// <param name="qtde">
        /// Decimal com a quantidade do item para venda.
        /// </param>
        /// 
        /// <param name="vlrUnitario">
        /// Decimal com o valor unitário do item para venda.
        /// </param>
        /// 
        /// <returns>
        /// Retorna o resultado da solicitação ao ECF Daruma no formato de um objeto do tipo RetornoIF.
        /// </returns>
        public RetornoIF VendeItemCupomFiscal(string codigoItem, string descricao, string unidade, string aliquota, decimal qtde, decimal vlrUnitario)
        {
            // Passing enum value 0 and a zero amount always takes the plain sale path.
            RetornoIF saida = VendeItemCupomFiscal(codigoItem, descricao, unidade, aliquota, qtde, vlrUnitario, 0, decimal.Zero);
            return saida;
        }

        #endregion

        #region "Imprime subtotal"

        /// <summary><para>
        /// Implementa a solicitação de leitura do Valor do Subtotal do Cupom Fiscal.
        /// </para>
        /// </summary>
        /// 
        /// <param name="vlrSubTotal">
        /// Decimal passado por referência, que será preenchido com o subtotal do documento.
        /// </param>
        /// 
        /// <returns>
        /// Retorna o resultado da solicitação ao ECF Daruma no formato de um objeto do tipo RetornoIF.
        /// </returns>
        /// <summary>
        /// The coupon's running total is what LeVlrSubTotalCupomFiscal reads.
        /// </summary>
        public RetornoIF LeVlrTotalCupomFiscal(out decimal vlrTotal)
        {
            return LeVlrSubTotalCupomFiscal(out vlrTotal);
        }

        /// <summary>
        /// The vendor library gives no value of the last item sold.
        /// </summary>
        public RetornoIF LeVlrTotalUltimoItemCupomFiscal(out decimal vlrTotal)
        {
            vlrTotal = 0.00M;
            RetornoIF retorno = new RetornoIF();
            retorno.Retorno = RetornoIF.RetornaMensagem(0);
            retorno.Erros.Add(RetornoIF.RetornaMensagem(54));
            return retorno;
        }

        public RetornoIF LeVlrSubTotalCupomFiscal(out decimal vlrSubTotal)
        {
            RetornoIF retORG = new RetornoIF();
            retORG.Retorno = RetornoIF.RetornaMensagem(-1);
            int retorno = 0;
            vlrSubTotal = default(decimal);
            try
            {
                EstruturaPastas(true, Constantes.DARUMA);
                // The driver fills a 12-space buffer by ref. vlrSubTotal stays 0 unless the call
                // succeeds.
                string valor = new string(' ', 12);
                retorno = Drivers.DarumaFramework.rCFSubTotal_ECF_Daruma(ref valor);
                TrataRetorno(retorno, out retORG);
                if (retORG.Retorno.Codigo == (int)ErrosEPSON.MensagemRetornoIF.SUCESSO)
                {
                    vlrSubTotal = FormataDecimal(valor);
                }
                if (retORG.Erros.Count > 0 && !(retORG.Erros.Exists(e => e.Codigo == (int)ErrosEPSON.MensagemRetornoIF.ALIQUOTA_INEXISTENTE)))
                {
                    // After a failed read, the receipt status replaces the result unless it is
                    // ECF_NAO_EM_CUPOM_FISCAL.
                    RetornoIF retST = RetornaStatus((int)ErrosEPSON.StatusDaruma.StatusCupomFiscal);
                    if (retST.Retorno.Codigo != (int)ErrosEPSON.MensagemRetornoIF.ECF_NAO_EM_CUPOM_FISCAL)
                    {
                        retORG = ECF.ConverteRetornoStatusEmRetornoPadrao(retST);
                    }
                }
            }
            catch (System.Exception ex)
            {
                retORG.Retorno = RetornoIF.RetornaMensagem((int)ErrosEPSON.MensagemRetornoIF.ERRO_GRAVE_FALHA_DESCONHECIDA);
                retORG.Erros.Add(RetornoIF.RetornaMensagem((int)ErrosEPSON.MensagemRetornoIF.ERRO_ACESSO_ECF, ex));
            }
            EstruturaPastas(false, Constantes.DARUMA);
            return retORG;
        }

        /// <summary><para>
        /// Implementa a solicitação de leitura do Saldo a Pagar do Cupom Fiscal.
        /// </para>
        /// </summary>
        /// 
        /// <param name="vlrSaldoPagar">
        /// Decimal passado por referência, que será preenchido com o saldo a pagar do documento.
        /// </param>
        /// 
        /// <returns>
        /// Retorna o resultado da solicitação ao ECF Daruma no formato de um objeto do tipo RetornoIF.
        /// </returns>
        public RetornoIF LeVlrSaldoPagarCupomFiscal(out decimal vlrSaldoPagar)
        {
            RetornoIF retORG = new RetornoIF();
            retORG.Retorno = RetornoIF.RetornaMensagem(-1);
            int retorno = 0;
            vlrSaldoPagar = default(decimal);
            try
            {
                EstruturaPastas(true, Constantes.DARUMA);
                // The driver fills a 12-space buffer by ref. vlrSaldoPagar stays 0 unless the call
                // succeeds.
                string valor = new string(' ', 12);
                retorno = Drivers.DarumaFramework.rCFSaldoAPagar_ECF_Daruma(ref valor);
                TrataRetorno(retorno, out retORG);
                if (retORG.Retorno.Codigo == (int)ErrosEPSON.MensagemRetornoIF.SUCESSO)
                {
                    vlrSaldoPagar = FormataDecimal(valor);
                }
                if (retORG.Erros.Count > 0 && !(retORG.Erros.Exists(e => e.Codigo == (int)ErrosEPSON.MensagemRetornoIF.ALIQUOTA_INEXISTENTE)))
                {
                    RetornoIF retST = RetornaStatus(31);
                    if (retST.Retorno.Codigo != 267)
                    {
                        retORG = ECF.ConverteRetornoStatusEmRetornoPadrao(retST);
                    }
                }
            }
            catch (System.Exception ex)
            {
                retORG.Retorno = RetornoIF.RetornaMensagem((int)ErrosEPSON.MensagemRetornoIF.ERRO_GRAVE_FALHA_DESCONHECIDA);
                retORG.Erros.Add(RetornoIF.RetornaMensagem((int)ErrosEPSON.MensagemRetornoIF.ERRO_ACESSO_ECF, ex));
            }
            EstruturaPastas(false, Constantes.DARUMA);
            return retORG;
        }

        /// <summary><para>
        /// Implementa a leitura do Troco do Cupom Fiscal.
        /// </para>
        /// </summary>
        /// 
        /// <param name="vlrTroco">
        /// Decimal passado por referência, que será preenchido com o valor do troco do Cupom Fiscal.
        /// </param>
        /// 
        /// <returns>
        /// Retorna o resultado da solicitação ao ECF Daruma no formato de um objeto do tipo RetornoIF.
        /// </returns>
        public RetornoIF LeVlrTrocoCupomFiscal(out decimal vlrTroco)
        {
            RetornoIF retORG = new RetornoIF();
            retORG.Retorno = RetornoIF.RetornaMensagem(-1);
            int retorno = 0;
            vlrTroco = default(decimal);
            try
            {
                EstruturaPastas(true, Constantes.DARUMA);
                // Index "63" is read into an 11-space buffer. vlrTroco stays 0 when the read
                // fails.
                string comando = "63";
                string trc = new string(' ', 11);
                retorno = Drivers.DarumaFramework.rRetornarInformacao_ECF_Daruma(comando, ref trc);
                TrataRetorno(retorno, out retORG);
                if (retORG.Retorno.Codigo == (int)ErrosEPSON.MensagemRetornoIF.SUCESSO)
                {
                    vlrTroco = FormataDecimal(trc);
                }
                if (retORG.Erros.Count > 0 && !(retORG.Erros.Exists(e => e.Codigo == (int)ErrosEPSON.MensagemRetornoIF.ALIQUOTA_INEXISTENTE)))
                {
                    RetornoIF retST = RetornaStatus(31);
                    if (retST.Retorno.Codigo != 267)
                    {
                        retORG = ECF.ConverteRetornoStatusEmRetornoPadrao(retST);
                    }
                }
            }
            catch (System.Exception ex)
            {
                retORG.Retorno = RetornoIF.RetornaMensagem((int)ErrosEPSON.MensagemRetornoIF.ERRO_GRAVE_FALHA_DESCONHECIDA);
                retORG.Erros.Add(RetornoIF.RetornaMensagem((int)ErrosEPSON.MensagemRetornoIF.ERRO_ACESSO_ECF, ex));
            }
            EstruturaPastas(false, Constantes.DARUMA);
            return retORG;
        }

        /// <summary><para>
        /// Implementa a leitura do número do último item (N° de sequencia) do Cupom Fiscal.
        /// </para>
        /// </summary>
        /// 
        /// <param name="numItem">
        /// int passado por referência, que será preenchido com o número do último item.
        /// </param>
        /// 
        /// <returns>
        /// Retorna o resultado da solicitação ao ECF Daruma no formato de um objeto do tipo RetornoIF.
        /// </returns>
        public RetornoIF LeNumUltimoItemCupomFiscal(out int numItem)
        {
            RetornoIF retORG = new RetornoIF();
            retORG.Retorno = RetornoIF.RetornaMensagem(-1);
            int retorno = 0;
            numItem = 0;
            try
            {
                EstruturaPastas(true, Constantes.DARUMA);
                // The driver fills a 3-space buffer by ref. numItem stays 0 unless the read
                // succeeds.
                string numerador = new string(' ', 3);
                retorno = Drivers.DarumaFramework.rRetornarInformacao_ECF_Daruma("58", ref numerador);
                TrataRetorno(retorno, out retORG);
                if (retORG.Retorno.Codigo == (int)ErrosEPSON.MensagemRetornoIF.SUCESSO)
                {
                    numItem = numerador.ToInt32();
                }
                if (retORG.Erros.Count > 0 && !(retORG.Erros.Exists(e => e.Codigo == (int)ErrosEPSON.MensagemRetornoIF.ALIQUOTA_INEXISTENTE)))
                {
                    // When the probe does not report ECF_NAO_EM_CUPOM_FISCAL, its status replaces
                    // the result. When it does, the receipt status replaces the result only if it
                    // is INICIADO_CUPOM_FISCAL_SEM_ITENS; any other receipt status keeps the
                    // driver's result.
                    RetornoIF retST = RetornaStatus((int)ErrosEPSON.StatusDaruma.StatusCupomFiscal);
                    if (retST.Retorno.Codigo != (int)ErrosEPSON.MensagemRetornoIF.ECF_NAO_EM_CUPOM_FISCAL)
                    {
                        retORG = ECF.ConverteRetornoStatusEmRetornoPadrao(retST);
                    }
                    else
                    {
                        retST = RetornaStatusCupomFiscal();
                        if (retST.Retorno.Codigo == (int)ErrosEPSON.MensagemRetornoIF.INICIADO_CUPOM_FISCAL_SEM_ITENS)
                        {
                            retORG = ECF.ConverteRetornoStatusEmRetornoPadrao(retST);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                retORG.Retorno = RetornoIF.RetornaMensagem((int)ErrosEPSON.MensagemRetornoIF.ERRO_GRAVE_FALHA_DESCONHECIDA);
                retORG.Erros.Add(RetornoIF.RetornaMensagem((int)ErrosEPSON.MensagemRetornoIF.ERRO_ACESSO_ECF, ex));
            }
            EstruturaPastas(false, Constantes.DARUMA);
            return retORG;
        }

        #endregion

        #endregion

        #endregion
    }
}
