namespace Draberix.Automacao.ECF.Bematech
{	using System;
	using System.Text;
	using System.Collections.Generic;

	using IFCore = Draberix.Framework.Core;
	using StringFormatter = Draberix.Framework.Core.StringFormatter;

	/// <summary>
	/// Classe da Bematech para controle de impressora fiscal do ECF2100.
	/// </summary>
	public partial class BemaECF2100 : BemaECF, IECF
	{
		#region IREDUÇÃO
		/// <summary>
		/// Efetua um Suprimento de dinheiro para o caixa do ECF.
		/// </summary>
		/// <param name="vlrSuprimento">Quantidade a ser suprida</param>
		/// <param name="idxFpgto">Índice do Tipo de Pagamento</param>
		/// <returns>Status da Operação</returns>
		public RetornoIF ImprimeSuprimento(decimal vlrSuprimento, int idxFpgto)
		{	var retorno = new RetornoIF();

			retorno.Retorno = RetornoIF.RetornaMensagem(-1);

			int flag = 0;

			try
			{	retorno = this.RetornaStatusPapelPresente();
				// Each method here checks the paper status first. Code 262 stops the method before
				// any command is sent, and the status is converted into the standard return.
				if (retorno.Retorno.Codigo != 262)
				{	//Valida o valor do campo e formata para envio para o ECF.
					string sSup = "";
					retorno = base.ValidaValorTnf(vlrSuprimento, out sSup);
					if (retorno.Retorno.Codigo == 1)
					{	//Valida o campo moeda
						string FPgto = null;
						// Unlike EfetuaPagamentoCupomFiscal, this passes the index to ValidaFPGTO
						// without lowering it by one.
						retorno = this.ValidaFPGTO(idxFpgto, out FPgto);
						if (retorno.Retorno.Codigo == 1)
						{	FPgto = StringFormatter.GetLeft(FPgto, 16);
							flag = BemaFi.Bematech_FI_Suprimento(sSup, FPgto);
							this.TrataRetorno(flag, out retorno);
						}
					}
				}
				else
					retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(retorno);
			}
			catch (Exception ex)
			{	retorno.Retorno = RetornoIF.RetornaMensagem(0);
				// Any exception becomes code 0, with error 2 carrying the exception added to the
				// errors retorno already holds.
				retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
			}
			return retorno;
		}

		/// <summary>
		/// Efetua uma Sangria de dinheiro do caixa do ECF.
		/// </summary>
		/// <param name="vlrSangria">Quantidade a ser sangrada</param>
		/// <returns>Status da Operação</returns>
		public RetornoIF ImprimeSangria(decimal vlrSangria)
		{	var retorno = new RetornoIF();
			int flag = 0;
			retorno.Retorno = RetornoIF.RetornaMensagem(-1);

			try
			{   retorno = this.RetornaStatusPapelPresente();
				if (retorno.Retorno.Codigo != 262)
				{	//Valida o valor do campo e formata para envio para o ECF.
					string sSang = "";
					retorno = base.ValidaValorTnf(vlrSangria, out sSang);
					if (retorno.Retorno.Codigo == 1)
					{   flag = BemaFi.Bematech_FI_Sangria(sSang);
						this.TrataRetorno(flag, out retorno);
					}
				}
				else
					retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(retorno);
			}
			catch (Exception ex)
			{	retorno.Retorno = RetornoIF.RetornaMensagem(0);
				retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
			}
			return retorno;
		}

		/// <summary>
		/// Método para emissão da redução Z.
		/// </summary>
		/// <param name="dataHora">Data e hora atuais</param>
		/// <param name="cooi">COO Inicial</param>
		/// <returns>Status da operação</returns>
		public RetornoIF ImprimeReducaoZ(DateTime dataHora, out int cooi)
		{	var retorno = new RetornoIF() { Retorno = RetornoIF.RetornaMensagem(-1) };
			cooi = 0;
			try
			{   retorno = this.RetornaStatusPapelPresente();
				if (retorno.Retorno.Codigo != 262)
				{
					StringBuilder StringCOOi = new StringBuilder(6);
					StringBuilder StringCOOf = new StringBuilder(6);

					// The COO range is read before the Z command, and the reduction is sent only
					// if this read succeeds. So cooi holds the start COO from before the
					// reduction.
					int flag = BemaFi.Bematech_FI_InicioFimCOOsMFD(StringCOOi, StringCOOf);
					this.TrataRetorno(flag, out retorno);
					if (retorno.Retorno.Codigo == 1)
					{	cooi = StringCOOi.ToString().ToInt32();
						// Assumes the short date format is 10 characters with a four-digit year,
						// as in dd/MM/yyyy. Removing the two characters at index 6 leaves
						// dd/MM/yy. A culture with another short date pattern gives a different
						// string.
						string dtAtual = dataHora.ToShortDateString().Remove(6, 2);	//Retira os ultimos 2 dítgitos da data
						// Assumes ToString() starts with that same 10-character date and a space.
						// Dropping the first 11 characters leaves HH:mm:ss, and removing the
						// colons gives HHmmss.
						string hrAtual = dataHora.ToString().Remove(0, 11).Replace(":", "");	//Extrai primeiro a hora e depois retira os :
						flag = BemaFi.Bematech_FI_ReducaoZ(dtAtual, hrAtual);
						this.TrataRetorno(flag, out retorno);
					}
				}
				else
					retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(retorno);
			}
			catch (Exception ex)
			{	retorno.Retorno = RetornoIF.RetornaMensagem(0);
				retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
			}
			return retorno;
		}

		/// <summary>
		/// Método para emissão do mapa-resumo a partir do COO.
		/// </summary>
		/// <param name="cooi">COO Inicial</param>
		/// <param name="mapaResumo">Referência do Mapa-resumo</param>
		/// <returns></returns>
		public RetornoIF GeraMapaResumo(int cooi, out MapaResumoIF mapaResumo)
		{	mapaResumo = new MapaResumoIF();
			RetornoIF retorno = this.LeDadosUltimaRZ(cooi, out mapaResumo);
			return retorno;
		}

		/// <summary>
		/// Método para emissão do mapa-resumo atravéz da data e hora da redução Z.
		/// </summary>
		/// <param name="dataHora">Data e hora do mapa-resumo</param>
		/// <returns></returns>
		public RetornoIF ImprimeReducaoZ(DateTime dataHora, out MapaResumoIF mapaResumo)
		{	int cooInicial = 0;
			// If the Z reduction fails, mapaResumo stays an empty instance and the Z status is
			// returned.
			mapaResumo = new MapaResumoIF();
			//Primeiro imprime a Redução Z
			RetornoIF retorno = this.ImprimeReducaoZ(dataHora, out cooInicial);
			//Se tiver imprimido com sucesso, emite o mapa-resumo
			if (retorno.Retorno.Codigo == 1)
			{	retorno = GeraMapaResumo(cooInicial, out mapaResumo);
			}
			return retorno;
		}

		#endregion IREDUÇÃO

		#region RELATÓRIO GERENCIAL

		/// <summary>
		/// Método para emissão da configuração do terminal.
		/// </summary>
		/// <returns></returns>
		public RetornoIF ImprimeConfiguracaoIF()
		{	var retorno = new RetornoIF();
            int flag = 0;
			retorno.Retorno = RetornoIF.RetornaMensagem(-1);
			try
			{	retorno = this.RetornaStatusPapelPresente();
				if (retorno.Retorno.Codigo != 262)
				{   flag = BemaFi.Bematech_FI_ImprimeConfiguracoesImpressora();
					this.TrataRetorno(flag, out retorno);
				}else
					retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(retorno);
			}
			catch (Exception exc)
			{	retorno.Retorno = RetornoIF.RetornaMensagem(0);
				retorno.Erros.Add(RetornoIF.RetornaMensagem(2, exc));
			}
			return retorno;
		}

        
        /// <summary>
		/// Abre o Relatorio Gerencial MFD
		/// </summary>
        /// <returns></returns>
		public RetornoIF AbreRGX()
        {   var retorno = new RetornoIF();
            int flag = 0;
            retorno.Retorno = RetornoIF.RetornaMensagem(-1);
			try
			{	retorno = this.RetornaStatusPapelPresente();
				if (retorno.Retorno.Codigo != 262)
				{   flag = BemaFi.Bematech_FI_AbreRelatorioGerencialMFD("1");
					this.TrataRetorno(flag, out retorno);
				}else
					retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(retorno);
			}
			catch (Exception exc)
			{	retorno.Retorno = RetornoIF.RetornaMensagem(0);
				retorno.Erros.Add(RetornoIF.RetornaMensagem(2, exc));
			}
			return retorno;
        }

		/// <summary>
		/// Método para emissão de relatório gerencial
		/// </summary>
		/// <param name="nomeRG">Nome do relatório gerencial a ser impresso</param>
		/// <returns></returns>
		public RetornoIF AbreRG(string nomeRG)
		{	RetornoIF retorno = new RetornoIF();
			retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            int flag = 0;
			try
			{   retorno = this.RetornaStatusPapelPresente();
				if (retorno.Retorno.Codigo != 262)
				{   //Busca o indíce
					StringBuilder builder = new StringBuilder(659);
					BemaFi.Bematech_FI_VerificaRelatorioGerencialMFD(builder);
					string[] vetorRGs = builder.ToString().Split(',');
					string idxRG = "";
					for (int i = 0; i < vetorRGs.Length; i++)
					{	if (vetorRGs[i].Substring(4, 17).Trim() == nomeRG)
						{	idxRG = (i + 1).ToString();
							break;
						}
					}
					// With no matching name, nothing is sent to the printer and error 325 is
					// returned.
					if (idxRG.IsNullOrEmpty())
					{	retorno.Retorno = RetornoIF.RetornaMensagem(0);
						retorno.Erros.Add(RetornoIF.RetornaMensagem(325));
					}
					else
					{	flag = BemaFi.Bematech_FI_AbreRelatorioGerencialMFD(idxRG);
						this.TrataRetorno(flag, out retorno);
					}
				}
				else
					retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(retorno);
			}
			catch (Exception exc)
			{	retorno.Retorno = RetornoIF.RetornaMensagem(0);
				retorno.Erros.Add(RetornoIF.RetornaMensagem(2, exc));
			}
			return retorno;
		}

		/// <summary>
		/// Imprime linha a linha um relatorio nao fiscal vinculado
		/// </summary>
		/// <param name="texto">Texto a ser Impresso como relatorio nao fiscal</param>
		/// <param name="impressaoRapida">Se para impressao rapida e o tamanho total do array a ser impresso for maior do que 3000 caracteres</param>
		/// <returns></returns>
		public RetornoIF ImprimeTextoRG(string[] texto, bool impressaoRapida)
		{	RetornoIF retorno = new RetornoIF();
			retorno.Retorno = RetornoIF.RetornaMensagem(-1);
            int flag = 0;
			try
			{	retorno = this.RetornaStatusPapelPresente();
				if (retorno.Retorno.Codigo != 262)
				{	//para impresso rapida (imprime 9 linhas por vez, se a linha for diferente de null)
					if(!impressaoRapida)
					{	for (int i = 0; i < texto.Length; i++)
						{	string linha = texto[i];

							if (linha != null)
							{	if (linha == "")
									linha = " ";

								flag = BemaFi.Bematech_FI_UsaRelatorioGerencialMFD(linha);
								this.TrataRetorno(flag, out retorno);
								// Stops at the first failed line, so the returned status is that
								// failure and later lines are not sent.
								if (retorno.Retorno.Codigo == 0)
									break;
							}
						}
					}
					else
					{	//Impressao rapida
						string quebra = Environment.NewLine;
						string rg = "";
						// In fast mode null and empty entries are dropped rather than printed as
						// blank lines. Lines are accent-normalised and joined with
						// Environment.NewLine, which the line-by-line mode does not do.
						for(int i = 0; i < texto.Length; i++)
						{	if (texto[i] != null)
							{	if (texto[i].ToString() != "")
								{	string linha = texto[i].NormalizeAccentedCharacters();
									rg = rg + linha + quebra;
								}
							}
							if (i % 9 == 0)
							{	if (rg != "")
								{	flag = BemaFi.Bematech_FI_UsaRelatorioGerencialMFD(rg);
									rg = "";
									this.TrataRetorno(flag, out retorno);
								}
							}
						}
						// Sends whatever was collected after the last multiple of nine.
						if (rg != "")
						{	flag = BemaFi.Bematech_FI_UsaRelatorioGerencialMFD(rg);
							this.TrataRetorno(flag, out retorno);
						}
					}
				}
				else
					retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(retorno);
			}
			catch (Exception exc)
			{	retorno.Retorno = RetornoIF.RetornaMensagem(0);
				retorno.Erros.Add(RetornoIF.RetornaMensagem(2, exc));
			}
			return retorno;
		}

		/// <summary>
		/// Fecha o Relatório Gerencial
		/// </summary>
		/// <returns></returns>
		public RetornoIF EncerraRG()
		{	RetornoIF retorno = new RetornoIF();
			retorno.Retorno = RetornoIF.RetornaMensagem(-1);
			int flag = 0;
			try
			{	retorno = this.RetornaStatusPapelPresente();

				if (retorno.Retorno.Codigo != 262)
				{	flag = BemaFi.Bematech_FI_FechaRelatorioGerencial();
					this.TrataRetorno(flag, out retorno);
				}
				else
					retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(retorno);
			}
			catch (Exception exc)
			{	retorno.Retorno = RetornoIF.RetornaMensagem(0);
				retorno.Erros.Add(RetornoIF.RetornaMensagem(2, exc));
			}
			return retorno;
		}

		/// <summary>
		///Método que abri o relação gerencial, imprime linha a linha o texto informado e o encerra o relatório gerencial informado.
		/// </summary>
		/// <param name="texto">Texto a ser impresso</param>
		/// <param name="nome">Nome do RG a ser impresso</param>
		/// <returns></returns>
		public RetornoIF ImprimeRG(string nome, string[] texto)
		{	RetornoIF retorno = new RetornoIF();
			retorno.Retorno = RetornoIF.RetornaMensagem(-1);

			try
			{	//Abre o Relatorio Gerencial
				retorno = this.AbreRG(nome);
				if (retorno.Retorno.Codigo == 1)
				{	//Se abrir imprime todo o conteudo
					// This overload always prints line by line, never in fast mode.
					retorno = this.ImprimeTextoRG(texto, false);
					if (retorno.Retorno.Codigo == 1)
					{	//Imprimiu tudo corretamente encerra RG
						// The report is closed only when every line has printed. After a failure
						// it stays open and the failure is returned.
						retorno = this.EncerraRG();
					}
				}
			}
			catch (Exception exc)
			{	retorno.Retorno = RetornoIF.RetornaMensagem(0);
				retorno.Erros.Add(RetornoIF.RetornaMensagem(2, exc));
			}
			return retorno;
		}

		/// <summary>
		///Método que abri o relação gerencial, imprime linha a linha o texto informado e o encerra o relatório gerencial informado.
		/// </summary>
		/// <param name="texto">Texto a ser impresso</param>
		/// <param name="impressaoRapida">Se a impressão deve ser rápida</param>
		/// <returns></returns>
		public RetornoIF ImprimeRG(string[] texto, bool impressaoRapida)
		{	RetornoIF retorno = new RetornoIF();
			retorno.Retorno = RetornoIF.RetornaMensagem(-1);

			try
			{	//Abre o Relatorio Gerencial X
				retorno = this.AbreRGX();
				if (retorno.Retorno.Codigo == 1)
				{	//Se abrir imprime todo o conteudo
					retorno = this.ImprimeTextoRG(texto, impressaoRapida);
					if (retorno.Retorno.Codigo == 1)
					{	//Imprimiu tudo corretamente encerra RG
						// As above, a failed print leaves the report open.
						retorno = this.EncerraRG();
					}
				}
			}
			catch (Exception exc)
			{	retorno.Retorno = RetornoIF.RetornaMensagem(0);
				retorno.Erros.Add(RetornoIF.RetornaMensagem(2, exc));
			}
			return retorno;
		}
		#endregion RELATÓRIO GERENCIAL

		#region CUPOM FISCAL

		/// <summary>
		/// Informa os Numeros do Cupom Fiscal e do Contador de Operações não Fiscais (COO).
		/// </summary>
		/// <param name="ccf">Referência do CCF</param>
		/// <param name="coo">Refenrência do COO</param>
		/// <returns>Status da Operação</returns>
		public RetornoIF RetornaCcfCoo(out int ccf, out int coo)
		{	ccf = 0;
			coo = 0;
			int flag = 0;
			RetornoIF retorno = new RetornoIF();
			retorno.Retorno = RetornoIF.RetornaMensagem(-1);

			try
			{	//Trata do CCF
				StringBuilder retornoCCF = new StringBuilder(6);
				flag = BemaFi.Bematech_FI_ContadorCupomFiscalMFD(retornoCCF);
				// Takes the first six characters of the counter. Fewer than six makes Substring
				// throw, which the catch below handles.
				ccf = retornoCCF.ToString().Substring(0, 6).ToInt32();
				this.TrataRetorno(flag, out retorno);
				if (retorno.Retorno.Codigo == 1)
				{	//Trata do COO
					retorno = this.LeCooAtual(out coo);
				}
			}
			catch (Exception ex)
			{	retorno.Retorno = RetornoIF.RetornaMensagem(0);
				retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
			}

			return retorno;
		}

		/// <summary>
		/// Abre um novo CF.
		/// </summary>
		/// <param name="consumidor">Dados do Consumidor</param>
		/// <param name="ccf">Referência do CCF</param>
		/// <param name="coo">Refenrência do COO</param>
		/// <returns>Status da Operação</returns>
		public RetornoIF AbreCupomFiscal(ConsumidorIF consumidor, out int ccf, out int coo)
		{	ccf = 0;
			coo = 0;
			int flag = 0;
			RetornoIF retorno = new RetornoIF();
			retorno.Retorno = RetornoIF.RetornaMensagem(-1);

			try
			{	retorno = this.RetornaStatusPapelPresente();
				if (retorno.Retorno.Codigo != 262)
				{	if (consumidor != null)
					{	consumidor.RazaoSocial = StringFormatter.GetLeft(consumidor.RazaoSocial, 30);
						consumidor.Endereco = StringFormatter.GetLeft(consumidor.Endereco, 79);
						consumidor.CpfCnpj = StringFormatter.GetLeft(consumidor.CpfCnpj, 19);
						flag = BemaFi.Bematech_FI_AbreCupomMFD(consumidor.CpfCnpj, consumidor.RazaoSocial, consumidor.Endereco);
					}
					else
						flag = BemaFi.Bematech_FI_AbreCupom("");
					this.TrataRetorno(flag, out retorno);
				}
				else
					retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(retorno);

				// CCF and COO are read only after a successful open. On any failure both out
				// values stay 0.
				if (retorno.Retorno.Codigo == 1)
				{	retorno = this.RetornaCcfCoo(out ccf, out coo);
				}
			}
			catch (Exception ex)
			{	retorno.Retorno = RetornoIF.RetornaMensagem(0);
				retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
			}
			return retorno;
		}

		/// <summary>
		/// Abre um novo CF.
		/// </summary>
		/// <param name="ccf">Referência do CCF</param>
		/// <param name="coo">Refenrência do COO</param>
		/// <returns>Status da Operação</returns>
		public RetornoIF AbreCupomFiscal(out int ccf, out int coo)
		{	return AbreCupomFiscal(null, out ccf, out coo);
		}

		/// <summary>
		/// Vende um item no CF.
		/// </summary>
		/// <param name="codigoItem">Código do Item</param>
		/// <param name="descricao">Descrição do Item</param>
		/// <param name="unidade">Unidade da Mercadoria</param>
		/// <param name="aliquota">Alíquota ICMS ou ISS</param>
		/// <param name="qtde">Quantidade</param>
		/// <param name="vlrUnitario">Valor Unitário do Item</param>
		/// <param name="indicadorAcresDesc">Indica se é Desc(-) ou Acresc(+).</param>
		/// <param name="vlrAcresDesc">Quantidade de Acres. ou Desc.</param>
		/// <returns>Status da Operação</returns>
		public RetornoIF VendeItemCupomFiscal(string codigoItem, string descricao, string unidade, string aliquota, decimal qtde, decimal vlrUnitario, IAD_IF indicadorAcresDesc, decimal vlrAcresDesc)
		{	RetornoIF retorno = new RetornoIF();
			retorno.Retorno = RetornoIF.RetornaMensagem(-1);
			int flag = 0;

			try
			{	retorno = this.RetornaStatusPapelPresente();
				if (retorno.Retorno.Codigo != 262)
				{	retorno = this.ValidaAliquota(ref aliquota);
					if (retorno.Retorno.Codigo == 1)
					{	//Valida a quantidade e formata para o ECF
						string qtdFormatada = "";
						retorno = ValidaQtdeBematech(qtde, out qtdFormatada, configuracao.NumDecQtde);
						if (retorno.Retorno.Codigo == 1)
						{	//Valida o valor unitário e formata para envio para o ECF
							string vlrUnitarioFormatado = "";
							retorno = ValidaValorItemBematech(vlrUnitario, out vlrUnitarioFormatado, configuracao.NumDecVlr);
							if (retorno.Retorno.Codigo == 1)
							{	// Valida Código Descrição e Unidade
								retorno = ValidaCodDescUnd(ref codigoItem, ref descricao, ref unidade, aliquota, qtdFormatada, vlrUnitarioFormatado, configuracao);
								if (retorno.Retorno.Codigo == 1)
								{	if (vlrAcresDesc == 0)
									{	flag = BemaFi.Bematech_FI_VendeItemDepartamento(codigoItem, descricao, aliquota, vlrUnitarioFormatado,
												qtdFormatada, "0,00", "0,00", "1", unidade);
										this.TrataRetorno(flag, out retorno);
									}
									else
									{	string vlrAcresDescFormatado;
										// The first character of the symbol chooses surcharge
										// ("A") or discount. The rest is passed to
										// ValidaAcresDescItem as the iat value, to be checked
										// against the configured one.
										string simbolo = RetornaSimboloDescAcres(indicadorAcresDesc);
										string iat = simbolo.Remove(0, 1);
										retorno = ValidaDescAcres(vlrAcresDesc, simbolo, out vlrAcresDescFormatado);
										if (retorno.Retorno.Codigo == 1)
										{	retorno = ECF.ValidaAcresDescItem(vlrAcresDesc, vlrUnitario, qtde, iat, this.configuracao.Iat, configuracao.NumDecVlr);
											if (retorno.Retorno.Codigo == 1)
											{	if (simbolo.Substring(0, 1) == "A")
												{	flag = BemaFi.Bematech_FI_VendeItemDepartamento(codigoItem, descricao, aliquota, vlrUnitarioFormatado,
														qtdFormatada, vlrAcresDescFormatado, "0,00", "1", unidade);
												}
												else
												{	flag = BemaFi.Bematech_FI_VendeItemDepartamento(codigoItem, descricao, aliquota, vlrUnitarioFormatado,
														qtdFormatada, "0,00", vlrAcresDescFormatado, "1", unidade);
												}
												this.TrataRetorno(flag, out retorno);
											}
										}
									}
								}
							}
						}
					}
				}
				else
					retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(retorno);
			}
			catch (Exception ex)
			{	retorno.Retorno = RetornoIF.RetornaMensagem(0);
				retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
			}
			return retorno;
		}

		/// <summary>
		/// Vende um item no CF.
		/// </summary>
		/// <param name="codigoItem">Código do Item</param>
		/// <param name="descricao">Descrição do Item</param>
		/// <param name="unidade">Unidade da Mercadoria</param>
		/// <param name="aliquota">Alíquota ICMS ou ISS</param>
		/// <param name="qtde">Quantidade</param>
		/// <param name="vlrUnitario">Valor Unitário do Item</param>
		/// <returns>Status da Operação</returns>
		public RetornoIF VendeItemCupomFiscal(string codigoItem, string descricao, string unidade, string aliquota, decimal qtde, decimal vlrUnitario)
		{	return VendeItemCupomFiscal(codigoItem, descricao, unidade, aliquota, qtde, vlrUnitario, IAD_IF.ND, 0m);
		}

		/// <summary>
		/// Lança Desconto ou Acréscimo no item.
		/// </summary>
		/// <param name="numItem">Número do item sobre o qual será lançado o desconto</param>
		/// <param name="iad">Acréscimo ou desconto?</param>
		/// <param name="vlrDescAcres">Quantidade de Desconto a ser aplicado</param>
		/// <returns>Status da Operação</returns>
		public RetornoIF LancaDescAcresItemCupomFiscal(int numItem, IAD_IF iad, decimal vlrDescAcres)
		{	RetornoIF retorno = new RetornoIF();
			retorno.Retorno = RetornoIF.RetornaMensagem(-1);
			int flag = 0;

			try
			{	retorno = this.RetornaStatusPapelPresente();
				if (retorno.Retorno.Codigo != 262)
				{	string numItemFormatado = "";
					retorno = this.ValidaIndice(numItem, 3, out numItemFormatado);
					if (retorno.Retorno.Codigo == 1)
					{	decimal vlrCupom;
						string vlrDescAcresFormatado;
						string simbolo = RetornaSimboloDescAcres(iad);
						this.LeVlrSubTotalCupomFiscal(out vlrCupom);
						retorno = ValidaDescAcres(vlrDescAcres, simbolo, out vlrDescAcresFormatado);
						if (retorno.Retorno.Codigo == 1)
						{	flag = BemaFi.Bematech_FI_AcrescimoDescontoItemMFD(numItemFormatado, simbolo.Substring(0,1), simbolo.Substring(1, 1), vlrDescAcresFormatado);
							this.TrataRetorno(flag, out retorno);
						}
					}
					// A first error of 270 is replaced by 127. The 270 entry is removed and 127 is
					// appended after any remaining errors.
					if (retorno.Retorno.Codigo == 0)
					{	if (retorno.Erros[0].Codigo == 270)
						{	retorno.Erros.RemoveRange(0, 1);
							retorno.Erros.Add(RetornoIF.RetornaMensagem(127));
						}
					}
				}
				else
					retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(retorno);
			}
			catch (Exception ex)
			{	retorno.Retorno = RetornoIF.RetornaMensagem(0);
				retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
			}
			return retorno;
		}

		/// <summary>
		/// Cancela um item no CF.
		/// </summary>
		/// <param name="numItem">Número do item a ser cancelado</param>
		/// <returns>Status da Operação</returns>
		public RetornoIF CancelaItemCupomFiscal(int numItem)
		{	RetornoIF retorno = new RetornoIF() { Retorno = RetornoIF.RetornaMensagem(-1) };

			try
			{	retorno = this.RetornaStatusPapelPresente();
				if (retorno.Retorno.Codigo != 262)
				{	string numItemFormatado = "";
					retorno = this.ValidaIndice(numItem, 3, out numItemFormatado);
					if (retorno.Retorno.Codigo == 1)
					{	int flag = BemaFi.Bematech_FI_CancelaItemGenerico(numItemFormatado);
						this.TrataRetorno(flag, out retorno);
					}
				}
				else
					retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(retorno);
			}
			catch (Exception ex)
			{	retorno.Retorno = RetornoIF.RetornaMensagem(0);
				retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
			}
			return retorno;
		}

		/// <summary>
		/// Cancela o desconto dado em um item.
		/// </summary>
		/// <param name="numItem">Número do item a ter o desconto cancelado</param>
		/// <returns>Status da Operação</returns>
		public RetornoIF CancelaDescontoItemCupomFiscal(int numItem)
		{	return CancelaAcrescimoDescontoItemCupomFiscal(numItem, false);
		}

		/// <summary>
		/// Cancela o acréscimo dado em um item.
		/// </summary>
		/// <param name="numItem">Número do item a ter o acréscimo cancelado</param>
		public RetornoIF CancelaAcrescimoItemCupomFiscal(int numItem)
		{	return CancelaAcrescimoDescontoItemCupomFiscal(numItem, true);
		}

		/// <summary>
		/// Totaliza o CF.
		/// </summary>
		/// <returns>Status da Operação</returns>
		public RetornoIF TotalizaCupomFiscal(decimal vlrAcres, decimal vlrDesc)
		{	RetornoIF retorno = new RetornoIF();
			retorno.Retorno = RetornoIF.RetornaMensagem(-1);
			int flag = 0;

			try
			{	//Verifica o status do papel
				retorno = this.RetornaStatusPapelPresente();
				if (retorno.Retorno.Codigo != 262)
				{	retorno = new RetornoIF() { Retorno = RetornoIF.RetornaMensagem(1) };
					// If exactly one value is non-zero, TotalizaAcresDesc is called once. If both
					// are non-zero, it is called a second time after the first call succeeds.
					if (vlrDesc == 0 && vlrAcres != 0)
						retorno = this.TotalizaAcresDesc(vlrAcres, vlrDesc);
					else if (vlrAcres == 0 && vlrDesc != 0)
						retorno = this.TotalizaAcresDesc(vlrAcres, vlrDesc);
					else if (vlrAcres != 0 && vlrDesc != 0)
					{	retorno = this.TotalizaAcresDesc(vlrAcres, vlrDesc);
						if (retorno.Retorno.Codigo == 1)
							//Trata caso exista desconto e acréscimo
							retorno = this.TotalizaAcresDesc(vlrAcres, vlrDesc);
					}

					if (retorno.Retorno.Codigo == 1)
					{	flag = BemaFi.Bematech_FI_SubTotalizaCupomMFD();
						flag = BemaFi.Bematech_FI_TotalizaCupomMFD();
						this.TrataRetorno(flag, out retorno);
					}
				}
				else
					retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(retorno);
			}
			catch (Exception ex)
			{	retorno.Retorno = RetornoIF.RetornaMensagem(0);
				retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
			}

			return retorno;
		}

		/// <summary>
		/// Totaliza o CF.
		/// </summary>
		/// <returns>Status da Operação</returns>
		public RetornoIF TotalizaCupomFiscal()
		{	RetornoIF retorno = this.TotalizaCupomFiscal(0, 0);
			return retorno;
		}

		/// <summary>
		/// Efetua o pagamento do CF.
		/// </summary>
		/// <param name="idxFpgto">Índice do Tipo de Pagamento</param>
		/// <param name="vlrFormaPagto">Quantidade de Pagamento</param>
		/// <param name="msgAdicional">Mensagens Adicionais</param>
		/// <returns>Status da Operação</returns>
		public RetornoIF EfetuaPagamentoCupomFiscal(int idxFpgto, decimal vlrFormaPagto, string msgAdicional)
		{	RetornoIF retorno = new RetornoIF();
			retorno.Retorno = RetornoIF.RetornaMensagem(-1);
			int flag = 0;

			//A impressora considera indexador começando em 1
			if (idxFpgto > 0) idxFpgto--;

			try
			{	//Verifica o status do papel
				retorno = this.RetornaStatusPapelPresente();
				if (retorno.Retorno.Codigo != 262)
				{
					string NomeFormaPagto = null;
					// idxFpgto was already lowered by one above, so callers pass it one-based: 3
					// reaches ValidaFPGTO as 2. Both 0 and 1 reach it as 0.
					retorno = this.ValidaFPGTO(idxFpgto, out NomeFormaPagto);
					if (retorno.Retorno.Codigo == 1)
					{	//Formata o valor para ECF
						string vlrFormaPagtoFormatado;
						retorno = base.ValidaValorPgto(vlrFormaPagto, out vlrFormaPagtoFormatado);
						if (retorno.Retorno.Codigo == 1)
						{	msgAdicional = msgAdicional.AsString();
							if (msgAdicional != "")
							{	//Trunca a mensagem no comprimento máximo de 80 caracteres
								msgAdicional = StringFormatter.GetLeft(msgAdicional, 80);
								flag = BemaFi.Bematech_FI_EfetuaFormaPagamentoDescricaoForma(NomeFormaPagto, vlrFormaPagtoFormatado, msgAdicional);
							}
							else
								flag = BemaFi.Bematech_FI_EfetuaFormaPagamento(NomeFormaPagto, vlrFormaPagtoFormatado);
							this.TrataRetorno(flag, out retorno);
						}
					}
				}
				else
					retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(retorno);
			}
			catch (Exception ex)
			{	retorno.Retorno = RetornoIF.RetornaMensagem(0);
				retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
			}
			return retorno;
		}

		/// <summary>
		/// Efetua o pagamento do CF.
		/// </summary>
		/// <param name="idxFpgto">Índice do Tipo de Pagamento</param>
		/// <param name="vlrFormaPagto">Quantidade de Pagamento</param>
		/// <returns>Status da Operação</returns>
		public RetornoIF EfetuaPagamentoCupomFiscal(int idxFpgto, decimal vlrFormaPagto)
		{	return EfetuaPagamentoCupomFiscal(idxFpgto, vlrFormaPagto, null);
		}

		/// <summary>
		/// Encerra o CF.
		/// </summary>
		/// <returns>Status da Operação</returns>
		public RetornoIF EncerraCupomFiscal()
		{	return EncerraCupomFiscal(null);
		}

		/// <summary>
		/// Encerra o CF.
		/// </summary>
		/// <param name="msgPromo">Mensagens Promocionais</param>
		/// <returns>Status da Operação</returns>
		public RetornoIF EncerraCupomFiscal(string[] msgPromo)
		{	RetornoIF retorno = new RetornoIF();
			retorno.Retorno = RetornoIF.RetornaMensagem(-1);
			int flag = 0;
			try
			{	//Verifica o status do papel
				retorno = this.RetornaStatusPapelPresente();
				if (retorno.Retorno.Codigo != 262)
				{	if (msgPromo != null)
					{	//Trunca Mensagens Promocionais no máximo comprimento permitido
						List<string> msgFormatada = new List<string>();
						for (int i = 0; i < msgPromo.Length; i++)
						{	if (msgPromo[i] != null)
							{	msgFormatada.Add(msgPromo[i].Length > 48 ? msgPromo[i].Substring(0, 48) : msgPromo[i]);
							}
						}
						flag = BemaFi.Bematech_FI_TerminaFechamentoCupom(msgFormatada.Join("\n"));
					}else
						flag = BemaFi.Bematech_FI_TerminaFechamentoCupom("");

					this.TrataRetorno(flag, out retorno);
				}
				else
					retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(retorno);
			}
			catch (Exception ex)
			{	retorno.Retorno = RetornoIF.RetornaMensagem(0);
				retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
			}
			return retorno;
		}

		/// <summary>
		/// Cancela um Cupom Fiscal.
		/// </summary>
		/// <returns>Status da Operação</returns>
		public RetornoIF CancelaCupomFiscal()
		{	RetornoIF retorno = new RetornoIF();
			retorno.Retorno = RetornoIF.RetornaMensagem(-1);
			int flag = 0;
			try
			{	RetornoIF stts = this.RetornaStatus(29);
				if (stts.Retorno.Codigo == 285)
				{	flag = BemaFi.Bematech_FI_CancelaCupom();
					this.TrataRetorno(flag, out retorno);
				}
				else
				{	retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(stts);
					// A leading 262 error from that check is reported as 249 instead.
					if (retorno.Erros[0].Codigo == 262)
					{	retorno.Erros.RemoveAt(0);
						retorno.Erros.Add(RetornoIF.RetornaMensagem(249));
					}
				}
			}
			catch (Exception ex)
			{	retorno.Retorno = RetornoIF.RetornaMensagem(0);
				retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
			}
			return retorno;
		}

		/// <summary>
		/// Imprime a Via adicional de um CF.
		/// </summary>
		/// <returns>Status da Operação</returns>
		public RetornoIF ImprimeCupomFiscalAdicional()
		{	RetornoIF retorno = new RetornoIF();
			retorno.Retorno = RetornoIF.RetornaMensagem(-1);
			int flag = 0;

			try
			{	retorno = this.RetornaStatusPapelPresente();
				if (retorno.Retorno.Codigo != 262)
				{	flag = BemaFi.Bematech_FI_CupomAdicionalMFD();
					this.TrataRetorno(flag, out retorno);
				}
				else
					retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(retorno);
			}
			catch (Exception ex)
			{	retorno.Retorno = RetornoIF.RetornaMensagem(0);
				retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
			}
			return retorno;
		}

		#endregion CUPOM FISCAL

		#region ABERTURA F.S

		/// <summary>
		/// Abre um Cupom Não Fiscal e informa o Contador de Operações não Fiscais (COO).
		/// </summary>
		/// <param name="gnf">Referência do GNF</param>
		/// <param name="coo">Refenrência do COO</param>
		/// <returns>Status da Operação</returns>
		public RetornoIF AbreCupomNaoFiscal(ConsumidorIF consumidor, out int gnf, out int coo)
		{	gnf = 0;
			coo = 0;
			int flag = 0;
			RetornoIF retorno = new RetornoIF();
			retorno.Retorno = RetornoIF.RetornaMensagem(-1);

			try
			{	retorno = this.RetornaStatusPapelPresente();
				if (retorno.Retorno.Codigo != 262)
				{	if (consumidor != null)
					{	consumidor.RazaoSocial = StringFormatter.GetLeft(consumidor.RazaoSocial, 30);
						consumidor.Endereco = StringFormatter.GetLeft(consumidor.Endereco, 79);
						consumidor.CpfCnpj = StringFormatter.GetLeft(consumidor.CpfCnpj, 19);
						flag = BemaFi.Bematech_FI_AbreRecebimentoNaoFiscalMFD(consumidor.CpfCnpj, consumidor.RazaoSocial, consumidor.Endereco);
					}
					else
						flag = BemaFi.Bematech_FI_AbreRecebimentoNaoFiscalMFD("", "", "");

					this.TrataRetorno(flag, out retorno);

					// The COO is read only after the open succeeds.
					if (retorno.Retorno.Codigo == 1)
					{	retorno = this.LeCooAtual(out coo);
					}
				}
				else
					retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(retorno);
			}
			catch (Exception ex)
			{	retorno.Retorno = RetornoIF.RetornaMensagem(0);
				retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
			}
			return retorno;
		}

		/// <summary>
		/// Abre um Cupom Não Fiscal e informa o Contador de Operações não Fiscais (COO).
		/// </summary>
		/// <param name="gnf">Referência do GNF</param>
		/// <param name="coo">Refenrência do COO</param>
		/// <returns>Status da Operação</returns>
		public RetornoIF AbreCupomNaoFiscal(out int gnf, out int coo)
		{	return AbreCupomNaoFiscal(null, out gnf, out coo);
		}

		/// <summary>
		/// Abre o Cupom F.S.
		/// </summary>
		/// <param name="tnf">Totalizador não Fiscal</param>
		/// <param name="vlrFpgto">Valor do Pagamento</param>
		/// <param name="iad">Acrescimo ou Desconto</param>
		/// <param name="vlrAcresDesc">Quantidade de Acres. ou Desc.</param>
		/// <returns>Status da Operação</returns>
		public RetornoIF RecebeItemCupomNaoFiscal(string tnf, decimal vlrFpgto, IAD_IF iad, decimal vlrAcresDesc)
		{	int retCmd = 0;
			RetornoIF retorno = new RetornoIF();
			retorno.Retorno = RetornoIF.RetornaMensagem(0);

			try
			{	retorno = this.RetornaStatusPapelPresente();
				if (retorno.Retorno.Codigo != 262)
				{	string tnfFormatado;
					retorno = this.ValidaTnf(tnf, out tnfFormatado);
					if (retorno.Retorno.Codigo == 1)
					{	string vlrFConvertido;
						retorno = base.ValidaValorTnf(vlrFpgto, out vlrFConvertido);
						if (retorno.Retorno.Codigo == 1)
						{	retCmd = BemaFi.Bematech_FI_EfetuaRecebimentoNaoFiscalMFD(tnfFormatado, vlrFConvertido);
							this.TrataRetorno(retCmd, out retorno);
							// UltimoItemNF advances only when the item is accepted. Zero-padded to
							// three digits, it names the item for the surcharge or discount below;
							// for example, 7 becomes "007".
							if(retorno.Retorno.Codigo == 1) this.UltimoItemNF++;
							// Only a positive amount is applied. Zero or a negative value skips
							// the surcharge or discount.
							if (retorno.Retorno.Codigo == 1 && vlrAcresDesc > 0)
							{	string vlrAcresdescFormatado;
								string simbolo = RetornaSimboloDescAcres(iad);
								string iat = simbolo.Remove(0, 1);
								retorno = this.ValidaDescAcres(vlrAcresDesc, simbolo, out vlrAcresdescFormatado);
								if (retorno.Retorno.Codigo == 1)
								{	retorno = ECF.ValidaAcresDescItemNaoFiscal(vlrAcresDesc, vlrFpgto, iat, configuracao.Iat);
									if (retorno.Retorno.Codigo == 1)
									{	retCmd = BemaFi.Bematech_FI_AcrescimoItemNaoFiscalMFD(this.UltimoItemNF.ToString().FillToLeft('0', 3), simbolo.Substring(0, 1), simbolo.Substring(1, 1), vlrAcresdescFormatado);
										this.TrataRetorno(retCmd, out retorno);
									}
								}
							}
						}
					}
				}
				else
					retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(retorno);
			}
			catch (Exception ex)
			{	retorno.Retorno = RetornoIF.RetornaMensagem(0);
				retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
			}
			return retorno;
		}

		/// <summary>
		/// Abre o Cupom F.S.
		/// </summary>
		/// <param name="tnf">Totalizador não Fiscal</param>
		/// <param name="vlrFpgto">Valor do Pagamento</param>
		/// <returns>Status da Operação</returns>
		public RetornoIF RecebeItemCupomNaoFiscal(string tnf, decimal vlrFpgto)
		{	return RecebeItemCupomNaoFiscal(tnf, vlrFpgto, IAD_IF.D, 0m);
		}

		/// <summary>
		/// Cancela um item do CF.
		/// </summary>
		/// <param name="numItem">Número do Item a ser cancelado</param>
		/// <returns>Status da Operação</returns>
		public RetornoIF CancelaItemCupomNaoFiscal(int numItem)
		{	RetornoIF retorno = new RetornoIF();
			retorno.Retorno = RetornoIF.RetornaMensagem(-1);
			int flag = 0;

			try
			{	string numItemFormatado = "";
				retorno = this.RetornaStatusPapelPresente();
				if (retorno.Retorno.Codigo != 262)
				{	retorno = this.ValidaIndiceNF(numItem, out numItemFormatado);
					if (retorno.Retorno.Codigo == 1)
					{	flag = BemaFi.Bematech_FI_CancelaItemNaoFiscalMFD(numItemFormatado);
						this.TrataRetorno(flag, out retorno);
					}
				}
				else
					retorno = ECF.ConverteRetornoStatusEmRetornoPadrao(retorno);
			}
			catch (Exception ex)
			{	retorno.Retorno = RetornoIF.RetornaMensagem(0);
				retorno.Erros.Add(RetornoIF.RetornaMensagem(2, ex));
			}
			return retorno;
		}

		/// <summary>
		/// Cancela um desconto de Item do CF.
		/// </summary>
		/// <param name="numItem">Número do Item a ser cancelado</param>
		/// <returns>Status da Operação</returns>
		public RetornoIF CancelaDescontoItemCupomNaoFiscal(int numItem)
		{	return CancelaAcrescimoDescontoItemCupomNaoFiscal(numItem, false);
		}

		/// <summary>
		/// Cancela um acréscimo de item do CF.
		/// </summary>
		/// <param name="numItem">Número do Item a ser cancelado</param>
		/// <returns>Status da Operação</returns>
		public RetornoIF CancelaAcrescimoItemCupomNaoFiscal(int numItem)
		{	return CancelaAcrescimoDescontoItemCupomNaoFiscal(numItem, true);
		}

		#endregion ABERTURA F.S
	}
}
