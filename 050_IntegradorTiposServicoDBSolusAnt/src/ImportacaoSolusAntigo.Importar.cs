/*
 * Runs one synchronization cycle from an external database into the integration database. Last
 * send dates in CFG_SYNOZA are compared with last import dates in PARAM_INTEGRADOR. That decides
 * whether the data block and the product block run, and whether each is a first or an incremental
 * load. Each block calls its import stages in a fixed order, sharing error lists, progress
 * counters and error flags held on the instance. Afterwards the method reports a summary, saves
 * the send dates, lowers the load dates in param_synoza and returns a result plus a parar flag for
 * the caller.
 */
using Draberix.Framework.Data;
using Draberix.Framework.Windows.Management;
using System;
using System.Collections.Generic;
using System.Data;

namespace Integrador.TiposServico.DBSolusAntigo
{
    public partial class ImportacaoSolusAntigo
    {
        #region Métodos

        /// <summary>
        /// Runs one import cycle: master data first, then products and tax tables, then saves the
        /// load dates. Returns true when the data block recorded no errors. parar is set true by a
        /// non-timeout exception and is also passed to RetornarErroImportacao on first-load
        /// failures.
        /// </summary>
        public bool Importar(DateTime dtUltimoProcesso, ref bool parar)
        {
            // Becomes true only at the end of the main branch. The failed requirement check and
            // the catch therefore yield false, while the early returns supply their own value.
            bool ret = false;
            // Never assigned in this method, so every completed stage calls EnviarMsgEtapa with
            // null.
            String msgEtapaConcluida = null;
            // Reset first, so each call starts the progress bar from zero even if it fails early.
            vlrBarProgresso = 0;

            // Everything from the requirement check to the final date updates sits in this block.
            // An exception from any stage or update lands in the single catch below and still
            // reaches GravarLogIntegracao.
            try
            {
                // Recreated on every call so product and promotion ids from an earlier run don't
                // carry over.
                lstProdutosComErro = new List<long>();
                lstPromocoesComErro = new List<long>();
                // Reset on every run because the summary, the data-date save and the return value
                // all read these flags after the blocks. Values left from an earlier call would
                // make a clean run look failed.
                cargaDadosComErro = false;
                cargaProdutosComErro = false;

                // One out variable shared by the requirement check, the preparation and the
                // script. Each call overwrites it, so the message shown belongs to the step that
                // just failed.
                string msgErro;
                DateTime dbDataHora = _dbConnExterno.GetDateTimeServer();
                // When the requirement check fails, only msgErro is shown. Nothing is prepared or
                // imported, and the method returns false after logging.
                if (Globals.VerificarRequisitoBanco(_dbConnExterno, out msgErro))
                {
                    // Preparation runs before the migration script. If either fails, the method
                    // returns false without logging and without touching parar.
                    bool retPrepararBanco = PrepararBancoIntegracao(_dbConnSolus, out msgErro);
                    // Only the integration connection (_dbConnSolus) is prepared here. The
                    // requirement check above ran against the external connection.
                    if (!retPrepararBanco)
                    {
                        EnviarMensagem("Erro na preparação do banco de dados. " + msgErro);
                        return false;
                    }

                    // executamos o script primeiro para atualizar o banco do cliente caso haja script de migração de tabela ou dado.
                    retPrepararBanco = TentarExecutarScript(out msgErro);
                    // retPrepararBanco is reused for the script result, and only the message
                    // prefix tells the two failures apart.
                    if (!retPrepararBanco)
                    {
                        EnviarMensagem("Erro na atualização do banco de dados. " + msgErro);
                        return false;
                    }

                    // Every sentinel test below compares with == against a new 1900-01-01 at
                    // midnight. A stored 1900-01-01 with a non-zero time therefore counts as a
                    // real date.
                    DateTime databackBanco = new DateTime(1900, 1, 1);
                    DateTime dtBackProd = new DateTime(1900, 1, 1);
                    DateTime dtBackBancoIntegracao = new DateTime(1900, 1, 1);
                    DateTime dtBackProdIntegracao = new DateTime(1900, 1, 1);
                    DateTime dtReceptBancoIntegracao = new DateTime(1900, 1, 1);
                    DateTime dtReceptProdIntegracao = new DateTime(1900, 1, 1);
                    // Reads the external connection's CFG_SYNOZA without a WHERE clause. These six
                    // columns drive every later choice of which blocks run and where each load
                    // resumes.
                    DataSet dsEmpresa = _dbConnExterno.GetDataSet(@" select DTULTIMOENVIOPROD, DTULTIMOENVIODADO,  " +
                                                                @" DH_INICIO_ULTIMO_ENVIO_PROD_INTEGRACAO, DH_INICIO_ULTIMO_ENVIO_DADO_INTEGRACAO,  " +
                                                                @" DH_ULTIMO_ENVIO_DADO_RECEBIDO_INTEGRACAO, DH_ULTIMO_ENVIO_PROD_RECEBIDO_INTEGRACAO " +
                                                                @" from CFG_SYNOZA");
                    // With no CFG_SYNOZA row all six dates stay at the 1900-01-01 sentinel. In that
                    // case cmdsDados and cmdsProdutos can only be true on a first load.
                    if (dsEmpresa.Tables.Count > 0 && dsEmpresa.Tables[0].Rows.Count > 0)
                    {
                        // Dates are read as strings and parsed with 1900-01-01 as the fallback, so
                        // an empty column counts as never sent.
                        string backBanco = dsEmpresa.GetCell<string>("DTULTIMOENVIODADO");
                        // The three data-side columns come first and feed databackBanco,
                        // dtBackBancoIntegracao and dtReceptBancoIntegracao. The product-side trio
                        // below mirrors them.
                        string backBancoIntegracao = dsEmpresa.GetCell<string>("DH_INICIO_ULTIMO_ENVIO_DADO_INTEGRACAO");
                        string receptBancoIntegracao = dsEmpresa.GetCell<string>("DH_ULTIMO_ENVIO_DADO_RECEBIDO_INTEGRACAO");

                        string backProd = dsEmpresa.GetCell<string>("DTULTIMOENVIOPROD");
                        string backProdIntegracao = dsEmpresa.GetCell<string>("DH_INICIO_ULTIMO_ENVIO_PROD_INTEGRACAO");
                        string receptProdIntegracao = dsEmpresa.GetCell<string>("DH_ULTIMO_ENVIO_PROD_RECEBIDO_INTEGRACAO");

                        databackBanco = backBanco.ToDateTimeOrDefault(new DateTime(1900, 1, 1));
                        dtBackBancoIntegracao = backBancoIntegracao.ToDateTimeOrDefault(new DateTime(1900, 1, 1));
                        // Read as DateTime here, unlike the parsed strings around it. It is
                        // overwritten below on a first load and on the catch-up branch.
                        ultimoEnvioDadoIntegracao = dsEmpresa.GetCell<DateTime>("DH_INICIO_ULTIMO_ENVIO_DADO_INTEGRACAO");
                        dtReceptBancoIntegracao = receptBancoIntegracao.ToDateTimeOrDefault(new DateTime(1900, 1, 1));

                        dtBackProd = backProd.ToDateTimeOrDefault(new DateTime(1900, 1, 1));
                        dtBackProdIntegracao = backProdIntegracao.ToDateTimeOrDefault(new DateTime(1900, 1, 1));
                        dtReceptProdIntegracao = receptProdIntegracao.ToDateTimeOrDefault(new DateTime(1900, 1, 1));

                    }

                    // Both windows start five minutes before the last send recorded in CFG_SYNOZA, so
                    // 10:00 becomes 09:55. With no CFG_SYNOZA row, the 1900-01-01 sentinel becomes
                    // 1899-12-31 23:55. These fields are set before any stage runs.
                    _dtUltimoEnvioProdCfg = dtBackProd.Subtract(new TimeSpan(0, 5, 0));
                    // The data-side margin is taken from databackBanco, the same unshifted value
                    // that cmdsDados compares and that is saved at the end.
                    _dtUltimoEnvioDadosCfg = databackBanco.Subtract(new TimeSpan(0, 5, 0));

                    DateTime dtCargaDados = new DateTime(1900, 1, 1);
                    DateTime dtCargaProd = new DateTime(1900, 1, 1);

                    // Read from the integration database, while CFG_SYNOZA above comes from the
                    // external one. The two are compared to decide what to load.
                    DataSet dsParamIntegrador = _dbConnSolus.GetDataSet("select DATAHORA_IMPORTACAO_DADOS, DATAHORA_IMPORTACAO_PRODUTOS from PARAM_INTEGRADOR");
                    // Same empty-table guard as for CFG_SYNOZA, so GetCell is only called when a
                    // row exists.
                    if (dsParamIntegrador.Tables.Count > 0 && dsParamIntegrador.Tables[0].Rows.Count > 0)
                    {
                        string cargaDados = dsParamIntegrador.GetCell<string>("DATAHORA_IMPORTACAO_DADOS");
                        string cargaProd = dsParamIntegrador.GetCell<string>("DATAHORA_IMPORTACAO_PRODUTOS");

                        dtCargaDados = cargaDados.ToDateTimeOrDefault(new DateTime(1900, 1, 1));
                        dtCargaProd = cargaProd.ToDateTimeOrDefault(new DateTime(1900, 1, 1));
                    }

                    // A first load is detected when the stored import date is still the 1900-01-01
                    // sentinel. That covers an empty PARAM_INTEGRADOR and a value that fell back
                    // to the default when parsed.
                    bool cargaInicialDados = dtCargaDados == new DateTime(1900, 1, 1);
                    bool cargaInicialProdutos = dtCargaProd == new DateTime(1900, 1, 1);

                    // && binds tighter than ||, so this reads cargaInicialDados || (databackBanco
                    // != sentinel && databackBanco != dtCargaDados). The data block runs on a
                    // first load, or when CFG_SYNOZA holds a real send date that differs from the
                    // last import date in PARAM_INTEGRADOR. With both dates at 10:00 the block is
                    // skipped. With no CFG_SYNOZA row it runs only on a first load.
                    bool cmdsDados = cargaInicialDados || databackBanco != new DateTime(1900, 1, 1) && (databackBanco != dtCargaDados);
                    // Same rule for products: either a first product load, or a real
                    // DTULTIMOENVIOPROD that differs from DATAHORA_IMPORTACAO_PRODUTOS.
                    bool cmdsProdutos = cargaInicialProdutos || dtBackProd != new DateTime(1900, 1, 1) && (dtBackProd != dtCargaProd);



                    // Incremental loads pass the CFG_SYNOZA send date to the stages as the minimum.
                    // First loads replace it with 9999-12-01 below.
                    DateTime dtMinimoParam = databackBanco;
                    DateTime dtMinimoProd = dtBackProd;
                    // These are the resume points passed to the dated stages and later bound into
                    // the param_synoza updates. They keep the sentinel unless the incremental
                    // branch below replaces them.
                    DateTime dtCargaParamInicial = new DateTime(1900, 1, 1);
                    DateTime dtCargaProdInicial = new DateTime(1900, 1, 1);

                    // A first data load keeps dtCargaParamInicial at 1900-01-01 and resets
                    // ultimoEnvioDadoIntegracao to it, overriding the value read from CFG_SYNOZA.
                    if (cargaInicialDados)
                    {
                        dtMinimoParam = new DateTime(9999, 12, 1);
                        ultimoEnvioDadoIntegracao = dtCargaParamInicial;
                    }
                    else
                    {
                        // This picks the starting point for an incremental data load. If the last
                        // import is older than the start of the last integration send, and nothing
                        // has been received since that start, the load resumes from the last
                        // import time. Otherwise it resumes from the start of the last integration
                        // send. Example: import at 08:00 and send started at 09:00; received at
                        // 08:30 gives 08:00, while received at 09:30 gives 09:00.
                        if (dtCargaDados < dtBackBancoIntegracao && dtReceptBancoIntegracao < dtBackBancoIntegracao)
                        {
                            dtCargaParamInicial = dtCargaDados;
                            // Only this branch moves ultimoEnvioDadoIntegracao to the import time.
                            // The other incremental branch keeps the value read from CFG_SYNOZA,
                            // or the field's earlier value when CFG_SYNOZA had no row. The product
                            // side has no counterpart field.
                            ultimoEnvioDadoIntegracao = dtCargaDados;
                        }
                        else
                            dtCargaParamInicial = dtBackBancoIntegracao;
                    }
                    // A first product load keeps dtCargaProdInicial at 1900-01-01 and uses
                    // 9999-12-01 as the minimum instead of dtBackProd.
                    if (cargaInicialProdutos)
                        dtMinimoProd = new DateTime(9999, 12, 1);
                    else
                    {
                        // Same choice for products, using DATAHORA_IMPORTACAO_PRODUTOS and the
                        // product send and receive dates.
                        if (dtCargaProd < dtBackProdIntegracao && dtReceptProdIntegracao < dtBackProdIntegracao)
                            dtCargaProdInicial = dtCargaProd;
                        else
                            dtCargaProdInicial = dtBackProdIntegracao;
                    }

                    // These are fixed step totals for the progress bar, and a block that won't run
                    // contributes 0. The stages under importarPerfisFiscaisPorProduto don't change
                    // the totals. Adding or removing a stage leaves the total unchanged unless
                    // these figures are edited too.
                    int qtdBarraDados = cmdsDados ? 36 : 0;
                    // Gives 61 steps when both blocks run, 36 or 25 when only one does, and 0 when
                    // neither runs.
                    int qtdBarraProdutos = cmdsProdutos ? 25 : 0;
                    qtdPassosBarProgresso = qtdBarraDados + qtdBarraProdutos;

                    // The summary below reads dsErros.Tables whenever an error flag is set. The
                    // error-recording calls must therefore have rebuilt it by then.
                    dsErros = null;
                    // Memory is flushed before the blocks, between them, and around the product,
                    // barcode and promotion stages.
                    MemoryManagement.FlushMemory();

                    // Holds the current stage name. It is sent before each call and passed to most
                    // stages as their first argument.
                    String etapa = null;
                    if (cmdsDados)
                    {
                        #region DADOS

                        // Failure rule for every data stage: during a first load the import stops
                        // at once through RetornarErroImportacao. On an incremental load the error
                        // is recorded against tipoCarga.Dados and the next stage still runs.
                        etapa = "Cadastro de empresa";
                        // Because the name is sent before the stage runs, the last stage message
                        // sent names the stage that threw, if one does.
                        EnviarMsgEtapa(etapa);
                        // ImportarEmpresa and the next five stages take only the stage name. The
                        // date window chosen above doesn't reach them.
                        if (ImportarEmpresa(etapa))
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            // RetornarErroImportacao's result becomes the method's result.
                            // Returning here skips the remaining stages, the summary and the date
                            // saves.
                            if (cargaInicialDados)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Dados);
                        }

                        etapa = "Cadastro de Tipo de Contato";
                        EnviarMsgEtapa(etapa);
                        if (ImportarTipoContato(etapa))
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            if (cargaInicialDados)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Dados);
                        }

                        etapa = "Cadastro de Tipo de Endereço";
                        EnviarMsgEtapa(etapa);
                        if (ImportarTipoEndereco(etapa))
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            if (cargaInicialDados)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Dados);
                        }

                        // Countries come before states, and both come before the company address
                        // stage, in this fixed order.
                        etapa = "Cadastro de Países";
                        EnviarMsgEtapa(etapa);
                        if (ImportarPaises(etapa))
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            if (cargaInicialDados)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Dados);
                        }

                        etapa = "Cadastro de Estados";
                        EnviarMsgEtapa(etapa);
                        if (ImportarEstados(etapa))
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            if (cargaInicialDados)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Dados);
                        }

                        etapa = "Cadastro de Endereços e Contatos de Empresa";
                        EnviarMsgEtapa(etapa);
                        // The company, contact-type, address-type, country and state stages have
                        // each finished or recorded an error before this one starts.
                        if (ImportarEnderecoContatoEmpresa(etapa))
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            if (cargaInicialDados)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Dados);
                        }

                        etapa = "Cadastro de Tipo de Fechamento";
                        EnviarMsgEtapa(etapa);
                        // Most data stages from here on also receive dtCargaParamInicial and
                        // dtMinimoParam. Example on an incremental load: import at 08:00, send
                        // started at 09:00 and received at 08:30 pass 08:00 as the resume point,
                        // with dtMinimoParam equal to DTULTIMOENVIODADO.
                        if (ImportarTipoFechamento(etapa, dtCargaParamInicial, dtMinimoParam))
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            if (cargaInicialDados)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Dados);
                        }

                        etapa = "Cadastro de Tipo de Cliente";
                        EnviarMsgEtapa(etapa);
                        // On a first data load every dated stage gets dtCargaParamInicial
                        // 1900-01-01 and dtMinimoParam 9999-12-01. On an incremental load
                        // dtMinimoParam is the parsed DTULTIMOENVIODADO.
                        if (ImportarTipoCliente(etapa, dtCargaParamInicial, dtMinimoParam))
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            if (cargaInicialDados)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Dados);
                        }

                        etapa = "Cadastro de TEF";
                        EnviarMsgEtapa(etapa);
                        if (ImportarTef(etapa, dtCargaParamInicial, dtMinimoParam))
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            if (cargaInicialDados)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Dados);
                        }

                        etapa = "Cadastro de Teclado";
                        EnviarMsgEtapa(etapa);
                        if (ImportarTeclado(etapa, dtCargaParamInicial, dtMinimoParam))
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            if (cargaInicialDados)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Dados);
                        }

                        etapa = "Cadastro de Zona de Entrega";
                        EnviarMsgEtapa(etapa);
                        // Zona de Entrega takes only the stage name, unlike the dated stages
                        // around it.
                        if (ImportarZonaEntrega(etapa))
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            if (cargaInicialDados)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Dados);
                        }

                        etapa = "Cadastro de Centro de Custos";
                        EnviarMsgEtapa(etapa);
                        if (ImportarCentroCusto(etapa, dtCargaParamInicial, dtMinimoParam))
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            if (cargaInicialDados)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Dados);
                        }

                        etapa = "Cadastro de Plano de Contas";
                        EnviarMsgEtapa(etapa);
                        if (ImportarPlanoContas(etapa, dtCargaParamInicial, dtMinimoParam))
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            if (cargaInicialDados)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Dados);
                        }

                        etapa = "Cadastro de Banco";
                        EnviarMsgEtapa(etapa);
                        if (ImportarBancos(etapa, dtCargaParamInicial, dtMinimoParam))
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            if (cargaInicialDados)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Dados);
                        }

                        etapa = "Cadastro de Conta Corrente";
                        EnviarMsgEtapa(etapa);
                        // Conta Corrente runs after Bancos. On an incremental load a failed bank
                        // stage still lets this stage run, and the bank stage records its own
                        // single error.
                        if (ImportarContaCorrente(etapa, dtCargaParamInicial, dtMinimoParam))
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            if (cargaInicialDados)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Dados);
                        }

                        etapa = "Cadastro de Condição de Pagamento";
                        EnviarMsgEtapa(etapa);
                        // && short-circuits, so installments are imported only when payment
                        // conditions succeed. A failure in either call counts as a single stage
                        // error.
                        if (ImportarCondicaoPgto(etapa, dtCargaParamInicial, dtMinimoParam) && ImportarCondicaoParcela(etapa + " (Parcelas)", dtCargaParamInicial, dtMinimoParam))
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            if (cargaInicialDados)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Dados);
                        }

                        etapa = "Cadastro de Forma de Pagamento";
                        EnviarMsgEtapa(etapa);
                        if (ImportarFormaPgto(etapa, dtCargaParamInicial, dtMinimoParam))
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            if (cargaInicialDados)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Dados);
                        }

                        // TratamentoMemoriaSQL is called at fixed points: here before clients and
                        // suppliers, before employees, and in the product block around the tax,
                        // product and promotion stages.
                        TratamentoMemoriaSQL();

                        etapa = "Cadastro de Cliente";
                        EnviarMsgEtapa(etapa);
                        // The client, supplier and employee stages all run before the client
                        // address and contact stages.
                        if (ImportarCliente(etapa, dtCargaParamInicial, dtMinimoParam))
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            if (cargaInicialDados)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Dados);
                        }

                        etapa = "Cadastro de Fornecedor";
                        EnviarMsgEtapa(etapa);
                        if (ImportarFornecedor(etapa, dtCargaParamInicial, dtMinimoParam))
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            if (cargaInicialDados)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Dados);
                        }

                        TratamentoMemoriaSQL();

                        etapa = "Cadastro de Funcionário";
                        EnviarMsgEtapa(etapa);
                        if (ImportarFuncionarios(etapa, dtCargaParamInicial, dtMinimoParam))
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            if (cargaInicialDados)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Dados);
                        }

                        etapa = "Cadastro de Endereço";
                        EnviarMsgEtapa(etapa);
                        // This address stage is dated and receives the resume window, unlike the
                        // company address stage earlier.
                        if (ImportarEnderecoCliente(etapa, dtCargaParamInicial, dtMinimoParam))
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            if (cargaInicialDados)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Dados);
                        }

                        etapa = "Cadastro de Contatos";
                        EnviarMsgEtapa(etapa);
                        if (ImportarContatoCliente(etapa, dtCargaParamInicial, dtMinimoParam))
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            if (cargaInicialDados)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Dados);
                        }

                        etapa = "Cadastro de Vendedor";
                        EnviarMsgEtapa(etapa);
                        if (ImportarVendedores(etapa, dtCargaParamInicial, dtMinimoParam))
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            if (cargaInicialDados)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Dados);
                        }

                        etapa = "Cadastro de Operador";
                        EnviarMsgEtapa(etapa);
                        if (ImportarOperadores(etapa, dtCargaParamInicial, dtMinimoParam))
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            if (cargaInicialDados)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Dados);
                        }

                        etapa = "Cadastro de Administradora";
                        EnviarMsgEtapa(etapa);
                        if (ImportarAdministradoras(etapa, dtCargaParamInicial, dtMinimoParam))
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            if (cargaInicialDados)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Dados);
                        }

                        etapa = "Cadastro de Setores de Balança";
                        EnviarMsgEtapa(etapa);
                        if (ImportarSetoresBalanca(etapa, dtCargaParamInicial, dtMinimoParam))
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            if (cargaInicialDados)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Dados);
                        }

                        etapa = "Cadastro de ECF";
                        EnviarMsgEtapa(etapa);
                        // ECF takes only the stage name and comes just before PDV, which is dated.
                        if (ImportarEcf(etapa))
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            if (cargaInicialDados)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Dados);
                        }

                        etapa = "Cadastro de PDV";
                        EnviarMsgEtapa(etapa);
                        if (ImportarPdv(etapa, dtCargaParamInicial, dtMinimoParam))
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            if (cargaInicialDados)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Dados);
                        }

                        etapa = "Parâmetros de PDV";
                        EnviarMsgEtapa(etapa);
                        if (ImportarParamPdv(etapa, dtCargaParamInicial, dtMinimoParam))
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            if (cargaInicialDados)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Dados);
                        }

                        etapa = "Parâmetros Gerais";
                        EnviarMsgEtapa(etapa);
                        // The three parameter stages in a row (PDV, general, sales) all receive
                        // the data window.
                        if (ImportarParamGeral(etapa, dtCargaParamInicial, dtMinimoParam))
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            if (cargaInicialDados)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Dados);
                        }

                        etapa = "Parâmetros de Venda";
                        EnviarMsgEtapa(etapa);
                        if (ImportarParamVendas(etapa, dtCargaParamInicial, dtMinimoParam))
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            // Only this stage sends an extra message pointing to the log before
                            // the normal failure rule applies.
                            EnviarMsgEtapa("Ocorreu um erro nos parâmetros de venda\nConsulte esse erro no arquivo de log do sistema");
                            if (cargaInicialDados)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Dados);
                        }

                        etapa = "Parâmetros SYNOZA";
                        EnviarMsgEtapa(etapa);
                        // ImportarParamSynoza takes only the stage name, and its result follows
                        // the same stop-or-record rule.
                        if (ImportarParamSynoza(etapa))
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            if (cargaInicialDados)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Dados);
                        }

                        etapa = "Parâmetros de Financeiro";
                        EnviarMsgEtapa(etapa);
                        if (ImportarParamFinanceiro(etapa, dtCargaParamInicial, dtMinimoParam))
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            if (cargaInicialDados)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Dados);
                        }

                        etapa = "Cadastro de Impressora Remota";
                        EnviarMsgEtapa(etapa);
                        // Both printing stages take only the stage name.
                        if (ImportarImpressoraRemota(etapa))
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            if (cargaInicialDados)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Dados);
                        }

                        etapa = "Cadastro de Origem de Impressão";
                        EnviarMsgEtapa(etapa);
                        if (ImportarOrigemImpressao(etapa))
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            if (cargaInicialDados)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Dados);
                        }

                        etapa = "Cadastro de Perfil Contribuinte";
                        EnviarMsgEtapa(etapa);
                        // ImportarPerfilContribuinte receives no arguments. Only the stage message
                        // sent above names it, since the recorded error carries just
                        // tipoCarga.Dados.
                        if (ImportarPerfilContribuinte())
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            if (cargaInicialDados)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Dados);
                        }
                        #endregion
                    }

                    // Runs between the blocks whether or not the data block ran.
                    MemoryManagement.FlushMemory();

                    // Products don't depend on the data block's outcome. A data failure on an
                    // incremental load still lets products run, while a failure on a first data
                    // load has already returned.
                    if (cmdsProdutos)
                    {
                        #region PRODUTO

                        // Same rule for products: a first product load stops at the first failing
                        // stage, while an incremental one records tipoCarga.Produtos and
                        // continues.
                        etapa = "Cadastro de Tipo de Produto";
                        EnviarMsgEtapa(etapa);
                        // The first five product stages and the COFINS and PIS rate, CST and
                        // revenue-nature stages take only the stage name.
                        if (ImportarTipoProduto(etapa))
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            if (cargaInicialProdutos)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Produtos);
                        }

                        etapa = "Cadastro de Unidade";
                        EnviarMsgEtapa(etapa);
                        if (ImportarUnidade(etapa))
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            if (cargaInicialProdutos)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Produtos);
                        }

                        etapa = "Cadastro de Gênero";
                        EnviarMsgEtapa(etapa);
                        if (ImportarGenero(etapa))
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            if (cargaInicialProdutos)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Produtos);
                        }


                        etapa = "Cadastro de Grupo";
                        EnviarMsgEtapa(etapa);
                        if (ImportarGrupos(etapa))
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            if (cargaInicialProdutos)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Produtos);
                        }

                        etapa = "Cadastro de Subgrupo";
                        EnviarMsgEtapa(etapa);
                        if (ImportarSubgrupos(etapa))
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            if (cargaInicialProdutos)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Produtos);
                        }

                        etapa = "Cadastro de Família de Produto";
                        EnviarMsgEtapa(etapa);
                        // Família de Produto is the first stage to receive dtCargaProdInicial and
                        // dtMinimoProd. Example on an incremental load: product import at 08:00
                        // and product send started at 07:00 make 08:00 < 07:00 false, so the
                        // resume point is 07:00.
                        if (ImportarFamiliaProduto(etapa, dtCargaProdInicial, dtMinimoProd))
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            if (cargaInicialProdutos)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Produtos);
                        }


                        etapa = "Alíquota de COFINS";
                        EnviarMsgEtapa(etapa);
                        if (ImportarAliquotasCofins(etapa))
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            if (cargaInicialProdutos)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Produtos);
                        }

                        etapa = "Alíquota de PIS";
                        EnviarMsgEtapa(etapa);
                        if (ImportarAliquotasPis(etapa))
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            if (cargaInicialProdutos)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Produtos);
                        }

                        etapa = "CST de COFINS";
                        EnviarMsgEtapa(etapa);
                        if (ImportarCstCofins(etapa))
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            if (cargaInicialProdutos)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Produtos);
                        }

                        etapa = "CST de PIS";
                        EnviarMsgEtapa(etapa);
                        if (ImportarCstPis(etapa))
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            if (cargaInicialProdutos)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Produtos);
                        }

                        etapa = "Natureza de Receita";
                        EnviarMsgEtapa(etapa);
                        if (ImportarNaturezaReceita(etapa))
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            if (cargaInicialProdutos)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Produtos);
                        }

                        // Per-product tax profile stages run only when
                        // importarPerfisFiscaisPorProduto is set. The general "Perfis Fiscais"
                        // stage runs regardless.
                        if (importarPerfisFiscaisPorProduto)
                        {
                            etapa = "Perfil de COFINS";
                            EnviarMsgEtapa(etapa);
                            if (ImportarPerfilCofins(etapa))
                                EnviarMsgEtapa(msgEtapaConcluida);
                            else
                            {
                                if (cargaInicialProdutos)
                                    return RetornarErroImportacao(ref parar);
                                else
                                    AdicionarErroImportacao(tipoCarga.Produtos);
                            }
                        }

                        // Each optional stage tests the flag separately. A false flag skips the
                        // stage with no messages and no error records.
                        if (importarPerfisFiscaisPorProduto)
                        {
                            etapa = "Perfil de PIS";
                            EnviarMsgEtapa(etapa);
                            if (ImportarPerfilPis(etapa))
                                EnviarMsgEtapa(msgEtapaConcluida);
                            else
                            {
                                if (cargaInicialProdutos)
                                    return RetornarErroImportacao(ref parar);
                                else
                                    AdicionarErroImportacao(tipoCarga.Produtos);
                            }
                        }

                        etapa = "Dados de Operação Fiscal";
                        EnviarMsgEtapa(etapa);
                        // ImportarOperacaoFiscal takes no arguments, so only the stage message
                        // carries the name.
                        if (ImportarOperacaoFiscal())
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            if (cargaInicialProdutos)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Produtos);
                        }

                        etapa = "Dados de Origem ICMS";
                        EnviarMsgEtapa(etapa);
                        if (ImportarOrigemIcms(etapa))
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            if (cargaInicialProdutos)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Produtos);
                        }

                        etapa = "Dados de Tributação de ICMS";
                        EnviarMsgEtapa(etapa);
                        // Tributação de ICMS is dated, unlike the Origem ICMS stage before it and
                        // the NCM stage after CFOP.
                        if (ImportarTributacaoIcms(etapa, dtCargaProdInicial, dtMinimoProd))
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            if (cargaInicialProdutos)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Produtos);
                        }

                        TratamentoMemoriaSQL();

                        etapa = "Dados de CFOP";
                        EnviarMsgEtapa(etapa);
                        if (ImportarCfop(etapa, dtCargaProdInicial, dtMinimoProd))
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            if (cargaInicialProdutos)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Produtos);
                        }

                        etapa = "Dados de NCM";
                        EnviarMsgEtapa(etapa);
                        if (ImportarNcm(etapa))
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            if (cargaInicialProdutos)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Produtos);
                        }

                        etapa = "Dados de Alíquota de ICMS";
                        EnviarMsgEtapa(etapa);
                        if (ImportarAliquotasIcms(etapa))
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            if (cargaInicialProdutos)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Produtos);
                        }

                        if (importarPerfisFiscaisPorProduto)
                        {
                            etapa = "Perfil de ICMS";
                            EnviarMsgEtapa(etapa);
                            if (ImportarPerfilIcms(etapa))
                                EnviarMsgEtapa(msgEtapaConcluida);
                            else
                            {
                                if (cargaInicialProdutos)
                                    return RetornarErroImportacao(ref parar);
                                else
                                    AdicionarErroImportacao(tipoCarga.Produtos);
                            }
                        }

                        if (importarPerfisFiscaisPorProduto)
                        {
                            etapa = "Perfil de ICMS ST";
                            EnviarMsgEtapa(etapa);
                            if (ImportarPerfilIcmsSt(etapa))
                                EnviarMsgEtapa(msgEtapaConcluida);
                            else
                            {
                                if (cargaInicialProdutos)
                                    return RetornarErroImportacao(ref parar);
                                else
                                    AdicionarErroImportacao(tipoCarga.Produtos);
                            }
                        }

                        // Flush and SQL memory handling both run before the product stage, and
                        // again after it before barcodes.
                        MemoryManagement.FlushMemory();

                        TratamentoMemoriaSQL();

                        etapa = "Cadastro de Produto";
                        EnviarMsgEtapa(etapa);
                        // The barcode, package, composition and print stages follow this one and
                        // all receive the same product window.
                        if (ImportarProduto(etapa, dtCargaProdInicial, dtMinimoProd))
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            if (cargaInicialProdutos)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Produtos);
                        }

                        MemoryManagement.FlushMemory();

                        TratamentoMemoriaSQL();

                        etapa = "Cadastro de Código de Barras";
                        EnviarMsgEtapa(etapa);
                        if (ImportarCodBarrasProduto(etapa, dtCargaProdInicial, dtMinimoProd))
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            if (cargaInicialProdutos)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Produtos);
                        }

                        etapa = "Cadastro de Produto Embalagem";
                        EnviarMsgEtapa(etapa);
                        if (ImportarProdutoEmbalagem(etapa, dtCargaProdInicial, dtMinimoProd))
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            if (cargaInicialProdutos)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Produtos);
                        }

                        etapa = "Cadastro de Produto Composição";
                        EnviarMsgEtapa(etapa);
                        if (ImportarProdutoComposicao(etapa, dtCargaProdInicial, dtMinimoProd))
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            if (cargaInicialProdutos)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Produtos);
                        }

                        etapa = "Dados de Impressão de Produto";
                        EnviarMsgEtapa(etapa);
                        if (ImportarProdutoImpressao(etapa, dtCargaProdInicial, dtMinimoProd))
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            if (cargaInicialProdutos)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Produtos);
                        }

                        MemoryManagement.FlushMemory();

                        etapa = "Cadastro de Promoção";
                        EnviarMsgEtapa(etapa);
                        // ImportarPromocao takes only the stage name, and lstPromocoesComErro was
                        // recreated at the start of this call.
                        if (ImportarPromocao(etapa))
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            if (cargaInicialProdutos)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Produtos);
                        }

                        // The last memory calls of the product block come after promotions and
                        // before the tax-profile stages.
                        MemoryManagement.FlushMemory();
                        TratamentoMemoriaSQL();

                        etapa = "Perfis Fiscais";
                        EnviarMsgEtapa(etapa);
                        if (ImportarPerfisFiscais(etapa, dtCargaProdInicial, dtMinimoProd))
                            EnviarMsgEtapa(msgEtapaConcluida);
                        else
                        {
                            if (cargaInicialProdutos)
                                return RetornarErroImportacao(ref parar);
                            else
                                AdicionarErroImportacao(tipoCarga.Produtos);
                        }

                        if (importarPerfisFiscaisPorProduto)
                        {
                            etapa = "Perfis Fiscais Completos";
                            // Only this one stage message is sent here. The per-product calls
                            // below send none from this method.
                            EnviarMsgEtapa(etapa);
                            // The list is passed by ref to every ImportarPerfil call, so ids with
                            // errors accumulate across all products in this run.
                            List<string> lstIdPerfisComErro = new List<string>();
                            // AtualizarDatasProdutos later receives this same _listaDatasProduto.
                            // Example on an incremental load: with three products where the second
                            // fails, one error is recorded and ImportarPerfil still runs for the
                            // third.
                            foreach (DataProdutos dp in _listaDatasProduto)
                            {
                                // On an incremental load each failing product adds its own error
                                // and the loop moves on. On a first load the first failure ends
                                // the whole import mid-loop.
                                if (ImportarPerfil(dp.id, ref lstIdPerfisComErro))
                                    continue;
                                else
                                {
                                    if (cargaInicialProdutos)
                                        return RetornarErroImportacao(ref parar);
                                    else
                                        AdicionarErroImportacao(tipoCarga.Produtos);
                                }
                            }
                        }

                        // Runs even when product stages recorded errors during an incremental
                        // load.
                        AtualizarDatasProdutos(_listaDatasProduto);
                        #endregion
                    }

                    MemoryManagement.FlushMemory();

                    // Either flag triggers the summary sent through EnviarMsg. A run with neither
                    // flag set only sends the stage message below.
                    if (cargaDadosComErro || cargaProdutosComErro)
                    {
                        // Counts the rows of the first error table. With 3 rows the message reads
                        // "Foram encontrados 3 erros".
                        int qtdTabelas = dsErros.Tables.Count > 0 ? dsErros.Tables[0].Rows.Count : 0;
                        // The current local time comes first, then " = " and the count text. With
                        // one error row the count text reads "Foi encontrado 1 erro".
                        string mensagemFim = DateTime.Now.ToShortDateTimeString() + " = " +
                                             (qtdTabelas > 1 ? "Foram encontrados " + qtdTabelas.ToString() + " erros" : "Foi encontrado 1 erro") +
                                             " no total do processo de importação.";

                        // The true argument is passed only for this summary message.
                        EnviarMsg(mensagemFim, true);
                    }
                    else
                        EnviarMsgEtapa("Importação Realizada");

                    // Atualiza a DATABACK do parâmetro apontando para a última alteração
                    if (cmdsDados && !cargaDadosComErro)
                    {
                        #region configurando as databacks de dados

                        // Reached only when the data block ran with no recorded errors. The value
                        // saved is databackBanco itself, not the value shifted by five minutes,
                        // which is the same value cmdsDados compares against dtCargaDados.
                        SalvarDataImportacaoDados(databackBanco);
                        // Both calls receive databackBanco. With no CFG_SYNOZA row that is the
                        // 1900-01-01 sentinel.
                        SalvarDataRecebidoUltimoEnvioDados(databackBanco);

                        // Both parameters carry dtCargaParamInicial, so this update can only move
                        // datahora_carga_dados back, never forward. A row at 10:00 with
                        // dtCargaParamInicial at 08:00 becomes 08:00, and a row at 07:00 is left
                        // alone. Rows whose column is NULL fail the comparison and are not
                        // touched. On a first load dtCargaParamInicial is 1900-01-01, which pulls
                        // every later value back to that date.
                        string backBancoUppdate = " update param_synoza set datahora_carga_dados = @datahora_carga_dados " +
                                                 " where id_empresa = @id_empresa and @dataMinima < datahora_carga_dados ";

                        // Both param_synoza updates run on the integration connection, limited to
                        // ID_Empresa, while the dates came from CFG_SYNOZA on the external one.
                        DatabaseCommand cmd = new DatabaseCommand(_dbConnSolus);
                        cmd.CommandText = backBancoUppdate;
                        cmd.Parameters["@datahora_carga_dados"] = dtCargaParamInicial;
                        cmd.Parameters["@dataMinima"] = dtCargaParamInicial;
                        cmd.Parameters["@id_empresa"] = ID_Empresa;
                        // If this throws, the catch sets parar unless a message mentions a
                        // timeout. The import dates above stay saved and the second update doesn't
                        // run.
                        cmd.ExecuteNonQuery();


                        // Same lower-only rule applied to datahora_carga_parametro, again bounded
                        // by dtCargaParamInicial.
                        string backBancoIntegracaoUppdate = " update param_synoza set datahora_carga_parametro = @datahora_carga_parametro " +
                                                 " where id_empresa = @id_empresa and @dataMinima < datahora_carga_parametro";

                        cmd = new DatabaseCommand(_dbConnSolus);
                        cmd.CommandText = backBancoIntegracaoUppdate;
                        cmd.Parameters["@datahora_carga_parametro"] = dtCargaParamInicial;
                        cmd.Parameters["@dataMinima"] = dtCargaParamInicial;
                        cmd.Parameters["@id_empresa"] = ID_Empresa;
                        cmd.ExecuteNonQuery();

                        #endregion
                    }

                    // Unlike the data block, product dates are saved whenever the product block
                    // ran, even if product stages recorded errors.
                    if (cmdsProdutos)
                    {
                        #region configurando as databacks de produtos

                        // Saves dtBackProd unshifted, the value cmdsProdutos compares with
                        // dtCargaProd.
                        SalvarDataImportacaoProdutos(dtBackProd);
                        // Both calls receive dtBackProd. With no CFG_SYNOZA row that is the
                        // 1900-01-01 sentinel.
                        SalvarDataRecebidoUltimoEnvioProdutos(dtBackProd);

                        // Lower-only update of datahora_carga_produto, bounded by
                        // dtCargaProdInicial. On a first product load that value is 1900-01-01.
                        string backBancoUppdate = "update param_synoza set datahora_carga_produto = @datahora_carga_produto " +
                                                  " where id_empresa = @id_empresa and @dataMinima < datahora_carga_produto ";

                        // Runs on _dbConnSolus for ID_Empresa like the data updates, but touches
                        // only the one product column.
                        DatabaseCommand cmd = new DatabaseCommand(_dbConnSolus);
                        cmd.CommandText = backBancoUppdate;
                        cmd.Parameters["@datahora_carga_produto"] = dtCargaProdInicial;
                        cmd.Parameters["@dataMinima"] = dtCargaProdInicial;
                        cmd.Parameters["@id_empresa"] = ID_Empresa;
                        cmd.ExecuteNonQuery();

                        #endregion
                    }

                    // The result reflects data errors only. Product stages that recorded errors,
                    // or a run that skipped the data block, still return true as long as
                    // cargaDadosComErro is false.
                    ret = !cargaDadosComErro;
                }
                else
                    EnviarMensagem(msgErro);
            }
            catch (Exception ex)
            {
                // Any exception asks the caller to stop. The exception is one whose outer or inner
                // message contains "timeout" in any letter case; that leaves parar false. In both
                // cases ret stays false.
                parar = true;
                // The inner message is preferred for reporting, while the timeout check looks at
                // both messages.
                string msg = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
                // TrataExcecao receives the exception and the chosen message before parar is
                // settled.
                TrataExcecao(ex, msg);
                // Example: an outer message "Execution Timeout Expired" lowercases to contain
                // "timeout", so parar ends false, while "connection refused" leaves it true.
                if (ex.Message.ToLower().Contains("timeout") || msg.ToLower().Contains("timeout"))
                    parar = false;
            }

            // Logging happens after normal completion, after a failed requirement check, or after
            // a caught exception. The early returns for preparation, script and first-load stage
            // failures leave before this line and skip the log.
            GravarLogIntegracao();
            // The caller gets false after any exception, timeouts included, so only parar tells a
            // timeout apart.
            return ret;
        }
        #endregion
    }
}
