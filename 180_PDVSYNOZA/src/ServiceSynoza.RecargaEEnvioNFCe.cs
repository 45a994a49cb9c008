/*
 * Runs a point-of-sale service's top-up (recharge) operations, NFC-e consumer invoice transmission
 * and local SQL Server memory throttling. The top-up methods each build a fresh business object
 * through instanciarRV, which copies the service's PDV code, state and cashier into it, and most
 * wrap the remote exchange in blockInput(true)/blockInput(false). The NFC-e methods call the
 * EnviaNFe web-service wrapper, then persist the outcome twice: as rows in venda_nfce and related
 * tables, and as XML files under the directory read from imp_param_pdv. File paths come from the
 * access key's year and month digits plus the PDV code, so the same key always maps to the same
 * folders.
 */
using System;
using System.Data;
using System.IO;
using System.Xml;
using System.Linq;
using System.Collections.Generic;
using Draberix.Framework.Data;
using DRABERIX.NFe40.Classes;

using PDV.BL;
using DRABERIX.NFe40.Classes.CRUD;
using EnviaNFe = DRABERIX.NFe31.EnviaNFe;
using Draberix.Framework.IO;
using Microsoft.VisualBasic.Devices;
using System.Threading;
using System.Timers;
using System.Security.Principal;


namespace PDV.SYNOZA
{
	/// <summary>
	///     Implementation of Services
	/// </summary>
	public partial class ServiceSynoza : IServiceSynoza
	{
		#region Tratamento de Erro

		/// <summary>
		/// Central error sink: a ThreadAbortException is ignored entirely, any other exception has
		/// its message (when non-empty) pushed to the UI before being passed to _handler for
		/// logging.
		/// </summary>
		private void TrataExcecao(Exception ex)
		{
			if (ex != null)
			{
				if (!(ex is System.Threading.ThreadAbortException))
				{
					if (!string.IsNullOrEmpty(ex.Message))
					{
						EnviarMsgUI(ex.Message);
					}
					// realiza o log
					_handler.Handle(ex);
				}
			}
		}

		private void GravaLog(string log) 
		{
			if (!string.IsNullOrEmpty(log))
			{
			}
		}
		#endregion

		#region Rotinas de comunicação com UI

		/// <summary>
		/// Forwards a message to whatever is subscribed to EnviarMsg; with no subscriber the
		/// null-conditional call does nothing.
		/// </summary>
		private void EnviarMsgUI(string msg)
		{
			EnviarMsg?.Invoke(msg);
		}
		#endregion

		#region Verifica Conexão

		public bool VerificaConexao()
		{
			return true;
		}

		#endregion

		#region ElsaVo


        /// <summary>
        /// Creates the top-up business object on a new connection; a non-empty msg from its
        /// constructor is the only failure signal, reported as retorno = false, and in that case
        /// the PDV, UF and cashier fields are left unset on the returned object.
        /// </summary>
        private Draberix.ElsaVo.Business.clsRetornoCargaTabelas instanciarRV(out string msg, out bool retorno)
        {
        
            retorno = true;
            msg = "";
            Draberix.ElsaVo.Business.clsRetornoCargaTabelas obRV = new Draberix.ElsaVo.Business.clsRetornoCargaTabelas(Conexao(), out msg);

            if (msg.Length > 0)
            {
                retorno = false;
            }
            else
            {
                obRV.codPdv = _codPdv;
                obRV.ufPdv = _ufPdv;
                obRV.codOperadorCaixa = _codOperadorCaixa;
            }

           
            return obRV;
        
        }
   

        public void SetaUfPdv(string ufPdv)
        {
            _ufPdv = ufPdv;
        }

        /// <summary>
        /// Delegates parsing of an already received XML reply to the business object; if that
        /// object cannot be created, returns false with msg holding the constructor's error.
        /// </summary>
        public Boolean TrataRetorno(System.Xml.XmlDocument xmlRet, out string msg)
        {
            bool retorno = false;
            Draberix.ElsaVo.Business.clsRetornoCargaTabelas objRV = instanciarRV(out msg, out retorno);
            if (retorno)
                return objRV.TrataRetorno(xmlRet, out msg);
            else
                return false;

        }

      
        /// <remarks>
        /// Recebe tabelas e o Xml da TAG program
        /// </remarks>
        public Boolean RecebeTabelasRecarga(out string msg)
		{
		    bool retorno = false;
            // Input is blocked before the try so that the finally always unblocks it, even when
            // instanciarRV or a persist step throws.
            Draberix.ElsaVo.Business.clsRetornoCargaTabelas.blockInput(true);
            try
            {
            Draberix.ElsaVo.Business.clsRetornoCargaTabelas objRV = instanciarRV(out msg, out retorno);
            if (!retorno)
            {
                retorno = false;
            }
            else
            {
                string msgOpe = "";
                string msgProd = "";
                string msgEstados = "";
                string msgRetorno = "";
                string msgRetorno2 = "";

                XmlDocument xmlRetorno = new XmlDocument();


           
                // The results of the receive and fill calls are not checked, and the fill call
                // overwrites msgRetorno; only the three persist steps decide the return value.
                objRV.recebeXml_TransacaoCargadeTabelas(out xmlRetorno, out msgRetorno);
                objRV.preencheObjetosCargaDeTabelas(xmlRetorno, out msgRetorno);
                // Persistence is chained: products are saved only if operators succeeded, and
                // states only if products succeeded, so the first failure stops the rest.
                retorno = objRV.persisteOperadoras(out msgOpe);
                if (retorno)
                {
                    retorno = objRV.persisteProdutos(out msgProd);
                    if (retorno)
                        retorno = objRV.persisteEstadosAtuantes(out msgEstados);
                }

                // All partial messages are joined with line breaks, so blank lines appear for
                // steps that produced no text or were skipped.
                msg = msgRetorno + Environment.NewLine + msgOpe + Environment.NewLine + msgProd + Environment.NewLine + msgEstados + Environment.NewLine + msgRetorno2;
            }
     
            }
            finally
            {
                Draberix.ElsaVo.Business.clsRetornoCargaTabelas.blockInput(false);
            }

            return retorno;

        }

        /// <summary>
        /// Monta mensagem de recarga, espera resposta, verifica e grava a recarga se positivo
        /// </summary>
        public Boolean TransacaoRecargaOnline(Draberix.ElsaVo.Business.clsProdutoTransacao produto, out string msg,out string nsu, out List<object> infoRecarga)
        {
            bool retorno = false;

            // Same block/unblock pattern as RecebeTabelasRecarga: the terminal stays locked for
            // the whole online exchange and is released in finally.
            Draberix.ElsaVo.Business.clsRetornoCargaTabelas.blockInput(true);
            try
            {
            nsu = "";
            infoRecarga = new List<object>();
            Draberix.ElsaVo.Business.clsRetornoCargaTabelas obRV = instanciarRV(out msg, out retorno);

            if (retorno)
            {
                XmlDocument xmlRetorno = new XmlDocument();

                // objVar starts as null and is expected to be filled by
                // recebeXml_TransacaoRecargaOnline; it is only dereferenced after that call
                // returns true.
                Draberix.ElsaVo.Business.clsVariaveis_Globais objVar = default(Draberix.ElsaVo.Business.clsVariaveis_Globais);

                retorno = obRV.recebeXml_TransacaoRecargaOnline(produto, out xmlRetorno, out msg, out objVar);
                if (retorno)
                {
                    if (obRV.preencheObjetoRecarga(xmlRetorno, out msg, out nsu, out infoRecarga))
                    {
                        // The product code is copied onto the parsed top-up before saving, and the
                        // primary store from objVar is appended to infoRecarga after the entries
                        // the parser added.
                        obRV.objRecarga.produto = produto.codigoProduto;

                        infoRecarga.Add(objVar.loja_primaria);
                        // The result is true only when the request, parsing and saving all
                        // succeeded; any earlier false leaves retorno false and msg holding that
                        // step's message.
                        if (obRV.persistirRecargas(out msg))
                        {
                            /*  
                             sempre passa e mostra na tela que a compra foi realizada com exito  
                             */
                            retorno = true;
                        }
                        else
                        {
                            retorno = false;
                        }
                    }
                    else
                    {
                        retorno = false;
                    }
                }
            }
            }
            finally
            {
                Draberix.ElsaVo.Business.clsRetornoCargaTabelas.blockInput(false);
            }

            return retorno;

        }

      

        /// <summary>
        /// Sends the confirmation for a purchase and then updates it locally: codRetorno 1 cancels
        /// the top-up, any other value marks it confirmed. For example, codRetorno 0 with a
        /// successful send calls AtualizaConfirmacaoRecarga(codCompra).
        /// </summary>
        public Boolean ConfirmacaoRecarga(int codCompra, int codRetorno, out string msg)
        {
            bool retorno = false;
            msg = "";

            try
            {
                Draberix.ElsaVo.Business.clsRetornoCargaTabelas obRV = instanciarRV(out msg, out retorno);
                if (!retorno)
                {
                    return false;
                }

                XmlDocument xmlRetorno = new XmlDocument();

                retorno = obRV.recebeXml_ConfirmacaoRecarga(codCompra, codRetorno, out xmlRetorno, out msg);
                if (retorno)
                {
                    if (codRetorno != 1)
                    {
                        retorno = obRV.AtualizaConfirmacaoRecarga(codCompra);
                    }
                    else
                    {
                        retorno = obRV.CancelarRecarga(codCompra);
                    }
                }

            }
            catch (Exception ex)
            {
                // Exceptions are only logged; the method then returns whatever retorno held when
                // the exception occurred.
                GravaLogInfo(ex.Message);
            }

            return retorno;
        }

        /// <summary>
        /// Returns null (with msg from the constructor) when the business object cannot be created,
        /// otherwise the operators list for the given UF.
        /// </summary>
        public List<Draberix.ElsaVo.Business.clsOperadoras> ListaOperadorasAtuantesUF(string uf, out string msg)
        {
            msg = "";
            bool retorno = false;
            Draberix.ElsaVo.Business.clsRetornoCargaTabelas objRV = instanciarRV(out msg, out retorno);
            if (!retorno)
            {
                return null;
            }
            else
            {
                // codPdv is assigned again here although instanciarRV already set it on success.
                objRV.codPdv = _codPdv;
                return objRV.listaOperadorasAtuantesUF(uf);
            }
        }

        /// <summary>
        /// Same contract as ListaOperadorasAtuantesUF but asks for the operators that work online.
        /// </summary>
        public List<Draberix.ElsaVo.Business.clsOperadoras> ListaOperadorasOnlineAtuantesUF(string uf, out string msg)
        {
            msg = "";
            bool retorno = false;
            Draberix.ElsaVo.Business.clsRetornoCargaTabelas objRV = instanciarRV(out msg, out retorno);
            if (!retorno)
            {
                return null;
            }
            else
            {
                objRV.codPdv = _codPdv;
                return objRV.listaOperadorasOnlineAtuantesUF(uf);
            }
        }

        /// <summary>
        /// Returns null on construction failure; otherwise the online products of the given
        /// operator code.
        /// </summary>
        public List<Draberix.ElsaVo.Business.clsProdutos> ListaProdutosOnLineOperadora(string codOperadora, out string msg)
        {
            msg = "";
           
            bool retorno = false;

            Draberix.ElsaVo.Business.clsRetornoCargaTabelas obRV = instanciarRV(out msg, out retorno);

            if (!retorno)
            {
                return null;
            }
            else
                return obRV.listaProdutosOnLineOperadora(codOperadora);
        }
        #endregion ElsaVo

		#region Gerenciamento de Memoria

		/// <summary>
		/// Only acts when the configuration file is loaded and SetMaxMemorySQL is on; it keeps
		/// looping while free physical memory stays below 10% of total, each pass temporarily
		/// halving SQL Server's max server memory.
		/// </summary>
		private void TratamentoMemoria()
		{
		    if (!ArquivoConfig.IsNull())
            {
                if (ArquivoConfig.SetMaxMemorySQL)
                {
					bool _consultaNovamente = false;
					int _count = 0;
					// Stores the connection in the shared dbcon field, so SetarMemoriaMaxSql
					// receives the same connection every pass.
					dbcon = Conexao();


					do
					{
						_consultaNovamente = false;

						int memTotalHD = 0;

						ComputerInfo myCompInfo = new ComputerInfo();
						ulong lngphysicalMemory = myCompInfo.TotalPhysicalMemory;
						ulong lngphysicalMemoryKb = lngphysicalMemory / 1024;
						// Bytes are divided by 1024 twice to get megabytes; the cast to int
						// happens on the kilobyte value before the second division.
						memTotalHD = Convert.ToInt32(lngphysicalMemoryKb) / 1024;


						ulong lngphysicalMemoryFree = myCompInfo.AvailablePhysicalMemory;
						ulong lngphysicalMemoryKbFree = lngphysicalMemoryFree / 1024;
						int memLivreHD = Convert.ToInt32(lngphysicalMemoryKbFree) / 1024;

						// memTotalHD - memTotalHD * 0.9 is 10% of total. Example: 16384 MB total
						// gives 1638.4, so 1500 MB free enters the block and 2000 MB free ends the
						// loop.
						if (memLivreHD < memTotalHD - (memTotalHD * 0.9))
						{
							// The waiting message is shown on the first low-memory pass only;
							// _count never resets inside this call.
							if (_count == 0)
							{
								MostrarEtapa(@"Aguardando disponibilidade de memória...", "", "");
								_count++;
							}

							string sql = "SELECT value FROM sys.configurations WHERE name like '%max server memory%' ORDER BY name OPTION (RECOMPILE);";
							// Reads the current setting so it can be restored after the temporary
							// halving, e.g. 8192 becomes 4096 for 12 seconds and then 8192 again.
							int memMaxSql = dbcon.GetDataSet(sql).GetCell<int>();
							int memMaxSqlTempMemoria = memMaxSql / 2;

							SetarMemoriaMaxSql(dbcon, memMaxSqlTempMemoria);
							// The 12-second pause gives SQL Server time to release memory under
							// the lower cap before the original value is restored and memory is
							// measured again.
							Thread.Sleep(12000);
							SetarMemoriaMaxSql(dbcon, memMaxSql);

							_consultaNovamente = true;
						}

					} while (_consultaNovamente);
                }
            }
		}

		/// <summary>
		/// Changing max server memory requires show advanced options to be on and a RECONFIGURE
		/// after each sp_configure call, which is why the four statements run in this order.
		/// </summary>
		private void SetarMemoriaMaxSql(DatabaseConnection dbcon, int memMax)
		{
			string sql = @" declare @memory sql_variant; " +
						 $" select @memory = value from sys.configurations where name Like '%max server memory%'; " +
						 $" declare @query1 NVARCHAR(max) = 'sp_configure ''show advanced options'', 1;'; " +
						 $" declare @query2 NVARCHAR(max) = 'RECONFIGURE;'; " +
						 $" declare @query3 NVARCHAR(max) = 'sp_configure ''max server memory'', {memMax.ToString()};'; " +
						 $" declare @query4 NVARCHAR(max) = 'RECONFIGURE;'; " +
						 $" EXECUTE sp_executesql @query1 " +
						 $" EXECUTE sp_executesql @query2 " +
						 $" EXECUTE sp_executesql @query3 " +
						 $" EXECUTE sp_executesql @query4 ";

			// TryExecuteNonQuery is used, so a failure here does not stop the polling loop in
			// TratamentoMemoria.
			dbcon.TryExecuteNonQuery(sql);
		}

		#endregion

		#region NFCe

		/// <summary>
		/// Wraps the WinINet InternetGetConnectedState call; the flags it reports are discarded and
		/// only the connected/not-connected result is returned.
		/// </summary>
		public bool ConexaoInternet()
		{
			int Desc;
			return InternetGetConnectedState(out Desc, 0);
		}
		
		public bool EnviarNFCe(string idcodSegContribuinte, string codSegContribuinte, PacoteEnvio pct, string codPDV, out string[] erros, out RetornoInformacoes retornoInformacoes)
		{
			EnviaNFe nfce = new EnviaNFe();

			retornoInformacoes = new RetornoInformacoes();
			erros = null;

			bool blnOK = false;
			DatabaseConnection dbcon = Conexao();
			try
			{
			    // Only normal emission (TipoEmissao 1) requires connectivity; other emission types
			    // go straight to RecepcaoNFCe.
			    if (pct.Nota.TipoEmissao == 1)
				{
					blnOK = ConexaoInternet();
				}
				else
				{
					blnOK = true;//Quando for em contingencia, não precisa testar conexão
				}
				
				if (blnOK)
				{
					blnOK = nfce.RecepcaoNFCe(_strConnexao, idcodSegContribuinte, codSegContribuinte, pct, out erros, out retornoInformacoes);

					if (blnOK)
					{
						// The database write comes first; its failure is recorded in erros, but
						// blnOK is then overwritten by the XML file result, so the return value
						// reflects the file write.
						blnOK = GravaNFCe(pct, retornoInformacoes);
						if (!blnOK)
						{
							AdicionaErro(ref erros, "Erro ao gravar NFCe no banco supervisor_pdv.");
						}
						string error = "";
						// A contingency note with no authority reply is saved under the OffLine
						// folder so EnviarNFCeContingencia can find and resend it later.
						if (pct.Nota.JustificativaContingencia.IsNotNullOrEmpty() && retornoInformacoes.XMLRetorno.IsNullOrEmpty())
						{
							blnOK = GravaXml(retornoInformacoes, codPDV, out error, true);
						}
						else
						{
							blnOK = GravaXml(retornoInformacoes, codPDV, out error);
						}
						
						if (!blnOK)
						{
							AdicionaErro(ref erros, "Erro ao salvar arquivo xml no servidor.");
							AdicionaErro(ref erros, error);
						}
						else if (error.Length > 0)
						{
							//Nota autorizada, mas com timeout
							//Registra apenas aviso
							AdicionaErro(ref erros, error);
						}
					}
					else
					{
						string error;
						// On rejection the exchanged XML is still written (including any error XML
						// in the Erro folder) and the collected errors are logged as a warning.
						if (!GravaXml(retornoInformacoes, codPDV, out error))
						{
							AdicionaErro(ref erros, error);
						}
						string strErro = erros.Join();
						GravaLogAviso(strErro);
					}
				}
				else
				{
					AdicionaErro(ref erros, "Erro de conexão com internet.");
				}
			}
			catch (Exception ex)
			{
				// Any exception makes the method return false, whatever erros contains at that
				// point.
				TrataExcecao(ex, "EnviarNFCe: Erro na conexão com webservice NFCe", true);
				return false;
			}

			return blnOK;

		}

		/// <summary>
		/// Resends a note issued offline: finds its saved XML by access key in the OffLine folder,
		/// transmits it, records the authorization protocol and moves the file to Enviados.
		/// </summary>
		public bool EnviarNFCeContingencia(int ambiente, string uf, string codPDV, string chaveAcesso, out string erro, out RetornoInformacoes retornoInformacoes)
		{
			EnviaNFe nfce = new EnviaNFe();
			bool blnOK = false;
			string xml = "";
			erro = "";
			retornoInformacoes = new RetornoInformacoes();

			DatabaseConnection dbcon = Conexao();
			DataSet ds = dbcon.GetDataSet("select dir_arq_nfce from imp_param_pdv");
			string caminhoBase = ds.GetCell<string>();
			// The folder is base\YY\MM\PDV<code>\OffLine\, using the year and month digits of the
			// access key; Directory.GetFiles throws if it does not exist, and nothing here catches
			// that.
			string caminho = caminhoBase + "\\" + chaveAcesso.Substring(2, 2) + "\\" + chaveAcesso.Substring(4, 2) + "\\PDV" + codPDV.Trim() + "\\OffLine\\";
			string[] paths = Directory.GetFiles(caminho);

			for (int i = 0; i < paths.Length; i++)
			{
				// Only the first file whose path contains the key is processed; if none matches,
				// the method returns false with erro empty.
				if (paths[i].Contains(chaveAcesso))
				{
					string path = paths[i];
					xml = CapturaXmlContingencia(paths[i]);
					blnOK = nfce.RecepcaoNFCeContingencia(xml, _strConnexao, ambiente, uf, out erro, out retornoInformacoes);
					if (blnOK)
					{

					    // Both the venda_nfce row and the exp_pdv_venda_cf_nfce row are updated
					    // with the authority's application version and protocol.
					    AtualizaNFCeContingencia(chaveAcesso, retornoInformacoes.VerAplicacaoSefaz, retornoInformacoes.ProtocoloAut);
					    Atualiza_exp_pdv_venda_cf_nfce_Contingencia(chaveAcesso, retornoInformacoes.VerAplicacaoSefaz, retornoInformacoes.ProtocoloAut);
						string caminhoDestino = caminhoBase + "\\" + chaveAcesso.Substring(2, 2) + "\\" + chaveAcesso.Substring(4, 2) + "\\PDV" + codPDV + "\\Enviados\\";
						int ret = FileHelper.TryMove(paths[i], caminhoDestino);
						// A failed move sets erro but leaves blnOK true, since the note itself was
						// authorized.
						if (ret != 1)
						{
							erro = "Erro ao mover arquivo do diretório OffLine para o Enviados";
						}
					}
					break;
				}
			}

			return blnOK;
		}

		/// <summary>
		/// Loads the file as XML, so a malformed or missing file throws instead of returning a
		/// string.
		/// </summary>
		private string CapturaXmlContingencia(string arquivo)
		{
			string xml = "";
			XmlDocument xdoc = new XmlDocument();
			xdoc.Load(arquivo);
			xml = xdoc.InnerXml;
			return xml;
		}

		/// <summary>
		/// Null or empty arrays become one element, and each new message is concatenated onto the
		/// last element with no separator, e.g. "A" then "B" yields ["AB"].
		/// </summary>
		private void AdicionaErro(ref string[] erros, string novoErro)
		{
			if (erros.IsNull())
			{
				erros = new string[1];
			}
			int tam = erros.Length;

			if (tam == 0)
			{
				erros = new string[1];
				tam = 1;
			}

			erros[tam - 1] += novoErro;
		}

		/// <summary>
		/// Sends a cancellation event; the exchanged XML is written whatever the outcome, and the
		/// local sale is marked cancelled only when the authority accepted the event.
		/// </summary>
		public bool enviarEventoCancelamentoNFCe(string autenticacao, ref EventoCancelamento pacote, string codPDV, out string msg)
		{
			EnviaNFe nfce = new EnviaNFe();
			msg = "";
			RetornoInformacoes retornoInformacoes = new RetornoInformacoes();
			bool blnOK = false;

			try
			{
				if (blnOK = ConexaoInternet())
				{
                    blnOK = nfce.EnviarEventoCancelamentoNFCe(_strConnexao, autenticacao, ref pacote, out msg, out retornoInformacoes);
					string error = "";
					GravaXml(retornoInformacoes, codPDV, out error);
					if (error.IsNotNullOrEmpty())
					{
						// A file-write problem is appended to the authority's message but does not
						// change the result.
						msg = msg + " " + error;
					}
					if (blnOK)
					{
						blnOK = AtualizaNFCeCancelada(pacote.NrNota, pacote.Serie);
					}
				}
				else
				{
					msg = "Erro de conexão com internet.";
				}

			}
			catch (Exception ex)
			{
				// Unlike EnviarNFCe, exceptions here are only logged, not shown to the UI.
				FNC.GravaLogInfo("enviarEventoCancelamentoNFCe: Erro na conexão com webservice NFCe" + ex.Message);
				return false;
			}

			return blnOK;
		}

		/// <summary>
		/// Voids a range of numbers with the authority and then reflects it locally, either
		/// updating the existing sale with that series and number or inserting a voided record for
		/// it.
		/// </summary>
		public bool inutilizarNumeracaoNFCe(ref DRABERIX.NFe40.Classes.Estrutura.DadosInutilizacao dadosNotas, string uf, string cnpj, string codIbge, out string msg, out string status, out RetornoInformacoes retornoInformacoes)
		{
			EnviaNFe nfce = new EnviaNFe();
			retornoInformacoes = new RetornoInformacoes();
			status = "";
			msg = "";
			bool blnOK = false;

			try
			{
				if (blnOK = ConexaoInternet())
				{
					// dadosNotas is passed by ref, so the series and number used below are the ones
					// the voiding call leaves in it.
					blnOK = nfce.InutilizacaoNFCe(_strConnexao, ref dadosNotas, uf, cnpj, codIbge, out msg, out status, out retornoInformacoes);

					if (blnOK)
					{
						DatabaseConnection dbcon = Conexao();

						string sql = "select id_venda_nfce from venda_nfce where serie_nota_fiscal = @serie_nota_fiscal" +
									 " and numero_nota_fiscal = @numero_nota_fiscal";

						DatabaseCommand cmd = new DatabaseCommand(dbcon) { CommandText = sql };
						cmd.Parameters["@serie_nota_fiscal"] = dadosNotas.serie;
						cmd.Parameters["@numero_nota_fiscal"] = dadosNotas.numero;

						DataTable dt = dbcon.GetDataTable(cmd.CompileCommandText());

						// A null table and an empty table are handled the same way: a new voided
						// record is inserted.
						if (!dt.IsNull())
						{
							if (dt.Rows.Count > 0)
							{
								// Only the first matching row is updated, even if more than one
								// sale shares the series and number.
								blnOK = AtualizaNFCeInutilizada(dt.GetRowCell<int>(0, "id_venda_nfce"));
							}
							else
							{
								blnOK = GravaNFCeInutilizada(dadosNotas);
							}
						}
						else
						{
							blnOK = GravaNFCeInutilizada(dadosNotas);
						}
                    }
                }
                else
                {
                    msg = "Erro de conexão com internet.";
                }

            }
            catch (Exception ex)
            {
                TrataExcecao(ex, "inutilizarNumeracaoNFCe: Erro na conexão com webservice NFCe", true);
                return false;
			}

			return blnOK;
		}

		/// <summary>
		/// Picks the folder and file type from what the reply contains: send XML, authority reply
		/// and error XML are each written separately, so one call can produce up to three files.
		/// Type codes: 1 sale sent, 2 sale reply, 3 sale error, 4 offline, 5 cancellation sent, 6
		/// cancellation reply, 7 cancellation error.
		/// </summary>
		private bool GravaXml(RetornoInformacoes retornoInformacoes, string codPDV, out string erro, bool contingencia = false)
		{
			bool blnOK = false;
			erro = "";
			try
			{
				DatabaseConnection dbcon = Conexao();
				DataSet ds = dbcon.GetDataSet("select dir_arq_nfce from imp_param_pdv");
				string caminho = ds.GetCell<string>();
				if (caminho.IsNullOrEmpty())
				{
					erro = "Diretório de arquivos xml da NFCe não configurado";
					// When no directory is configured, files go under the working directory's NFCe
					// folder and erro is set, which callers treat as a warning.
					caminho = Directory.GetCurrentDirectory() + "\\NFCe\\";
				}

				// A send XML containing envEvento marks the exchange as a cancellation; this
				// Contains call throws if XMLEnvio is null, and the catch turns that into false.
				var isCancelamento = retornoInformacoes.XMLEnvio.Contains("envEvento");
				//Se tiver envio, grava na pasta envio
				if (retornoInformacoes.XMLEnvio.IsNotNullOrEmpty())
				{
					if (contingencia)
					{
						// The contingency flag only changes the folder for the send XML; reply and
						// error XML still go to their usual folders.
						blnOK = GravaXml(retornoInformacoes, caminho, 4, retornoInformacoes.ChaveAcesso, codPDV, 0);
					}
					else if(isCancelamento)
					{
						blnOK = GravaXml(retornoInformacoes, caminho, 5, retornoInformacoes.ChaveAcesso, codPDV, 0);
					}
					else
					{
						blnOK = GravaXml(retornoInformacoes, caminho, 1, retornoInformacoes.ChaveAcesso, codPDV, 0);
					}
				}
				//Se tiver retorno, grava na pasta retorno
				if (retornoInformacoes.XMLRetorno.IsNotNullOrEmpty())
				{
					if (isCancelamento)
					{
						blnOK = GravaXml(retornoInformacoes, caminho, 6, retornoInformacoes.ChaveAcesso, codPDV, 0);
					}
					else
					{
						blnOK = GravaXml(retornoInformacoes, caminho, 2, retornoInformacoes.ChaveAcesso, codPDV, 0);
					}
				}
				//Se tiver erro, grava na pasta erro
				if (retornoInformacoes.XMLErro.IsNotNullOrEmpty())
				{
					if (isCancelamento)
					{
						// Error files are named after the note number, read as the nine digits
						// starting at index 25 of the access key.
						blnOK = GravaXml(retornoInformacoes, caminho, 7, retornoInformacoes.ChaveAcesso, codPDV, retornoInformacoes.ChaveAcesso.Substring(25, 9).ToInt64());
					}
					else
					{
						blnOK = GravaXml(retornoInformacoes, caminho, 3, retornoInformacoes.ChaveAcesso, codPDV, retornoInformacoes.ChaveAcesso.Substring(25, 9).ToInt64());
					}
				}

				// Reaching this line means no exception occurred; the individual write results
				// above are discarded and the method returns true.
				blnOK = true;
			}
			catch (Exception ex)
			{
				TrataExcecao(ex);
			}

			return blnOK;
		}

		/// <summary>  
		/// Método para gravar o xml da nf-e de entrada  
		/// </summary>  
		/// <param name="retornoInformacoes">informações referente ao retorno das informações da NF-e</param>  
		/// <param name="caminho">caminho da pasta de entrada de xml</param>   
		/// <param name="tipoXML">tipo do xml a ser gravado</param>   
		/// <returns>retorna true caso xml seja gravado ou false caso contrário</returns>  
		private bool GravaXml(RetornoInformacoes retornoInformacoes, string caminho, int tipoXML, string chaveAcesso, string codPDV, long codNota)
		{
			bool blnOK = false;

			string strArquivo = "";
			string strXml = "";
			DatabaseConnection dbcon = Conexao();
			DateTime dtServer = dbcon.GetDateTimeServer();

			// Builds base\YY\MM\PDV<code>\ from the key's year and month digits; keys shorter than
			// six characters throw here, before the try.
			caminho = caminho + "\\" + chaveAcesso.Substring(2, 2) + "\\" + chaveAcesso.Substring(4, 2) + "\\PDV" + codPDV.Trim() + "\\";

			try
			{
				switch (tipoXML)
				{
					case 1:    //envio venda
						caminho += @"Envio\";
						strArquivo = "NF-e" + chaveAcesso + "-nfce.xml";
						strXml = retornoInformacoes.XMLEnvio;

						break;
					case 2:    //receber venda
						caminho += @"Retorno\";
						strArquivo = chaveAcesso + "-pro-rec.xml";

						break;
					case 3:    //erro venda
						caminho += @"Erro\";
						// Only sale error files use the numeric note code in the name; all other
						// types use the access key.
						strArquivo = "NF-e" + codNota + "-nfce.xml";
						strXml = retornoInformacoes.XMLErro;

						break;
					case 4:    //offline
						caminho += @"OffLine\";
						strArquivo = "NF-e" + chaveAcesso + "-nfce.xml";
						strXml = retornoInformacoes.XMLEnvio;

						break;
					case 5:    /*envio cancelamento*/
						caminho += @"Envio\";
						strArquivo = chaveAcesso + "-ped-can.xml";
						strXml = retornoInformacoes.XMLEnvio;
						break;
					case 6:    /*receber cancelamento*/
						caminho += @"Retorno\";
						strArquivo = chaveAcesso + "-ped-can.xml";
						// Cancellation sent, reply and error files share the name
						// <key>-ped-can.xml and differ only by folder.
						break;
					case 7:    /*erro cancelamento*/
						caminho += @"Erro\";
						strArquivo = chaveAcesso + "-ped-can.xml";
						strXml = retornoInformacoes.XMLErro;
						break;
				}

				// Types 2 and 6 build a processed document from both send and reply XML, so strXml
				// is left empty for them.
				if (tipoXML == 2)
				{
					blnOK = GravaArquivoVenda(retornoInformacoes, strArquivo, caminho);
				}
				else if (tipoXML == 6)
				{
					blnOK = GravaArquivoCancelamento(retornoInformacoes, strArquivo, caminho);
				}
				else
				{
					// Other types write strXml as is; TryWrite reports success with a value
					// greater than zero.
					blnOK = FileHelper.TryWrite(caminho + strArquivo, strXml, false, true, true) > 0;
				}
			}
			catch (Exception ex)
			{
				FNC.GravaLogInfo("Erro ao gravar xml da NFCe " + ex.Message);
			}
			return blnOK;
		}

		/// <summary>
		/// Joins the event from the send XML and the event result from the reply inside
		/// procEventoNFe. The trimmed lengths, 12 and 15 characters, match the closing tags
		/// &lt;/envEvento&gt; and &lt;/retEnvEvento&gt;, so both strings must end exactly with
		/// those tags.
		/// </summary>
		private bool GravaArquivoCancelamento(RetornoInformacoes retornoInformacoes, string nomeArquivo, string caminho)
		{
			try
			{
				string envio = retornoInformacoes.XMLEnvio;
				string retorno = retornoInformacoes.XMLRetorno;

				var indexEnvio = envio.IndexOf("<evento");

				var indexRetorno = retorno.IndexOf("<retEvento");

				// If either start tag is missing, IndexOf returns -1 and Substring throws; the
				// catch logs and returns false.
				var xmlRetorno = "<procEventoNFe versao=\"1.00\" xmlns=\"http://www.portalfiscal.inf.br/nfe\">" + envio.Substring(indexEnvio, envio.Length - indexEnvio - 12) + retorno.Substring(indexRetorno, retorno.Length - indexRetorno - 15) + "</procEventoNFe>";

				return FileHelper.TryWrite(caminho + nomeArquivo, xmlRetorno, false, true, true) > 0;
			}
			catch (Exception ex)
			{
				FNC.GravaLogInfo("Erro ao gravar xml de retorno da NFCe " + ex.Message);
				return false;
			}
		}

		/// <summary>
		/// Joins the signed NFe from the send XML and protNFe from the reply inside nfeProc, taking
		/// the version from the first versao attribute found in the send XML.
		/// </summary>
		private bool GravaArquivoVenda(RetornoInformacoes retornoInformacoes, string nomeArquivo, string caminho)
		{
			try
			{
				string envio = retornoInformacoes.XMLEnvio;
				string retorno = retornoInformacoes.XMLRetorno;

				// Version extraction example: for versao="4.00"> the text after the first quote is
				// 4.00"> and cutting at the quote-bracket pair leaves 4.00.
				var index = retornoInformacoes.XMLEnvio.IndexOf("versao=");
				var versao = retornoInformacoes.XMLEnvio.Substring(index);
				var pos = versao.IndexOf("\"");
				versao = versao.Substring(pos + 1);
				pos = versao.IndexOf("\">");
				versao = versao.Substring(0, pos);

				var indexRetorno = retorno.IndexOf("<protNFe");

				var indexEnvio = envio.IndexOf("<NFe xmlns=");

				// Dropping 10 and 13 trailing characters matches </enviNFe> and </retEnviNFe>, so
				// both strings must end with those tags and nothing after them.
				var xmlRetorno = "<nfeProc versao=\"" + versao + "\" xmlns=\"http://www.portalfiscal.inf.br/nfe\">" + envio.Substring(indexEnvio, envio.Length - indexEnvio - 10) + retorno.Substring(indexRetorno, retorno.Length - indexRetorno - 13) + "</nfeProc>";

				return FileHelper.TryWrite(caminho + nomeArquivo, xmlRetorno, false, true, true) > 0;
			}
			catch (Exception ex)
			{
				FNC.GravaLogInfo("Erro ao gravar xml de retorno da NFCe " + ex.Message);
				return false;
			}
		}

		/// <summary>
		/// Writes the note's header, issuer, recipient, items, payments and totals in that order,
		/// stopping at the first failure; inserts already made are left in place by this method.
		/// </summary>
		private bool GravaNFCe(PacoteEnvio pct, RetornoInformacoes retornoInformacoes)
		{
			long idNota = 0;

			if (GravaNFCeCapa(pct, retornoInformacoes, out idNota))
			{
				if (GravaNFCeEmitente(pct, idNota))
				{
					if (GravaNFCeDestinatario(pct, idNota))
					{
						if (GravaNFCeItem(pct, idNota))
						{
							if (GravaNFCePgto(pct, idNota))
							{
								if (GravaNFCeTotal(pct, idNota))
								{
									return true;
								}
							}
						}
					}
				}
			}
			return false;
		}
        

		/// <summary>
		/// Inserts the header row and returns its new id through id, which stays 0 if anything
		/// fails.
		/// </summary>
		private bool GravaNFCeCapa(PacoteEnvio pct, RetornoInformacoes retornoInformacoes, out long id)
		{
			id = 0;
			try
			{
				DatabaseConnection dbcon = Conexao();

				string sql = "insert into venda_nfce (id_venda_nfce, status_nfce, versao, obs_nota, cod_uf, codigo_numerico_nf, natureza_operacao, " +
							" modelo_nota_fiscal, serie_nota_fiscal, numero_nota_fiscal, datahora_emissao, datahora_saida, tipo_documento_fiscal, " +
							" ident_dest_operacao, cod_municipio_fato_gerador, formato_impressao_danfe, forma_emissao_nfe, digito_verificador_chave_acesso, " +
							" tipo_ambiente_emissao, finalidade_emissao, ind_consumidor_final, ind_press_consumidor, processo_emissao_nfe, " +
							" versao_processo_emissao_nfe, contingencia, datahora_entrada_contingencia, justificativa_contingencia, chave_acesso, qrcode) " +
							" values (@id_venda_nfce, @status_nfce, @versao, @obs_nota, @cod_uf, @codigo_numerico_nf, @natureza_operacao, @modelo_nota_fiscal, " +
							" @serie_nota_fiscal, @numero_nota_fiscal, @datahora_emissao, @datahora_saida, @tipo_documento_fiscal, @ident_dest_operacao, " +
							" @cod_municipio_fato_gerador, @formato_impressao_danfe, @forma_emissao_nfe, @digito_verificador_chave_acesso, @tipo_ambiente_emissao, " +
							" @finalidade_emissao, @ind_consumidor_final, @ind_press_consumidor, @processo_emissao_nfe, @versao_processo_emissao_nfe, " +
							" @contingencia, @datahora_entrada_contingencia, @justificativa_contingencia, @chave_acesso, @qrcode)";

				// The id is taken from NewID for venda_nfce before the insert, and every child
				// table written by GravaNFCe uses it.
				id = dbcon.NewID("venda_nfce", "id_venda_nfce");

				DatabaseCommand cmd = new DatabaseCommand(dbcon) { CommandText = sql };

				cmd.Parameters["@id_venda_nfce"] = id;
				// Status depends only on whether a contingency justification exists: present gives
				// "O", absent gives "A".
				cmd.Parameters["@status_nfce"] = (pct.Nota.JustificativaContingencia.IsNotNullOrEmpty() ? "O" : "A");
				cmd.Parameters["@versao"] = pct.Nota.VersaoLeiaute;
				cmd.Parameters["@obs_nota"] = "";
				// The state code is the first two digits of the issuer's IBGE municipality code.
				cmd.Parameters["@cod_uf"] = pct.Emitente.CodIbge.Substring(0, 2);
				// The numeric code is the eight digits starting at index 35 of the 44-digit access
				// key.
				cmd.Parameters["@codigo_numerico_nf"] = pct.Nota.ChaveAcesso.Substring(35, 8);
				cmd.Parameters["@natureza_operacao"] = pct.Nota.NaturezaOperacao.NormalizeAccentedCharacters();
				cmd.Parameters["@modelo_nota_fiscal"] = "65"; /* modelo nfce 65*/
				cmd.Parameters["@serie_nota_fiscal"] = pct.Nota.Serie;
				cmd.Parameters["@numero_nota_fiscal"] = pct.Nota.NumDocumento;
				cmd.Parameters["@datahora_emissao"] = pct.Nota.DataHoraEmissao;
				cmd.Parameters["@datahora_saida"] = pct.Nota.DataHoraEntradaSaida;
				cmd.Parameters["@tipo_documento_fiscal"] = "1"; /*saida*/
				cmd.Parameters["@ident_dest_operacao"] = pct.Nota.IdentificadorLocalDestino;
				cmd.Parameters["@cod_municipio_fato_gerador"] = pct.Emitente.CodIbge;
				cmd.Parameters["@formato_impressao_danfe"] = "4"; /*NFC-e em DANFE NFC-e - documento auxiliar da NFC-e  (somente em formato retrato)*/
				cmd.Parameters["@forma_emissao_nfe"] = pct.Nota.TipoEmissao;
				cmd.Parameters["@digito_verificador_chave_acesso"] = pct.Nota.DigitoChaveAcesso;
				cmd.Parameters["@tipo_ambiente_emissao"] = pct.Nota.Ambiente;
				cmd.Parameters["@finalidade_emissao"] = pct.Nota.FinalidadeEmissao;
				cmd.Parameters["@ind_consumidor_final"] = pct.Nota.IndicadorConsumidorFinal;
				cmd.Parameters["@ind_press_consumidor"] = pct.Nota.IndicadorPresenca;
				cmd.Parameters["@processo_emissao_nfe"] = pct.Nota.ProcessoEmissao;
				cmd.Parameters["@versao_processo_emissao_nfe"] = pct.Nota.VersaoProcesso;
				// Any emission type other than 1 is stored as contingency "1"; only type 9 also
				// stores the entry time and justification.
				cmd.Parameters["@contingencia"] = (pct.Nota.TipoEmissao == 1 ? "0" : "1");
				cmd.Parameters["@datahora_entrada_contingencia"] = (pct.Nota.TipoEmissao == 9 ? pct.Nota.DataHoraEmissao.ToString() : "");
				cmd.Parameters["@justificativa_contingencia"] = (pct.Nota.TipoEmissao == 9 ? pct.Nota.JustificativaContingencia : "");
				cmd.Parameters["@chave_acesso"] = pct.Nota.ChaveAcesso;
				cmd.Parameters["@qrcode"] = retornoInformacoes.QrCode;

				// Success means at least one row was inserted; exceptions go through TrataExcecao
				// and return false.
				return cmd.ExecuteNonQuery(cmd.CompileCommandText()) > 0;

			}
			catch (Exception ex)
			{
				TrataExcecao(ex);
				return false;
			}
		}

		#endregion
	}
}
