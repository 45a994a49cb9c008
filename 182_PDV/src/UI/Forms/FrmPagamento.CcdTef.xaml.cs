using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Draberix.Automacao.ECF;
using Draberix.Automacao.SAT;
using Draberix.Automacao.TEF;
using Draberix.Automacao.TEF.Classes;
using Draberix.Automacao.Dual;
using Draberix.Framework.Data;
using Draberix.Framework.Core;
using Draberix.Framework.Windows;
using Draberix.Framework.Handling;
using Draberix.Controls;
using Draberix.ElsaVo.Business;
using PDV.BL;
using Status = PDV.BL.Status;
using MessageBox = System.Windows.MessageBox;

namespace PDV.UI.Forms
{
	#region Termo de Garantia - Pagamento
	/// <summary>
	/// Interaction logic for FrmPagamento.xaml
	/// </summary>
	public partial class FrmPagamento : Window
    {
        
		#region --- Funçoes e Metodos CCD ---

		public void nrSerieReceita()
		{
			// False on an empty list. The linked document is printed when any product asks for a
			// serial number or a prescription.
			bool nr_serie = BL.bsPdv.VendaPdv.listaProd.Exists(p => p.produto.PedeNrSerie || p.produto.PedeReceita);
			if (nr_serie)
			{
				// The waiting messages appear only with ECF, but the print call below runs in
				// either case.
				if (bsPdv.Pdv.UsaEcf)
				{
					if (bsPdv.Pdv.UsaTecladoReduzido)
					{
						bsPdv.TECBLO.It_teclado.Limpa();
						bsPdv.TECBLO.It_teclado.ExibeTexto("AGUARDE, DOCUMENTO VINCULADO");
					}
					this.SetaDisplayTL("AGUARDE, DOCUMENTO VINCULADO...");
				}
				FNC.ImprimeNrSerieReceita();
			}
		}

		/// <summary>Método para a impressão do Contra-vale na aba CCD do dosPDV.</summary>
		/// <param name="troco">Valor do troco.</param>
		public void ImprimeContraVale(decimal troco)
        {
            // Without ECF nothing is printed.
            if (bsPdv.Pdv.UsaEcf)
            {
                // um objeto de RetornoIF --> Class utilizada para o controle de retorno dos objetos utilizado pela função AbreCupomNaoFiscal.
                RetornoIF retIf = new RetornoIF();

                //Declaração das variáveis para iinísio da impressão do CNF.
                int iAr = 0, iRow = 0;


                if (bsPdv.Pdv.UsaTecladoReduzido)
                {
                    bsPdv.TECBLO.It_teclado.Limpa();
                    bsPdv.TECBLO.It_teclado.ExibeTexto("AGUARDE, EMISSÃO DE CONTRA-VALE");
                }
                SetaDisplayTL("AGUARDE, EMISSÃO DE CONTRA-VALE...");

                // laço repetido enquanto o operador optar em tentar reimprimir após um erro na impressão.
                while (true)
                {
                    // iAr and iRow are passed by reference and the same variables are reused on
                    // every retry.
                    retIf = bsPdv.ECFBLO.It_ecf.AbreCupomNaoFiscal(out iAr, out iRow);
                    if (retIf.Retorno.Codigo != 1)
                    {
                        // desbloqueia o teclado
                        FNC.BlockInput(false);

                        // Respostas de Erros:
                        FNC.GravaLogInfo("A função retornou erro: " +
                            "PDV.BL.bsPdv.ECFBLO.It_ecf.AbreCupomNaoFiscal", retIf.Erros);

                        GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_ECF, retIf.Erros);

                        // Caso a solução esteja com o Teclado Reduzido o operador não vai ver o pop-up que contém a pergunta de repetição
                        // a reimpressao deve ser enviada para o display e o operador deve confirmar com o botão F1
                        if (bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            bsPdv.TECBLO.MsgConfirmacao();
                        }

                        if (!bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV, "Impressora não responde. Deseja tentar novamente? (Sim/Não)", true))
                        {
                            FNC.BlockInput(false);
                            break;
                        }
                        else
                        {
                            // Caso o operador optar em tentar novamente a cada iteração sera bloqueado o teclado
                            FNC.BlockInput(true);
                        }
                    }
                    else
                    {
                        retIf = bsPdv.ECFBLO.It_ecf.RecebeItemCupomNaoFiscal("Contra-vale", troco);
                        if (retIf.Retorno.Codigo != 1)
                        {
                            // desbloqueia o teclado
                            FNC.BlockInput(false);

                            // Respostas de Erros:
                            FNC.GravaLogInfo("A função retornou erro: " +
                                "PDV.BL.bsPdv.ECFBLO.It_ecf.RecebeItemCupomNaoFiscal", retIf.Erros);

                            GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_ECF, retIf.Erros);

                            // Caso a solução esteja com o Teclado Reduzido o operador não vai ver o pop-up que contém a pergunta de repetição
                            // a reimpressao deve ser enviada para o display e o operador deve confirmar com o botão F1
                            if (bsPdv.Pdv.UsaTecladoReduzido)
                            {
                                bsPdv.TECBLO.MsgConfirmacao();
                            }

                            if (!bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV, "Impressora não responde. Deseja tentar novamente? (Sim/Não)", true))
                            {
                                FNC.BlockInput(false);
                                break;
                            }
                            else
                            {
                                // Caso o operador optar em tentar novamente a cada iteração sera bloqueado o teclado
                                FNC.BlockInput(true);
                            }
                        }
                        else
                        {
                            retIf = bsPdv.ECFBLO.It_ecf.TotalizaCupomNaoFiscal();
                            // When totalizing fails, payment is skipped and retIf still holds the
                            // totalize result, so the failure branch below handles both calls.
                            if (retIf.Retorno.Codigo == 1)
                            {
                                retIf = bsPdv.ECFBLO.It_ecf.EfetuaPagamentoCupomNaoFiscal(1, troco);
                            }
                            if (retIf.Retorno.Codigo != 1)
                            {
                                FNC.BlockInput(false);
                                if (bsPdv.Pdv.UsaTecladoReduzido)
                                {
                                    // Only this failure also sends the ECF message to the display.
                                    bsPdv.TECBLO.MsgECF();
                                }
                                // Respostas de Erros
                                FNC.GravaLogInfo("A função retornou erro: " +
                                    "PDV.BL.bsPdv.ECFBLO.It_ecf.EfetuaPagamentoCupomNaoFiscal", retIf.Erros);

                                GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_ECF, retIf.Erros);

                                // Caso a solução esteja com o Teclado Reduzido o operador não vai ver o pop-up que contém a pergunta de repetição
                                // a reimpressao deve ser enviada para o display e o operador deve confirmar com o botão F1
                                if (bsPdv.Pdv.UsaTecladoReduzido)
                                {
                                    bsPdv.TECBLO.MsgConfirmacao();
                                }

                                if (!bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV, "Impressora não responde. Deseja tentar novamente? (Sim/Não)", true))
                                {
                                    FNC.BlockInput(false);
                                    break;
                                }
                                else
                                {
                                    // Caso o operador optar em tentar novamente a cada iteração sera bloqueado o teclado
                                    FNC.BlockInput(true);
                                }
                            }
                            else
                            {
                                // Encerra o CCD
                                retIf = bsPdv.ECFBLO.It_ecf.EncerraCupomNaoFiscal();
                                if (retIf.Retorno.Codigo != 1)
                                {
                                    FNC.BlockInput(false);
                                    // Respostas de Erros
                                    FNC.GravaLogInfo("A função retornou erro: " +
                                        "PDV.BL.bsPdv.ECFBLO.It_ecf.EncerraCupomNaoFiscal", retIf.Erros);

                                    GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_ECF, retIf.Erros);

                                    // Caso a solução esteja com o Teclado Reduzido o operador não vai ver o pop-up que contém a pergunta de repetição
                                    // a reimpressao deve ser enviada para o display e o operador deve confirmar com o botão F1
                                    if (bsPdv.Pdv.UsaTecladoReduzido)
                                    {
                                        bsPdv.TECBLO.LimpaDisplay();
                                        bsPdv.TECBLO.MsgConfirmacao();
                                    }

                                    if (!bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV, "Impressora não responde. Deseja tentar novamente? (Sim/Não)", true))
                                    {
                                        FNC.BlockInput(false);
                                        break;
                                    }
                                    else
                                    {
                                        // Caso o operador optar em tentar novamente a cada iteração sera bloqueado o teclado
                                        FNC.BlockInput(true);
                                    }
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }
                    }

                    // se chegar neste ponto, cancela os dados inseridos na impressora
                    retIf = bsPdv.ECFBLO.It_ecf.CancelaCupomNaoFiscal();
                    // A cancel failure is only logged, and only when the code is 0; the loop
                    // retries in any case.
                    if (retIf.Retorno.Codigo == 0)
                        FNC.GravaLogInfo("A função retornou erro: " +
                            "PDV.BL.bsPdv.ECFBLO.It_ecf.CancelaCupomNaoFiscal", retIf.Erros);
                }


                // Runs after the loop however it ended, on success or after the operator gave up.
                // A status code of 119 leads to one more cancel of the non-fiscal receipt.
                retIf = bsPdv.ECFBLO.It_ecf.RetornaStatus(33);
                if (retIf.Retorno.Codigo == 119)
                {
                    bsPdv.ECFBLO.It_ecf.CancelaCupomNaoFiscal();
                    if (retIf.Retorno.Codigo == 0)
                        FNC.GravaLogInfo("A função retornou erro: " +
                            "PDV.BL.bsPdv.ECFBLO.It_ecf.CancelaCupomNaoFiscal", retIf.Erros);
                }
                else if (retIf.Retorno.Codigo == 0)
                    FNC.GravaLogInfo("A função retornou erro: " +
                        "PDV.BL.bsPdv.ECFBLO.It_ecf.RetornaStatus(33)", retIf.Erros);
            }
        }

        private void ExibirMsgReterCupom()
        {
            // Alerta ao Operador. Verifica se Usa Teclado
            if (bsPdv.Pdv.UsaTecladoReduzido)
            {
                // Atenção: No display será exibida a mensagem para o operador
                //          em cima da tela não aparece nada.
                bsPdv.TECBLO.It_teclado.Limpa();
                bsPdv.TECBLO.ExibirTexto("VERIFIQUE A MENSAGEM NA TELA", 0, 0);
                bsPdv.TECBLO.ExibirTexto("PRESSIONE <ESC> PARA CONTINUAR", 2, 0);
            }

            GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, "Transação não foi efetuada. \nFavor reter o Cupom.", "");


        }

        private void ExibeDisplayFinalizandoCupom()
        {
            // Only the reduced keyboard's display shows this message; the screen is left
            // unchanged.
            if (bsPdv.Pdv.UsaTecladoReduzido)
            {
                bsPdv.TECBLO.LimpaDisplay();
                bsPdv.TECBLO.ExibirTexto("AGUARDE, FINALIZANDO O CUPOM", 0, 0);
            }
        }
        #endregion

		#region --- Funcionalidades em Geral ---

		private static void SetaCfEncerrado()
		{
			try
			{
				// Without a local database nothing is marked.
				if (bsPdv.dbLocal != null)
				{
					// Table and key column come from two fixed pairs chosen by
					// Status.EmProcessoCnf. Only the id goes in as a parameter.
					string cTabela = "PDV_VENDA_CF";
					string cCampo = "ID_PDV_VENDA_CF";
					int idPdvVenda = bsPdv.VendaPdv.IdPdvVendaCf;
					//enquanto estiver na venda em processo cnf
					if (Status.EmProcessoCnf)
					{
						cTabela = "PDV_VENDA_CNF";
						cCampo = "ID_PDV_VENDA_CNF";
						idPdvVenda = bsPdv.VendaPdv.IdPdvVendaCnf;
					}
					DatabaseCommand cmd = new DatabaseCommand(bsPdv.dbLocal);
					cmd.CommandText = "UPDATE " + cTabela + " SET ENCERRADO = @ENCERRADO WHERE " + cCampo + " = @ID_VENDA";
					cmd.Parameters["@ENCERRADO"] = 1;
					cmd.Parameters["@ID_VENDA"] = idPdvVenda;
					cmd.ExecuteNonQuery();
				}
			}
			catch (Exception ex)
			{
				// Failures are logged and swallowed, so the sale flow continues even when the row
				// is not marked.
				FNC.GravaLogInfo("Falha ao executar o método ConfirmarEncerramento()." + ex);
			}
		}


		private void ConfirmaRecarga()
		{
			/*verifica se a venda que terminou é uma venda de RV*/
			if (Status.EmProcessoRV)
			{
				bool cofirmado = false;
				bool ImprimeRecarga = false;
				string mensagemErro = "";
				clsProdutoTransacao ProRV = BL.bsPdv.VendaPdv.produtoTransacao;

				// realiza loop para da oportunidade ao operador de tentar novamente caso dê algum erro.
				while (true)
				{
					IServiceSynoza contrato;
					Exception mensagemErroConexao = null;

					//chama o servico de confirmação pela URL do SYNOZA
					bool conectar = FNC.ConectaServicoSynoza(bsPdv.ArqConfigPdv.UrlSrvSynoza, out contrato, out mensagemErroConexao);
					// Confirmation is attempted only when the connection succeeded. Otherwise the
					// message is built from messages 114 and 14, and a retry reconnects from
					// scratch.
					if (conectar)
					{
						cofirmado = BL.bsPdv.ServicoElsaVo.ConfirmacaoRecarga(ProRV.codCompra, 0, out mensagemErro);
					}
					else
					{
						mensagemErro = BsMsg.RetornaMensagem(114) + Environment.NewLine + BsMsg.RetornaMensagem(14);
					}

					// verifica se a confirmação foi de fato efetuada!
					if (cofirmado)
					{
						// se o PDV estiver usando ECF ou Dual, atiba verdadeiro para imprimir o comprovante depois que encerrar a venda na Impresora
						if (bsPdv.Pdv.UsaDual || bsPdv.Pdv.UsaEcf)
						{
							// Only ECF and Dual set this, so with other printers this method never
							// prints the top-up receipt.
							ImprimeRecarga = true;
						}
						break;
					}
					else
					{
						// The message is shown only when one was set; the retry question is asked
						// in any case.
						if (mensagemErro != "") bsPdv.ExibirTelaMsg(BL.bsPdv.MSG_TITULO_PDV, new List<string>() { mensagemErro });

						if (bsPdv.Pdv.UsaTecladoReduzido)
						{
							bsPdv.TECBLO.LimpaDisplay();
							bsPdv.TECBLO.MsgConfirmacao();
						}

						//pergunta ao operador se quer tentar confirmar novamente
						if (!bsPdv.ExibirTelaPergunta(BL.bsPdv.MSG_TITULO_PDV, "Erro ao confirmar recarga." + Environment.NewLine + "Tentar novamente?", true))
						{
							//Exibe a tela de processamento quando optar em sair do ciclo, ou seja, não tentar novamente.
							bsPdv.ExibirTelaProcesso(BL.bsPdv.MSG_TITULO_PDV, new List<string>() { "Cancelando recarga" });
							// Declining cancels the non-fiscal sale and leaves cofirmado false, so
							// no receipt is printed.
							BL.bsPdv.VendaPdv.CancelaCNF(false, true, false);
							bsPdv.FechaTelaProcesso();
							break;
						}
					}
				}

				// caso a confirmação tenha sido efetuada, imprime o comprovante
				if (cofirmado && ImprimeRecarga)
				{
					FNC.ImprimeComprovanteElsaVo(bsPdv.VendaPdv.operadoraRecarga.nomeOperadora, ProRV.DDD, ProRV.fone, ProRV.valorProduto,
						bsPdv.VendaPdv.nsu, ProRV.dataHoraOperacao);
				}

			}
		}

		#endregion

		#region --- Métodos TEF ---

		private static void VerificarSaqueTef()
		{
			try
			{
				if (bsPdv.VendaPdv != null && bsPdv.VendaPdv.FormasList != null)
				{
					// With exactly one form the cash-back goes to that same form. With an empty
					// list nothing changes.
					if (bsPdv.VendaPdv.FormasList.Count > 1)
					{
						decimal valorSaque = 0;

						// percorre todas as formas feitas pelo operador verificando se algum TEF teve saque!
						foreach (_FormaPGTO forma in bsPdv.VendaPdv.FormasList)
						{
							if (forma.TransacaoTef != null)
							{
								if (forma.TransacaoTef.ValorSaque > 0)
								{
									valorSaque = forma.TransacaoTef.ValorSaque;
									// seta o valor pago na venda, incluindo o valor do Saque
									bsPdv.VendaPdv.Valores.Pago += forma.TransacaoTef.ValorSaque;
									break;
								}
							}
						}

						// caso tenha algum TEF com saque, o valor de saque deve ser incluído na forma "DINHEIRO".
						if (valorSaque > 0)
						{
							// The match ignores case and surrounding spaces and accepts the word
							// anywhere in the description, so "Dinheiro" and "PAGTO DINHEIRO" both
							// qualify. Only the first match receives the cash-back.
							int index = bsPdv.VendaPdv.FormasList.FindIndex(x => x.Descricao.ToLower().Trim().Contains("dinheiro"));
							if (index != -1)
							{
								bsPdv.VendaPdv.FormasList[index].ValorPago += valorSaque;
								// The form that received the cash-back is moved to the end of the
								// list. Example: [Dinheiro 20, Cartão 100 with cash-back 50]
								// becomes [Cartão 100, Dinheiro 70], and Valores.Pago grows by 50.
								InverterPosicaoCartao(index);
							}
							else
							{
								// Caso não tenha nenhuma forma com o nome "DINHEIRO" o sistema vai verificar se há alguma forma com nome referente ao cartão e se o 
								// forma usada na venda é diferente da forma sendo um cartão de crédito ou débito. Regra pensada com base na possibilidade de usar
								// um cartão de crédito e chamar o programa de saque do TEF, de modo que o programa irá usar um cartão de débito para fazer o saque.
								int index2 = bsPdv.VendaPdv.FormasList.FindIndex(x => x.Descricao.ToLower().Trim().RemoveOtherAccentedAndSpecialCharacters().Contains("cartao") && x.TransacaoTef != null && x.TransacaoTef.ValorSaque > 0);
								if (index2 != -1)
								{
									bsPdv.VendaPdv.FormasList[index2].ValorPago += valorSaque;
									InverterPosicaoCartao(index2);
								}
							}
						}

					}
					else if (bsPdv.VendaPdv.FormasList.Count == 1)
					{
						// caso tenha saque, os valores devem ser alterados na forma e na venda. OBS.: O VALOR PAGO É SOMADO ANTES DE INFORMAR OS DADOS PARA O TEF,
						// com isso o valor não fica errado.
						if (bsPdv.VendaPdv.FormasList[0].TransacaoTef != null && bsPdv.VendaPdv.FormasList[0].TransacaoTef.ValorSaque > 0)
						{
							// The sale's paid total and the single form grow by the same
							// cash-back. Example: a card payment of 100 with cash-back 30 ends at
							// 130 in both.
							bsPdv.VendaPdv.Valores.Pago += bsPdv.VendaPdv.FormasList[0].TransacaoTef.ValorSaque;
							bsPdv.VendaPdv.FormasList[0].ValorPago += bsPdv.VendaPdv.FormasList[0].TransacaoTef.ValorSaque;
						}
					}
				}
			}
			catch (Exception ex) { FNC.GravaLogInfo("Erro ao inverter as posições do pagamento, método VerificarSaqueTef(). " + ex); }

		}

        /// <summary>Método para trocar a posição da Forma pagamento do tipo Cartão/TEF para outra posição do formas list.</summary>
        /// <param name="index">Index atual do formas List.</param>
		private static void InverterPosicaoCartao(int index)
        {
            // Removing and re-adding keeps the relative order of the other forms. Example: [A, B,
            // C] with index 0 becomes [B, C, A]. The index must be valid, because it is not
            // checked here.
            _FormaPGTO novaFormaPgto = bsPdv.VendaPdv.FormasList[index];
            bsPdv.VendaPdv.FormasList.RemoveAt(index);
            bsPdv.VendaPdv.FormasList.Add(novaFormaPgto);
        }

        /// <summary>Função para a impressão do TEF apenas para o CCD.</summary>
        /// <param name="formas">As formas que foram feitas na veda, contendo as respostas do TEF em expecifico das formas do tipo TEF.</param>
        /// <param name="numImpressoes">Quantidade de impressões que devem ser realizadas.</param>
        /// <returns>Retorna verdadeiro caso a impressão do CCD tenha sido efetuada ou false caso deva cancelar o TEF e o CCD.</returns>
        private bool ReimpressaoCCD(List<_FormaPGTO> formas, int numImpressoes)
        {
            bool imprimirNovamente = true;
            bool retorno = false;

            try
            {
                // Both branches clear the flag, so this loop runs once; it asks the question after
                // a failed print. Declining closes the CCD and returns false. Accepting closes it
                // and returns the result of reprinting.
                while (imprimirNovamente)
                {
                    //Desbloqueia o teclado caso esteja bloqueado
                    FNC.BlockInput(false);

                    // Caso a máquina esteja usando Teclado Rudzido enviar a mensagem para o Display e aguardar a confirmação do operador
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        bsPdv.TECBLO.LimpaDisplay();
                        bsPdv.TECBLO.MsgConfirmacao();
                    }

                    if (!bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV, "Impressora não responde. \nDeseja tentar novamente? (Sim/Não)", true))
                    {
                        FNC.GravaLogInfo("Erro no método de impressão do CCD: O operador optou em não tentar novamente, a transação TEF foi cancelada.");

                        // fechar a impressão do CCD
                        RetornoIF ret1 = bsPdv.ECFBLO.It_ecf.EncerraCcd();

                        // Caso a função retorne algum erro que possa ter ocorrido ao encerrar o comprovante não fiscal, enviar, porém não irá travar o
                        // fluxo do PDV
                        if (ret1.Retorno.Codigo != 1)
                        {
                            FNC.GravaLogInfo("A função retornou erro: " +
                                 "PDV.BL.bsPdv.ECFBLO.It_ecf.EncerraCcd(Reimpressão)", ret1.Erros);
                        }

                        imprimirNovamente = false;
                    }
                    else
                    {
                        //Bloqueia o teclado apenas uma parte da impressão caso a impressora esteja com problemas.
                        FNC.BlockInput(true);

                        // antes de tentar reimprimir, exibir a mensagem de agruade.
                        ExibeDisplayFinalizandoCupom();

                        // fechar a impressão do CCD
                        RetornoIF ret2 = bsPdv.ECFBLO.It_ecf.EncerraCcd();
                        if (ret2.Retorno.Codigo != 1)
                        {
                            FNC.GravaLogInfo("A função retornou erro: " +
                                "PDV.BL.bsPdv.ECFBLO.It_ecf.EncerraCcd(REimpressão)", ret2.Erros);
                        }

                        // chama o método de imprimir o conteudo do CCD e o relatório gerencial
                        retorno = ImprimirCddRelGerencial(formas, numImpressoes);

                        //finaliza o laço
                        imprimirNovamente = false;
                    }
                    //Bloqueia o teclado
                    FNC.BlockInput(true);
                }
            }
            catch (Exception ex)
            {
                FNC.GravaLogInfo("A função retornou erro: " +
                    "PDV.BL.bsPdv.ECFBLO.It_ecf.ReimpressaoCCD()." + ex);
                // Any exception makes the caller treat the print as failed.
                retorno = false;
            }

            // Retorna o resultado sendo verdadeiro caso o relatório gerencial tenha sido efetuado com êxito ou falso caso seja necessário cancelar a venda.
            return retorno;
        }

        /// <summary>Método que imprime o conteudo do CCD e o relatório gerencial sobre o TEF na impressora fiscal.</summary>
        /// <param name="transacoes">Lista ddo tipo FormaPGté contendo as formas feitas pelo usuário, principalmente contendo o NSU gerado pela TEF.</param>
        /// <param name="numImpressoes">Quantidade de impressões configuradas na NF. 1 de cliente e 1 do Lojista, 2 do Cliente e 2 do Lojista.</param>
        /// <returns>Retorna verdadeiro quando não houver requisição de cancelamento do TEF e do CCD.</returns>
        private bool ImprimirCddRelGerencial(List<_FormaPGTO> transacoes, int numImpressoes)
        {
            // Stays false when the point of sale does not use ECF, because only that branch sets
            // it.
            bool retorno = false;
            try
            {
                // define os textos que serão impressos, baseado na quantidade de impressões configurada 1 de cliente e 1 do lojista, etc...
                List<string> txtImp = DefineTextoImpressao(transacoes, numImpressoes);

                // coposição do relatório gerencial na fiscal, definir sempre que são impressos dois comprovantes.
                if (bsPdv.Pdv.UsaEcf)
                {
                    //imprime o relatório gerencial
                    RetornoIF ret4 = bsPdv.ImprimeRG(txtImp.ToArray(), false, false);

                    // Only code 0 is treated as failure. Any other code falls to the else branch
                    // and counts as printed.
                    if (ret4.Retorno.Codigo == 0)
                    {
                        FNC.GravaLogInfo("A função retornou erro: " +
                            "PDV.BL.bsPdv.ECFBLO.It_ecf.ImprimeRG", ret4.Erros);
                        GBL.ExibirTelaMsg(BL.bsPdv.MSG_TITULO_ECF, ret4.Erros);

                        bool sair = true;
                        // Repeats until the report prints or the operator declines. Declining
                        // leaves retorno false, so the caller cancels the TEF and the CCD.
                        while (sair)
                        {
                            FNC.BlockInput(false);
                            // Caso a solução esteja com o Teclado Reduzido o operador não vai ver o pop-up que contém a pergunta de repetição
                            // a reimpressao deve ser enviada para o display e o operador deve confirmar com o botão F1
                            if (bsPdv.Pdv.UsaTecladoReduzido)
                            {
                                bsPdv.TECBLO.LimpaDisplay();
                                bsPdv.TECBLO.MsgConfirmacao();
                            }

                            // Caso o operador optar em não tentar novamente, deve ser cancelado o comprovante TEF e sair do método.
                            if (!bsPdv.ExibirTelaPergunta(BL.bsPdv.MSG_TITULO_PDV, "Impressora não responde. \nDeseja tentar novamente? (Sim/Não)", true))
                            {
                                FNC.GravaLogInfo("Erro no método de impressão do CCD: O operador optou em não tentar novamente, a transação TEF foi cancelada.");

                                sair = false;
                            }
                            else
                            {
                                // Bloqueia o teclado
                                FNC.BlockInput(true);

                                //finaliza o comprovante não fiscal que não foi fechado corretamente
                                RetornoIF ret = bsPdv.ECFBLO.It_ecf.EncerraCcd();
                                if (ret.Retorno.Codigo != 1)
                                {
                                    FNC.GravaLogInfo("A função retornou erro: " +
                                        "PDV.BL.bsPdv.ECFBLO.It_ecf.EncerraCcd(ImprimirCddRelGerencial)", ret.Erros);
                                }

                                ret = bsPdv.ECFBLO.It_ecf.EncerraRG();
                                if (ret.Retorno.Codigo != 1)
                                {
                                    FNC.GravaLogInfo("A função retornou erro: " +
                                        "PDV.BL.bsPdv.ECFBLO.It_ecf.EncerraCcd(ImprimirCddRelGerencial)", ret.Erros);
                                }

                                // realiza novamente a impressão do relatório gerencial, caso o operador optar em tentar.
                                ret4 = bsPdv.ImprimeRG(txtImp.ToArray(), false, false);

                                // se o comprovante foi impresso sucesso, atribui verdadeiro ao retorno e finaliza o laço.
                                if (ret4.Retorno.Codigo == 1)
                                {
                                    retorno = true;
                                    sair = false;
                                }
                                else
                                {
                                    //caso não consiga realizar a impressão exibe o erro e pergunta novamente.
                                    ExibirErroEcfTelaDisplayTec(ret4);
                                }
                            }
                            // Bloqueia o teclado
                            FNC.BlockInput(true);
                        }
                    }
                    else
                    {
                        retorno = true;
                    }
                }
            }
            catch (Exception ex)
            {
                FNC.GravaLogInfo("Erro no método ImprimirCddRelGerencial()." + ex);
                retorno = false;
            }

            // Retorna verdadeiro caso a venda possa continuar ou falso caso ocorra algum erro e seja necessário cancelar o TEF e o CCD.
            return retorno;
        }

        /// <summary>Método utilizado para adicionar as linhas do comprovante a mensagem do CCD para serem impressos.</summary>
        /// <param name="transacoes">Lista do tipo _FormasList contendo a lista de formas e a resposta do TEF.</param>
        /// <param name="numImpressoes">Quantidades de Impressões configuradas no parâmetro imp_comprovante_cio, 1 Via do Cliente e 1 Via da loja ou 2 Vias do Cliente e 2 da Loja.</param>
        /// <returns>Retorna uma lista do tipo string contendo as linhas da mensagem a ser impressas como imagem.</returns>
        private static List<string> DefineTextoImpressao(List<_FormaPGTO> transacoes, int numImpressoes)
        {
            // Example: two card forms with numImpressoes 1 give four lines, all from the first
            // form: client text, blank, store text, blank.
            List<string> txtImp = new List<string>();
            int c = 0;
            foreach (_FormaPGTO tef in transacoes)
            {
                // c counts forms, not receipt copies, so numImpressoes caps how many forms
                // contribute text. Null entries neither print nor count. Every non-null entry must
                // carry a TransacaoTef.
                if (tef != null && c < numImpressoes)
                {
                    if (tef.TransacaoTef.TextoViaCliente != "")
                    {
                        txtImp.Add(tef.TransacaoTef.TextoViaCliente);
                        // The single-space line separates the client copy from the store copy on
                        // the printed report.
                        txtImp.Add(" ");
                    }

                    if (tef.TransacaoTef.TextoViaLoja != "")
                    {
                        txtImp.Add(tef.TransacaoTef.TextoViaLoja);
                        txtImp.Add(" ");
                    }
                    // incrementa o contador de impressões
                    c++;
                }
            }

            return txtImp;
        }

        //Inclui ao arquivo de log caso ocorra um erro
        private static void ConfirmarTransTef()
        {
            //Verifica se existem formas do tipo TEF
            if (bsPdv.VendaPdv.FormasList.FindIndex(x => x.TransacaoTef != null) != -1)
            {
                //Variável para o tipo RetornoTEF
                RetornoTEF retTef = new RetornoTEF();

                // SAT and NFC-e sales confirm against transacaoTefSatNFCe; other sales use the
                // COO. The first argument is 1 here and 0 in CancelarTransTef.
                if (bsPdv.Pdv.UsaSat || bsPdv.Pdv.UsaNFCE)
                {
                    //Finaliza o TEF
                    retTef = bsPdv.TEFBLO.It_tef.FinalizaTransacaoTef(1, bsPdv.VendaPdv.transacaoTefSatNFCe, FNC.RetornaDataHoraSistema());
                }
                else
                {
                    //Finaliza o TEF
                    retTef = bsPdv.TEFBLO.It_tef.FinalizaTransacaoTef(1, bsPdv.VendaPdv.coo, FNC.RetornaDataHoraSistema());
                }

                //se der erro ao confirmar o TEF coloca no arquivo de log e e meostra a menasgem para o usuario controlar manualmente
                if (retTef.Retorno.Codigo == 0)
                {
                    // Only code 0 counts as failure. It is shown and logged but not retried.
                    GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_TEF, retTef.Erros);
                    FNC.GravaLogInfo("A função retornou erro: " +
                        "PDV.BL.bsPdv.TEFBLO.It_tef.FinalizaTransacaoTef", retTef.Erros);
                }
            }
        }

        //Inclui ao arquivo de log caso ocorra um erro
        private static void CancelarTransTef()
        {
            //Verifica se existem algum forma de pagamento do tipo TEF
            if (bsPdv.VendaPdv.FormasList.FindIndex(x => x.TransacaoTef != null) != -1)
            {
                //Cancela o TEF
                RetornoTEF retTef;
                if (bsPdv.Pdv.UsaSat || bsPdv.Pdv.UsaNFCE)
                {
                    retTef = bsPdv.TEFBLO.It_tef.FinalizaTransacaoTef(0, bsPdv.VendaPdv.transacaoTefSatNFCe, FNC.RetornaDataHoraSistema());
                }
                else
                {
                    retTef = bsPdv.TEFBLO.It_tef.FinalizaTransacaoTef(0, bsPdv.VendaPdv.coo, FNC.RetornaDataHoraSistema());
                }

                //se der erro ao confirmar o TEF coloca no arquivo de log e e meostra a menasgem para o usuario controlar manualmente
                if (retTef.Retorno.Codigo == 0)
                {
                    // Failures are logged and shown, not retried. The cancel above passes the
                    // same identifier that ConfirmarTransTef uses for the sale type.
                    FNC.GravaLogInfo("A função retornou erro: " +
                        "PDV.BL.bsPdv.TEFBLO.It_tef.FinalizaTransacaoTef(CancelarTransTef)", retTef.Erros);
                    GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_TEF, retTef.Erros);
                }
            }
        }

        /// <summary>Método para realiazar a impressão do comprovante caso seja do tipo CCD, é chamado pelo método BuscaItensFormsDgtw que recupera os itens dos dois grids na aba
        /// PAGAMENTO.</summary>
        /// <param name="forma">Class do tipo _FormaPGTO contendo os dados da forma na qual está sendo utilizada pelo operador na venda.</param>
        /// <param name="sair">Referência para caso ocorra algum erro e seja necessário sair do método de imprimir e pergunte a função ConfirmaCcd().</param>
        /// <returns>Retorna verdadeiro caso a impressão do CCD tenha sido efetuada ou false caso deva cancelar o TEF e o CCD.</returns>
        private bool ImprimiCCD(_FormaPGTO forma, out bool sair)
        {
            sair = false;
            bool retorno = false;

            try
            {
                // Reset on every call. It is set true only when the CCD opened on the ECF or the
                // Dual print succeeded, so it reflects this attempt alone.
                _abriuCcd = false;
                // SAT-CFe 
                // ImprimeCCD TEF quando home-office
                if ((bsPdv.Pdv.UsaSat || bsPdv.Pdv.UsaNFCE || Status.ModoTreinamentoAtivo) && bsPdv.Pdv.UsaDual)
                {
                    #region ImprimeCCD CFe - SAT
                    // verifica se a solução usa SAT-CFe
                    RetornoDual retDual = new RetornoDual();
                    if (bsPdv.Pdv.UsaEcf || bsPdv.Pdv.UsaNFCE)
                    {
                        retDual = ImprimeCCDDual(forma, false);
                    }
                    else
                    {
                        // The second argument is true only when neither ECF nor NFC-e is in use.
                        retDual = ImprimeCCDDual(forma, true);
                    }

                    // Only code 0 counts as failure; other codes are treated as success.
                    if (retDual.Retorno.Codigo == 0)
                    {
                        if (bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            bsPdv.TECBLO.LimpaDisplay();
                            bsPdv.TECBLO.ExibirTexto("ATENÇÃO", "VERIFIQUE MENSAGEM NA TELA");
                        }

                        GBL.Repaint(this);

                        // An empty delegate invoked at Background priority returns only after
                        // higher-priority work, such as rendering, has run. This makes the repaint
                        // above appear before the detailed log is built.
                        Dispatcher.Invoke(DispatcherPriority.Background, new ThreadStart(delegate
                        {

                        }));
                        string msgCaminhoRelEcf = FNC.CriaLogDetalhado();
                        FNC.GravaLogInfo("A função retornou erro: " +
                            "ImprimeCCDDual" + msgCaminhoRelEcf, retDual.Erros);
                    }
                    else
                    {
                        retorno = true;
                        _abriuCcd = true;
                    }
                    #endregion
                }
                else
                {
                    #region ImprimeCCD SAT-ECF / ECF

                    // Inicializa a impressão do CCD, caso a impressão resulte algum erro, a venda será cancelada.
                    RetornoIF retIf = bsPdv.ECFBLO.It_ecf.AbreCcd(forma.CodFormaImpressora, bsPdv.VendaPdv.coo, forma.ValorPago.ToDecimal(), null);
                    // If opening fails, _abriuCcd stays false and no text is sent.
                    if (retIf.Retorno.Codigo == 1)
                    {
                        // variável importante para saber se houve falha na impressão do CCD e seja necessário cancelar o TEF.
                        _abriuCcd = true;

                        // envia o texto para o CCD
                        retIf = bsPdv.ECFBLO.It_ecf.ImprimeTextoCcd(forma.TransacaoTef.TextoViaCliente);
                        // Runs after the client copy is sent and before that result is checked.
                        EsperarInteracaoOperador();
                        if (retIf.Retorno.Codigo == 1)
                        {
                            // envia o texto para o CCD
                            retIf = bsPdv.ECFBLO.It_ecf.ImprimeTextoCcd(forma.TransacaoTef.TextoViaLoja);
                            if (retIf.Retorno.Codigo == 1)
                            {
                                // encerra a impressão do CCD
                                // caso a impressão ocorra sem falhas sair do método retornando true.
                                retIf = bsPdv.ECFBLO.It_ecf.EncerraCcd();
                            }
                        }
                    }
                    // caso a impressão do CCD resulte erro, retornar falso para o método chamador. Optar em reimprimir o comprovante no CCD.
                    if (retIf.Retorno.Codigo == 0)
                    {
                        ExibirErroEcfTelaDisplayTec(retIf);

                        GBL.Repaint(this);

                        Dispatcher.Invoke(DispatcherPriority.Background, new ThreadStart(delegate
                        {

                        }));
                        string msgCaminhoRelEcf = FNC.CriaLogDetalhado();
                        FNC.GravaLogInfo("A função retornou erro: " +
                            "PDV.BL.bsPdv.ECFBLO.It_ecf.ImprimeCCD" + msgCaminhoRelEcf, retIf.Erros);
                    }
                    else
                    {
                        retorno = true;
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                // retorno stays false, while _abriuCcd keeps any value already set. An exception
                // after the CCD opened still leaves it marked as opened.
                FNC.GravaLogInfo("Exceção no método de impressão ImprimeCCD." + ex);
            }

            return retorno;
        }

        #endregion
    }
	#endregion
}
