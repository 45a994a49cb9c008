/*
 * Wraps native Daruma framework calls into RetornoIF results for a fiscal printer. It covers
 * non-fiscal CCD coupons (open, print text, close, cancel, reverse, second copy), the cash drawer,
 * the paper cutter, the NFP report file and opening communication. Most methods follow the same
 * steps: call EstruturaPastas(true, "Daruma"), call the driver, convert its integer return with
 * TrataRetorno, and on errors other than 258 ask RetornaStatus for a printer-side result.
 * EstruturaPastas(false, "Daruma") runs after the try/catch. The AbreComunicacao overloads replace
 * the shared configuracao field and fill the aliquotas, fpgtos and tnfs tables read by other
 * methods. ImprimeCcd chains AbreCcd, ImprimeTextoCcd and EncerraCcd, stopping at the first result
 * whose Retorno code is not 1.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using Draberix.Framework.Core;
using Draberix.Framework.Core.TestTools;
using DarumaFrameWork = Draberix.Automacao.ECF.Daruma.Drivers.DarumaFramework;

namespace Draberix.Automacao.ECF.Daruma
{
	public partial class DRFRECF : ECF, IECF
	{
		#region Funções Públicas

		/// <summary>
		/// Cancela um  CUPOM NÃO FISCAL já fechado
		/// </summary>
		public RetornoIF CancelaCupomNaoFiscal()
		{
			RetornoIF ret = new RetornoIF();
			ret.Retorno = RetornoIF.RetornaMensagem(-1);
			int rDarumaFramework = 0;

			// Paired with EstruturaPastas(false, ...) after the catch; the catch does not rethrow,
			// so the closing call runs even when the driver throws.
			EstruturaPastas(true, "Daruma");
			try
			{
				// The driver returns a plain int, and TrataRetorno replaces ret entirely through
				// its out parameter.
				rDarumaFramework = Drivers.DarumaFramework.iCNFCancelar_ECF_Daruma();
				TrataRetorno(rDarumaFramework, out ret);

				#region Trata Erros

				// Recovery step: when errors were reported and none has code 258, status query 29
				// is read; unless that status is 285, the status result replaces ret.
				if (ret.Erros.Count > 0 && !ret.Erros.Exists(e => e.Codigo == 258))
				{
					RetornoIF resultStatus = RetornaStatus(29);

					if (resultStatus.Retorno.Codigo != 285)
						ret = ConverteRetornoStatusEmRetornoPadrao(resultStatus);
				}

				// A failure whose first error is 162 has that error removed and 166 appended, so
				// 166 ends up last when other errors followed it.
				if ((ret.Retorno.Codigo == 0) && (ret.Erros[0].Codigo == 162))
				{
					ret.Erros.RemoveRange(0, 1);
					ret.Erros.Add(RetornoIF.RetornaMensagem(166));
				}

				#endregion

			}
			catch (Exception ex)
			{
				// Any exception becomes Retorno 0 plus error 2 carrying the exception, added to
				// whatever ret held last.
				ret.Retorno = RetornoIF.RetornaMensagem(0);
				ret.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
			}

			EstruturaPastas(false, "Daruma");

			return ret;
		}

		/// <summary>
		/// Abre um CUPOM NÃO FISCAL do tipo CDD
		/// </summary>
		public RetornoIF AbreCcd(int idxFpgto, int coo, decimal vlrFormaPagto, ConsumidorIF consumidor)
		{
			RetornoIF ret = new RetornoIF();
			ret.Retorno = RetornoIF.RetornaMensagem(-1);
			int rDarumaFramework = 0;

			EstruturaPastas(true, "Daruma");
			try
			{
				// A zero payment value together with no consumer selects the parameterless default
				// opening; any other combination goes through validation and an explicit opening.
				if (vlrFormaPagto == decimal.Zero && consumidor == null)
				{
					rDarumaFramework = Drivers.DarumaFramework.iCCDAbrirPadrao_ECF_Daruma();
					TrataRetorno(rDarumaFramework, out ret);

					#region Trata Erros

					// Same recovery pattern as the other methods, but with status query 30 and 286
					// as the status that leaves ret untouched.
					if (ret.Erros.Count > 0 && !ret.Erros.Exists(e => e.Codigo == 258))
					{
						RetornoIF resultStatus = RetornaStatus(30);

						if (resultStatus.Retorno.Codigo != 286)
							ret = ConverteRetornoStatusEmRetornoPadrao(resultStatus);
					}

					#endregion
				}
				else
				{
					string cooPgto;
					// Validation chain: each validator returns Retorno code 1 on success plus an
					// out string, and the first failing result is returned without calling the
					// driver.
					ret = ValidaFPGTO(idxFpgto, out cooPgto);

					if (ret.Retorno.Codigo == 1)
					{
						string motivo;
						// The 6 is passed to ValidaCOO as given, and the resulting motivo string
						// becomes the third driver argument.
						ret = ValidaCOO(coo, 6, out motivo);

						if (ret.Retorno.Codigo == 1)
						{
							string vlrPgto;
							ret = base.ValidaValorPgto(vlrFormaPagto, out vlrPgto);

							if (ret.Retorno.Codigo == 1)
							{
								// Both opening calls receive the fixed value "1" here.
								string acresFinal = "1";

								// A consumer whose CpfCnpj is null is treated like no consumer, so
								// name and address are not sent.
								if (consumidor == null || consumidor.CpfCnpj == null)
								{
									rDarumaFramework = Drivers.DarumaFramework.iCCDAbrirSimplificado_ECF_Daruma(cooPgto, acresFinal, motivo, vlrPgto);
								}
								else
								{
									// Each buyer field is cut with StringFormatter.GetLeft to 20,
									// 30 and 79 characters before the full opening call.
									string cpfCnpj = StringFormatter.GetLeft(consumidor.CpfCnpj.AsString(), 20);
									string nomeComprador = StringFormatter.GetLeft(consumidor.RazaoSocial.AsString(), 30);
									string endComprador = StringFormatter.GetLeft(consumidor.Endereco.AsString(), 79);

									rDarumaFramework = Drivers.DarumaFramework.iCCDAbrir_ECF_Daruma(cooPgto, acresFinal, motivo, vlrPgto, cpfCnpj, nomeComprador, endComprador);
								}

								TrataRetorno(rDarumaFramework, out ret);

								#region Trata Erros

								if (ret.Erros.Count > 0 && !ret.Erros.Exists(e => e.Codigo == 258))
								{
									RetornoIF resultStatus = RetornaStatus(30);

									if (resultStatus.Retorno.Codigo != 286)
										ret = ConverteRetornoStatusEmRetornoPadrao(resultStatus);
								}

								#endregion
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				ret.Retorno = RetornoIF.RetornaMensagem(0);
				ret.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
			}

			EstruturaPastas(false, "Daruma");

			return ret;
		}

		/// <summary>
		/// Imprime um texto não fiscal em um documento do tipo CDD
		/// </summary>
		public RetornoIF ImprimeTextoCcd(string texto)
		{
			RetornoIF ret = new RetornoIF();
			ret.Retorno = RetornoIF.RetornaMensagem(-1);
			int rDarumaFramework = 0;
			int quantCaracteres;
			string auxImprimi;

			// Here EstruturaPastas(true, ...) sits inside the try; the closing call still runs
			// after the catch.
			try
			{
				EstruturaPastas(true, "Daruma");

				texto = texto.AsString();

				// Longer text is sent in 619-character slices; for example, 1300 characters go out
				// as 619, 619 and 62.
				if (texto.Length > 619)
				{
					while (texto != "")
					{
						quantCaracteres = texto.Length;

						if (quantCaracteres > 619)
						{
							auxImprimi = texto.Substring(0, 619);
							texto = texto.Remove(0, 619);
						}
						else
						{
							// The final slice takes the remainder, which empties texto and ends
							// the loop.
							auxImprimi = texto.Substring(0, quantCaracteres);
							texto = texto.Remove(0, quantCaracteres);
						}
						rDarumaFramework = Drivers.DarumaFramework.iCCDImprimirTexto_ECF_Daruma(auxImprimi);

						// A zero or negative return stops the loop and leaves the rest of the text unprinted.
						// Only the last call's return reaches TrataRetorno.
						if (rDarumaFramework <= 0)
							break;
					}
				}
				else
				{
					// Text of up to 619 characters, including an empty string, is sent in a single
					// call.
					rDarumaFramework = Drivers.DarumaFramework.iCCDImprimirTexto_ECF_Daruma(texto);
				}

				TrataRetorno(rDarumaFramework, out ret);

				#region Trata Erros

				if (ret.Erros.Count > 0 && !ret.Erros.Exists(e => e.Codigo == 258))
				{
					RetornoIF resultStatus = RetornaStatus(29);

					if (resultStatus.Retorno.Codigo != 285)
						ret = ConverteRetornoStatusEmRetornoPadrao(resultStatus);
				}

				#endregion

			}
			catch (Exception ex)
			{
				ret.Retorno = RetornoIF.RetornaMensagem(0);
				ret.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
			}

			EstruturaPastas(false, "Daruma");

			return ret;
		}

		/// <summary>
		/// Encerra um CUPOM NÃO FISCAL do tipo CDD
		/// </summary>
		public RetornoIF EncerraCcd()
		{
			RetornoIF ret = new RetornoIF();
			ret.Retorno = RetornoIF.RetornaMensagem(-1);
			int rDarumaFramework = 0;

			EstruturaPastas(true, "Daruma");
			try
			{
				// Closes the CCD that AbreCcd opened; it uses the same recovery with status query
				// 29.
				rDarumaFramework = Drivers.DarumaFramework.iCCDFechar_ECF_Daruma();
				TrataRetorno(rDarumaFramework, out ret);

				#region Trata Erros

				if (ret.Erros.Count > 0 && !ret.Erros.Exists(e => e.Codigo == 258))
				{
					RetornoIF resultStatus = RetornaStatus(29);

					if (resultStatus.Retorno.Codigo != 285)
						ret = ConverteRetornoStatusEmRetornoPadrao(resultStatus);
				}

				#endregion

			}
			catch (Exception ex)
			{
				ret.Retorno = RetornoIF.RetornaMensagem(0);
				ret.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
			}

			EstruturaPastas(false, "Daruma");

			return ret;
		}

		/// <summary>
		/// Abre, imprime, fecha um CUPOM NÃO FISCAL do tipo CDD
		/// </summary>
		public RetornoIF ImprimeCcd(int idxFpgto, int coo, decimal vlrFormaPagto, string texto, ConsumidorIF consumidor)
		{
			// A failure in ImprimeTextoCcd returns without calling EncerraCcd, so closing is left
			// to the caller.
			RetornoIF ret = AbreCcd(idxFpgto, coo, vlrFormaPagto, consumidor);

			if (ret.Retorno.Codigo == 1)
			{
				ret = ImprimeTextoCcd(texto);
				if (ret.Retorno.Codigo == 1)
				{
					ret = EncerraCcd();
				}
			}
			return ret;
		}

		/// <summary>
		/// Estorna um CUPOM NÃO FISCAL do tipo CDD
		/// </summary>
		public RetornoIF EstornaCcd(int coo, ConsumidorIF consumidor)
		{
			RetornoIF ret = new RetornoIF();
			ret.Retorno = RetornoIF.RetornaMensagem(-1);
			int rDarumaFramework = 0;

			try
			{
				#region Verifica se algum documento esta aberto

				bool vcdd;
				ret = new RetornoIF();
				// If StatusCcd reports errors, those errors are returned and no reversal is
				// attempted.
				ret = StatusCcd(out vcdd);

				if (ret.Erros.Count == 0)
				{
					// The status result is discarded. An open CCD (vcdd true) turns into Retorno 0
					// with error 120, and the driver is not called.
					ret = new RetornoIF();
					if (vcdd == true)
					{
						ret.Retorno = RetornoIF.RetornaMensagem(0);
						ret.Erros.Add(RetornoIF.RetornaMensagem(120));
					}
				}

				#endregion

				if (ret.Erros.Count == 0)
				{
					// This opening call happens only when no error was found, but
					// EstruturaPastas(false, ...) after the catch runs in every case.
					EstruturaPastas(true, "Daruma");

					// There are three branches. coo 0 with no consumer reverses the current CCD. A
					// nonzero coo with consumidor.IsNull() reverses by coo without buyer data.
					// Everything else, including coo 0 with a consumer, validates coo and sends
					// buyer data.
					if (coo == 0 && consumidor == null)
					{
						// Utiliza o cupom não fiscal corrente
						rDarumaFramework = Drivers.DarumaFramework.iCCDEstornarPadrao_ECF_Daruma();
						TrataRetorno(rDarumaFramework, out ret);

						#region Trata Erros

						if (ret.Erros.Count > 0 && !ret.Erros.Exists(e => e.Codigo == 258))
						{
							RetornoIF resultStatus = RetornaStatus(29);

							if (resultStatus.Retorno.Codigo != 285)
								ret = ConverteRetornoStatusEmRetornoPadrao(resultStatus);
						}

						#endregion

					}
					else if (coo != 0 && consumidor.IsNull())
					{
						string motivo;
						ret = ValidaCOO(coo, 6, out motivo);
						if (ret.Retorno.Codigo == 1)
						{
							// Null is passed for the three buyer arguments.
							rDarumaFramework = Drivers.DarumaFramework.iCCDEstornar_ECF_Daruma(motivo, null, null, null);
							TrataRetorno(rDarumaFramework, out ret);

							#region Trata Erros

							if (ret.Erros.Count > 0 && !ret.Erros.Exists(e => e.Codigo == 258))
							{
								RetornoIF resultStatus = RetornaStatus(29);

								if (resultStatus.Retorno.Codigo != 285)
									ret = ConverteRetornoStatusEmRetornoPadrao(resultStatus);
							}

							#endregion
						}
					}
					else
					{
						string motivo;
						ret = ValidaCOO(coo, 6, out motivo);

						if (ret.Retorno.Codigo == 1)
						{
							// The truncated values are written back into the caller's consumidor
							// object, so the caller sees them shortened after the call.
							consumidor.CpfCnpj = StringFormatter.GetLeft(consumidor.CpfCnpj, 20);
							consumidor.Endereco = StringFormatter.GetLeft(consumidor.Endereco, 79);
							consumidor.RazaoSocial = StringFormatter.GetLeft(consumidor.RazaoSocial, 30);

							rDarumaFramework = Drivers.DarumaFramework.iCCDEstornar_ECF_Daruma(motivo, consumidor.CpfCnpj, consumidor.RazaoSocial, consumidor.Endereco);

							TrataRetorno(rDarumaFramework, out ret);

							#region Trata Erros

							if (ret.Erros.Count > 0 && !ret.Erros.Exists(e => e.Codigo == 258))
							{
								RetornoIF resultStatus = RetornaStatus(29);

								if (resultStatus.Retorno.Codigo != 285)
									ret = ConverteRetornoStatusEmRetornoPadrao(resultStatus);
							}

							#endregion
						}
					}
				}
			}
			catch (Exception ex)
			{
				ret.Retorno = RetornoIF.RetornaMensagem(0);
				ret.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
			}

			EstruturaPastas(false, "Daruma");

			return ret;
		}

		/// <summary>
		/// Estorna um CUPOM NÃO FISCAL do tipo CDD corrente
		/// </summary>
		public RetornoIF EstornaCcd()
		{
			// Passing coo 0 and a null consumer selects the branch that reverses the current CCD.
			return EstornaCcd(0, null);
		}

		/// <summary>
		/// Estorna um CUPOM NÃO FISCAL do tipo CDD
		/// Utilizado na PréCaixa
		/// </summary>
		public RetornoIF EstornaCcd(int idFpgto, decimal vlrPgto, int coo)
		{
			RetornoIF ret = new RetornoIF();

			try
			{
				// coo 0 reverses the current CCD; any other coo reverses that coo without buyer
				// data.
				if (coo == 0)
					ret = EstornaCcd();
				else
					ret = EstornaCcd(coo, null);
			}
			catch (Exception ex)
			{
				ret.Retorno = RetornoIF.RetornaMensagem(0);
				ret.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
			}

			return ret;
		}

		/// <summary>
		///  Estorna um CUPOM NÃO FISCAL.
		/// </summary>
		public RetornoIF EstornaCcd(int idxFpgto, decimal vlrFormaPagto, int cooCF, int cooCCD, ConsumidorIF consumidor)
		{
			RetornoIF ret = new RetornoIF();

			try
			{
				// cooCF only selects the branch: 0 reverses the current CCD, and otherwise cooCCD
				// is reversed without buyer data.
				if (cooCF == 0)
					ret = EstornaCcd();
				else
					ret = EstornaCcd(cooCCD, null);
			}
			catch (Exception ex)
			{
				ret.Retorno = RetornoIF.RetornaMensagem(0);
				ret.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
			}

			return ret;
		}

		/// <summary>
		/// Imprime a segunda via de um CUPOM NÃO FISCAL do tipo CDD
		/// </summary>
		public RetornoIF ImprimeSegundaViaCcd()
		{
			RetornoIF ret = new RetornoIF();
			ret.Retorno = RetornoIF.RetornaMensagem(-1);
			int rDarumaFramework = 0;

			EstruturaPastas(true, "Daruma");
			try
			{
				// Reprints through the driver and uses the same status-29 recovery as the other
				// CCD calls.
				rDarumaFramework = Drivers.DarumaFramework.iCCDSegundaVia_ECF_Daruma();
				TrataRetorno(rDarumaFramework, out ret);

				#region Trata Erros

				if (ret.Erros.Count > 0 && !ret.Erros.Exists(e => e.Codigo == 258))
				{
					RetornoIF resultStatus = RetornaStatus(29);

					if (resultStatus.Retorno.Codigo != 285)
						ret = ConverteRetornoStatusEmRetornoPadrao(resultStatus);
				}

				#endregion
			}
			catch (Exception ex)
			{
				ret.Retorno = RetornoIF.RetornaMensagem(0);
				ret.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
			}

			EstruturaPastas(false, "Daruma");

			return ret;
		}

		/// <summary>
		/// Gera o Arquivo da Nota Fistal Paulista que sera utilizado por alguns ECFs
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		public RetornoIF GerarArquivoNFPaulista(string diretorio, DateTime inicio, DateTime final)
		{
			// The HandleProcessCorruptedStateExceptions attribute lets the catch below receive
			// corrupted-state exceptions, such as access violations raised from native code, on
			// .NET Framework.
			RetornoIF ret = new RetornoIF();
			ret.Retorno = RetornoIF.RetornaMensagem(-1);

			string tipoRelat = "DATAM";
			string nmArqNFP = "NFPTDM";
			string cooInicio, cooFim;
			int rDarumaFramework;

			try
			{
				// If the report DLL check reports errors, they are returned and nothing else runs.
				ret = VerificaDllGerarNfp();
				if (ret.Erros.Count == 0)
				{
					// A start later than the end yields Retorno 0 with error 418; equal dates are
					// accepted.
					if (inicio <= final)
					{
						// VerificaDiretorio takes diretorio by ref and may change it before it is
						// written to the registry.
						ret = VerificaDiretorio(ref diretorio);
						if (ret.Retorno.Codigo == 1)
						{
							EstruturaPastas(true, "Daruma");

							// PortaSerial, converted with ToNumericString().ToInt32(), must be
							// below 6; otherwise error 454 is returned.
							if (configuracao.PortaSerial.ToNumericString().ToInt32() < 6)
							{
								// ToShortDateString follows the current culture; under a
								// dd/MM/yyyy culture the slashes are removed, leaving eight digits
								// in ddMMyyyy order.
								cooInicio = inicio.ToShortDateString().Replace("/", "");
								cooFim = final.ToShortDateString().Replace("/", "");

								// The report folder is stored under START\LocalArquivosRelatorios,
								// and generation runs only if that write returns 1.
								rDarumaFramework = Drivers.DarumaFramework.regAlterarValor_Daruma("START\\LocalArquivosRelatorios", diretorio);
								if (rDarumaFramework == 1)
								{
									int auxCont = 0;
									rDarumaFramework = 0;

									// Makes at most two generation attempts and stops early once
									// the driver returns 1.
									while (auxCont < 2 && rDarumaFramework != 1)
									{
										rDarumaFramework = Drivers.DarumaFramework.rGerarRelatorio_ECF_Daruma(nmArqNFP, tipoRelat, cooInicio, cooFim);
										auxCont++;
									}

									TrataRetorno(rDarumaFramework, out ret);

									#region Trata Erros

									if (ret.Erros.Count > 0 && !ret.Erros.Exists(e => e.Codigo == 258))
									{
										RetornoIF resultStatus = RetornaStatus(29);

										if (resultStatus.Retorno.Codigo != 285)
											ret = ConverteRetornoStatusEmRetornoPadrao(resultStatus);
									}

									#endregion
								}
								// This result overwrites ret, replacing the TrataRetorno and
								// recovery outcome. It also runs when the registry write failed,
								// using that write's return code.
								ret = ValidaRetornoGerarNfp(rDarumaFramework);
							}
							else
							{
								// Impressoras que utilizam portas maiores que 5
								ret.Erros.Add(RetornoIF.RetornaMensagem(454));
								ret.Retorno = RetornoIF.RetornaMensagem(0);
							}
						}
					}
					else
					{
						// Data inválida
						ret.Retorno = RetornoIF.RetornaMensagem(0);
						ret.Erros.Add(RetornoIF.RetornaMensagem(418));
					}
				}
			}
			catch (Exception ex)
			{
				ret.Retorno = RetornoIF.RetornaMensagem(0);
				ret.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
			}

			EstruturaPastas(false, "Daruma");

			return ret;
		}

		/// <summary>
		/// Abre a gaveta
		/// </summary>
		public RetornoIF AbreGaveta()
		{
			RetornoIF ret = new RetornoIF();
			ret.Retorno = RetornoIF.RetornaMensagem(-1);

			EstruturaPastas(true, "Daruma");
			int rDarumaFramework = 0;

			try
			{
				rDarumaFramework = Drivers.DarumaFramework.eAbrirGaveta_ECF_Daruma();
				TrataRetorno(rDarumaFramework, out ret);

				#region Trata Erros

				if (ret.Erros.Count > 0 && !ret.Erros.Exists(e => e.Codigo == 258))
				{

					// Drawer and cutter use status query 27, and 283 is the status that leaves ret
					// untouched.
					RetornoIF resultStatus = RetornaStatus(27);

					if (resultStatus.Retorno.Codigo != 283)
						ret = ConverteRetornoStatusEmRetornoPadrao(resultStatus);
				}

				#endregion

			}
			catch (Exception ex)
			{
				ret.Retorno = RetornoIF.RetornaMensagem(0);
				ret.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
			}

			EstruturaPastas(false, "Daruma");

			return ret;
		}

		/// <summary>
		/// Aciona a guilhotina da ECF
		/// </summary>
		public RetornoIF AcionaGuilhotina(CORTE_IF corte)
		{
			RetornoIF ret = new RetornoIF();
			ret.Retorno = RetornoIF.RetornaMensagem(-1);
			EstruturaPastas(true, "Daruma");
			int rDarumaFramework = 0;

			try
			{
				// With the cutter disabled no driver call is made, and ret is returned still
				// holding the -1 message.
				if (configuracao.GuilhotinaHabilitada)
				{
					string tipoCorte = new string(' ', 1);
					// COMPLETO maps to "0"; any other CORTE_IF value maps to "1".
					if (corte == CORTE_IF.COMPLETO)
						tipoCorte = "0";
					else
						tipoCorte = "1";

					rDarumaFramework = Drivers.DarumaFramework.eAcionarGuilhotina_ECF_Daruma(tipoCorte);
					TrataRetorno(rDarumaFramework, out ret);

					#region Trata Erros

					if (ret.Erros.Count > 0 && !ret.Erros.Exists(e => e.Codigo == 258))
					{
						RetornoIF resultStatus = RetornaStatus(27);

						if (resultStatus.Retorno.Codigo != 283)
							ret = ConverteRetornoStatusEmRetornoPadrao(resultStatus);
					}

					#endregion
				}
			}
			catch (Exception ex)
			{
				ret.Retorno = RetornoIF.RetornaMensagem(0);
				ret.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
			}

			EstruturaPastas(false, "Daruma");

			return ret;
		}

		/// <summary>
		/// Abre comunicação com a ECF
		/// </summary>
		public RetornoIF AbreComunicacao(string porta, int velocidade)
		{
			RetornoIF ret = new RetornoIF();
			ret.Retorno = RetornoIF.RetornaMensagem(-1);

			try
			{
				// Code 263 is required to continue; any other status is converted and returned.
				ret = RetornaStatusDllFabricante();
				if (ret.Retorno.Codigo == 263)
				{
					// Port check errors are returned as they are, and configuration is left
					// untouched.
					ret = VerificaPortaCom(porta);
					if (ret.Erros.Count == 0)
					{
						// configuracao is replaced before the XML load and the registry writes, so
						// later calls see the new instance.
						configuracao = new DRFRCFGECF();

						CarregaDarumaFrameWorkXml(porta, velocidade.AsString());

						EstruturaPastas(true, "Daruma");

						#region Grava a porta e a velocidade no registro do DarumaFramework

						// Both registry keys are written twice, with the port cut to 9 characters;
						// the return values of these writes are not checked.
						int auxCont = 0;
						while (auxCont < 2)
						{
							string sPorta = StringFormatter.GetLeft(porta.AsString(), 9);
							string sVel = velocidade.AsString();
							Drivers.DarumaFramework.regAlterarValor_Daruma(@"ECF\PortaSerial", sPorta);
							Drivers.DarumaFramework.regAlterarValor_Daruma(@"ECF\Velocidade", sVel);
							auxCont++;
						}

						#endregion

						// Status 264 loads the configuration from the printer. Otherwise defaults
						// are set, and the printer is rechecked once when those defaults differ
						// from the requested port or speed.
						RetornoIF resultStatus = RetornaStatusEcfLigado();

						if (resultStatus.Retorno.Codigo == 264)
							configuracao.Carregar();
						else
						{
							configuracao.SetarValoresPadrao();

							if (configuracao.PortaSerial != porta || configuracao.Velocidade != velocidade)
							{
								resultStatus = RetornaStatusEcfLigado();

								if (resultStatus.Retorno.Codigo == 264)
									configuracao.Carregar();
							}
						}


						// Success requires status 264 and positive value and quantity decimals.
						// Only then are the rate, payment and non-fiscal totalizer tables read
						// into the shared fields; otherwise error 258 is returned.
						if (resultStatus.Retorno.Codigo == 264 && configuracao.NumDecVlr > 0 && configuracao.NumDecQtde > 0)
						{
							// Lê o cadastro de todas as aliquotas
							LeCadastroAliquotas(out aliquotas);

							// Lê o cadastro de todas as formas de pagamento
							LeCadastroFormasPagto(out fpgtos);

							// Le o cadastro de todos os TNF
							LeCadastroTotalizadoresNaoFiscais(out tnfs);

							ret.Retorno = RetornoIF.RetornaMensagem(1);
							// The error list is replaced so that nothing left from earlier steps
							// survives a success.
							ret.Erros = new List<MensagemIF>();
						}
						else
						{
							ret.Retorno = RetornoIF.RetornaMensagem(0);
							ret.Erros.Add(RetornoIF.RetornaMensagem(258));
						}
					}
				}
				else
				{
					ret = ConverteRetornoStatusEmRetornoPadrao(ret);
				}
			}
			catch (Exception ex)
			{
				ret.Retorno = RetornoIF.RetornaMensagem(0);
				ret.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
			}

			EstruturaPastas(false, "Daruma");

			return ret;
		}

		/// <summary>
		/// Abre comunicação com a ECF
		/// </summary>
		public RetornoIF AbreComunicacao(out string porta, out int velocidade)
		{
			RetornoIF ret = new RetornoIF();
			ret.Retorno = RetornoIF.RetornaMensagem(-1);

			// These defaults, eight spaces and 0, are what the caller receives if the search fails
			// or an exception occurs.
			porta = new string(' ', 8);
			velocidade = 0;

			int rDarumaFramework = 0;

			try
			{
				ret = RetornaStatusDllFabricante();
				if (ret.Retorno.Codigo == 263)
				{
					EstruturaPastas(true, "Daruma");

					// The framework searches for the printer. Unless it returns 1, the
					// TrataRetorno result is returned and the out values keep their defaults.
					rDarumaFramework = Drivers.DarumaFramework.eBuscarPortaVelocidade_ECF_Daruma();

					TrataRetorno(rDarumaFramework, out ret);

					if (rDarumaFramework == 1)
					{
						configuracao = new DRFRCFGECF();
						// Buffers of 9 and 6 spaces are passed by ref for the registry reads to
						// fill.
						string ePorta = new string(' ', 9);
						string eVelocidade = new string(' ', 6);

						rDarumaFramework = Drivers.DarumaFramework.regRetornaValorChave_DarumaFramework("ECF", "PortaSerial", ref ePorta);
						rDarumaFramework = Drivers.DarumaFramework.regRetornaValorChave_DarumaFramework("ECF", "Velocidade", ref eVelocidade);

						porta = ePorta;
						// The speed is read as text and converted with ToInt32.
						velocidade = eVelocidade.ToInt32();

						configuracao.Carregar();

						ret = RetornaStatusEcfLigado();

						if (ret.Retorno.Codigo == 264 && configuracao.NumDecVlr > 0 && configuracao.NumDecQtde > 0)
						{
							// Lê o cadastro de todas as aliquotas
							LeCadastroAliquotas(out aliquotas);

							// Lê o cadastro de todas as formas de pagamento
							LeCadastroFormasPagto(out fpgtos);

							// Le o cadastro de todos os TNF
							LeCadastroTotalizadoresNaoFiscais(out tnfs);

							ret.Retorno = RetornoIF.RetornaMensagem(1);
							ret.Erros = new List<MensagemIF>();
						}
						else
						{
							ret.Retorno = RetornoIF.RetornaMensagem(0);
							ret.Erros.Add(RetornoIF.RetornaMensagem(258));
						}
					}
				}
				else
				{
					ret = ConverteRetornoStatusEmRetornoPadrao(ret);
				}
			}
			catch (Exception ex)
			{
				ret.Retorno = RetornoIF.RetornaMensagem(0);
				ret.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
			}

			EstruturaPastas(false, "Daruma");

			return ret;
		}

		/// <summary>
		/// Aciona a guilhotina da ECF
		/// </summary>
		public RetornoIF AcionaGuilhotina()
		{
			// The parameterless call uses PARCIAL, which AcionaGuilhotina sends as "1".
			return AcionaGuilhotina(CORTE_IF.PARCIAL);
		}

		#endregion
	}
}
