/*
 * Drives a Bematech fiscal printer through the BemaFi library wrapper. It covers fiscal-memory
 * readouts, cash supply and withdrawal, Z reduction with its summary, managerial reports, the
 * fiscal coupon from opening to closing, and opening a non-fiscal receipt. Most methods first
 * check paper status, then run validation helpers that also format values as strings, then make
 * one library call and turn its raw integer into a RetornoIF through TrataRetorno. Retorno code 1
 * counts as success, and each later step is gated on it; exceptions become code 0 with error 2.
 * The composite methods chain open, print and close and stop at the first result other than 1, but
 * separate public calls are not ordered by this class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Draberix.Automacao.ECF;
using Draberix.Automacao.ECF.Bematech;
using Draberix.Framework.Core;
using Draberix.Framework.IO;

namespace Draberix.Automacao.ECF.Bematech
{
    public partial class BemaECF : ECF, IECF
    {
        // ******************************************************************************** // 

        #region ImprimeLeituraMemoriaFiscal(...)

        /// <summary>
        /// Realiza a impressão da leitura da memória fiscal com detalhamento através de um período de data
        /// </summary>
        /// <param name="dataInicial">Data Inicial</param>
        /// <param name="dataFinal">Data Final</param>
        /// <param name="tipoLeitura">Tipo da leitura (Simplificada ou Completa)</param>
        /// <returns>RetornoIF</returns>
        public RetornoIF ImprimeLeituraMemoriaFiscal(DateTime dataInicial, DateTime dataFinal, LMF_IF tipoLeitura)
        {
            // retornoBematech holds the raw integer from the BemaFi call. TrataRetorno turns it
            // into a RetornoIF whose Retorno.Codigo is 1 when the step succeeded.
            Int32 retornoBematech = 0;
            RetornoIF retOper = new RetornoIF();
            // Code -1 is only a starting value. The paper-status result, a validation failure, the
            // library outcome or the catch block replaces it before return.
            retOper.Retorno = RetornoIF.RetornaMensagem(-1);

            try
            {
                // The paper-status query comes first. When it answers with code 262, the printer
                // command is skipped and that status is turned into the standard return shape by
                // ConverteRetornoStatusEmRetornoPadrao. The same gate opens most printing methods
                // in this file.
                retOper = RetornaStatusPapelPresente();
                if (retOper.Retorno.Codigo != 262)
                {
                    // Only the date parts are compared. A final date earlier than the initial one
                    // gives a negative day count and fails with error 321 without contacting the
                    // printer. Equal dates give 0 and are accepted as a one-day range.
                    int dias = (dataFinal.Date - dataInicial.Date).Days;
                    if (dias >= 0)
                    {
                        // Dates are sent without separators, so under a dd/MM/yyyy short-date
                        // culture the string becomes ddMMyyyy. The result depends on the current
                        // culture's short-date pattern.
                        String datIni = dataInicial.ToShortDateString().Replace("/", "");
                        String datFim = dataFinal.ToShortDateString().Replace("/", "");
                        String tipRel = "";

                        // COMPLETA maps to "s" and every other LMF_IF value maps to "c". The CRZ
                        // overload below uses the same mapping.
                        if (tipoLeitura == LMF_IF.COMPLETA) { tipRel = "s"; }
                        else { tipRel = "c"; }

                        TrataRetorno(retornoBematech, out retOper);
                        if (retOper.Retorno.Codigo == 1)
                        {
                            // The readout by date range uses the MFD variant of the call, and its
                            // outcome replaces retOper.
                            retornoBematech = BemaFi.Bematech_FI_LeituraMemoriaFiscalDataMFD(datIni, datFim, tipRel);
                            TrataRetorno(retornoBematech, out retOper);
                        }
                    }
                    else
                    {
                        // An inverted range is reported as Retorno code 0 with error 321 appended
                        // to Erros. The CRZ overload reports an inverted counter range the same
                        // way.
                        retOper.Retorno = RetornoIF.RetornaMensagem(0);
                        retOper.Erros.Add(RetornoIF.RetornaMensagem(321));
                    }
                }
                else
                {
                    retOper = ConverteRetornoStatusEmRetornoPadrao(retOper);
                }
            }
            catch (Exception es)
            {
                // Any exception becomes Retorno code 0 plus error 2 carrying the exception, so
                // callers receive a RetornoIF instead of a throw. Every method in this file ends
                // with the same handler.
                retOper.Retorno = RetornoIF.RetornaMensagem(0);
                retOper.Erros.Add(RetornoIF.RetornaMensagem(2, es));
            }

            return retOper;
        }

        #endregion

        // ******************************************************************************** // 

        #region ImprimeLeituraMemoriaFiscal(...)

        /// <summary>
        /// Realiza a impressão da leitura da memória fiscal com detalhamento através de um intervalo de CRZ
        /// </summary>
        /// <param name="crzInicial">Crz Inicial</param>
        /// <param name="crzFinal">Crz Final</param>
        /// <param name="tipoLeitura">Tipo da leitura (Simplificada ou Completa)</param>
        /// <returns>RetornoIF</returns>
        public RetornoIF ImprimeLeituraMemoriaFiscal(int crzInicial, int crzFinal, LMF_IF tipoLeitura)
        {
            // The CRZ overload sets the starting code inline and, unlike the date overload, runs
            // no paper-status check before the library call.
            RetornoIF retOper = new RetornoIF() { Retorno = RetornoIF.RetornaMensagem(-1) };

            try
            {
                String crzIni, crzFim;
                // ValidarContadorReducaoZ returns the string forms of both counters. Those strings
                // are both compared below and sent to the library.
                ValidarContadorReducaoZ(crzInicial, crzFinal, out crzIni, out crzFim);

                // The comparison uses the validated strings converted back with ToInt16. If they
                // convert to 10 and 5, the range is inverted and fails with error 321. Equal
                // values pass and read a single reduction.
                if (crzFim.ToInt16() >= crzIni.ToInt16())
                {
                    Int32 retornoBematech;
                    String tipRel = "";

                    if (tipoLeitura == LMF_IF.COMPLETA)
                    {
                        tipRel = "s";
                    }
                    else
                    {
                        tipRel = "c";
                    }

                    retOper.Retorno = RetornoIF.RetornaMensagem(1);
                    if (retOper.Retorno.Codigo == 1)
                    {
                        // The reduction-counter range and the readout type are sent as strings to
                        // the MFD readout call.
                        retornoBematech = BemaFi.Bematech_FI_LeituraMemoriaFiscalReducaoMFD(crzIni, crzFim, tipRel);
                        TrataRetorno(retornoBematech, out retOper);
                    }
                }
                else
                {
                    retOper.Retorno = RetornoIF.RetornaMensagem(0);
                    retOper.Erros.Add(RetornoIF.RetornaMensagem(321));
                }
            }
            catch (Exception es)
            {
                retOper.Retorno = RetornoIF.RetornaMensagem(0);
                retOper.Erros.Add(RetornoIF.RetornaMensagem(2, es));
            }

            return retOper;
        }

        #endregion

        // ******************************************************************************** // 

        #region ImprimeSuprimento(...)

        /// <summary>
        /// Efetua uma emissão de suprimento do ECF
        /// </summary>
        /// <param name="vlrSuprimento">Valor do suprimento</param>
        /// <param name="idxFpgto">Índice da Forma de Pagto do suprimento</param>
        /// <returns>Retorna o Status do Serviço e Mensagem se Ocorreu Alguma Exceção</returns>
        public RetornoIF ImprimeSuprimento(Decimal vlrSuprimento, int idxFpgto)
        {
            // A supply operation checks paper, then the amount, then the payment method, and only
            // then prints. The first step that does not return code 1 stops the chain and is
            // returned.
            Int32 retornoBematech = 0;
            RetornoIF retOper = new RetornoIF();
            retOper.Retorno = RetornoIF.RetornaMensagem(-1);

            try
            {
                retOper = RetornaStatusPapelPresente();
                if (retOper.Retorno.Codigo != 262)
                {
                    retOper = new RetornoIF();
                    String totSuprimento;
                    // ValidaValorTnf both checks the amount and produces, in totSuprimento, the
                    // string sent to the library. Its RetornoIF replaces the fresh one created
                    // just above.
                    retOper = ValidaValorTnf(vlrSuprimento, out totSuprimento);
                    if (retOper.Retorno.Codigo == 1)
                    {
                        String desFmPgto = null;
                        // The payment-method index goes to ValidaFPGTO as given, with no shift.
                        // EfetuaPagamentoCupomFiscal, by contrast, decrements positive indexes
                        // first. desFmPgto receives the description used by the library call.
                        retOper = ValidaFPGTO(idxFpgto, out desFmPgto);
                        if (retOper.Retorno.Codigo == 1)
                        {
                            // The payment description is cut to its first 16 characters before it
                            // is passed to Bematech_FI_Suprimento.
                            desFmPgto = desFmPgto.GetLeft(16);
                            retornoBematech = BemaFi.Bematech_FI_Suprimento(totSuprimento, desFmPgto);
                            TrataRetorno(retornoBematech, out retOper);
                        }
                    }
                }
                else
                {
                    retOper = ConverteRetornoStatusEmRetornoPadrao(retOper);
                }
            }
            catch (Exception es)
            {
                retOper.Retorno = RetornoIF.RetornaMensagem(0);
                retOper.Erros.Add(RetornoIF.RetornaMensagem(2, es));
            }

            return retOper;
        }

        #endregion

        // ******************************************************************************** // 

        #region ImprimeSangria(...)

        /// <summary>
        /// Imprime Sangria
        /// </summary>
        /// <param name="vlrSangria">Valor da Sangria</param>
        /// <returns>Retorna o Status do Serviço e Mensagem se Ocorreu Alguma Exceção</returns>
        public RetornoIF ImprimeSangria(Decimal vlrSangria)
        {
            Int32 retornoBematech = 0;

            RetornoIF retOper = new RetornoIF();
            retOper.Retorno = RetornoIF.RetornaMensagem(-1);

            try
            {
                retOper = RetornaStatusPapelPresente();
                if (retOper.Retorno.Codigo != 262)
                {
                    retOper = new RetornoIF();
                    String totSangria;
                    // Withdrawal uses the same amount validation as supply but has no payment
                    // method. Only the formatted amount goes to Bematech_FI_Sangria.
                    retOper = ValidaValorTnf(vlrSangria, out totSangria);
                    if (retOper.Retorno.Codigo == 1)
                    {
                        retornoBematech = BemaFi.Bematech_FI_Sangria(totSangria);
                        TrataRetorno(retornoBematech, out retOper);
                    }
                }
                else
                {
                    retOper = ConverteRetornoStatusEmRetornoPadrao(retOper);
                }

            }
            catch (Exception es)
            {
                retOper.Retorno = RetornoIF.RetornaMensagem(0);
                retOper.Erros.Add(RetornoIF.RetornaMensagem(2, es));
            }
            return retOper;
        }

        #endregion

        // ******************************************************************************** // 

        #region ImprimeReducaoZ(...)


        /// <summary>
        /// Imprime a Redução-Z e retorna o Cooi(contador de ordem de operação da impressora)
        /// </summary>
        /// <param name="dataHora">Data/Hora Impressora</param>
        /// <param name="cooi">Cooi(contador de ordem de operação da impressora)</param>
        /// <returns>RetornoIF</returns>
        public RetornoIF ImprimeReducaoZ(DateTime dataHora, out int cooi)
        {
            RetornoIF retOper = new RetornoIF() { Retorno = RetornoIF.RetornaMensagem(-1) };
            // cooi is an out parameter, so it is assigned up front. It stays 0 on any path that
            // fails before the counter buffer is read.
            cooi = 0;
            try
            {
                retOper = RetornaStatusPapelPresente();
                if (retOper.Retorno.Codigo != 262)
                {
					Int32 retornoBematech;
                    // Two buffers with capacity 6 are filled by Bematech_FI_InicioFimCOOsMFD. Only
                    // coof is used afterwards.
                    StringBuilder coof = new StringBuilder(6);
					StringBuilder cood = new StringBuilder(6);
					retornoBematech = BemaFi.Bematech_FI_InicioFimCOOsMFD(coof, cood);
					TrataRetorno(retornoBematech, out retOper);

					if (retOper.Retorno.Codigo == 1)
					{
						// cooi is read from coof before the Z reduction is issued. The
						// MapaResumoIF overload later hands it to GeraMapaResumo.
						cooi = coof.ToString().ToInt32();
						// Date and time strings come from culture-dependent formats. Remove(6, 2)
						// turns a dd/MM/yyyy short date into dd/MM/yy. Removing the first 11
						// characters of a "dd/MM/yyyy HH:mm:ss" rendering leaves HH:mm:ss, which
						// becomes HHmmss once the colons are dropped.
						String data = dataHora.ToShortDateString().Remove(6, 2);
						String hora = dataHora.ToString().Remove(0, 11).Replace(":", "");

						// Only the result of this Z reduction call decides the returned code. The
						// counter read above only has to succeed for this call to run.
						retornoBematech = BemaFi.Bematech_FI_ReducaoZ(data, hora);
						TrataRetorno(retornoBematech, out retOper);
                    }
                }
                else
                {
                    // The converter is called here through the ECF type name; the other methods
                    // call the same helper unqualified.
                    retOper = ECF.ConverteRetornoStatusEmRetornoPadrao(retOper);
                }
            }
            catch (Exception es)
            {
                retOper.Retorno = RetornoIF.RetornaMensagem(0);
                retOper.Erros.Add(RetornoIF.RetornaMensagem(2, es));
            }
            return retOper;
        }

        /// <summary>
        /// Gera um objeto com o Resumo da última Redução-Z
        /// </summary>
        /// <param name="cooi">Cooi emitido na última Redução-Z</param>
        /// <param name="mapaResumo">Objeto de retorno com informações sobre o Mapa Resumo</param>
        public RetornoIF GeraMapaResumo(int cooi, out MapaResumoIF mapaResumo)
        {
            // The out parameter is assigned so the method compiles. LeDadosUltimaRZ must assign
            // its own out argument, so this instance is always replaced.
            mapaResumo = new MapaResumoIF();

            // The summary is built from the data of the last Z reduction, located by the cooi
            // passed in.
            RetornoIF retOper = LeDadosUltimaRZ(cooi, out mapaResumo);

            return retOper;
        }

        /// <summary>
        /// Imprime a Redução-Z e gera o Mapa Resumo do dia
        /// </summary>
        /// <param name="dataHora">Data/Hora Impressora</param>
        /// <param name="mapaResumo">Mapa Resumo do dia</param>
        public RetornoIF ImprimeReducaoZ(DateTime dataHora, out MapaResumoIF mapaResumo)
        {
            // The cooi and mapaResumo defaults are what the caller gets when printing the
            // reduction fails.
            Int32 cooi = 0;
            mapaResumo = new MapaResumoIF();

            // The reduction is printed first and its cooi is passed to GeraMapaResumo. If printing
            // does not return code 1, no summary is generated and mapaResumo remains the empty
            // instance created above.
            RetornoIF retOper = ImprimeReducaoZ(dataHora, out cooi);
            if (retOper.Retorno.Codigo == 1)
            {
                retOper = GeraMapaResumo(cooi, out mapaResumo);
            }

            return retOper;
        }

        #endregion

        // ******************************************************************************** // 

        #region ImprimeConfiguracaoIF(...)

        public RetornoIF ImprimeConfiguracaoIF()
        {
            Int32 retornoBematech = 0;
            RetornoIF retOper = new RetornoIF();
            retOper.Retorno = RetornoIF.RetornaMensagem(-1);
            
            try
            {
                retOper = RetornaStatusPapelPresente();
                if (retOper.Retorno.Codigo != 262)
                {
                    // Printing the configuration takes no arguments. Only the paper-status gate
                    // precedes it.
                    retornoBematech = BemaFi.Bematech_FI_ImprimeConfiguracoesImpressora();
                    TrataRetorno(retornoBematech, out retOper);
                }
                else
                {
                    retOper = ConverteRetornoStatusEmRetornoPadrao(retOper);
                }
            }
            catch (Exception es)
            {
                retOper.Retorno = RetornoIF.RetornaMensagem(0);
                retOper.Erros.Add(RetornoIF.RetornaMensagem(2, es));
            }
            return retOper;
        }

        #endregion

        // ******************************************************************************** // 

        #region AbreRGX(...)

        /// <summary>
        /// Abre Relatório Gerencial Extendido.
        /// </summary>
		public RetornoIF AbreRGX()
		{
			Int32 retornoBematech = 0;
            RetornoIF retOper = new RetornoIF();
            retOper.Retorno = RetornoIF.RetornaMensagem(-1);

			try
			{
                retOper = RetornaStatusPapelPresente();
                if(retOper.Retorno.Codigo != 262)
                {
				    // The extended report always opens report number "1" on the device, with no
				    // name lookup.
				    retornoBematech = BemaFi.Bematech_FI_AbreRelatorioGerencialMFD("1");
				    TrataRetorno(retornoBematech, out retOper);
                }
                else
                {
                    retOper = ConverteRetornoStatusEmRetornoPadrao(retOper);
                }
			}
			catch (Exception es)
			{
                retOper.Retorno = RetornoIF.RetornaMensagem(0);
                retOper.Erros.Add(RetornoIF.RetornaMensagem(2, es));
			}
			return retOper;
		}

		/// <summary>
		/// Abre Relatório Gerencial.
		/// </summary>
		/// <param name="nomeRG">Nome do Relatório Gerencial que se deseja imprimir</param>
		public RetornoIF AbreRG(String nomeRG)
		{
            RetornoIF retOper = new RetornoIF();
			retOper.Retorno = RetornoIF.RetornaMensagem(-1);
			Int32 retornoBematech = 0;

			try
			{
                retOper = RetornaStatusPapelPresente();
                if (retOper.Retorno.Codigo != 262)
                {
					// The buffer has capacity 659 for the comma-separated list of managerial
					// reports defined on the printer. This query's return value is not passed to
					// TrataRetorno.
					StringBuilder numeroTotal = new StringBuilder(659);
					BemaFi.Bematech_FI_VerificaRelatorioGerencialMFD(numeroTotal);
					// Each comma-separated entry describes one report. Its position in the list,
					// counted from 1, is the number used to open it.
					String[] RGT = numeroTotal.ToString().Split(',');
					String numeroRG = "";
					for (int i = 0; i < RGT.Length; i++)
					{
						// Characters at indexes 4 to 20 (17 characters) of each entry are trimmed
						// and compared, case-sensitively, with nomeRG, and the first match wins. A
						// match in the third entry makes numeroRG "3". An entry shorter than 21
						// characters throws and ends up as error 2 in the catch.
						if (RGT[i].Substring(4, 17).Trim() == nomeRG)
						{
							numeroRG = (i + 1).ToString();
							break;
						}
					}
					// When no entry matches the name, the result is code 0 with error 325, and no
					// report is opened.
					if (numeroRG.IsNullOrEmpty())
					{
						retOper.Retorno = RetornoIF.RetornaMensagem(0);
						retOper.Erros.Add(RetornoIF.RetornaMensagem(325));
					}
					else
					{
						retornoBematech = BemaFi.Bematech_FI_AbreRelatorioGerencialMFD(numeroRG);
						TrataRetorno(retornoBematech, out retOper);
					}
                }
                else
                {
                    retOper = ConverteRetornoStatusEmRetornoPadrao(retOper);
                }
			}
			catch (Exception es)
			{
				retOper.Retorno = RetornoIF.RetornaMensagem(0);
				retOper.Erros.Add(RetornoIF.RetornaMensagem(2, es));
			}

			return retOper;
		}

        #endregion

        // ******************************************************************************** // 

        #region ImprimeTextoRG(...)

        /// <summary>
        /// Imprime o Texto no Relatório Gerencial
        /// </summary>
        /// <param name="texto">Texto que será impresso</param>
        /// <param name="impressaoRapida">TRUE: Texto enviado é residuo de uma impressão linha-a-linha de um RG já iniciado, 
        ///                               FALSE: Texto é um RG completo</param>
        public RetornoIF ImprimeTextoRG(String[] texto, bool impressaoRapida)
        {
            // retOper ends up holding the outcome of the last library call made, or the first
            // failure in line-by-line mode.
            RetornoIF retOper = new RetornoIF();
            retOper.Retorno = RetornoIF.RetornaMensagem(-1);
            Int32 retornoBematech = 0;

            try
            {
                retOper = RetornaStatusPapelPresente();
                if (retOper.Retorno.Codigo != 262)
                {
                    // Line-by-line mode sends every line in its own library call.
                    if (!impressaoRapida)
                    {
                        for (int i = 0; i < texto.Length; i++)
                        {
                            // Null entries are skipped. Empty strings are sent as a single space
                            // so the blank line still prints.
                            String txtLinha = texto[i];
                            if (txtLinha != null)
                            {
                                if (txtLinha == "")
                                    txtLinha = " ";
                                
                                retornoBematech = BemaFi.Bematech_FI_UsaRelatorioGerencialMFD(txtLinha);
                                TrataRetorno(retornoBematech, out retOper);
                                // The first line the device rejects ends the loop. Later lines are
                                // not sent, and retOper keeps that failure.
                                if (retOper.Retorno.Codigo == 0)
                                {
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Fast mode gathers non-empty lines, with accents normalized, into one
                        // block joined by Environment.NewLine. Each block goes out in a single
                        // library call.
                        String pula_linha = Environment.NewLine;
                        String texto_evento = "";
                        for (int i = 0; i < texto.Length; i++)
                        {
                            if (texto[i] != null)
                            {
                                if (texto[i].ToString() != "")
                                {
                                    String texto_linha = (((texto[i]).NormalizeAccentedCharacters()));
                                    texto_evento = texto_evento + texto_linha + pula_linha;
                                }
                            }

                            if ((i % 9) == 0)
                            {
                                if (texto_evento != "")
                                {
                                    retornoBematech = BemaFi.Bematech_FI_UsaRelatorioGerencialMFD(texto_evento);
                                    texto_evento = "";
                                    // In this mode each send overwrites retOper and the loop
                                    // continues after a failure, so the returned value reflects
                                    // the last block sent.
                                    TrataRetorno(retornoBematech, out retOper);
                                }
                            }
                        }
                        // Lines gathered since the last multiple of 9 are sent here so that no
                        // text is left unprinted.
                        if (texto_evento != "")
                        {
                            retornoBematech = BemaFi.Bematech_FI_UsaRelatorioGerencialMFD(texto_evento);
                            TrataRetorno(retornoBematech, out retOper);
                        }
                    }
                }
                else
                {
                    retOper = ConverteRetornoStatusEmRetornoPadrao(retOper);
                }
            }
            catch (Exception es)
            {
                retOper.Retorno = RetornoIF.RetornaMensagem(0);
                retOper.Erros.Add(RetornoIF.RetornaMensagem(2, es));
            }

            return retOper;
        }


        #endregion

        // ******************************************************************************** // 

        #region EncerraRG()
        /// <summary>
        /// Encerra Relatório Gerencial.
        /// </summary>
        public RetornoIF EncerraRG()
        {
            RetornoIF retOper = new RetornoIF();
            retOper.Retorno = RetornoIF.RetornaMensagem(-1);
            Int32 retornoBematech = 0;

            try
            {
                retOper = RetornaStatusPapelPresente();
                if (retOper.Retorno.Codigo != 262)
                {
                    // Closing the report depends only on the paper-status gate. It works the same
                    // for reports opened by AbreRG and by AbreRGX.
                    retornoBematech = BemaFi.Bematech_FI_FechaRelatorioGerencial();
                    TrataRetorno(retornoBematech, out retOper);
                }
                else
                {
                    retOper = ConverteRetornoStatusEmRetornoPadrao(retOper);
                }
            }
            catch (Exception es)
            {
                retOper.Retorno = RetornoIF.RetornaMensagem(0);
                retOper.Erros.Add(RetornoIF.RetornaMensagem(2, es));
            }
            return retOper;
        }

        #endregion

        // ******************************************************************************** // 

        #region ImprimeRG(...)


        /// <summary>
        /// Imprime um Relatório Gerencial
        /// </summary>
        /// <param name="nome">Nome que identifica o RG na Impressora</param>
        /// <param name="texto">Array de String contendo o texto que será impresso no RG</param>
        public RetornoIF ImprimeRG(String nome, String[] texto)
        {
            RetornoIF retOper = new RetornoIF();
            retOper.Retorno = RetornoIF.RetornaMensagem(-1);

            try
            {
                // Opening, printing and closing run in this order, and each runs only when the
                // previous one returned code 1. On a failure EncerraRG is not called, and that
                // failure is returned.
                retOper = AbreRG(nome);
                if (retOper.Retorno.Codigo == 1)
                {
                    // Text for a named report is always sent line by line, because impressaoRapida
                    // is false.
                    retOper = ImprimeTextoRG(texto, false);
                    if (retOper.Retorno.Codigo == 1)
                    {
                        retOper = EncerraRG();
                    }
                }
            }
            catch (Exception es)
            {
                retOper.Retorno = RetornoIF.RetornaMensagem(0);
                retOper.Erros.Add(RetornoIF.RetornaMensagem(2, es));
            }
            return retOper;
        }

        /// <summary>
        /// Imprime um Relatório Gerencial Extendido
        /// </summary>
        /// <param name="texto">Array de String contendo o texto que será impresso no RGX</param>
        /// <param name="impressaoRapida">FALSE: Imprime texto de forma normal, A diferença do RGX pro RG normal é que o RG normal precisa de um
        ///                                       nome que identifique na memória do equipamento.
        ///                               TRUE:  Imprime o texto de forma um pouco mais acelerada, 9 linhas por vez </param>
        public RetornoIF ImprimeRG(String[] texto, bool impressaoRapida)
        {
            RetornoIF retOper = new RetornoIF();
            retOper.Retorno = RetornoIF.RetornaMensagem(-1);

            try
            {
                // The extended report is opened without a name lookup, and the caller's
                // impressaoRapida choice is passed through to ImprimeTextoRG.
                retOper = AbreRGX();
                if (retOper.Retorno.Codigo == 1)
                {
                    retOper = ImprimeTextoRG(texto, impressaoRapida);
                    if (retOper.Retorno.Codigo == 1)
                    {
                        retOper = EncerraRG();
                    }
                }
            }
            catch (Exception es)
            {
                retOper.Retorno = RetornoIF.RetornaMensagem(0);
                retOper.Erros.Add(RetornoIF.RetornaMensagem(2, es));
            }
            return retOper;
        }

        #endregion

        // ******************************************************************************** // 

        #region RetornaCcfCoo(...)

        /// <summary>
        /// Obtém contador de cupom fiscal e contador de ordem de operações
        /// </summary>
        /// <param name="ccf">Contador de Cupom Fiscal</param>
        /// <param name="coo">Contador de Ordem de Operação</param>
        /// <returns>RetornoIF</returns>
        public RetornoIF RetornaCcfCoo(out Int32 ccf, out Int32 coo)
        {
            // Both counters stay 0 on any failure path, because they are out parameters assigned
            // up front.
            ccf = 0;
            coo = 0;

            Int32 retornoBematech = 0;
            RetornoIF retOper = new RetornoIF();
            retOper.Retorno = RetornoIF.RetornaMensagem(-1);

            try
            {
                // The counter is parsed from the buffer before TrataRetorno looks at the library
                // result. A buffer shorter than 6 characters throws at Substring(0, 6) and
                // surfaces as error 2 rather than as the device's error.
                StringBuilder ccfAtual = new StringBuilder(6);
                retornoBematech = BemaFi.Bematech_FI_ContadorCupomFiscalMFD(ccfAtual);
                ccf = ccfAtual.ToString().Substring(0, 6).ToInt32();

                TrataRetorno(retornoBematech, out retOper);

                if (retOper.Retorno.Codigo == 1)
                {
                    // The COO is read only when the CCF query succeeded. Otherwise coo keeps its
                    // 0.
                    retOper = LeCooAtual(out coo);
                }
            }
            catch (Exception es)
            {
                retOper.Retorno = RetornoIF.RetornaMensagem(0);
                retOper.Erros.Add(RetornoIF.RetornaMensagem(2, es));
            }

            return retOper;
        }

        #endregion

        // ******************************************************************************** // 

        #region AbreCupomFiscal(...)

        /// <summary>
        /// Abre o cupom fiscal
        /// </summary>
        /// <param name="consumidor">Dados do Consumidor (cpf/cnpj, nome e endereço)</param>
        /// <param name="ccf">Contador de Cupom Fiscal</param>
        /// <param name="coo">Contador de Ordem de Operação</param>
        /// <returns>RetornoIF</returns>
        public RetornoIF AbreCupomFiscal(ConsumidorIF consumidor, out Int32 ccf, out Int32 coo)
        {
            ccf = 0;
            coo = 0;
            Int32 retornoBematech = 0;

            RetornoIF retOper = new RetornoIF();
            retOper.Retorno = RetornoIF.RetornaMensagem(-1);

            try
            {
                retOper = RetornaStatusPapelPresente();
                if (retOper.Retorno.Codigo != 262)
                {
                    // When consumer data is given, the three fields are truncated in place, which
                    // changes the caller's ConsumidorIF object: name to 30 characters, address to
                    // 79 and CPF/CNPJ to 19.
                    if (consumidor != null)
                    {
                        consumidor.RazaoSocial = consumidor.RazaoSocial.GetLeft(30);
                        consumidor.Endereco = consumidor.Endereco.GetLeft(79);
                        consumidor.CpfCnpj = consumidor.CpfCnpj.GetLeft(19);
                        retornoBematech = BemaFi.Bematech_FI_AbreCupomMFD(consumidor.CpfCnpj, consumidor.RazaoSocial, consumidor.Endereco);
                    }
                    else
                    {
                        // Without a consumer, the plain open call is used with an empty argument
                        // instead of the MFD variant.
                        retornoBematech = BemaFi.Bematech_FI_AbreCupom("");
                    }

                    TrataRetorno(retornoBematech, out retOper);
                }
                else
                {
                    retOper = ECF.ConverteRetornoStatusEmRetornoPadrao(retOper);
                }

                // This check follows both branches above. Counters are read only when the opening
                // returned code 1; otherwise ccf and coo stay 0.
                if (retOper.Retorno.Codigo == 1)
                {
                    retOper = RetornaCcfCoo(out ccf, out coo);
                }
            }
            catch (Exception es)
            {
                retOper.Retorno = RetornoIF.RetornaMensagem(0);
                retOper.Erros.Add(RetornoIF.RetornaMensagem(2, es));
            }
            return retOper;
        }

        /// <summary>
        /// Abre o cupom fiscal
        /// </summary>
        /// <param name="ccf">Contador de Cupom Fiscal</param>
        /// <param name="coo">Contador de Ordem de Operação</param>
        public RetornoIF AbreCupomFiscal(out Int32 ccf, out Int32 coo)
        {
            // Opening without consumer data delegates with null, which selects the plain open
            // call.
            return AbreCupomFiscal(null, out ccf, out coo);
        }

        #endregion

        // ******************************************************************************** // 

        #region VendeItemCupomFiscal(...)

        /// <summary>
        /// Realiza a venda de um item dentro do cupom fiscal e efetua o cálculo de desconto , se existir.
        /// </summary>
        /// <param name="codigoItem">Código do Item</param>
        /// <param name="descricao">Descrição do Item</param>
        /// <param name="unidade">Unidade do Item</param>
        /// <param name="aliquota">Alíquota do Item</param>
        /// <param name="qtde">Quantidade do Item</param>
        /// <param name="vlrUnitario">Valor Unitario</param>
        public RetornoIF VendeItemCupomFiscal(String codigoItem, String descricao, String unidade, String aliquota, decimal qtde, decimal vlrUnitario)
        {
            // A zero adjustment amount makes the full overload use the plain sale path, so the
            // indicator passed here has no effect.
            return VendeItemCupomFiscal(codigoItem, descricao, unidade, aliquota, qtde, vlrUnitario, 0, 0);
        }

        /// <summary>
        /// Realiza a venda de um item dentro do cupom fiscal e efetua o cálculo de desconto , se existir.
        /// </summary>
        /// <param name="codigoItem">Código do Item</param>
        /// <param name="descricao">Descrição do Item</param>
        /// <param name="unidade">Unidade do Item</param>
        /// <param name="aliquota">Alíquota do Item</param>
        /// <param name="qtde">Quantidade do Item</param>
        /// <param name="vlrUnitario">Valor Unitario</param>
        /// <param name="indicadorAcresDesc">Indice de Acréscimo/Desconto</param>
        /// <param name="vlrAcresDesc">Valor do Acréscimo/Desconto</param>
        public RetornoIF VendeItemCupomFiscal(String codigoItem, String descricao, String unidade, String aliquota, decimal qtde, decimal vlrUnitario, IAD_IF indicadorAcresDesc, decimal vlrAcresDesc)
        {
            RetornoIF retOper = new RetornoIF();
            retOper.Retorno = RetornoIF.RetornaMensagem(-1);
            Int32 retornoBematech = 0;

            try
            {
                retOper = RetornaStatusPapelPresente();
                if (retOper.Retorno.Codigo != 262)
                {
                    // ValidaAliquota may rewrite aliquota through ref. The checks and the library
                    // call below use the rewritten value.
                    retOper = ValidaAliquota(ref aliquota);

                    // A validated rate of "T00,00" is refused before any sale. It falls to the
                    // else branch below and returns code 0 with error 4 and warning 250.
                    if (retOper.Retorno.Codigo == 1 && aliquota != "T00,00")
                    {
                        String QTNF01;
                        // Quantity and unit value are turned into library strings using the
                        // configured decimal places, configuracao.NumDecQtde and
                        // configuracao.NumDecVlr.
                        retOper = ValidaQtdeBematech(qtde, out QTNF01, configuracao.NumDecQtde);

                        if (retOper.Retorno.Codigo == 1)
                        {
                            String VLUN01;
                            retOper = ValidaValorItemBematech(vlrUnitario, out VLUN01, configuracao.NumDecVlr);
                            if (retOper.Retorno.Codigo == 1)
                            {
                                // ValidaCodDescUnd may adjust code, description and unit through
                                // ref, using the rate and the formatted values. The adjusted
                                // strings are what reach the library.
                                retOper = ValidaCodDescUnd(ref codigoItem, ref descricao, ref unidade, aliquota, QTNF01, VLUN01, this.configuracao);
                                if (retOper.Retorno.Codigo == 1)
                                {
                                    // With a zero adjustment, "0,00" is sent in both the surcharge
                                    // and the discount argument.
                                    if (vlrAcresDesc == 0)
                                    {
                                        //X1 - 'Venda de Item:
                                        retornoBematech = (BemaFi.Bematech_FI_VendeItemDepartamento(codigoItem, descricao, aliquota, VLUN01, QTNF01, "0,00", "0,00", "1", unidade));
                                        TrataRetorno(retornoBematech, out retOper);
                                    }
                                    else
                                    {
                                        String VlDescAcres;
                                        // The indicator is turned into a symbol. Its first
                                        // character separates surcharge ("A") from discount, and
                                        // the rest, kept in indice, is passed to
                                        // ValidaAcresDescItem.
                                        string simboloDescAcres = RetornaSimboloDescAcres(indicadorAcresDesc);
                                        string indice = simboloDescAcres.Remove(0, 1);

                                        // ValidaDescAcres formats the amount for the library.
                                        // ValidaAcresDescItem then checks it against unit value,
                                        // quantity, configuracao.Iat and decimal places before the
                                        // item is sold.
                                        retOper = ValidaDescAcres(vlrAcresDesc,simboloDescAcres, out VlDescAcres);
                                        if (retOper.Retorno.Codigo == 1)
                                        {
                                            retOper = ValidaAcresDescItem(vlrAcresDesc, vlrUnitario, qtde, indice, configuracao.Iat, configuracao.NumDecVlr);
                                            if (retOper.Retorno.Codigo == 1)
                                            {
                                                //X1 - 'Venda de Item:
                                                if (simboloDescAcres.Substring(0, 1) == "A")
                                                {
                                                    retornoBematech = (BemaFi.Bematech_FI_VendeItemDepartamento(codigoItem, descricao, aliquota, VLUN01, QTNF01, VlDescAcres, "0,00", "1", unidade));
                                                }
                                                else
                                                {
                                                    retornoBematech = (BemaFi.Bematech_FI_VendeItemDepartamento(codigoItem, descricao, aliquota, VLUN01, QTNF01, "0,00", VlDescAcres, "1", unidade));
                                                }
                                                TrataRetorno(retornoBematech, out retOper);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // The else branch is reached either when ValidaAliquota failed, and its
                        // RetornoIF is returned unchanged, or when the rate is "T00,00".
                        if (aliquota == "T00,00")
                        {
                            retOper.Erros.Add(RetornoIF.RetornaMensagem(4));
                            retOper.Aviso = RetornoIF.RetornaMensagem(250);
                            retOper.Retorno = RetornoIF.RetornaMensagem(0);
                        }
                    }
                }
                else
                {
                    retOper = ConverteRetornoStatusEmRetornoPadrao(retOper);
                }
            }
            catch (Exception es)
            {
                retOper.Retorno = RetornoIF.RetornaMensagem(0);
                retOper.Erros.Add(RetornoIF.RetornaMensagem(2, es));
            }
            return retOper;
        }

        #endregion
        #region LancaDescAcresItemCupomFiscal(...)

        /// <summary>
        /// Lança o Acréscimo/Desconto de um determinado Item por item
        /// </summary>
        /// <param name="numItem">Número do item do cupom</param>
        /// <param name="iad">Indice
        /// #1, #2, ......, #9, $1, $2, $3, $4, $5, $6, $7, $8 e $9
        ///</param>
        /// <param name="vlrDescAcres">Valor do Acréscimo/Desconto</param>
        public RetornoIF LancaDescAcresItemCupomFiscal(Int32 numItem, IAD_IF iad, decimal vlrDescAcres)
        {
            RetornoIF retOper = new RetornoIF();
            retOper.Retorno = RetornoIF.RetornaMensagem(-1);
            Int32 retornoBematech = 0;


            try
            {
                retOper = RetornaStatusPapelPresente();
                if (retOper.Retorno.Codigo != 262)
                {
                    String numItem2;

                    // ValidaIndice checks numItem against a width of 3 and produces the string
                    // form sent to the library.
                    retOper = ValidaIndice(numItem, 3, out numItem2);
                    if (retOper.Retorno.Codigo == 1)
                    {
                        decimal VlrSubTotal;
                        String VlrDescAcr1;
                        string simboloDescAcres = RetornaSimboloDescAcres(iad);
                        
                        LeVlrSubTotalCupomFiscal(out VlrSubTotal);

                        // The formatted amount in VlrDescAcr1 comes from the same validator used
                        // for item adjustments at sale time.
                        retOper = ValidaDescAcres(vlrDescAcres, simboloDescAcres, out VlrDescAcr1);
                        // The first and second characters of the symbol go as separate arguments
                        // to Bematech_FI_AcrescimoDescontoItemMFD, together with the formatted
                        // item number and amount.
                        if (retOper.Retorno.Codigo == 1)
                        {

                            // X1
                            retornoBematech = BemaFi.Bematech_FI_AcrescimoDescontoItemMFD(numItem2, simboloDescAcres.Substring(0, 1), simboloDescAcres.Substring(1, 1), VlrDescAcr1);
                            TrataRetorno(retornoBematech, out retOper);
                        }
                    }
                    // After a failure at any step above, an error 270 at the head of Erros is
                    // replaced by error 127. The new error is appended at the end of the list, not
                    // put back at position 0.
                    if (retOper.Retorno.Codigo == 0)
                    {
                        if (retOper.Erros[0].Codigo == 270)
                        {
                            retOper.Erros.RemoveRange(0, 1);
                            retOper.Erros.Add(RetornoIF.RetornaMensagem(127));
                        }
                    }
                }
                else
                {
                    retOper = ConverteRetornoStatusEmRetornoPadrao(retOper);
                }
            }
            catch (Exception es)
            {
                retOper.Retorno = RetornoIF.RetornaMensagem(0);
                retOper.Erros.Add(RetornoIF.RetornaMensagem(2, es));
            }
            return retOper;
        }

        #endregion

        // ******************************************************************************** // 

        #region CancelaItemCupomFiscal(...)

        /// <summary>
        /// Cancela um item do cupom atraves do numero do item, desde que não seja o ultimo
        /// </summary>
        /// <param name="numItem">Número do item do cupom</param>
        public RetornoIF CancelaItemCupomFiscal(Int32 numItem)
        {
            // Cancelling an item checks paper, then formats the item number with ValidaIndice,
            // then calls the generic item cancellation.
            RetornoIF retOper = new RetornoIF() { Retorno = RetornoIF.RetornaMensagem(-1) };

            try
            {
                retOper = RetornaStatusPapelPresente();
                if (retOper.Retorno.Codigo != 262)
                {
                    String numItem2;
                    retOper = ValidaIndice(numItem, 3, out numItem2);
                    if (retOper.Retorno.Codigo == 1)
                    {
                        // The formatted item number, not the raw int, is what the library
                        // receives.
                        int i = BemaFi.Bematech_FI_CancelaItemGenerico(numItem2);
                        TrataRetorno(i, out retOper);
                    }
                }
                else
                {
                    retOper = ConverteRetornoStatusEmRetornoPadrao(retOper);
                }
            }
            catch (Exception es)
            {
                retOper.Retorno = RetornoIF.RetornaMensagem(0);
                retOper.Erros.Add(RetornoIF.RetornaMensagem(2, es));
            }
            return retOper;
        }

        #endregion

        // ******************************************************************************** // 

        #region CancelaDescontoItemCupomFiscal(...)

        public RetornoIF CancelaDescontoItemCupomFiscal(int numItem)
        {
            // Cancelling a discount passes false to the shared helper.
            // CancelaAcrescimoItemCupomFiscal passes true for a surcharge.
            return CancelaAcrescimoDescontoItemCupomFiscal(numItem, false);
        }

        #endregion
        #region CancelaAcrescimoItemCupomFiscal(...)

        public RetornoIF CancelaAcrescimoItemCupomFiscal(int numItem)
        {
            // The true flag selects the surcharge case in the shared item helper.
            return CancelaAcrescimoDescontoItemCupomFiscal(numItem, true);
        }

        #endregion

        // ******************************************************************************** // 

        #region TotalizaCupomFiscal(...)

        /// <summary>
        /// Acrescimo e Desconto por TOTAL para o CUPOM
        /// </summary>
        /// <param name="vlrAcres">Valor do acréscimo do cupom</param>
        /// <param name="vlrDesc">Valor do desconto do cupom</param>
        public RetornoIF TotalizaCupomFiscal(decimal vlrAcres, decimal vlrDesc)
        {
            RetornoIF retOper = new RetornoIF();
            retOper.Retorno = RetornoIF.RetornaMensagem(-1);
            Int32 retornoBematech = 0;

            try
            {
                retOper = RetornaStatusPapelPresente();
                if (retOper.Retorno.Codigo != 262)
                {
                    // Starting from code 1 lets the case with neither adjustment go straight to
                    // subtotal and total.
                    retOper = new RetornoIF() { Retorno = RetornoIF.RetornaMensagem(1) };

                    // Both amounts are passed to TotalizaAcresDesc in every branch; the branches
                    // only decide how many times it runs. Only a surcharge (5 and 0) or only a
                    // discount (0 and 5) runs it once. Both non-zero runs it a second time with
                    // the same arguments if the first call returned code 1. Both zero skips it.
                    if (vlrDesc == decimal.Zero && vlrAcres != 0)
                    {
                        retOper = TotalizaAcresDesc(vlrAcres, vlrDesc);
                    }
                    else if (vlrAcres == decimal.Zero && vlrDesc != 0)
                    {
                        retOper = TotalizaAcresDesc(vlrAcres, vlrDesc);
                    }
                    else if (vlrAcres != decimal.Zero && vlrDesc != decimal.Zero)
                    {
                        retOper = TotalizaAcresDesc(vlrAcres, vlrDesc);

                        if (retOper.Retorno.Codigo == 1)
                            retOper = TotalizaAcresDesc(vlrAcres, vlrDesc);
                    }

                    if (retOper.Retorno.Codigo == 1)
                    {
                        // Subtotal and total are issued back to back. Only the total's result is
                        // passed to TrataRetorno, because the subtotal's return value is
                        // overwritten.
                        retornoBematech = BemaFi.Bematech_FI_SubTotalizaCupomMFD();
                        retornoBematech = BemaFi.Bematech_FI_TotalizaCupomMFD();
                        TrataRetorno(retornoBematech, out retOper);
                    }
                }
                else
                {
                    retOper = ConverteRetornoStatusEmRetornoPadrao(retOper);
                }
            }
            catch (Exception es)
            {
                retOper.Retorno = RetornoIF.RetornaMensagem(0);
                retOper.Erros.Add(RetornoIF.RetornaMensagem(2, es));
            }
            return retOper;
        }

        /// <summary>
        /// Realiza o Totaliza Cupom
        /// </summary>
        public RetornoIF TotalizaCupomFiscal()
        {
            // Totalizing without adjustments passes two zeros, so no TotalizaAcresDesc call is
            // made.
            RetornoIF retOper = TotalizaCupomFiscal(decimal.Zero, decimal.Zero);
            return retOper;
        }

        #endregion

        // ******************************************************************************** // 

        #region EfetuaPagamentoCupomFiscal(...)

        /// <summary>
        /// Efetua o Pagamento do Cupom Fiscal
        /// </summary>
        /// <param name="idxFpgto">Índice da Forma de Pagto</param>
        /// <param name="vlrFormaPagto">Valor da Forma de Pagamento</param>
        public RetornoIF EfetuaPagamentoCupomFiscal(int idxFpgto, decimal vlrFormaPagto)
        {
            // A null message selects the plain payment call in the full overload.
            return EfetuaPagamentoCupomFiscal(idxFpgto,vlrFormaPagto,null);
        }

        /// <summary>
        /// Efetua o Pagamento do Cupom Fiscal com Mensagem adicional
        /// </summary>
        /// <param name="idxFpgto">Índice da Forma de Pagto</param>
        /// <param name="vlrFormaPagto">Valor da Forma de Pagamento</param>
        /// <param name="msgAdicional">Mensagem Adicional</param>
        public RetornoIF EfetuaPagamentoCupomFiscal(int idxFpgto, decimal vlrFormaPagto, String msgAdicional)
        {
            RetornoIF retOper = new RetornoIF();
            retOper.Retorno = RetornoIF.RetornaMensagem(-1);
            Int32 retornoBematech = 0;
            // Positive indexes are shifted down by one before validation, so a caller's 1 reaches
            // ValidaFPGTO as 0 and 3 as 2. Zero and negative values pass unchanged, which means 0
            // and 1 select the same entry.
            if (idxFpgto > 0)
            {
                idxFpgto = (idxFpgto - 1);
            }

            try
            {
                retOper = RetornaStatusPapelPresente();
                if (retOper.Retorno.Codigo != 262)
                {
                    String desFmPgto = null;
                    retOper = ValidaFPGTO(idxFpgto, out desFmPgto);
                    if (retOper.Retorno.Codigo == 1)
                    {
                        String VlrFmPgto;
                        // ValidaValorPgto checks the amount and produces the string passed with
                        // the payment description.
                        retOper = ValidaValorPgto(vlrFormaPagto, out VlrFmPgto);

                        if (retOper.Retorno.Codigo == 1)
                        {
                            // msgAdicional arrives as null from the two-argument overload. If it
                            // is empty after AsString, the plain payment call is used.
                            msgAdicional = msgAdicional.AsString();

                            if (msgAdicional != "")
                            {
                                // A non-empty message is cut to 80 characters and printed with the
                                // payment through the description variant of the call.
                                msgAdicional = msgAdicional.GetLeft(80);
                                retornoBematech = (BemaFi.Bematech_FI_EfetuaFormaPagamentoDescricaoForma(desFmPgto, VlrFmPgto, msgAdicional));
                            }
                            else
                            {
                                retornoBematech = (BemaFi.Bematech_FI_EfetuaFormaPagamento(desFmPgto, VlrFmPgto));
                            }
                            TrataRetorno(retornoBematech, out retOper);
                        }
                    }
                }
                else
                {
                    retOper = ConverteRetornoStatusEmRetornoPadrao(retOper);
                }
            }
            catch (Exception es)
            {
                retOper.Retorno = RetornoIF.RetornaMensagem(0);
                retOper.Erros.Add(RetornoIF.RetornaMensagem(2, es));
            }
            return retOper;
        }

        #endregion

        // ******************************************************************************** // 

        #region EncerraCupomFiscal(...)

        /// <summary>
        /// Finaliza o Cupom Fiscal.
        /// </summary>
        public RetornoIF EncerraCupomFiscal()
        {
            return EncerraCupomFiscal(null);
        }

        /// <summary>
        /// Finaliza o Cupom Fiscal.
        /// </summary>
        /// <param name="msgPromo">Mensagem promocional do cupom com até 8 linhas</param>
        public RetornoIF EncerraCupomFiscal(String[] msgPromo)
        {
            RetornoIF retOper = new RetornoIF();
            retOper.Retorno = RetornoIF.RetornaMensagem(-1);
            Int32 retornoBematech = 0;
            
            try
            {
                retOper = RetornaStatusPapelPresente();
                if (retOper.Retorno.Codigo != 262)
                {
                    // Each non-null line is cut to 48 characters, null entries are dropped, and
                    // the lines are joined with "\n". For a 60-character line, a null and a
                    // 10-character line, the library receives 48 characters, a newline and the 10
                    // characters. No limit on the line count is applied here.
                    if (msgPromo != null)
                    {
                        List<string> msgPromocional = new List<string>();
                        for(int i = 0 ; i < msgPromo.Length ; i++)
                        {
                            if (msgPromo[i] != null)
                            {
                                msgPromocional.Add(msgPromo[i].Length > 48 ? msgPromo[i].Substring(0, 48) : msgPromo[i]);
                            }
                        }
                        retornoBematech = BemaFi.Bematech_FI_TerminaFechamentoCupom((String.Join("\n", msgPromocional)));
                    }
                    else
                    {
                        // Without a promotional message the coupon is closed with an empty text.
                        retornoBematech = BemaFi.Bematech_FI_TerminaFechamentoCupom("");
                    }

                    TrataRetorno(retornoBematech, out retOper);
                }
                else
                {
                    retOper = ConverteRetornoStatusEmRetornoPadrao(retOper);
                }
            }
            catch (Exception es)
            {
                retOper.Retorno = RetornoIF.RetornaMensagem(0);
                retOper.Erros.Add(RetornoIF.RetornaMensagem(2, es));
            }
            return retOper;
        }


        #endregion

        // ******************************************************************************** // 

        #region CancelaCupomFiscal(...)

        public RetornoIF CancelaCupomFiscal()
        {
            RetornoIF retOper = new RetornoIF();
            retOper.Retorno = RetornoIF.RetornaMensagem(-1);
            Int32 retornoBematech = 0;

            try
            {
                // Cancellation uses a different gate from the paper check used elsewhere:
                // RetornaStatus(29) must answer with code 285 for Bematech_FI_CancelaCupom to be
                // called.
                RetornoIF retStatus = RetornaStatus(29);

                if (retStatus.Retorno.Codigo == 285)
                {
                    retornoBematech = BemaFi.Bematech_FI_CancelaCupom();
                    TrataRetorno(retornoBematech, out retOper);
                }
                else
                {
                    // Any other status is converted into the standard shape. An error 262 at the
                    // head of Erros is swapped for error 249, which is appended at the end of the
                    // list.
                    retOper = ConverteRetornoStatusEmRetornoPadrao(retStatus);
                    if (retOper.Erros[0].Codigo == 262)
                    {
                        retOper.Erros.RemoveAt(0);
                        retOper.Erros.Add(RetornoIF.RetornaMensagem(249));
                    }
                }
            }
            catch (Exception es)
            {
                retOper.Retorno = RetornoIF.RetornaMensagem(0);
                retOper.Erros.Add(RetornoIF.RetornaMensagem(2, es));
            }
            return retOper;
        }

        #endregion

        // ******************************************************************************** // 

        #region ImprimeCupomFiscalAdicional(...)

        /// <summary>
        /// Imprime Um Cupom Fiscal Adicional
        /// </summary>
        /// <returns>Retorna a resposta</returns>
        public RetornoIF ImprimeCupomFiscalAdicional()
        {
            RetornoIF retOper = new RetornoIF();
            retOper.Retorno = RetornoIF.RetornaMensagem(-1);
            Int32 retornoBematech = 0;

            try
            {
                retOper = RetornaStatusPapelPresente();
                if (retOper.Retorno.Codigo != 262)
                {
                    // Printing an additional coupon depends only on the paper-status gate.
                    retornoBematech = BemaFi.Bematech_FI_CupomAdicionalMFD();
                    TrataRetorno(retornoBematech, out retOper);
                }
                else
                {
                    retOper = ConverteRetornoStatusEmRetornoPadrao(retOper);
                }
            }
            catch (Exception es)
            {
                retOper.Retorno = RetornoIF.RetornaMensagem(0);
                retOper.Erros.Add(RetornoIF.RetornaMensagem(2,es));
            }
            return retOper;
        }

        #endregion

        // ******************************************************************************** // 

        #region AbreCupomNaoFiscal(...)

        /// <summary>
        /// Abre o cupom não fiscal, Cnf
        /// </summary>
        /// <param name="gnf">Retorna GNF("GRAVE O NRO DO CUPOM PARA QUANDO FOR FAZER REIMPRESSÃO")</param>
        /// <param name="coo">Retorna o COO</param>
        public RetornoIF AbreCupomNaoFiscal(ConsumidorIF consumidor, out Int32 gnf, out Int32 coo)
        {
            // Both counters start at 0 because they are out parameters.
            gnf = 0;
            coo = 0;
            Int32 retornoBematech = 0;
            
            RetornoIF retOper = new RetornoIF();
            retOper.Retorno = RetornoIF.RetornaMensagem(-1);

            try
            {
                retOper = RetornaStatusPapelPresente();
                if (retOper.Retorno.Codigo != 262)
                {
                    if (consumidor != null)
                    {
                        consumidor.RazaoSocial = consumidor.RazaoSocial.GetLeft(30);
                        consumidor.Endereco = consumidor.Endereco.GetLeft(79);
                        consumidor.CpfCnpj = consumidor.CpfCnpj.GetLeft(19);
                        // Consumer fields are truncated in place to 30, 79 and 19 characters, as
                        // in AbreCupomFiscal. The same MFD call receives empty strings when no
                        // consumer is given.
                        retornoBematech = (BemaFi.Bematech_FI_AbreRecebimentoNaoFiscalMFD(consumidor.CpfCnpj, consumidor.RazaoSocial, consumidor.Endereco));
                    }
                    else
                    {
                        retornoBematech = (BemaFi.Bematech_FI_AbreRecebimentoNaoFiscalMFD("", "", ""));
                    }

                    TrataRetorno(retornoBematech, out retOper);

                    if (retOper.Retorno.Codigo == 1)
                    {
                        // The COO is read only when the receipt opened with code 1. On the
                        // paper-status path no counter is read.
                        retOper = LeCooAtual(out coo);
                    }
                }
                else
                {
                    retOper = ConverteRetornoStatusEmRetornoPadrao(retOper);
                }

                
            }
            catch (Exception es)
            {
                retOper.Retorno = RetornoIF.RetornaMensagem(0);
                retOper.Erros.Add(RetornoIF.RetornaMensagem(2, es));
            }
            return retOper;
        }

        /// <summary>
        /// Abre o cupom não fiscal
        /// </summary>
        /// <param name="gnf">Retorna GNF("GRAVE O NRO DO CUPOM PARA QUANDO FOR FAZER REIMPRESSÃO")</param>
        /// <param name="coo">Retorna o COO</param>
        public RetornoIF AbreCupomNaoFiscal(out Int32 gnf, out Int32 coo)
        {
            // Opening without consumer data delegates with null, which sends empty strings for all
            // three consumer fields.
            return AbreCupomNaoFiscal(null, out gnf, out coo);
        }

        #endregion
    }

    // ******************************************************************************** // 
}

// ******************************************************************************** // 
