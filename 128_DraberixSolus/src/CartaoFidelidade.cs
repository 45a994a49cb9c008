using System;
using System.Data;
using System.Collections.Generic;
using Draberix.Database;
using Draberix.Class;
using Draberix.Forms;
using Draberix.Solus.Param;
using Draberix.Solus.Data;

namespace Draberix.Solus
{
    /// <summary>
    /// Classe que representa o cartão de fidelidade
    /// </summary>
    public class CartaoFidelidade
    {
        /// <summary>
        /// Db is not set in this class. Every database call below goes through Global.Dados.db,
        /// which the constructor assigns.
        /// </summary>
        DatabaseConnection Db;
        dbUtils Dbu;
        Draberix.Sql_Assistant.SqlAssistant sqlAssistClientes;
        Draberix.Sql_Assistant.SqlAssistant sqlAssistProdutos;

        /// <summary>
        /// Points every shared Global.Dados database helper at aDb, so any other code that reads
        /// Global.Dados afterwards also uses this connection. It also builds one update helper per
        /// table.
        /// </summary>
        public CartaoFidelidade(DatabaseConnection aDb)
        {
            Global.Dados.db = aDb;
            Global.Dados.dbu = new dbUtils(aDb);
            Dbu = Global.Dados.dbu;
            Global.Dados.sa = new Draberix.Sql_Assistant.SqlAssistant(aDb);
            sqlAssistClientes = new Draberix.Sql_Assistant.SqlAssistant(aDb, "CDCLIENTES");
            sqlAssistProdutos = new Draberix.Sql_Assistant.SqlAssistant(aDb, "CDPRODUTOS");

            // The general parameters must be open before ExpirouData reads the expiry type and
            // date from them.
            Global.Dados.par.Geral.Open();
        }

        #region *** SEMPRE VERIFICAR A DATA DE EXPIRAÇÃO ***

        /// <summary>
        /// Verifica se expirou a data para acúmulo da pontuação de produtos no cartão de fidelidade
        /// </summary>
        /// <returns>Retorna "true" quando já expirou a data e "false" quando ainda não expirou</returns>
        public bool ExpirouData()
        {
            // Any expiry type other than POR_DATA never expires, so this stays false for those
            // types.
            bool retorno = false;
            enmTipoExpiracaoCardFidelidade tipoExpiracao = Global.Dados.par.Geral.TipoExpiracaoCartaoFidelidade;

            if (tipoExpiracao == enmTipoExpiracaoCardFidelidade.DATA)
            {
                // The server clock is used, not the local one, so every terminal compares against
                // the same time.
                DateTime dtHoje = Global.Dados.db.DateTimeServer();
                // The comparison is strictly greater. At exactly the stored expiry date and time
                // the programme still counts as open.
                retorno = (dtHoje > Global.Dados.par.Geral.DataExpiracaoCartaoFidelidade);
            }
            return retorno;
        }

        #endregion

        #region *** METODOS GENERICOS PARA TODOS ***

        /// <summary>
        /// Gera uma soma a partir dos pontos de cliente ou produto recebidos por parâmetro
        /// </summary>
        /// <param name="codigo">Código do produto ou Cliente</param>
        /// <param name="qtdePontos">Quantidade de pontos a serem somados</param>
        /// <param name="tabela">Tabela, se é CDPRODUTO ou CDCLIENTES</param>
        /// <returns>Retorna "true" quando o processo ocorrer sem problemas e "false" quando ocorrer alguma falha</returns>
        public bool somarPontos(int codigo, int qtdePontos, enumTabela tabela)
        {
            return somarPontos(codigo, qtdePontos, tabela, true);
        }

        /// <summary>
        /// Gera uma soma a partir dos pontos de cliente ou produto recebidos por parâmetro
        /// </summary>
        /// <param name="codigo">Código do produto ou Cliente</param>
        /// <param name="qtdePontos">Quantidade de pontos a serem somados</param>
        /// <param name="tabela">Tabela, se é CDPRODUTO ou CDCLIENTES</param>
        /// <param name="verificarExpiracao">Indica se a expiração deve ser verificada</param>
        /// <returns>Retorna "true" quando o processo ocorrer sem problemas e "false" quando ocorrer alguma falha</returns>
        public bool somarPontos(int codigo, int qtdePontos, enumTabela tabela, bool verificarExpiracao)
        {
            // Returns false both when the programme has expired and when the table is neither
            // CDCLIENTES nor CDPRODUTOS. The bulk methods instead return true when expiry skips
            // the work.
            try
            {
                bool realizarSoma = true;
                if (verificarExpiracao)
                {
                    realizarSoma = !ExpirouData();
                }
                if (realizarSoma)
                {
                    if (tabela == enumTabela.CDCLIENTES)
                    {
                        return somarPontosClientenoBanco(codigo, qtdePontos);
                    }
                    else if (tabela == enumTabela.CDPRODUTOS)
                    {
                        return somarPontosProdutonoBanco(codigo, qtdePontos);
                    }
                    return false;
                }
                return false;
            }
            catch (Exception err)
            {
                string msg = "";
                if (tabela == enumTabela.CDCLIENTES)
                {
                    msg = "Houve uma falha ao somar " + qtdePontos.ToString() + " para o cliente nº " + codigo.ToString() + " !";
                }
                else if (tabela == enumTabela.CDPRODUTOS)
                {
                    msg = "Houve uma falha ao somar " + qtdePontos.ToString() + " para o produto " + codigo.ToString() + " !";
                }
                Global.logEv.Save(msg + "\nSrc:" + err.Source, err);
                return false;
            }
        }

        #endregion

        #region *** METODOS PARA GERAR SOMA COM OS PONTOS DO CLIENTE ***

        /// <summary>
        /// Gera uma soma a partir dos pontos do cliente recebidos por parâmetro
        /// </summary>
        /// <param name="codCli">Código do cliente</param>
        /// <param name="qtdePontos">Quantidade de pontos a serem somados</param>
        /// <returns>Retorna "true" quando o processo ocorrer sem problemas e "false" quando ocorrer alguma falha</returns>
        public bool somarPontosCliente(int codCli, int qtdePontos)
        {
            return somarPontosCliente(codCli, qtdePontos, true);
        }

        /// <summary>
        /// Gera uma soma a partir dos pontos do cliente recebidos por parâmetro
        /// </summary>
        /// <param name="codCli">Código do cliente</param>
        /// <param name="qtdePontos">Quantidade de pontos a serem somados</param>
        /// <param name="verificarExpiracao">Indica se a expiração deve ser verificada</param>
        /// <returns>Retorna "true" quando o processo ocorrer sem problemas e "false" quando ocorrer alguma falha</returns>
        public bool somarPontosCliente(int codCli, int qtdePontos, bool verificarExpiracao)
        {
            return somarPontos(codCli, qtdePontos, enumTabela.CDCLIENTES, verificarExpiracao);
        }

        #endregion

        #region *** METODOS PARA GERAR SOMA COM OS PONTOS DO PRODUTO ***

        /// <summary>
        /// Gera uma soma a partir dos pontos do produto recebidos por parâmetro
        /// </summary>
        /// <param name="codProd">Código do produto</param>
        /// <param name="qtdePontos">Quantidade de pontos a serem somados</param>
        /// <returns>Retorna "true" quando o processo ocorrer sem problemas e "false" quando ocorrer alguma falha</returns>
        public bool somarPontosProduto(int codProd, int qtdePontos)
        {
            return somarPontosProduto(codProd, qtdePontos, true);
        }

        /// <summary>
        /// Gera uma soma a partir dos pontos do produto recebidos por parâmetro
        /// </summary>
        /// <param name="codProd">Código do produto</param>
        /// <param name="qtdePontos">Quantidade de pontos a serem somados</param>
        /// <param name="verificarExpiracao">Indica se a expiração deve ser verificada</param>
        /// <returns>Retorna "true" quando o processo ocorrer sem problemas e "false" quando ocorrer alguma falha</returns>
        public bool somarPontosProduto(int codProd, int qtdePontos, bool verificarExpiracao)
        {
            return somarPontos(codProd, qtdePontos, enumTabela.CDPRODUTOS, verificarExpiracao);
        }

        #endregion

        #region *** METODOS NO BANCO PARA SOMAR PONTOS ***
        /// <summary>
        /// Reads the current balance, adds the given amount and writes the result back, with the
        /// total floored at zero. A negative qtdePontos therefore subtracts.
        /// </summary>
        private bool somarPontosClientenoBanco(int codCli, int qtdePontos)
        {
            /* Este metodo gera, de fato, a soma no banco de dados */

            try
            {
                bool retorno = false;
                int valorAtual = getPontuacaoAtualCliente(codCli);
                // passei -1 como parametro de erro, caso o usuario tenha como saida o valor de -1 no grid,
                // entao nao sera possivel somar pontos a esse cliente...
                if (valorAtual != -1)
                {
                    // The total is floored at zero. For example, a balance of 10 plus -25 gives
                    // -15, so 0 is stored, and a later +25 gives 25, not 10. The int addition is
                    // not checked for overflow.
                    int novoValor = ((valorAtual + qtdePontos) >= 0) ? (valorAtual + qtdePontos) : 0;
                    sqlAssistClientes.Clear();
                    sqlAssistClientes.AddField("PONTOS", novoValor);
                    // The key is a number turned into text, so this clause only ever holds digits
                    // and an optional minus sign.
                    retorno = sqlAssistClientes.Update("WHERE CODCLI  = " + codCli.ToString());
                    if (!retorno)
                    {
                        // An empty LastError after a failed update is logged as a connection
                        // failure.
                        string erro = (Global.Dados.db.LastError == "") ? "Não foi possível estabelecer conexão com o banco" : Global.Dados.db.LastError;
                        Global.logEv.Save("Houve uma falha ao somar " + qtdePontos.ToString() + " pontos para o cliente nº " + codCli.ToString() + "! Erro = " + erro);
                    }
                    return retorno;
                }
                return false;
            }
            catch (Exception err)
            {
                string msg = "Houve uma falha ao gravar a soma de " + qtdePontos.ToString() + " para o cliente nº " + codCli.ToString() + "!";
                Global.logEv.Save(msg + "\nSrc:" + err.Source, err);
                return false;
            }
        }
        /// <summary>
        /// Same read, add and floor-at-zero steps as the client version, applied to CDPRODUTOS.
        /// </summary>
        private bool somarPontosProdutonoBanco(int codProd, int qtdePontos)
        {
            /* Este metodo gera, de fato, a soma no banco de dados */

            try
            {
                bool retorno = false;
                int valorAtual = getPontuacaoAtualProduto(codProd);
                // passei -1 como parametro de erro, caso o usuario tenha como saida o valor de -1 no grid,
                // entao nao sera possivel somar pontos a esse produto...
                if (valorAtual != -1)
                {
                    // Floored at zero as well. For example, 3 plus -5 stores 0.
                    int novoValor = ((valorAtual + qtdePontos) >= 0) ? (valorAtual + qtdePontos) : 0;
                    sqlAssistProdutos.Clear();
                    sqlAssistProdutos.AddField("PONTOS", novoValor);
                    retorno = sqlAssistProdutos.Update("WHERE CODPROD  = " + codProd.ToString());
                    if (!retorno)
                    {
                        string erro = (Global.Dados.db.LastError == "") ? "Não foi possível estabelecer conexão com o banco" : Global.Dados.db.LastError;
                        Global.logEv.Save("Houve uma falha ao somar " + qtdePontos.ToString() + " pontos ao produto de CODPROD = " + codProd.ToString() + "! Erro = " + erro);
                    }
                    return retorno;
                }
                return false;
            }
            catch (Exception err)
            {
                string msg = "Houve uma falha ao gravar a soma de " + qtdePontos.ToString() + " para o produto de CODPROD = " + codProd.ToString() + " !";
                Global.logEv.Save(msg + "\nSrc:" + err.Source, err);
                return false;
            }
        }

        /// <summary>
        /// Gera uma soma para a pontuação de todos os clientes a partir dos pontos recebidos por parâmetro
        /// </summary>
        /// <param name="qtdePontos">Valor a ser somado</param>
        /// <param name="atualizacoes">Estrutura que guarda os dados da atualização</param>
        /// <returns>Retorna "true" quando o processo ocorrer sem problemas e "false" quando ocorrer alguma falha</returns>
        public bool somarPontosTodosClientes(int qtdePontos, ref ralmefenAtualizacoesPontuacao atualizacoes)
        {
            return somarPontosTodosClientes(qtdePontos, ref atualizacoes, true);
        }

        /// <summary>
        /// Incrementar os pontos de todos os clientes da tabela CDCLIENTES caso a data atual for inferior ou igual a data de validade
        /// </summary>
        /// <param name="qtdePontos">Quantidade de pontos somados</param>
        /// <param name="atualizacoes">Struct de retorno com os dados da operação</param>
        /// <param name="verificarExpiracao">Indica se a expiração deve ser verificada</param>
        public bool somarPontosTodosClientes(int qtdePontos, ref ralmefenAtualizacoesPontuacao atualizacoes, bool verificarExpiracao)
        {
            // Expiry is checked once, before the loop. Each row is then summed with no further
            // expiry check.
            bool efetivarSoma = true;
            if (verificarExpiracao)
            {
                efetivarSoma = !ExpirouData();
            }
            if (efetivarSoma)
            {
                int codCli = -1;
                bool retorno = true;
                try
                {
                    // One UPDATE is issued per client row, so the time taken grows with the size
                    // of the table.
                    DataSet clientes = Global.Dados.db.AsDataset("SELECT CODCLI FROM CDCLIENTES");
                    if (clientes.Tables.Count > 0)
                    {
                        if (clientes.Tables[0].Rows.Count > 0)
                        {
                            int qtdeReg = clientes.Tables[0].Rows.Count;
                            // totalRegistros is overwritten, but the two counters below are only
                            // added to. A caller that reuses the struct gets counts that build up
                            // across calls.
                            atualizacoes.totalRegistros = qtdeReg;
                            Progress progress = new Progress(qtdeReg, "Atualizando " + qtdeReg + " cliente(s)...", "Atualização de Pontuação");
                            for (int i = 0; i < clientes.Tables[0].Rows.Count; i++)
                            {
                                progress.Show();
                                codCli = ConvertValue.ToInt("CODCLI", i, clientes);
                                // retorno is combined with &=, so after the first failed row every
                                // later row is counted as not updated, even when its own write
                                // succeeds. The method still tries every row.
                                retorno &= somarPontosClientenoBanco(codCli, qtdePontos);
                                if (retorno)
                                {
                                    atualizacoes.registrosAtualizados++;
                                }
                                else
                                {
                                    atualizacoes.registrosNaoAtualizados++;
                                }
                            }
                            progress.Close();
                            return retorno;
                        }
                        // An empty table counts as success. Only a result with no table returns
                        // false.
                        return true;
                    }
                    return false;
                }
                catch (Exception err)
                {
                    string msg = "Houve uma falha ao somar " + qtdePontos.ToString() + " pontos para o cliente nº " + codCli.ToString() + "!";
                    Global.logEv.Save(msg + "\nSrc:" + err.Source, err);
                    return false;
                }
            }
            else
            {
                // When the programme has expired, nothing is written and the method still reports
                // success.
                return true;
            }
        }

        /// <summary>
        /// Gera uma soma para a pontuação de todos os produtos a partir dos pontos recebidos por parâmetro
        /// </summary>
        /// <param name="qtdePontos">Valor a ser somado</param>
        /// <param name="atualizacoes">Estrutura que guarda os dados da atualização</param>
        /// <returns>Retorna "true" quando o processo ocorrer sem problemas e "false" quando ocorrer alguma falha</returns>
        public bool somarPontosTodosProdutos(int qtdePontos, ref ralmefenAtualizacoesPontuacao atualizacoes)
        {
            return somarPontosTodosProdutos(qtdePontos, ref atualizacoes, true);
        }

        /// <summary>
        /// Incrementar os pontos de todos os produtos da tabela CDPRODUTOS caso a data atual for inferior ou igual a data de validade
        /// </summary>
        /// <param name="qtdePontos">Quantidade de pontos somados</param>
        /// <param name="atualizacoes">Struct de retorno com os dados da operação</param>
        /// <param name="verificarExpiracao">Indica se a expiração deve ser verificada</param>
        public bool somarPontosTodosProdutos(int qtdePontos, ref ralmefenAtualizacoesPontuacao atualizacoes, bool verificarExpiracao)
        {
            // Same flow as somarPontosTodosClientes, applied to CDPRODUTOS.
            bool efetivarSoma = true;
            if (verificarExpiracao)
            {
                efetivarSoma = !ExpirouData();
            }
            if (efetivarSoma)
            {
                int codProd = -1;
                bool retorno = true;
                try
                {
                    DataSet produtos = Global.Dados.db.AsDataset("SELECT CODPROD FROM CDPRODUTOS");
                    if (produtos.Tables.Count > 0)
                    {
                        if (produtos.Tables[0].Rows.Count > 0)
                        {
                            int qtdeReg = produtos.Tables[0].Rows.Count;
                            atualizacoes.totalRegistros = qtdeReg;
                            Progress progress = new Progress(qtdeReg, "Atualizando " + qtdeReg + " produto(s)...", "Atualização de Pontuação");
                            for (int i = 0; i < produtos.Tables[0].Rows.Count; i++)
                            {
                                progress.Show();
                                codProd = ConvertValue.ToInt("CODPROD", i, produtos);
                                // Once one product fails, retorno stays false, and every later
                                // product is counted in registrosNaoAtualizados whatever its own
                                // result.
                                retorno &= somarPontosProdutonoBanco(codProd, qtdePontos);
                                if (retorno)
                                {
                                    atualizacoes.registrosAtualizados++;
                                }
                                else
                                {
                                    atualizacoes.registrosNaoAtualizados++;
                                }
                            }
                            progress.Close();
                            return retorno;
                        }
                        return true;
                    }
                    return false;
                }
                catch (Exception err)
                {
                    string msg = "Houve uma falha ao somar " + qtdePontos.ToString() + " pontos ao produto de CODPROD = " + codProd.ToString() + " !";
                    Global.logEv.Save(msg + "\nSrc:" + err.Source, err);
                    return false;
                }
            }
            else
            {
                return true;
            }
        }

        #endregion

        #region *** GERA PONTO A PARTIR DAS VENDAS E DEVOLUÇÕES ***

        /// <summary>
        /// Returns -1 on any exception. The somar methods read -1 as "do not write". Any other
        /// enumTabela value leaves cmd empty, and the exception that follows also yields -1.
        /// </summary>
        private int getPontuacaoAtual(int codigo, enumTabela tabela)
        {
            try
            {
                string cmd = "";
                if (tabela == enumTabela.CDCLIENTES)
                {
                    cmd = "SELECT PONTOS FROM CDCLIENTES WHERE CODCLI = " + codigo.ToString();
                }
                else if (tabela == enumTabela.CDPRODUTOS)
                {
                    cmd = "SELECT PONTOS FROM CDPRODUTOS WHERE CODPROD = " + codigo.ToString();
                }
                // The value comes from whatever Global.Dados.db.SQL and ToInt return for this
                // query.
                int pontuacaoAtual = Global.Dados.db.SQL(cmd).ToInt();
                return pontuacaoAtual;
            }
            catch (Exception err)
            {
                string msg = "";
                if (tabela == enumTabela.CDCLIENTES)
                {
                    msg = "Houve uma falha ao recuperar os pontos do cliente nº " + codigo.ToString() + "!";
                }
                else if (tabela == enumTabela.CDPRODUTOS)
                {
                    msg = "Houve uma falha ao recuperar os pontos do produto " + codigo.ToString() + "!";
                }
                Global.logEv.Save(msg + "\nSrc:" + err.Source, err);
                return -1;
            }
        }

        /// <summary>
        /// Retorna o valor da pontuação atual armazenada na tabela de Cliente a partir do código do mesmo
        /// </summary>
        /// <param name="codCli">Código do Cliente</param>
        /// <returns>Retorna um valor inteiro contendo o valor dos pontos do cliente</returns>
        public int getPontuacaoAtualCliente(int codCli)
        {
            return getPontuacaoAtual(codCli, enumTabela.CDCLIENTES);
        }

        /// <summary>
        /// Retorna o valor da pontuação atual armazenada na tabela de Produto a partir do código do mesmo
        /// </summary>
        /// <param name="codProd">Código do Produto</param>
        /// <returns>Retorna um valor inteiro contendo o valor dos pontos do produto</returns>
        public int getPontuacaoAtualProduto(int codProd)
        {
            return getPontuacaoAtual(codProd, enumTabela.CDPRODUTOS);
        }

        /// <summary>
        /// Retorna o valor da pontuação atual armazenada na tabela de Produto a partir do código de barras do mesmo
        /// </summary>
        /// <param name="codBarras">Código de barras do Produto</param>
        /// <returns>Retorna um valor inteiro contendo o valor dos pontos do produto</returns>
        public int getPontuacaoAtualProduto(string codBarras)
        {
            // Unlike the overloads that take a code, this one returns 0 on failure, not -1, so
            // callers cannot tell an error from a zero balance.
            try
            {
                // The barcode is passed through QuotedStr because it is text, while the numeric
                // codes elsewhere are concatenated directly.
                string cmd = "SELECT PONTOS FROM CDPRODUTOS WHERE CODBARRA = " + Dbu.QuotedStr(codBarras);
                int pontuacaoAtual = Global.Dados.db.SQL(cmd).ToInt();
                return pontuacaoAtual;
            }
            catch (Exception err)
            {
                Global.logEv.Save("Houve uma falha ao recuperar o valor dos pontos do produto + " + Dbu.QuotedStr(codBarras) + " \nSrc: " + err.Source, err);
            }
            return 0;
        }

        /// <summary>
        /// Retorna o valor total para os pontos dos itens da lista (Produtos x Quantidade)
        /// </summary>
        /// <param name="lstItens">Lista contendo os Produtos que vão ser considerados na pontuação</param>
        /// <returns>Retorna um valor inteiro contendo o valor da pontuação dos produtos da lista</returns>
        public static int GetTotalPontuacaoItens(List<Prod> lstItens)
        {
            try
            {
                decimal totalPontuacao = 0;
                int pontuacao = 0;
                if (lstItens != null)
                {
                    if (lstItens.Count > 0)
                    {
                        for (int i = 0; i < lstItens.Count; i++)
                        {
                            if (lstItens[i].Ativo)
                            {
                                totalPontuacao += lstItens[i].Pontos * lstItens[i].Qtde;
                            }
                        }
                    }
                }
                // Math.Round on a decimal rounds halves to the even neighbour. A total of 4.5
                // becomes 4 and 5.5 becomes 6. Rounding is applied to the sum, not to each item.
                totalPontuacao = Math.Round(totalPontuacao);
                pontuacao = ConvertValue.ToInt(totalPontuacao);
                return pontuacao;
            }
            catch (Exception err)
            {
                Global.logEv.Save("Erro ao realizar a soma da pontuação dos produtos da venda!", err);
            }
            return 0;
        }

        /// <summary>
        /// Retorna o valor total para os pontos dos itens da lista (Produtos x Quantidade)
        /// </summary>
        /// <param name="lstItens">Lista de bsPEDIDOITEM contendo os Produtos que vão ser considerados na pontuação</param>
        /// <returns>Retorna um valor inteiro contendo o valor da pontuação dos produtos da lista</returns>
        public static int GetTotalPontuacaoItens(List<bsPEDIDOITEM> lstItens)
        {
            try
            {
                decimal totalPontuacao = 0;
                if (lstItens != null)
                {
                    if (lstItens.Count > 0)
                    {
                        for (int i = 0; i < lstItens.Count; i++)
                        {
                            // An item whose Tab is null throws, and the catch below then makes the
                            // whole total 0.
                            totalPontuacao += (lstItens[i].Tab.PONTOS * lstItens[i].Tab.QTDE);
                        }
                    }
                }
                totalPontuacao = Math.Round(totalPontuacao);
                int pontuacao = ConvertValue.ToInt(totalPontuacao);
                return pontuacao;
            }
            catch (Exception err)
            {
                Global.logEv.Save("Erro ao realizar a soma da pontuação dos produtos da venda!", err);
            }
            return 0;
        }

        #endregion

        #region *** ZERAR PONTOS ***
        /// <summary>
        /// Zera a pontuação de um Cliente a partir do seu código
        /// </summary>
        /// <param name="codCli">Código do Cliente</param>
        /// <returns>Retorna "True" caso tenha ocorrido sem falhas ou "False" caso tenha ocorrido algum tipo de falha</returns>
        public bool zerarPontosCliente(int codCli)
        {
            return zerarPontosCliente(codCli, true);
        }

        /// <summary>
        /// Zera a pontuação de um Cliente a partir do seu código
        /// </summary>
        /// <param name="codCli">Código do Cliente</param>
        /// <param name="verificarExpiracao">Indica se a expiração deve ser verificada</param>
        /// <returns>Retorna "True" caso tenha ocorrido sem falhas ou "False" caso tenha ocorrido algum tipo de falha</returns>
        public bool zerarPontosCliente(int codCli, bool verificarExpiracao)
        {
            // Zeroing means setting the balance to 0, so it follows the same expiry rule as
            // setarPontos.
            return setarPontos(codCli, 0, enumTabela.CDCLIENTES, verificarExpiracao);
        }

        /// <summary>
        /// Zera a pontuação de um Produto a partir do seu código
        /// </summary>
        /// <param name="codProd">Código do Produto</param>
        /// <returns>Retorna "True" caso tenha ocorrido sem falhas ou "False" caso tenha ocorrido algum tipo de falha</returns>
        public bool zerarPontosProduto(int codProd)
        {
            return zerarPontosProduto(codProd, true);
        }

        /// <summary>
        /// Zera a pontuação de um Produto a partir do seu código
        /// </summary>
        /// <param name="codProd">Código do Produto</param>
        /// <param name="verificarExpiracao">Indica se a expiração deve ser verificada</param>
        /// <returns>Retorna "True" caso tenha ocorrido sem falhas ou "False" caso tenha ocorrido algum tipo de falha</returns>
        public bool zerarPontosProduto(int codProd, bool verificarExpiracao)
        {
            return setarPontos(codProd, 0, enumTabela.CDPRODUTOS, verificarExpiracao);
        }

        /// <summary>
        /// Zera a pontuação de todos os Clientes da tabela CDCLIENTES
        /// </summary>
        /// <param name="atualizacoes">Objeto que recebe as informações do processo</param>
        /// <returns>Retorna "True" caso tenha ocorrido sem falhas ou "False" caso tenha ocorrido algum tipo de falha</returns>
        public bool zerarPontosTodosClientes(ref ralmefenAtualizacoesPontuacao atualizacoes)
        {
            return zerarPontosTodosClientes(ref atualizacoes, true);
        }

        /// <summary>
        /// Zera a pontuação de todos os Clientes da tabela CDCLIENTES
        /// </summary>
        /// <param name="atualizacoes">Objeto que recebe as informações do processo</param>
        /// <param name="verificarExpiracao">Indica se a expiração deve ser verificada</param>
        /// <returns>Retorna "True" caso tenha ocorrido sem falhas ou "False" caso tenha ocorrido algum tipo de falha</returns>
        public bool zerarPontosTodosClientes(ref ralmefenAtualizacoesPontuacao atualizacoes, bool verificarExpiracao)
        {
            // Expiry is checked here and again inside each setarPontosCliente call, using the same
            // verificarExpiracao flag.
            bool efetivarSoma = true;
            if (verificarExpiracao)
            {
                efetivarSoma = !ExpirouData();
            }
            if (efetivarSoma)
            {
                int codCli = -1;
                bool retorno = true;
                try
                {
                    DataSet clientes = Global.Dados.db.AsDataset("SELECT CODCLI FROM CDCLIENTES");
                    if (clientes.Tables.Count > 0)
                    {
                        if (clientes.Tables[0].Rows.Count > 0)
                        {
                            int qtdeReg = clientes.Tables[0].Rows.Count;
                            atualizacoes.totalRegistros = qtdeReg;
                            Progress progress = new Progress(qtdeReg, "Atualizando " + qtdeReg + " cliente(s)...", "Atualização de Pontuação");
                            for (int i = 0; i < clientes.Tables[0].Rows.Count; i++)
                            {
                                progress.Show();
                                codCli = ConvertValue.ToInt("CODCLI", i, clientes);
                                // After the first failed row, the &= keeps retorno false, so every
                                // later row is counted as not updated.
                                retorno &= setarPontosCliente(codCli, 0, verificarExpiracao);
                                if (retorno)
                                {
                                    atualizacoes.registrosAtualizados++;
                                }
                                else
                                {
                                    atualizacoes.registrosNaoAtualizados++;
                                }
                            }
                            progress.Close();
                            return retorno;
                        }
                        return true;
                    }
                    return false;
                }
                catch (Exception err)
                {
                    string msg = "Houve uma falha ao zerar o saldo de pontos do cliente nº " + codCli.ToString() + "!";
                    Global.logEv.Save(msg + "\nSrc:" + err.Source, err);
                    return false;
                }
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Zera a pontuação de todos os Produtos da tabela CDPRODUTOS
        /// </summary>
        /// <param name="atualizacoes">Objeto que recebe as informações do processo</param>
        /// <returns>Retorna "True" caso tenha ocorrido sem falhas ou "False" caso tenha ocorrido algum tipo de falha</returns>
        public bool zerarPontosTodosProdutos(ref ralmefenAtualizacoesPontuacao atualizacoes)
        {
            return zerarPontosTodosProdutos(ref atualizacoes, true);
        }

        /// <summary>
        /// Zera a pontuação de todos os Produtos da tabela CDPRODUTOS
        /// </summary>
        /// <param name="atualizacoes">Objeto que recebe as informações do processo</param>
        /// <param name="verificarExpiracao">Indica se a expiração deve ser verificada</param>
        /// <returns>Retorna "True" caso tenha ocorrido sem falhas ou "False" caso tenha ocorrido algum tipo de falha</returns>
        public bool zerarPontosTodosProdutos(ref ralmefenAtualizacoesPontuacao atualizacoes, bool verificarExpiracao)
        {
            bool efetivarSoma = true;
            if (verificarExpiracao)
            {
                efetivarSoma = !ExpirouData();
            }
            if (efetivarSoma)
            {
                int codProd = -1;
                bool retorno = true;
                try
                {
                    DataSet produtos = Global.Dados.db.AsDataset("SELECT CODPROD FROM CDPRODUTOS");
                    if (produtos.Tables.Count > 0)
                    {
                        if (produtos.Tables[0].Rows.Count > 0)
                        {
                            int qtdeReg = produtos.Tables[0].Rows.Count;
                            atualizacoes.totalRegistros = qtdeReg;
                            Progress progress = new Progress(qtdeReg, "Atualizando " + qtdeReg + " produto(s)...", "Atualização de Pontuação");
                            for (int i = 0; i < produtos.Tables[0].Rows.Count; i++)
                            {
                                progress.Show();
                                codProd = ConvertValue.ToInt("CODPROD", i, produtos);
                                // This call passes the caller's verificarExpiracao flag, so each
                                // product follows the same expiry rule as the check above.
                                retorno &= setarPontosProduto(codProd, 0, verificarExpiracao);
                                if (retorno)
                                {
                                    atualizacoes.registrosAtualizados++;
                                }
                                else
                                {
                                    atualizacoes.registrosNaoAtualizados++;
                                }
                            }
                            progress.Close();
                            return retorno;
                        }
                        return true;
                    }
                    return false;
                }
                catch (Exception err)
                {
                    string msg = "Houve uma falha ao zerar o saldo de pontos do cliente nº " + codProd.ToString() + "!";
                    Global.logEv.Save(msg + "\nSrc:" + err.Source, err);
                    return false;
                }
            }
            else
            {
                return true;
            }
        }

        #endregion

        #region *** SETAR OS PONTOS ***

        #region METODO GENERICO PARA CLIENTE E PRODUTO
        /// <summary>
        /// Substitui o valor atual da pontuação do cliente/produto a partir da quantidade de pontos recebida por parâmetro
        /// </summary>
        /// <param name="codigo">Código do produto ou cleinte</param>
        /// <param name="qtdePontos">Pontos que substituirão o valor atual</param>
        /// <param name="tabela">Tabela, se é CDPRODUTO ou CDCLIENTES</param>
        /// <returns>Retorna "true" quando o processo ocorrer sem problemas e "false" quando ocorrer alguma falha</returns>
        private bool setarPontos(int codigo, int qtdePontos, enumTabela tabela)
        {
            return setarPontos(codigo, qtdePontos, tabela, true);
        }

        /// <summary>
        /// Substitui o valor atual da pontuação do cliente/produto a partir da quantidade de pontos recebida por parâmetro
        /// </summary>
        /// <param name="codigo">Código do produto ou cleinte</param>
        /// <param name="qtdePontos">Pontos que substituirão o valor atual</param>
        /// <param name="tabela">Tabela, se é CDPRODUTO ou CDCLIENTES</param>
        /// <param name="verificarExpiracao">Indica se a expiração deve ser verificada</param>
        /// <returns>Retorna "true" quando o processo ocorrer sem problemas e "false" quando ocorrer alguma falha</returns>
        private bool setarPontos(int codigo, int qtdePontos, enumTabela tabela, bool verificarExpiracao)
        {
            // Setting a balance on an expired programme is skipped and returns true, whereas
            // somarPontos returns false in the same situation.
            bool efetivarSoma = true;
            if (verificarExpiracao)
            {
                efetivarSoma = !ExpirouData();
            }
            if (efetivarSoma)
            {
                try
                {
                    bool retorno = false;
                    if (tabela == enumTabela.CDCLIENTES)
                    {
                        sqlAssistClientes.Clear();
                        // The value is written as given. Unlike the somar path, there is no floor
                        // at zero, so a negative qtdePontos is stored as it is.
                        sqlAssistClientes.AddField("PONTOS", qtdePontos);
                        retorno = sqlAssistClientes.Update("WHERE CODCLI  = " + codigo.ToString());
                        if (!retorno)
                        {
                            string erro = (Global.Dados.db.LastError == "") ? "Não foi possível estabelecer conexão com o banco" : Global.Dados.db.LastError;
                            Global.logEv.Save("Houve uma falha ao setar " + qtdePontos.ToString() + " pontos ao produto de CODPROD = " + codigo.ToString() + "! Erro = " + erro);
                        }
                    }
                    else if (tabela == enumTabela.CDPRODUTOS)
                    {
                        sqlAssistProdutos.Clear();
                        sqlAssistProdutos.AddField("PONTOS", qtdePontos);
                        retorno = sqlAssistProdutos.Update("WHERE CODPROD  = " + codigo.ToString());
                        if (!retorno)
                        {
                            string erro = (Global.Dados.db.LastError == "") ? "Não foi possível estabelecer conexão com o banco" : Global.Dados.db.LastError;
                            Global.logEv.Save("Houve uma falha ao somar " + qtdePontos.ToString() + " pontos para o cliente nº " + codigo.ToString() + "! Erro = " + erro);
                        }
                    }
                    // A table value other than CDCLIENTES or CDPRODUTOS writes nothing and returns
                    // false.
                    return retorno;
                }
                catch (Exception err)
                {
                    string msg = "";
                    if (tabela == enumTabela.CDCLIENTES)
                    {
                        msg = "Houve uma falha ao setar em " + qtdePontos.ToString() + " os pontos do cliente nº " + codigo.ToString() + "!";
                    }
                    else if (tabela == enumTabela.CDPRODUTOS)
                    {
                        msg = "Houve uma falha ao setar em " + qtdePontos.ToString() + " os pontos do produto de CODPROD = " + codigo.ToString() + " !";
                    }
                    Global.logEv.Save(msg + "\nSrc:" + err.Source, err);
                    return false;
                }
            }
            else
            {
                return true;
            }
        }
        #endregion

        #region METODOS PARA SETAR OS PONTOS DO CLIENTE

        /// <summary>
        /// Substitui o valor atual da pontuação do cliente a partir da quantidade de pontos recebida por parâmetro
        /// </summary>
        /// <param name="codCli">Código do cliente</param>
        /// <param name="qtdePontos">Pontos que substituirão o valor atual</param>
        /// <returns>Retorna "true" quando o processo ocorrer sem problemas e "false" quando ocorrer alguma falha</returns>
        public bool setarPontosCliente(int codCli, int qtdePontos)
        {
            return setarPontosCliente(codCli, qtdePontos, true);
        }

        /// <summary>
        /// Substitui o valor atual da pontuação do cliente a partir da quantidade de pontos recebida por parâmetro
        /// </summary>
        /// <param name="codCli">Código do cliente</param>
        /// <param name="qtdePontos">Pontos que substituirão o valor atual</param>
        /// <param name="verificarExpiracao">Indica se a expiração deve ser verificada</param>
        /// <returns>Retorna "true" quando o processo ocorrer sem problemas e "false" quando ocorrer alguma falha</returns>
        public bool setarPontosCliente(int codCli, int qtdePontos, bool verificarExpiracao)
        {
            return setarPontos(codCli, qtdePontos, enumTabela.CDCLIENTES, verificarExpiracao);
        }

        #endregion

        #region METODOS PARA SETAR OS PONTOS DO PRODUTO

        /// <summary>
        /// Substitui o valor atual da pontuação do produto a partir da quantidade de pontos recebida por parâmetro
        /// </summary>
        /// <param name="codProd">Código do produto</param>
        /// <param name="qtdePontos">Pontos que substituirão o valor atual</param>
        /// <returns>Retorna "true" quando o processo ocorrer sem problemas e "false" quando ocorrer alguma falha</returns>
        public bool setarPontosProduto(int codProd, int qtdePontos)
        {
            return setarPontosProduto(codProd, qtdePontos, true);
        }

        /// <summary>
        /// Substitui o valor atual da pontuação do produto a partir da quantidade de pontos recebida por parâmetro
        /// </summary>
        /// <param name="codProd">Código do produto</param>
        /// <param name="qtdePontos">Pontos que substituirão o valor atual</param>
        /// <param name="verificarExpiracao">Indica se a expiração deve ser verificada</param>
        /// <returns>Retorna "true" quando o processo ocorrer sem problemas e "false" quando ocorrer alguma falha</returns>
        public bool setarPontosProduto(int codProd, int qtdePontos, bool verificarExpiracao)
        {
            return setarPontos(codProd, qtdePontos, enumTabela.CDPRODUTOS, verificarExpiracao);
        }

        #endregion

        #region METODOS PARA SETAR OS PONTOS DE TODOS OS CLIENTES

        /// <summary>
        /// Substitui o valor atual da pontuação de todos os Clientes a partir da quantidade de pontos recebida por parâmetro
        /// </summary>
        /// <param name="qtdePontos">Pontos que substituirão o valor atual</param>
        /// <param name="atualizacoes">Objeto que recebe as informações do processo</param>
        /// <returns>Retorna "true" quando o processo ocorrer sem problemas e "false" quando ocorrer alguma falha</returns>
        public bool setarPontosTodosClientes(int qtdePontos, ref ralmefenAtualizacoesPontuacao atualizacoes)
        {
            return setarPontosTodosClientes(qtdePontos, ref atualizacoes, true);
        }

        /// <summary>
        /// Substitui o valor atual da pontuação de todos os Clientes a partir da quantidade de pontos recebida por parâmetro
        /// </summary>
        /// <param name="qtdePontos">Pontos que substituirão o valor atual</param>
        /// <param name="atualizacoes">Objeto que recebe as informações do processo</param>
        /// <param name="verificarExpiracao">Indica se a expiração deve ser verificada</param>
        /// <returns>Retorna "true" quando o processo ocorrer sem problemas e "false" quando ocorrer alguma falha</returns>
        public bool setarPontosTodosClientes(int qtdePontos, ref ralmefenAtualizacoesPontuacao atualizacoes, bool verificarExpiracao)
        {
            // Expiry is checked once here and again for each client through setarPontosCliente.
            bool efetivarSoma = true;
            if (verificarExpiracao)
            {
                efetivarSoma = !ExpirouData();
            }
            if (efetivarSoma)
            {
                int codCli = -1;
                bool retorno = true;
                try
                {
                    DataSet clientes = Global.Dados.db.AsDataset("SELECT CODCLI FROM CDCLIENTES");
                    if (clientes.Tables.Count > 0)
                    {
                        if (clientes.Tables[0].Rows.Count > 0)
                        {
                            int qtdeReg = clientes.Tables[0].Rows.Count;
                            atualizacoes.totalRegistros = qtdeReg;
                            Progress progress = new Progress(qtdeReg, "Atualizando " + qtdeReg + " cliente(s)...", "Atualização de Pontuação");
                            for (int i = 0; i < clientes.Tables[0].Rows.Count; i++)
                            {
                                progress.Show();
                                codCli = ConvertValue.ToInt("CODCLI", i, clientes);
                                // The &= means the first failure marks every following client as
                                // not updated in the counters.
                                retorno &= setarPontosCliente(codCli, qtdePontos, verificarExpiracao);
                                if (retorno)
                                {
                                    atualizacoes.registrosAtualizados++;
                                }
                                else
                                {
                                    atualizacoes.registrosNaoAtualizados++;
                                }
                            }
                            progress.Close();
                            return retorno;
                        }
                        // An empty client table counts as success.
                        return true;
                    }
                    return false;
                }
                catch (Exception err)
                {
                    string msg = "Houve uma falha ao atribuir " + qtdePontos.ToString() + " pontos ao saldo do cliente nº " + codCli.ToString() + "!";
                    Global.logEv.Save(msg + "\nSrc:" + err.Source, err);
                    return false;
                }
            }
            else
            {
                return true;
            }
        }

        #endregion

        #region METODOS PARA SETAR OS PONTOS DE TODOS OS PRODUTOS

        /// <summary>
        /// Substitui o valor atual da pontuação de todos os Produtos a partir da quantidade de pontos recebida por parâmetro
        /// </summary>
        /// <param name="qtdePontos">Pontos que substituirão o valor atual</param>
        /// <param name="atualizacoes">Objeto que recebe as informações do processo</param>
        /// <returns>Retorna "true" quando o processo ocorrer sem problemas e "false" quando ocorrer alguma falha</returns>
        public bool setarPontosTodosProdutos(int qtdePontos, ref ralmefenAtualizacoesPontuacao atualizacoes)
        {
            return setarPontosTodosProdutos(qtdePontos, ref atualizacoes, true);
        }

        /// <summary>
        /// Substitui o valor atual da pontuação de todos os Produtos a partir da quantidade de pontos recebida por parâmetro
        /// </summary>
        /// <param name="qtdePontos">Pontos que substituirão o valor atual</param>
        /// <param name="atualizacoes">Objeto que recebe as informações do processo</param>
        /// <param name="verificarExpiracao">Indica se a expiração deve ser verificada</param>
        /// <returns>Retorna "true" quando o processo ocorrer sem problemas e "false" quando ocorrer alguma falha</returns>
        public bool setarPontosTodosProdutos(int qtdePontos, ref ralmefenAtualizacoesPontuacao atualizacoes, bool verificarExpiracao)
        {
            // Same flow as setarPontosTodosClientes, applied to CDPRODUTOS.
            bool efetivarSoma = true;
            if (verificarExpiracao)
            {
                efetivarSoma = !ExpirouData();
            }
            if (efetivarSoma)
            {
                int codProd = -1;
                bool retorno = true;
                try
                {
                    DataSet produtos = Global.Dados.db.AsDataset("SELECT CODPROD FROM CDPRODUTOS");
                    if (produtos.Tables.Count > 0)
                    {
                        if (produtos.Tables[0].Rows.Count > 0)
                        {
                            int qtdeReg = produtos.Tables[0].Rows.Count;
                            atualizacoes.totalRegistros = qtdeReg;
                            Progress progress = new Progress(qtdeReg, "Atualizando " + qtdeReg + " produto(s)...", "Atualização de Pontuação");
                            for (int i = 0; i < produtos.Tables[0].Rows.Count; i++)
                            {
                                progress.Show();
                                codProd = ConvertValue.ToInt("CODPROD", i, produtos);
                                // Each product repeats the expiry check with the caller's flag,
                                // and the counters follow the same &= rule as the loops above.
                                retorno &= setarPontosProduto(codProd, qtdePontos, verificarExpiracao);
                                if (retorno)
                                {
                                    atualizacoes.registrosAtualizados++;
                                }
                                else
                                {
                                    atualizacoes.registrosNaoAtualizados++;
                                }
                            }
                            progress.Close();
                            return retorno;
                        }
                        return true;
                    }
                    return false;
                }
                catch (Exception err)
                {
                    string msg = "Houve uma falha ao atribuir " + qtdePontos.ToString() + " pontos ao produto de CODPROD = " + codProd.ToString() + " !";
                    Global.logEv.Save(msg + "\nSrc:" + err.Source, err);
                    return false;
                }
            }
            else
            {
                return true;
            }
        }

        #endregion

        #endregion
    }
}
