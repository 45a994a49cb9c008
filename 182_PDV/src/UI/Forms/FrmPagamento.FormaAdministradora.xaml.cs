/*
 * Part of the payment window that takes the amount for a chosen payment form and links it to a
 * card administrator record. ValidaFormaPgto first checks the sale client's card expiry and block
 * flags. It then either runs a TEF transaction or opens a value-entry dialog, and both routes
 * validate the amount through CriaFuncaoValidarValor. After a TEF transaction it calls
 * AssociaAdministradoraTEF, which reads the shared transacaoTEF field, so that field must be set
 * first. ExibeAdministradora resolves the administrator from the form code for non-TEF use, and
 * iniciarStruct builds the header for a financial entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using Draberix.Solus.GF;
using PDV.BL;
using PDV.BL.Enumerados;
using System.Xml.Serialization;
using Draberix.Automacao.TEF.Classes;
using PDV.DL.Tabelas;
using PDV.UI.Forms;
using Draberix.Framework.Windows;
using Draberix.Solus.Param;
using Draberix.Framework.IO;
using Draberix.Framework.Core;
using System.Windows.Threading;
using Draberix.Security;

namespace PDV.UI.Forms
{
	/// <summary>
	/// Lógica interna para FrmPagamento.xaml
	/// </summary>
	public partial class FrmPagamento : Window
	{
		/// <summary>
		/// Returns true only when an amount was accepted, either through a TEF transaction or the
		/// value dialog. It returns false on a block, a cancel, a failed validation or any
		/// exception. aForma and condicao are passed by reference and may be changed here, for
		/// example by a TEF prize discount.
		/// </summary>
		private bool ValidaFormaPgto(ref BsFormaPgto aForma, ref MdCondicaoPgto condicao, bool simulouPgto, string nomeAdmin)
		{
			try
			{
				bool permiteContrinuar = false;
				bool cartaoVencido = true;
                // Builds a day-one date from the client's stored card validity, e.g. "01/" plus a
                // month/year string. If parsing fails it falls back to DateTime.MinValue, which is
                // earlier than any system date, so the card counts as expired.
                DateTime dataVecimento = Draberix.Framework.Core.ConvertType.ToDateTimeOrDefault("01/" + bsPdv.VendaPdv.cadClienteVenda.FichaCredDataValCartao, DateTime.MinValue);

                cartaoVencido = dataVecimento < FNC.RetornaDataHoraSistema();

                // The expiry check applies only when the payment form requires client card data
                // and the client is registered.
                if (aForma._FormaPGTO.VerDadosCartaoCli && cartaoVencido && bsPdv.VendaPdv.cadClienteVenda.Cadastrado)
				{
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        bsPdv.TECBLO.ExibirTexto(FNC.ReduzTexto("Consulte a gerência Código - 04", true), "PRESSIONE <ESC> PARA CONTINUAR");
                    }
					GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, 102);

                    //Se o cliente possui data de vencimento inferior a data atual, permite que um operador com acesso autorize a continuidade da venda utilizando a forma de pagamento escolhida na venda
                    bool IsConfirmed = GBL.ExibeTelaPermissaoOperador(bsPdv.VendaPdv.cadClienteVenda.IdCliente, "Liberar Venda", TipoAcessoOperador.permite_libera_cliente, bsPdv.OperadorCaixa.PermiteLiberaCliente.ToBool());
					
					// When the operator permission is not confirmed, permiteContrinuar becomes
					// true. That skips the amount entry below, so the method ends returning false.
					if(!IsConfirmed)
                    {
                        if (bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            bsPdv.TECBLO.ExibirTexto(TipoOperacaoDisplay.InformePgto);
                        }
                        permiteContrinuar = true;
					}

                }

                // A blocked card shows message 103 and skips the amount entry. Control then falls
                // through to the final return false.
                if (aForma._FormaPGTO.VerDadosCartaoCli && bsPdv.VendaPdv.cadClienteVenda.FichaCredCartaoBloqueado.ToBool() && bsPdv.VendaPdv.cadClienteVenda.Cadastrado)
                {
					GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, 103);
				}
				else if (!permiteContrinuar)
				{
					string s = ("Valor Recebido (R$):");
					// The amount may be edited only when the form allows change and this condition
					// covers exactly the remaining balance of the sale.
					bool pv = (aForma._FormaPGTO.PermiteTroco && condicao.VlrBruto == bsPdv.VendaPdv.Valores.Restante); 

                    AtualizarListView(aForma, condicao);
					GBL.Repaint();

					// The TEF route is taken only when the PDV uses TEF, a TEF object exists and
					// the selected form is flagged for TEF; otherwise the value dialog is used.
					if(bsPdv.Pdv.UsaTef && bsPdv.Tef != null && aForma._FormaPGTO.UsaTef)
					{
						bsPdv.IdFormaTef = aForma.CadFormaPgto.id_forma_pgto;

						//Verifica se ja realizou algum saque
						bool saqueRealizado = false;
						// Looks for any earlier payment of this sale whose TEF transaction
						// included a cash withdrawal (ValorSaque > 0). The flag is passed to the
						// TEF screen.
						foreach (var t in bsPdv.VendaPdv.FormasList)
						{
							if (t.TransacaoTef != null)
							{
								if (t.TransacaoTef.ValorSaque > 0)
								{
									saqueRealizado = true;
									break;
								}
							}
                        }

                        // Chooses the TEF payment type from the form description after
                        // upper-casing and accent normalization: 3 if it contains "CREDITO", else
                        // 2 if it contains "DEBITO", else 0. Credit is tested first, so a
                        // description containing both gives 3.
                        int tipoPagto = (aForma._FormaPGTO.Descricao.ToUpper().NormalizeAccentedCharacters().Contains("CREDITO")) ? 3 : (aForma._FormaPGTO.Descricao.ToUpper().NormalizeAccentedCharacters().Contains("DEBITO")) ? 2 : 0;

                        // transacaoTEF is a shared field; AssociaAdministradoraTEF below reads it,
                        // so it must be assigned before that call.
                        transacaoTEF = GBL.ExibeTelaTef(tipoPagto, condicao, saqueRealizado);

						if (transacaoTEF != null)
						{
							if (transacaoTEF.Administradora.IsNotNullOrEmpty())
							{
								// Brand codes of five or more characters are cut to their first
								// five, e.g. "12345678" becomes "12345". Shorter codes are kept as
								// they are and only logged.
								if (transacaoTEF.Administradora.Length > 4)
								{
									transacaoTEF.Administradora = transacaoTEF.Administradora.Substring(0, 5);
								}
                                else
                                {
                                    FNC.GravaLogInfo("Bandeira não associada, bandeira retornada pelo Sitef = " + transacaoTEF.Administradora + "Rede = " + transacaoTEF.Rede);
                                }
							}
							else
							{
                                FNC.GravaLogInfo("Bandeira não associada,transacaoTEF.Administradora = Null,Rede = " + transacaoTEF.Rede);
							}

                            // Updates aForma and nomeAdmin by reference from the brand in
                            // transacaoTEF. The flow continues to the amount checks whichever
                            // value it returns.
                            AssociaAdministradoraTEF(ref aForma, ref condicao, simulouPgto, ref nomeAdmin);

							// The paid value starts as the amount informed in the TEF transaction,
							// before any prize discount is removed.
							aForma._FormaPGTO.ValorPago = transacaoTEF.ValorInformado;

							// Desconto Premiado
							if (transacaoTEF.DescontoPremia > 0)
							{
							    // Converts the prize discount into a percentage of the informed
							    // amount and adds it. For example, 5.00 on 100.00 adds 5%. A zero
							    // informed amount raises an exception, which the outer catch logs
							    // before returning false.
							    condicao.PercDesconto += transacaoTEF.DescontoPremia * 100 / transacaoTEF.ValorInformado;
                                bsLancFinanceiro.PercDescTef = condicao.PercDesconto;
								condicao.VlrDesconto += transacaoTEF.DescontoPremia;
								// The variation is assigned, not accumulated, as the negative of
								// the prize discount.
								condicao.VlrVariacao = -transacaoTEF.DescontoPremia;
								condicao.VlrLiquido -= transacaoTEF.DescontoPremia;
								aForma._FormaPGTO.ValorPago -= transacaoTEF.DescontoPremia;
							}

							// The same validation used by the value dialog is applied to the TEF
							// amount. Only on success is the transaction attached to the form;
							// otherwise the method returns false.
							Func<string, bool> funcao = CriaFuncaoValidarValor(ref aForma, ref condicao);
							if (funcao.Invoke(aForma._FormaPGTO.ValorPago.ToString()))
							{
								aForma._FormaPGTO.TransacaoTef = transacaoTEF;
								return true;
							}
						}
						else
						{
                            FNC.GravaLogInfo("Bandeira não associada,transacaoTEF = Null");
						}
					}
					else
					{
						// vlrMinPermitido equals the net value after a simulated payment, so the
						// amount cannot go below it; otherwise any value from zero up is allowed.
						// Rounding uses the ToEven rule.
						var entradaPediValor = new ParamPedeValor
						{
							titulo = aForma._FormaPGTO.Descricao,
							textoSolicitacao = s,
							valor = condicao.VlrLiquido,
							permiteAlterarVlr = pv,
							vlrMinPermitido = ((simulouPgto) ? condicao.VlrLiquido : 0),
							permiteTroco = aForma._FormaPGTO.PermiteTroco,
                            subTitulo = nomeAdmin + "   " + condicao.Descricao,
                            nType = Draberix.Framework.Windows.Enumerates.NumberType.Currency,
							rule = RoundingRule.ToEven,
							funcao = CriaFuncaoValidarValor(ref aForma, ref condicao),
                            Transparente = true
						};

                        if(bsPdv.VendaPdv.Vendedor != null)
                        {
                            entradaPediValor.Msg1Esq = bsPdv.VendaPdv.Vendedor.Nome;
                        }

                        if (bsPdv.VendaPdv.cadClienteVenda != null)
                        {
                            entradaPediValor.Msg2Esq = bsPdv.VendaPdv.cadClienteVenda.Nome;
                        }

						// For the first payment of a sale whose form is the return operation's
						// form, the net value is applied directly through the validation function
						// and no dialog is shown.
						if (bsPdv.VendaPdv.FormasList.Count == 0 && aForma.CadFormaPgto.id_forma_pgto == bsPdv.VendaPdv.Devolucao.CodFormaOperacao)
						{
							entradaPediValor.funcao(condicao.VlrLiquido.ToString());
                            return true;
						}

                        if (GBL.PedeValor(entradaPediValor, "valor:", 2)) 
						{
							return true;
						}
						
                        // When the dialog is cancelled or rejected, the list view is cleared and
                        // the reduced keyboard prompts for a payment again before returning false.
                        AtualizarListView(new List<string> { "" }, false);
                        GBL.Repaint(this);
                        if (bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            bsPdv.TECBLO.ExibirTexto(TipoOperacaoDisplay.InformePgto);
                        }
					}

					return false;
				}
			}
			catch (Exception e)
			{
				// Any exception in the flow is logged, and the method returns false.
				FNC.GravaLogInfo("Erro #2 ao solicitar o valor da forma de pagamento. " + e);
			}

			return false;
		}

		/// <summary>
		/// Finds the administrators registered for the form's code. If any of them uses TEF, that
		/// first TEF administrator's flags are copied into the form and the method returns false
		/// without choosing an administrator. Otherwise a single administrator is copied, or
		/// several are shown for the operator to pick. The chosen one's details are then loaded
		/// into the form, returning true.
		/// </summary>
		private bool ExibeAdministradora(ref BsFormaPgto aForma, ref MdCondicaoPgto condicao, bool simulouPgto, ref string nomeAdmin)
		{
			bool retorno = false;

			try
			{
				cad_administradora a = null;

				string s = "";

				var formaPgto = aForma._FormaPGTO;

				var lista = bsPdv.Administradoras.FindAll(x => x.id_forma_pgto == formaPgto.CodForma);

				for (int i = 0; i < lista.Count; i++)
				{
					if (lista[i].usa_tef)
					{
						// Only these five flags are copied here; IDAdministradora and nomeAdmin
						// stay unchanged on this path.
						aForma._FormaPGTO.VerDadosCartaoCli = lista[i].verifica_dados_cliente.ToBool();
						aForma._FormaPGTO.IdTef = lista[i].id_tef;
						aForma._FormaPGTO.UsaTef = lista[i].usa_tef;
						aForma._FormaPGTO.ImprimirContraVale = lista[i].imprime_contra_vale.ToBool();
						aForma._FormaPGTO.PegaVencCli = lista[i].pega_venc_cli;

						return false;
					}
				}

				if (lista.Count > 0)
				{
					if (lista.Count > 1)
					{
						// A null pick from the list leads to the return false further down.
						a = FNC.ExibeListaAdministradoras(lista);
					}
					else
					{
						a = new cad_administradora();
						lista[0].CopyInstance(a);
					}
				}

				try
				{
					if (a != null)
					{
						aForma._FormaPGTO.IDAdministradora = a.id_administradora;

						// The full administrator record is loaded by company and administrator id
						// from the local database, and its settings overwrite the form's fields.
						MdAdministradora rgAdmin = new MdAdministradora(bsPdv.Pdv.IdEmpresa, a.id_administradora,bsPdv.dbLocal);

						s = rgAdmin.Nome;
						nomeAdmin = s;
						aForma._FormaPGTO.PegaVencCli = rgAdmin.PegaVencCli;
                        aForma._FormaPGTO.ForaQtdeDias = rgAdmin.ForaQtdeDias;
                        aForma._FormaPGTO.DiasReembolso = rgAdmin.DiasReembolso;
                        aForma._FormaPGTO.CodForn = rgAdmin.CodForn;
						 aForma._FormaPGTO.VerDadosCartaoCli = rgAdmin.ChecaDadosCli;
                        aForma._FormaPGTO.LancarBaixadoFinanceiroPagar = rgAdmin.LancBTFinancPagar;
                        aForma._FormaPGTO.LancarBaixadoFinanceiroReceber = rgAdmin.LancBTFinancReceber;
                        aForma._FormaPGTO.ImprimirContraVale = rgAdmin.ImpContraVale;
                        aForma._FormaPGTO.IdTef = rgAdmin.IdTef;
                        aForma._FormaPGTO.cnpj = rgAdmin.cnpj_fornecedor;
                        aForma._FormaPGTO.PercTaxaADM = rgAdmin.PercTaxaAdm;

                        aForma._FormaPGTO.UsaTef = rgAdmin.UsaTef;
                        aForma._FormaPGTO.PegaVencCli = rgAdmin.PegaVencCli;
                        
						retorno = true;
					}
					else
					{
						return false;
					}
				}
				catch (Exception e)
				{
					// A failure while loading the record shows message 106, and the method returns
					// false.
					GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, 106);
					FNC.TratarErro(e);
				}
			}
			catch (Exception e)
			{
                FNC.TratarErro(e);
                FNC.GravaLogAviso("Erro #2 ao solicitar o valor da forma de pagamento");
			}

			return retorno;
		}

		/// <summary>
		/// Links the TEF result to an administrator. It prefers administrators whose
		/// codigo_bandeira equals the returned brand and that have a positive id_tef. If none
		/// match, it uses all TEF administrators with a positive id_tef. It returns true only when
		/// an administrator record was loaded into aForma. If both lists are empty, nothing is
		/// changed and it returns false.
		/// </summary>
		private bool AssociaAdministradoraTEF(ref BsFormaPgto aForma, ref MdCondicaoPgto condicao, bool simulouPgto, ref string nomeAdmin)
		{
			bool retorno = false;

			try
			{
				cad_administradora a = null;

				string s = "";

				var formaPgto = aForma._FormaPGTO;

				var lista = new List<cad_administradora>();
                lista = bsPdv.Administradoras.FindAll(x => x.codigo_bandeira == transacaoTEF.Administradora);

                lista = lista.FindAll(x => x.id_tef > 0);
               // Records whether the brand itself matched, before the list may be replaced by the
               // general TEF list.
               var quedUsaTef =  lista.Count > 0;

                var listaAdmin = bsPdv.Administradoras.FindAll(x => x.usa_tef);

                listaAdmin = listaAdmin.FindAll(x => x.id_tef > 0);

                lista = lista.Count > 0 ? lista :listaAdmin;

				try
				{
                    if (lista != null)
                    {
                        if (lista.Count > 0)
                        {
                            a = lista[0];
                            // A first match with brand "00000", or a list that came from the
                            // general fallback, sends the search to the administrators of this
                            // payment form that have no brand code.
                            if (a.codigo_bandeira == "00000" || !quedUsaTef)
                            {
                                lista = bsPdv.Administradoras.FindAll(x => x.id_forma_pgto == formaPgto.CodForma);

                                lista = lista.FindAll(x => x.codigo_bandeira.IsNullOrEmpty());

                                if (lista.Count > 0)
                                {

                                    // Several candidates are offered for the operator to choose; a
                                    // single one is used directly.
                                    a = lista.Count > 1 ? FNC.ExibeListaAdministradoras(lista) : lista[0];
                                    if (!a.IsNull())
                                    {

                                        aForma._FormaPGTO.IDAdministradora = a.id_administradora;

                                        MdAdministradora rgAdmin = new MdAdministradora(bsPdv.Pdv.IdEmpresa, a.id_administradora,bsPdv.dbLocal);

                                        s = rgAdmin.Nome;
                                        nomeAdmin = s;
                                        aForma._FormaPGTO.PegaVencCli = rgAdmin.PegaVencCli;
                                        aForma._FormaPGTO.ForaQtdeDias = rgAdmin.ForaQtdeDias;
                                        aForma._FormaPGTO.DiasReembolso = rgAdmin.DiasReembolso;
                                        aForma._FormaPGTO.CodForn = rgAdmin.CodForn;
                                        aForma._FormaPGTO.VerDadosCartaoCli = rgAdmin.ChecaDadosCli;
                                        aForma._FormaPGTO.LancarBaixadoFinanceiroPagar = rgAdmin.LancBTFinancPagar;
                                        // Here the receivable setting is taken from the
                                        // cad_administradora row a, not from the loaded record as
                                        // the other fields are.
                                        aForma._FormaPGTO.LancarBaixadoFinanceiroReceber = a.lanca_titulo_receber_baixado;
                                        aForma._FormaPGTO.PegaVencCli = rgAdmin.PegaVencCli;
                                        aForma._FormaPGTO.ImprimirContraVale = rgAdmin.ImpContraVale;
                                        aForma._FormaPGTO.IdTef = rgAdmin.IdTef;
                                        aForma._FormaPGTO.cnpj = rgAdmin.cnpj_fornecedor;
                                        aForma._FormaPGTO.PercTaxaADM = rgAdmin.PercTaxaAdm;
                                        aForma._FormaPGTO.UsaTef = rgAdmin.UsaTef;
                                        retorno = true;

                                    }
                                }
                                else
                                {
                                    // With no fallback administrator nothing is written to
                                    // aForma and the method returns false.
                                    a = new cad_administradora();
                                    lista.FirstOrDefault()?.CopyInstance(a);
                                }
                            }
                            else
                            {
                                // The brand matched a specific administrator, so its record is
                                // loaded without asking the operator.
                                aForma._FormaPGTO.IDAdministradora = a.id_administradora;

                                MdAdministradora rgAdmin = new MdAdministradora(bsPdv.Pdv.IdEmpresa, a.id_administradora,bsPdv.dbLocal);

                                s = rgAdmin.Nome;
                                nomeAdmin = s;
                                aForma._FormaPGTO.PegaVencCli = rgAdmin.PegaVencCli;
                                aForma._FormaPGTO.ForaQtdeDias = rgAdmin.ForaQtdeDias;
                                aForma._FormaPGTO.DiasReembolso = rgAdmin.DiasReembolso;
                                aForma._FormaPGTO.CodForn = rgAdmin.CodForn;
                                aForma._FormaPGTO.VerDadosCartaoCli = rgAdmin.ChecaDadosCli;
                                aForma._FormaPGTO.LancarBaixadoFinanceiroPagar = rgAdmin.LancBTFinancPagar;
                                aForma._FormaPGTO.LancarBaixadoFinanceiroReceber = a.lanca_titulo_receber_baixado;
                                aForma._FormaPGTO.PegaVencCli = rgAdmin.PegaVencCli;
                                aForma._FormaPGTO.ImprimirContraVale = rgAdmin.ImpContraVale;
                                aForma._FormaPGTO.IdTef = rgAdmin.IdTef;
                                aForma._FormaPGTO.cnpj = rgAdmin.cnpj_fornecedor;
                                aForma._FormaPGTO.PercTaxaADM = rgAdmin.PercTaxaAdm;
                                aForma._FormaPGTO.UsaTef = rgAdmin.UsaTef;
                                retorno = true;
                            }


                        }
                    }
                    else
                    {
                        return false;
                    }
				}
				catch (Exception e)
				{
					// A failure while loading shows message 106 and leaves the return value false.
					GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, 106);
                    FNC.TratarErro(e);
				}
			}
			catch (Exception e)
			{
                FNC.TratarErro(e);
                FNC.GravaLogAviso("Erro #2 ao solicitar o valor da forma de pagamento");
			}

            return retorno;
		}

		/// <summary>
		/// Builds the header of a credit entry originating from a sale coupon. It uses the current
		/// company, cash operator and system time, and the total given. The client code is 0 when
		/// the sale has no client, and idRef is -1. On an exception it logs and returns the type's
		/// default value.
		/// </summary>
		private RalmefenInicial iniciarStruct(decimal vlrBruto)
		{
            try
            {
                return new RalmefenInicial
                {
                    aOrigemLancamento = EnmOrigemLancamento.Cupom,
                    codLoja = bsPdv.Empresa.IdEmpresa,
                    codUser = bsPdv.OperadorCaixa.IdOperador,
                    dtEmissao = FNC.RetornaDataHoraSistema(),
                    oCodCliForn = bsPdv.VendaPdv.cadClienteVenda != null ? bsPdv.VendaPdv.cadClienteVenda.IdCliente : 0,
                    oTipoLancamento = EnmTipoLancamento.Credito,
                    vlrTotal = vlrBruto,
                    idRef = -1
                };
            }
            catch (Exception e)
            {
                FNC.GravaLogInfo("Falha ao iniciar a struct do lançamento financeiro! " + e);
                return default(RalmefenInicial);
            }
		}
	}
}
