/*
 * Connects the point-of-sale program to its server database, using the local config, and to an
 * external database whose settings are read from the server's param_integrador table. It also
 * applies numbered SQL update scripts from bdscript.xml to the local database, and maps table rows
 * into the business objects CadPdv, CadEmpresa, CadOperadorCaixa, CadVendedor, CadCliente and
 * ParamPdv. State is shared through static fields on bsPdv and through Status.ConectadoServidor.
 * PreencherStringConexao must run first because TentarConectarDbLegacy and
 * VerificaStatusConexaoDbServidor read bsPdv.dbServer, while the script runner and InstanciarDAO
 * need bsPdv.dbLocal. Most methods catch exceptions, pass them to FNC.TratarErro and return false
 * instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Draberix.Database;
using Draberix.Framework.IO;
using Draberix.Solus;
using Draberix.Solus.GB;
using Draberix.Solus.Param;
using Draberix.Sql_Assistant;
using PDV.DL;

using BgDatabaseConnection = Draberix.Database.DatabaseConnection;

#nullable disable
namespace PDV.BL;

public partial class FNC
{
  /// <summary>
  /// Builds two connections to the external database from the first row of param_integrador on the
  /// server. Type, name, user and encrypted password come from that row, but the host comes from
  /// the local config's ServerDbHostName. Returns dbLegacy.IsConnected(), while the helper objects
  /// and parameters are only built when dbLegacyComanda reports "Connected". If an exception occurs
  /// after the connection check, the method returns whatever Conectou already held.
  /// </summary>
  public static bool TentarConectarDbLegacy(bool ComParamComanda)
  {
    bool Conectou = false;
    string strStatus = "";
    // Cleared first so that an exception thrown before the connection check leaves the server
    // status as not connected.
    Status.ConectadoServidor = false;
    try
    {
      string strSql = "SELECT " + "tipo_bd_externo, " + "servidor_bd_externo, " + "nome_bd_externo, " + "usuario_bd_externo, " + "senha_bd_externo " + "FROM param_integrador";
      DataSet dsParam = bsPdv.dbServer.GetDataSet(strSql);
      // Each stored value has embedded line breaks removed before use; only row 0 is read, so any
      // further rows in param_integrador are ignored.
      string tipoBd = dsParam.GetRowCell<string>(0, "tipo_bd_externo").Replace("\r\n", "");
      string servidor = bsPdv.ArqConfigPdv.ServerDbHostName;
      string nomeBd = dsParam.GetRowCell<string>(0, "nome_bd_externo").Replace("\r\n", "");
      string usuario = dsParam.GetRowCell<string>(0, "usuario_bd_externo").Replace("\r\n", "");
      string senhaCriptografada = dsParam.GetRowCell<string>(0, "senha_bd_externo").Replace("\r\n", "");
      // The stored password is encrypted and is decrypted with bsSeguranca before being passed to
      // the connection constructors.
      string senha = bsSeguranca.Decriptar(senhaCriptografada);
      // This constructor takes type, server, name, user, password, while the one on the next line
      // takes type, name, server, user, password.
      bsPdv.dbLegacy = new Draberix.Framework.Data.DatabaseConnection(tipoBd, servidor, nomeBd, usuario, senha);
      bsPdv.dbLegacyComanda = new BgDatabaseConnection(tipoBd, nomeBd, servidor, usuario, senha);
      Conectou = bsPdv.dbLegacy.IsConnected();
      // The status enum is compared by its text, so the branch below depends on the value's name
      // being exactly "Connected".
      strStatus = bsPdv.dbLegacyComanda.Status.ToString();
      Status.ConectadoServidor = Conectou;
      if (strStatus == "Connected")
      {
        // Both helpers are bound to dbLegacyComanda, not to dbLegacy.
        bsPdv.dbu = new Draberix.Database.dbUtils(bsPdv.dbLegacyComanda);
        bsPdv.SqlAst = new SqlAssistant(bsPdv.dbLegacyComanda);
        if (ComParamComanda)
        {
          if (bsPdv.dbLegacy != null)
          {
            // The parameter groups are opened before FindProd is built and before bsPdv.Parametros
            // values are read below.
            bsPdv.par = new Draberix.Solus.Param.Parametros(bsPdv.dbLegacyComanda);
            bsPdv.par.Vendas.Open();
            bsPdv.par.Pdv.Open();
            bsPdv.par.PdvGeral.Open();
            bsPdv.par.Financeiro.Open();
            bsPdv.par.Geral.Open();
            // FindProd needs the dbu created just above, so this must stay after it.
            bsPdv.FProd = new FindProd(bsPdv.dbLegacyComanda, bsPdv.dbu);
            // A new object is created on each call, so the produto fields start null and the
            // lookups below run whenever a barcode is configured.
            bsPdv.paramCouvertConsumacao = new PDV.BL.Classes.GeraImpressao.ParamCouvertConsumacao();
            bsPdv.paramCouvertConsumacao.incluiCouvert = bsPdv.Parametros.IncluiCouvertConsumacao.ToBool();
            bsPdv.paramCouvertConsumacao.usaConsumacao = bsPdv.Parametros.UsaConsumacao.ToBool();
            // The couvert product is only looked up when a barcode is configured. If BuscaProduto
            // returns false, the field is reset to null so later code sees no product rather than
            // an empty Prod.
            if (bsPdv.paramCouvertConsumacao.produtoCouvert == null && !string.IsNullOrEmpty(bsPdv.Parametros.CodBarraComplCouvert))
            {
              bsPdv.paramCouvertConsumacao.produtoCouvert = new Draberix.Solus.Prod();
              if (!bsPdv.FProd.BuscaProduto(ref bsPdv.paramCouvertConsumacao.produtoCouvert, bsPdv.Parametros.CodBarraComplCouvert))
                bsPdv.paramCouvertConsumacao.produtoCouvert = null;
            }
            // Same rule as for couvert: no configured barcode or a failed lookup leaves
            // produtoConsumacao null.
            if (bsPdv.paramCouvertConsumacao.produtoConsumacao == null && !string.IsNullOrEmpty(bsPdv.Parametros.CodBarraComplConsumacao))
            {
              bsPdv.paramCouvertConsumacao.produtoConsumacao = new Draberix.Solus.Prod();
              if (!bsPdv.FProd.BuscaProduto(ref bsPdv.paramCouvertConsumacao.produtoConsumacao, bsPdv.Parametros.CodBarraComplConsumacao))
                bsPdv.paramCouvertConsumacao.produtoConsumacao = null;
            }
          }
        }
      }
    }
    catch (Exception ex)
    {
      FNC.TratarErro(ex);
    }
    return Conectou;
  }

  /// <summary>
  /// Replaces bsPdv.dbServer with a new connection built from the config file's provider, host,
  /// database, user and decrypted password, and returns IsConnected(). Returns false when an
  /// exception occurs.
  /// </summary>
  public static bool PreencherStringConexao(ArquivoConfigPdv config)
  {
    bool preencheu = false;
    try
    {
      string strTipoCon = config.ServerDbProviderName;
      string strServidor = config.ServerDbHostName;
      string strBaseDados = config.ServerDbName;
      string strUsuario = config.ServerDbUserName;
      string strSenha = bsSeguranca.Decriptar(config.ServerDbPassword);
      bsPdv.dbServer = new Draberix.Framework.Data.DatabaseConnection();
      // The timeout is assigned before Init so that it already applies to any command Init runs.
      bsPdv.dbServer.CommandTimeout = 9;
      bsPdv.dbServer.Init(strTipoCon, strServidor, strBaseDados, strUsuario, strSenha, "");
      preencheu = bsPdv.dbServer.IsConnected();
    }
    catch (Exception ex)
    {
      FNC.TratarErro(ex);
    }
    return preencheu;
  }

  /// <summary>
  /// Runs the scripts in bdscript.xml whose Numero is above the version stored in PARAM_LOCAL, then
  /// records the last version reached. Returns true when every attempted script succeeded, and also
  /// when there were no scripts to run. A missing or unreadable file sets erro to message 41 and
  /// returns false. If the version query returns no tables, the method returns false and leaves
  /// erro empty.
  /// </summary>
  public static bool TentarExecutarScriptDbLocal(out string erro)
  {
    erro = "";
    // The path is built from the current working directory, so the file is only found when the
    // process starts in the folder that holds it.
    string caminhoArqScript = Directory.GetCurrentDirectory() + "\\" + "bdscript.xml";
    bool Sucesso = false;
    try
    {
      if (File.Exists(caminhoArqScript))
      {
        ArqBdScript bdFile = XmlFileHelper.TryDeserialize<ArqBdScript>(caminhoArqScript);
        if (bdFile != null)
        {
          DataSet dsVersao = bsPdv.dbLocal.GetDataSet("select NUM_VRS_DB versao from PARAM_LOCAL");
          if (dsVersao.Tables.Count > 0)
          {
            int versao = 0;
            // versao stays 0 when PARAM_LOCAL has no row, and 0 later selects the INSERT branch.
            if (dsVersao.Tables.Count > 0 && dsVersao.Tables[0].Rows.Count > 0)
              versao = dsVersao.GetRowCell<int>(0, "versao");
            int versaoUltimoScriptAposExecutar = 1;
            int versaoAtualDoBanco = versao;
            List<Script> lstScripts = bdFile.Scripts;
            bool scriptsSemErro = true;
            if (lstScripts != null && lstScripts.Count > 0)
            {
              versaoUltimoScriptAposExecutar = lstScripts.LastOrDefault<Script>().Numero;
              string msgErros = "Erros em script: ";
              int qtdErros = 0;
              for (int index = 0; index < lstScripts.Count; ++index)
              {
                Script script = lstScripts[index];
                // Scripts run in list order as read from the XML and are not sorted by Numero.
                // Null entries, scripts at or below the stored version, and empty SQL are skipped,
                // and a skipped empty script does not advance versaoAtualDoBanco.
                if (script != null && script.Numero > versao)
                {
                  string sql = script.SQL;
                  if (!string.IsNullOrEmpty(sql))
                  {
                    sql = sql.Trim();
                    try
                    {
                      bsPdv.dbLocal.ExecuteNonQuery(sql);
                      // Recorded after every success. The loop stops at the first failure, so the
                      // version stays before it and that script and the later ones run on the next
                      // start. With stored version 3 and scripts 4, 5, 6 where 5 fails, the version
                      // becomes 4, 6 does not run yet, and erro reads "Erros em script: 5".
                      versaoAtualDoBanco = script.Numero;
                    }
                    catch (Exception ex)
                    {
                      // The failed script's number is appended to the message and the loop ends at
                      // the break, so later scripts wait for the next run.
                      ++qtdErros;
                      if (qtdErros > 1)
                        msgErros += ", ";
                      msgErros += script.Numero.ToString();
                      scriptsSemErro = false;
                      FNC.TratarErro(ex);
                      break;
                    }
                  }
                }
              }
              // versao is 0 both when PARAM_LOCAL has no row and when the stored version is 0, and
              // both cases insert a row with SRV_ATIVO 0. If every script failed, that row records
              // version 0.
              if (versao == 0)
                bsPdv.dbLocal.ExecuteNonQuery("INSERT INTO PARAM_LOCAL (SRV_ATIVO, NUM_VRS_DB) VALUES (0, " + versaoAtualDoBanco.ToString() + ");");
              else if (versaoAtualDoBanco > versao)
                bsPdv.dbLocal.TryExecuteNonQuery("update param_local set num_vrs_db=" + versaoAtualDoBanco.ToString());
              if (!scriptsSemErro)
                erro = msgErros;
            }
            Sucesso = scriptsSemErro;
          }
        }
        else
          erro = BsMsg.RetornaMensagem(41);
      }
      else
        erro = BsMsg.RetornaMensagem(41);
    }
    catch (Exception ex)
    {
      // An exception outside the per-script try, such as from the version query or the INSERT,
      // puts its message into erro and returns false.
      FNC.TratarErro(ex);
      erro = ex.Message;
    }
    return Sucesso;
  }

  /// <summary>
  /// Asks the existing server connection whether it is connected and copies the answer into
  /// Status.ConectadoServidor. An exception, for example when dbServer was never created, yields
  /// false.
  /// </summary>
  public static bool VerificaStatusConexaoDbServidor()
  {
    bool result = false;
    try
    {
      result = bsPdv.dbServer.IsConnected();
    }
    catch (Exception ex)
    {
      FNC.TratarErro(ex);
    }
    Status.ConectadoServidor = result;
    return result;
  }

  /// <summary>
  /// Sets Status.ConectadoServidor to false and reads tipo_bd_externo and servidor_bd_externo from
  /// the first param_integrador row. The result is never assigned, so the method returns false in
  /// every path.
  /// </summary>
  private static bool CarregaParamGeral()
  {
    bool result = false;
    Status.ConectadoServidor = false;
    try
    {
      string strSql = "SELECT " + "tipo_bd_externo, " + "servidor_bd_externo, " + "nome_bd_externo, " + "usuario_bd_externo, " + "senha_bd_externo " + "FROM param_integrador";
      DataSet dataSet = bsPdv.dbServer.GetDataSet(strSql);
      string tipoBd = dataSet.GetRowCell<string>(0, "tipo_bd_externo");
      string servidor = dataSet.GetRowCell<string>(0, "servidor_bd_externo");
    }
    catch (Exception ex)
    {
      FNC.TratarErro(ex);
    }
    return result;
  }

  /// <summary>
  /// Looks for another running process with the same name but a different Id. If one exists, its
  /// main window is brought to the foreground and the current process is killed, leaving only the
  /// earlier instance. Errors go to GravaLogInfo, not to TratarErro.
  /// </summary>
  public static void ValidarInstanciaEmExecucao()
  {
    try
    {
      Process currentProcess = Process.GetCurrentProcess();
      Process process = Process.GetProcessesByName(currentProcess.ProcessName).FirstOrDefault<Process>(p => p.Id != currentProcess.Id);
      if (process != null)
      {
        NativeMethods.SetForegroundWindow(process.MainWindowHandle);
        currentProcess.Kill();
      }
    }
    catch (Exception ex)
    {
      FNC.GravaLogInfo("Erro na função FNC.ValidarInstanciaEmExecucao. " + ex?.ToString());
    }
  }

  /// <summary>
  /// The log line is written before Kill because Kill ends this process at once and nothing after
  /// it runs.
  /// </summary>
  public static void FecharAplicacao()
  {
    FNC.GravaLogInfo("Encerrou o PDV");
    Process.GetCurrentProcess().Kill();
  }

  /// <summary>
  /// The DAO works on the local database and reports errors through bsPdv.TrataErro, so dbLocal
  /// must be set before this is called.
  /// </summary>
  public static void InstanciarDAO()
  {
    bsPdv.PDVDAO = new PDV_DAO(bsPdv.dbLocal, bsPdv.TrataErro);
  }

  /// <summary>
  /// Blocks or unblocks user input through the native call, except under an attached debugger so
  /// the machine stays usable while debugging. TecladoBloqueado follows the requested state in both
  /// cases. If the native call throws, the exception is swallowed and TecladoBloqueado is left
  /// unchanged.
  /// </summary>
  public static void BlockInput(bool bloquear)
  {
    try
    {
      if (!Debugger.IsAttached)
        NativeMethods.BlockInput(bloquear);
      FNC.TecladoBloqueado = bloquear;
    }
    catch
    {
    }
  }

  /// <summary>
  /// Shows the weighing screen through REFERENCIA_ExibeTelaPesagem and returns its DialogResult.
  /// The returned value is turned into text and then into a decimal, so quantidade is set even when
  /// the dialog was cancelled.
  /// </summary>
  public static bool ExibeTelaPesagem(MdBuscaProd prod, out decimal quantidade)
  {
    RetornoPedeObjeto retornoPedeObjeto = FNC.REFERENCIA_ExibeTelaPesagem(prod);
    quantidade = retornoPedeObjeto.ValorRetorno.ToString().ToDecimal();
    return retornoPedeObjeto.DialogResult;
  }

  /// <summary>
  /// Copies a cad_pdv row into CadPdv. Flag columns go through ToBool, and ItDual, ItEcf and ItSAT
  /// become "Emulador" when null or empty. NumSerieEcf is null unless usa_ecf is true, and PortaEcf
  /// is converted with AsString and trimmed; every other column is copied as is.
  /// </summary>
  public static CadPdv Converte(PDV.DL.Tabelas.cad_pdv cadPdv)
  {
    return new CadPdv()
    {
      BloqueiaMesa = cadPdv.bloqueia_mesa.ToBool(),
      BloqueiaMesaFechar = cadPdv.bloqueia_mesa_fechar.ToBool(),
      CancelaMesa = cadPdv.cancela_mesa.ToBool(),
      CodPdv = cadPdv.cod_pdv,
      ComandoIniciaDual = cadPdv.comando_inicia_dual,
      ConsultaMesa = cadPdv.consulta_mesa.ToBool(),
      Descricao = cadPdv.descricao,
      DirImg = cadPdv.dir_img,
      EmiteMesa = cadPdv.emite_lista_mesa.ToBool(),
      EmiteResumoVendaItens = cadPdv.emite_resumo_venda_itens.ToBool(),
      FechaMesa = cadPdv.fecha_mesa.ToBool(),
      PermitePgtoParcialMesa = cadPdv.permite_pgto_parcial_mesa.ToBool(),
      FechaPdvMesaAberta = cadPdv.fecha_pdv_mesa_aberta.ToBool(),
      GeraArqNfpAuto = cadPdv.gera_arq_nfp_auto.ToBool(),
      GeraMesa = cadPdv.gera_mesa.ToBool(),
      IdEmpresa = cadPdv.id_empresa,
      MesaImprimeListaLocal = cadPdv.mesa_imprime_lista_local.ToBool(),
      IdTeclado = cadPdv.id_teclado,
      ImpressaoRemotaVendaDireta = cadPdv.usa_impressao_remota_venda.ToBool(),
      ItBalanca = cadPdv.it_balanca,
      ItDual = string.IsNullOrEmpty(cadPdv.it_dual) ? "Emulador" : cadPdv.it_dual,
      ItEcf = string.IsNullOrEmpty(cadPdv.it_ecf) ? "Emulador" : cadPdv.it_ecf,
      ItLeitor = cadPdv.it_leitor,
      ItTeclado = cadPdv.it_teclado,
      LetreiroEspera = cadPdv.letreiro_espera,
      MarcaBalanca = cadPdv.marca_balanca,
      MarcaDual = cadPdv.marca_dual,
      MarcaEcf = cadPdv.marca_ecf,
      MarcaSat = cadPdv.marca_sat,
      MesaImprimeRemoto = cadPdv.mesa_imprime_remoto.ToBool(),
      MesaPedeSenhaVendedor = cadPdv.mesa_obriga_senha_vendedor.ToBool(),
      NumSerieEcf = !cadPdv.usa_ecf.ToBool() ? null : cadPdv.num_serie_ecf,
      ObrigaNumPessoaMesa = cadPdv.obriga_num_pessoa_mesa.ToBool(),
      OrdemResumoVendaItens = cadPdv.ordem_resumo_venda_itens,
      PortaBalanca = cadPdv.porta_balanca,
      PortaDual = cadPdv.porta_dual,
      PortaEcf = cadPdv.porta_ecf.AsString().Trim(),
      PortaLeitor = cadPdv.porta_leitor,
      PortaPinpad = cadPdv.porta_pinpad,
      TaxaAtuDisplay = cadPdv.taxa_atu_display,
      TempoEspera = cadPdv.tempo_espera,
      TipoGaveta = cadPdv.tipo_gaveta,
      TransfereMesa = cadPdv.transfere_mesa.ToBool(),
      UsaBalanca = cadPdv.usa_balanca.ToBool(),
      UsaDual = cadPdv.usa_dual.ToBool(),
      UsaEcf = cadPdv.usa_ecf.ToBool(),
      UsaGaveta = cadPdv.usa_gaveta.ToBool(),
      UsaLeitor = cadPdv.usa_leitor.ToBool(),
      UsaMesa = cadPdv.usa_mesa.ToBool(),
      UsaMapaMesa = cadPdv.usa_mapa_mesa.ToBool(),
      UsaPrecoTelaPesagem = cadPdv.usa_preco_tela_pesagem.ToBool(),
      UsaTef = cadPdv.usa_tef.ToBool(),
      UsaTefRedeCieloPremia = cadPdv.usa_tef_rede_cielo_premia.ToBool(),
      UsaTelaPesagem = cadPdv.usa_tela_pesagem.ToBool(),
      VelocidadeDual = cadPdv.velocidade_dual,
      VelocidadeEcf = cadPdv.velocidade_ecf,
      VlrMaxItem = cadPdv.vlr_max_item,
      UsaElsaVo = cadPdv.usa_elsavo.ToBool(),
      UsaRecargaTef = cadPdv.usa_recarga_tef.ToBool(),
      UsaTaxaEmbarqueTEF = cadPdv.usa_taxa_embarque_tef.ToBool(),
      UsaTaxaServicoTEF = cadPdv.usa_taxa_servico_tef.ToBool(),
      UsaSaqueTEF = cadPdv.usa_saque_tef.ToBool(),
      Num_Ecf = cadPdv.num_ecf,
      UsaEcopag = cadPdv.usa_ecopag.ToBool(),
      UsaSat = cadPdv.usa_sat.ToBool(),
      ItSAT = string.IsNullOrEmpty(cadPdv.it_sat) ? "Emulador" : cadPdv.it_sat,
      NumSerieSat = cadPdv.num_serie_sat,
      CodAtivacaoSat = cadPdv.cod_ativacao_sat,
      UsaNFCE = cadPdv.usa_nfce.ToBool(),
      AmbienteNFCe = cadPdv.ambiente_nfce,
      NumLinhaEspDual = cadPdv.num_linha_esp_dual,
      AlteraStatusMesa = cadPdv.altera_status_mesa.ToBool(),
      AlteraStatusMesaAuxiliar = cadPdv.altera_status_mesa_aux.ToBool(),
      IdOrigem = cadPdv.id_origem,
      DescricaoOrigem = cadPdv.descricao_origem,
      DelayLeitorPS2 = cadPdv.delay_leitor_ps2,
      AssinaturaAc = cadPdv.assinatura_ac
    };
  }

  /// <summary>
  /// Copies the cad_empresa columns one to one into CadEmpresa with no conversion or defaults.
  /// </summary>
  public static CadEmpresa Converte(PDV.DL.Tabelas.cad_empresa cadEmpresa)
  {
    return new CadEmpresa()
    {
      Bairro = cadEmpresa.bairro,
      Cep = cadEmpresa.cep,
      Municipio = cadEmpresa.municipio,
      Cnpj = cadEmpresa.cnpj,
      CodBacen = cadEmpresa.cod_bacen,
      CodIbge = cadEmpresa.cod_ibge,
      EmailContato = cadEmpresa.email_contato,
      Fantasia = cadEmpresa.fantasia,
      IdEmpresa = cadEmpresa.id_empresa,
      IE = cadEmpresa.ie,
      IM = cadEmpresa.im,
      NumeroContato = cadEmpresa.numero_contato,
      NumeroEndereco = cadEmpresa.numero_endereco,
      RazaoSocial = cadEmpresa.razao_social,
      Logradouro = cadEmpresa.logradouro,
      UF = cadEmpresa.uf,
      RegimeTributacao = cadEmpresa.regime_tributacao,
      Ibpt_chave = cadEmpresa.ibpt_chave,
      Ibpt_opcao_layout = cadEmpresa.ibpt_opcao_layout,
      Complemento = cadEmpresa.complemento
    };
  }

  /// <summary>
  /// Copies the operator's columns into CadOperadorCaixa without ToBool conversion, so each
  /// permission property takes the column's own type and value.
  /// </summary>
  public static CadOperadorCaixa Converte(PDV.DL.Tabelas.cad_operador_caixa operador)
  {
    return new CadOperadorCaixa()
    {
      IdEmpresa = operador.id_empresa,
      IdOperador = operador.id_operador,
      Nome = operador.nome,
      PermiteAberturaGaveta = operador.permite_abertura_gaveta,
      PermiteAcessoGerencia = operador.permite_acesso_gerencia,
      PermiteOutrosServicos = operador.permite_outros_servicos,
      PermiteAplicaDesconto = operador.permite_aplica_desconto,
      PermiteCancCupomFiscal = operador.permite_canc_cupom_fiscal,
      PermiteCancEspecial = operador.permite_canc_especial,
      PermiteCancItem = operador.permite_canc_item,
      PermiteFechDia = operador.permite_fech_dia,
      PermiteFechPdv = operador.permite_fech_pdv,
      PermiteLiberaCliente = operador.permite_libera_cliente,
      PermiteLiberaDesconto = operador.permite_libera_desconto,
      Senha = operador.senha,
      PermiteDescontoItem = operador.permite_desconto_item,
      PermiteRenegociarPedido = operador.permite_renegociar_pedido,
      PermiteAcessoMenuOperacao = operador.permite_acesso_menu_operacao,
      PermiteAcessoMapaMesa = operador.permite_abrir_mapa_mesa,
      PermiteBloquearComanda = operador.permite_bloquear_mesa,
      PermiteCancComanda = operador.permite_cancelar_mesa,
      PermiteCancItemComanda = operador.permite_cancelar_item_mesa,
      PermiteSairMesa = operador.permite_sair_mesa,
      PermiteTransferirComanda = operador.permite_transferir_mesa,
      PermiteAlterPDV = operador.permite_alter_pdv
    };
  }

  /// <summary>
  /// perc_comissao is wrapped in a nullable decimal, so PercComissao always has a value on the
  /// resulting CadVendedor.
  /// </summary>
  public static CadVendedor Converte(PDV.DL.Tabelas.cad_vendedor vendedor)
  {
    return new CadVendedor()
    {
      IdEmpresa = vendedor.id_empresa,
      IdVendedor = vendedor.id_vendedor,
      Nome = vendedor.nome,
      PercComissao = new Decimal?(vendedor.perc_comissao),
      Senha = vendedor.senha,
      Sexo = vendedor.sexo
    };
  }

  /// <summary>
  /// Normalizes the passed row's own cnpj and cpf fields before mapping, so the caller's object is
  /// changed too. When the cleaned CNPJ is longer than 14 characters and the raw text starts with
  /// "0", the first character is dropped. For example, "012345678000190" (15 digits) becomes
  /// "12345678000190". If the cleaned value is empty, the field is set to "". The resulting
  /// CadCliente always has Cadastrado set to true.
  /// </summary>
  public static CadCliente Converte(PDV.DL.Tabelas.cad_cliente cliente)
  {
    if (FNC.LimpaCPFCNPJ(cliente.cnpj).Length > 14 && cliente.cnpj.StartsWith("0"))
      cliente.cnpj = cliente.cnpj.Remove(0, 1);
    else if (FNC.LimpaCPFCNPJ(cliente.cnpj).IsNullOrEmpty<char>())
      cliente.cnpj = "";
    if (FNC.LimpaCPFCNPJ(cliente.cpf).IsNullOrEmpty<char>())
      cliente.cpf = "";
    return new CadCliente()
    {
      Bairro = cliente.bairro,
      Cep = cliente.cep,
      Municipio = cliente.municipio,
      Cnpj = cliente.cnpj,
      CodBacen = cliente.cod_bacen,
      CodIbge = cliente.cod_ibge,
      Cpf = cliente.cpf,
      DataHoraAlteracao = cliente.datahora_alteracao,
      DataHoraInsercao = cliente.datahora_insercao,
      EmailContato = cliente.email_contato,
      Fantasia = cliente.fantasia,
      IdCliente = cliente.id_cliente,
      IdEmpresa = cliente.id_empresa,
      IE = cliente.ie,
      IM = cliente.im,
      Nome = cliente.nome,
      NumeroContato = cliente.numero_contato,
      NumeroEndereco = cliente.numero_endereco,
      RG = cliente.rg,
      Logradouro = cliente.logradouro,
      Sexo = cliente.sexo,
      UF = cliente.uf,
      FichaCredCartaoBloqueado = cliente.cartao_bloqueado,
      FichaCredClienteBloqueado = cliente.cliente_bloqueado,
      FichaCredNumCartao = cliente.num_cartao,
      FichaCredVlrSaldoOnline = cliente.vlr_saldo,
      FichaCredVlrLimiteOnline = cliente.vlr_credito_limite,
      FichaCredDataValCartao = cliente.data_val_cartao,
      FichaCredSenha = cliente.senha_cartao,
      Complemento = cliente.complemento,
      Cadastrado = true,
      DiaVctoFatCard = cliente.dia_vcto_fat_card,
      Perc_desc = cliente.perc_desc
    };
  }

  /// <summary>
  /// Copies a param_pdv row into ParamPdv and derives three values. TipoMontagemItem comes from
  /// BsMontagemItem.Converte. TipoComissao is Percentual only when cod_tipo_comissao is exactly "P"
  /// and Fixo otherwise, including when it is null. Null consumacao and couvert barcodes become "",
  /// while the two extrato and nfce type fields go through ToChar.
  /// </summary>
  public static ParamPdv Converte(PDV.DL.Tabelas.param_pdv parametro)
  {
    return new ParamPdv()
    {
      DirArqLocal = parametro.dir_arq_local,
      HoraMinFechCaixa = parametro.hora_min_fech_caixa,
      IdEmpresa = parametro.id_empresa,
      IdParamPdv = parametro.id_param_pdv,
      CodTipoMontagemProduto = parametro.cod_tipo_montagem_produto,
      TipoMontagemItem = BsMontagemItem.Converte(parametro.cod_tipo_montagem_produto),
      CodTipoComissao = parametro.cod_tipo_comissao,
      TipoComissao = parametro.cod_tipo_comissao == "P" ? EnmTipoComissao.Percentual : EnmTipoComissao.Fixo,
      ImprimeFechCaixaCego = parametro.imprime_fech_caixa_cego.ToBool(),
      ImprimeMesaLugar = parametro.imprime_mesa_lugar.ToBool(),
      ImprimeValoresFechDia = parametro.imprime_valores_fech_dia.ToBool(),
      MsgCabecalhoNf = parametro.msg_cabecalho_nf,
      MsgPromoEcf = parametro.msg_promo_ecf,
      MsgPromoEmissaoLista = parametro.msg_promo_emissao_lista,
      MsgRodapeNf = parametro.msg_rodape_nf,
      PermiteRzCaixaAberto = parametro.permite_red_z_caixa_aberto.ToBool(),
      RgbComponente = parametro.rgb_componente,
      RgbFormulario = parametro.rgb_formulario,
      RgbTexto1 = parametro.rgb_texto1,
      RgbTexto2 = parametro.rgb_texto2,
      SolicitaVendedor = parametro.solicita_vendedor.ToBool(),
      TipoFechCaixaCego = parametro.tipo_fech_caixa_cego,
      VlrMaxPesoBalanca = parametro.vlr_max_peso_balanca,
      DefineLimiteMesa = parametro.define_limite_mesa,
      UsaConsumacao = parametro.usa_consumacao,
      IncluiCouvertConsumacao = parametro.inclui_couvert_consumacao,
      NrViasComprovanteVenda = parametro.nr_vias_comprovante_venda,
      MsgAdicionalSAT = parametro.msg_adicional_sat,
      SolicitaImpressaoExtratoCFe = parametro.solicita_impressao_extrato_cfe,
      TipoImpressaoExtratoCFe = parametro.tipo_impressao_extrato_cfe.ToChar(),
      TamMinDescricaoItem = parametro.tam_min_descricao_item,
      CodSegContribuinteNfce = parametro.cod_seg_contribuinte_nfce,
      TipoContingenciaNfce = parametro.tipo_contingencia_nfce,
      JustContingenciaNfce = parametro.just_contingencia_nfce,
      TipoNfce = parametro.tipo_nfce.ToChar(),
      InfoAdicNfce = parametro.info_adic_nfce,
      DirArqNfceLocal = parametro.dir_arq_nfce_local,
      IdTef = parametro.id_tef,
      CodBarraComplConsumacao = parametro.cod_barra_compl_consumacao ?? "",
      CodBarraComplCouvert = parametro.cod_barra_compl_couvert ?? "",
      DirArqImpressao = parametro.dir_arq_impressao,
      IdFormaPgto1 = parametro.id_forma_pgto_1,
      IdFormaPgto2 = parametro.id_forma_pgto_2,
      IdFormaPgto3 = parametro.id_forma_pgto_3,
      IdFormaPgto4 = parametro.id_forma_pgto_4,
      IdFormaPgto5 = parametro.id_forma_pgto_5,
      IdFormaPgto6 = parametro.id_forma_pgto_6,
      NumDigitoBalanca = parametro.num_digito_balanca,
      NumDigitoQtde = parametro.num_digito_qtde,
      NumDigitoVlr = parametro.num_digito_vlr,
      Regraiat = parametro.regra_iat,
      DirArqNfp = parametro.dir_arq_nfp,
      DirArqServidor = parametro.dir_arq_servidor,
      DirArqCfe = parametro.dir_arq_cfe,
      SenhaNumeroDigitosPDV = parametro.senha_numero_digitos_pdv,
      SenhaNumeroDigitosSenha = parametro.senha_numero_digitos_senha,
      VerificaLimiteSaldoCliente = parametro.verifica_limite_saldo_cliente,
      DescontoMaximoPermitido = parametro.desconto_maximo_permitido,
      DescontoSenha = parametro.desconto_senha,
      AlterLancFinPedido = parametro.alter_lanc_fin_pedido,
      IdCodSegContribuinteNfce = parametro.id_cod_seg_contribuinte_nfce,
      TipoSenha = parametro.tipo_senha,
      ImprimeCupomTreinamento = parametro.imprime_cupom_treinamento,
      ExibeOpcaoCupomTreinamento = parametro.exibe_opcao_cupom_treinamento,
      PedeSenhaVendaMultipla = parametro.pede_senha_venda_multipla,
      CalcVlrLiquidoTxServico = parametro.calc_vlr_liquido_tx_servico,
      CodBarraComplTxServico = parametro.cod_barra_compl_txservico,
      PermiteTrocoGorjeta = parametro.permite_troco_gorjeta,
      Exibe_tela_alterar_parcela = parametro.exibe_tela_alterar_parcela,
      ExibeTotalConsultaComanda = parametro.exibe_total_consulta_comanda,
      ExibeTelalJustificativaCancel = parametro.exibe_tela_justificativa_cancel,
      TextoGerarComanda = parametro.texto_gerar_comanda,
      TextoFecharComanda = parametro.texto_fechar_comanda,
      TextoEmitirListaComanda = parametro.texto_emitir_lista_comanda,
      TextoMenuComanda = parametro.texto_menu_comanda,
      PedeNumPessoasGerarFecharComanda = parametro.pede_num_pessoas_gerar_fechar,
      ImprimeRemotoFecharComanda = parametro.imprime_remoto_fechar_comanda,
      BarrarClienteNaoCadastrado = parametro.barrar_cliente_nao_cadastrado,
      ItensAuxiliaresAposGeradores = parametro.itens_auxiliares_apos_geradores
    };
  }
}
