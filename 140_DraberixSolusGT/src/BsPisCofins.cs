/*
 * Validates PIS or COFINS data on an MdPisCofins and computes the tax amount. It also loads the
 * reference records that data depends on: CSTs, revenue natures, credit natures, credit types and
 * rates. One class serves both taxes, with the EnmTributo argument picking table and column names
 * and message wording; any value other than Pis is worded as COFINS. Calcular expects the CST,
 * tribute, rate and nature objects to be already loaded by the Carrega methods, and the
 * revenue-nature loader itself calls CarregaCST to attach both taxes' CSTs. All methods report
 * problems in msgErro and return empty models, sending caught exceptions to the ExceptionHandler.
 */
using System;
using System.Data;
using System.Linq;
using Draberix.Framework.Core;
using Draberix.Framework.Data;
using Draberix.Framework.Handling;
using Draberix.Framework.IO;


namespace Draberix.Solus.GT
{
    /// <summary>
    /// Classe responsável por realizar os cálculos do Pis e Cofins.
    /// </summary>
    public class BsPisCofins
    {
        private DatabaseConnection db;
        /// <summary>
        /// Receives every exception caught by the public methods before the exception message is
        /// copied into msgErro.
        /// </summary>
        private ExceptionHandler trataErro;
        /// <summary>
        /// Rounding rule handed to every ToDecimal call in Calcular. It holds the default value of
        /// RoundingRule and is not changed in this class.
        /// </summary>
        private RoundingRule regraIAT = default(RoundingRule);

        public BsPisCofins(ExceptionHandler aTrataErro, DatabaseConnection aDb)
        {
            db = aDb;
            trataErro = aTrataErro;
        }

        /// <summary>
        /// Efetua o cálculo automático do Pis e Cofins, de acordo com a classe recebida como parâmetro.
        /// </summary>
        /// <param name="obj">Classe MdPisCofins preenchida para validação e cálculo.</param>
        /// <param name="tributo">Tipo do tributo.</param>
        /// <param name="msgErro">Mensagem de erro, caso exista.</param>
        /// <returns>Retorna a class MdPisCofins com as informações de Pis ou Cofins válidas e devidamente atualizadas.</returns>
        public MdPisCofins Calcular(MdPisCofins obj, EnmTributo tributo, out string msgErro)
        {
            msgErro = null;
            // Computed before the try so the catch block can use it too. In Calcular, tributo
            // affects only the message text, never the arithmetic or the branches.
            string msgTributo = (tributo == EnmTributo.Pis) ? "de PIS" : "de COFINS";
            
            try
            {
                // Results are written to this new instance, filled from obj through CopyInstance.
                // Validation failures return a separate blank MdPisCofins, never this one.
                MdPisCofins pisCofins = new MdPisCofins();
                obj.CopyInstance(pisCofins);

                // A CST with a code is mandatory for every operation type, because the later
                // branches read its Destaca, Tipo_Operacao and Codigo.
                if (pisCofins.CST == null || String.IsNullOrEmpty(pisCofins.CST.Codigo))
                {
                    msgErro = "CST " + msgTributo + " não pode ser nulo ou vazio!";
                    return new MdPisCofins();
                }

                // The CST's Destaca flag decides whether the tax is computed. A tribute and a rate
                // are required only when it is true.
                if (pisCofins.CST.Destaca)
                {
                    if (pisCofins.Tributo == null)
                    {
                        msgErro = "Tributo " + msgTributo + "  não pode ser nula ou vazia!";
                        return new MdPisCofins();
                    }

                    if (pisCofins.Tributo.Aliquota == null)
                    {
                        msgErro = "Alíquota " + msgTributo + " não pode ser nula ou vazia!";
                        return new MdPisCofins();
                    }

                    // Same arithmetic as the ISS calculation. The base is normalised to 2 places
                    // and the percentage to 3, then tax = base × percentage / 100 normalised to 2
                    // places. For a base of 200.00 at 1.650 the tax is 200 × 0.0165 = 3.30.
                    pisCofins.Tributo.VlrBase = pisCofins.Tributo.VlrBase.ToDecimal(2, regraIAT);
                    pisCofins.Tributo.Aliquota.PercAliquota = pisCofins.Tributo.Aliquota.PercAliquota.ToDecimal(3, regraIAT);

                    pisCofins.Tributo.VlrTributo = pisCofins.Tributo.VlrBase * (pisCofins.Tributo.Aliquota.PercAliquota / 100);
                    pisCofins.Tributo.VlrTributo = pisCofins.Tributo.VlrTributo.ToDecimal(2, regraIAT);
                }
                else
                {
                    // When Destaca is false, a null tribute is accepted. An existing tribute is
                    // kept, but its rate percentage, base and amount are all set to zero.
                    if (pisCofins.Tributo != null)
                    {
                        if (pisCofins.Tributo.Aliquota != null)
                        {
                            pisCofins.Tributo.Aliquota.PercAliquota = 0;
                        }
                        pisCofins.Tributo.VlrBase = 0;
                        pisCofins.Tributo.VlrTributo = 0;
                    }
                }

                // Tipo_Operacao decides which nature fields survive. "C" keeps the credit nature
                // and type and clears the revenue nature. "D" clears the credit fields and keeps
                // the revenue nature only for CSTs 4 to 9. Any other value clears the credit
                // fields and leaves the revenue nature exactly as copied from the input.
                if (pisCofins.CST.Tipo_Operacao == "C")
                {
                    // The revenue nature is discarded for every credit operation, whatever the
                    // input held.
                    pisCofins.NaturezaReceita = new MdNaturezaReceitaPisCofins();

                    // Both credit objects must be present with a code. As with the other checks,
                    // they are not looked up again here, so they must already come loaded.
                    if (pisCofins.NaturezaCredito == null || String.IsNullOrEmpty(pisCofins.NaturezaCredito.Codigo))
                    {
                        msgErro = "Natureza de Crédito " + msgTributo + " não pode ser nula ou vazia!";
                        return new MdPisCofins();
                    }

                    if (pisCofins.TipoCredito == null || String.IsNullOrEmpty(pisCofins.TipoCredito.Codigo))
                    {
                        msgErro = "Tipo de Crédito " + msgTributo + " não pode ser nula ou vazia!";
                        return new MdPisCofins();
                    }
                }
                else if (pisCofins.CST.Tipo_Operacao == "D")
                {
                    pisCofins.NaturezaCredito = new MdNaturezaCreditoPisCofins();
                    pisCofins.TipoCredito = new MdTipoCreditoPisCofins();

                    // The CST code is compared as a number. For example, "06" gives 6 and demands
                    // a revenue nature, while "01" gives 1 and clears it. The 4 to 9 range matches
                    // the one CarregaNaturezaReceita uses to decide whether a nature can be loaded
                    // at all.
                    int iCodCst = pisCofins.CST.Codigo.ToInt32();

                    if (iCodCst >= 4 && iCodCst <= 9)
                    {
                        if (pisCofins.NaturezaReceita == null || String.IsNullOrEmpty(pisCofins.NaturezaReceita.Codigo))
                        {
                            msgErro = "Natureza de Receita " + msgTributo + " não pode ser nula ou vazia para o Cst entre 4 e 9!";
                            return new MdPisCofins();
                        }
                    }
                    else
                    {
                        pisCofins.NaturezaReceita = new MdNaturezaReceitaPisCofins();
                    }
                }
                else
                {
                    // No nature is validated on this path.
                    pisCofins.NaturezaCredito = new MdNaturezaCreditoPisCofins();
                    pisCofins.TipoCredito = new MdTipoCreditoPisCofins();
                }

                return pisCofins;
            }
            catch (Exception ex)
            {
                trataErro.Handle(ex);
                msgErro = "Erro na validação " + msgTributo + ". " + ex.Message;
                return new MdPisCofins();
            }
        }

        #region CST Pis Cofins
        /// <summary>
        /// Carrega o CST do Pis/Cofins.
        /// </summary>
        /// <param name="codCST">Código do CST do Pis/Cofins.</param>
        /// <param name="tributo">Tipo do tributo.</param>
        /// <param name="msgErro">Mensagem de erro, caso exista.</param>
        /// <returns>Retorna a classe MdCstPisCofins preenchida.</returns>
        public MdCstPisCofins CarregaCST(string codCST, EnmTributo tributo, out string msgErro)
        {
            msgErro = null;
            string msgTributo = (tributo == EnmTributo.Pis) ? "de PIS" : "de COFINS";

            try
            {
                // Returned unfilled when the code is empty, when tributo is neither Pis nor
                // Cofins, or when no row matches. Only the empty-code case sets msgErro.
                MdCstPisCofins _cst = new MdCstPisCofins();

                if (!String.IsNullOrEmpty(codCST))
                {
                    string tabela = null;
                    string col_cod_cst = null;

                    // Selects the per-tax table and its code column. Any other EnmTributo value
                    // leaves both null, so the query is skipped.
                    switch (tributo)
                    {
                        case EnmTributo.Pis:
                            tabela = "fis_cst_pis";
                            col_cod_cst = "cod_cst_pis";
                            break;
                        case EnmTributo.Cofins:
                            tabela = "fis_cst_cofins";
                            col_cod_cst = "cod_cst_cofins";
                            break;
                    }

                    if (!String.IsNullOrEmpty(tabela) && !String.IsNullOrEmpty(col_cod_cst))
                    {
                        String sql = "select * from " + tabela + " where " + col_cod_cst + " = " + codCST.ToQuoted();
                        DataSet data = db.GetDataSet(sql);
                        if (data != null &&
                            data.Tables != null &&
                            data.Tables[0].Rows != null &&
                            data.Tables[0].Rows.Count > 0)
                        {
                            // The code is read back from the same column used in the filter.
                            _cst.Codigo = data.GetCell<string>(col_cod_cst);
                            _cst.Descricao = data.GetCell<string>("descricao");
                            // The Destaca column follows the tax too: destaca_pis for PIS,
                            // destaca_cofins for anything else.
                            _cst.Destaca = data.GetCell<bool>((tributo == EnmTributo.Pis) ? "destaca_pis" : "destaca_cofins");
                            _cst.DH_Alteracao = data.GetCell<DateTime>("datahora_alteracao");
                            _cst.DH_Insercao = data.GetCell<DateTime>("datahora_insercao");
                            _cst.Inativo = data.GetCell<bool>("inativo");
                            _cst.Substituicao_Tributaria = data.GetCell<bool>("substituicao_tributaria");
                            _cst.Tipo_Entrada_Saida = data.GetCell<string>("tipo_entrada_saida");
                            // This is the value Calcular branches on ("C", "D" or anything else),
                            // so it decides which nature fields a later calculation keeps.
                            _cst.Tipo_Operacao = data.GetCell<string>("tipo_operacao");
                        }
                    }
                }
                else
                {
                    msgErro = "Código do CST " + msgTributo + " não pode ser nulo ou vazio!";
                }
                return _cst;
            }
            catch (Exception ex)
            {
                trataErro.Handle(ex);
                msgErro = "Erro ao carregar o CST " + msgTributo + ". " + ex.Message;
                return new MdCstPisCofins();
            }
        }
        #endregion

        #region Natureza de Receita Pis/Cofins
        /// <summary>
        /// Carrega a Natureza de Receita de PIS ou COFINS.
        /// </summary>
        /// <param name="codCST">Código do CST do PIS ou COFINS.</param>
        /// <param name="codNatReceita">Código da Natureza da Receita.</param>
        /// <param name="tributo">Tipo do tributo.</param>
        /// <param name="msgErro">Mensagem de erro, caso exista.</param>
        /// <returns>Retorna a classe MdNaturezaReceitaPisCofins preenchida.</returns>
        public MdNaturezaReceitaPisCofins CarregaNaturezaReceita(string codCST, string codNatReceita, EnmTributo tributo, out string msgErro)
        {
            try
            {
                // Both calls write msgErro, and the delegate starts by resetting it to null. Any
                // message from loading the CST is therefore replaced, and only the delegate's
                // outcome reaches the caller.
                MdCstPisCofins CST = CarregaCST(codCST, tributo, out msgErro);
                return CarregaNaturezaReceita(CST, codNatReceita, tributo, out msgErro);
            }
            catch (Exception ex)
            {
                trataErro.Handle(ex);
                // This message names the tax through tributo.ToString() rather than the "de
                // PIS"/"de COFINS" wording the other methods use.
                msgErro = "Erro ao carregar a Natureza de Receita de " + tributo.ToString() + " através do código do CST. " + ex.Message;
                return new MdNaturezaReceitaPisCofins();
            }
        }

        /// <summary>
        /// Carrega a Natureza de Receita do Pis/Cofins.
        /// </summary>
        /// <param name="CST">CST do Pis ou Cofins.</param>
        /// <param name="codNatReceita">Código da Natureza da Receita.</param>
        /// <param name="tributo">Tipo do tributo.</param>
        /// <param name="msgErro">Mensagem de erro, caso exista.</param>
        /// <returns>Retorna a classe MdNaturezaReceitaPisCofins preenchida.</returns>
        public MdNaturezaReceitaPisCofins CarregaNaturezaReceita(MdCstPisCofins CST, string codNatReceita, EnmTributo tributo, out string msgErro)
        {
            string msgTributo = (tributo == EnmTributo.Pis) ? "de PIS" : "de COFINS";
            msgErro = null;

            try
            {
                // Returned empty, with no error message, when the CST code falls outside 4 to 9.
                // Revenue natures are looked up only for that range.
                MdNaturezaReceitaPisCofins natReceita = new MdNaturezaReceitaPisCofins();

                if (CST != null && !String.IsNullOrEmpty(CST.Codigo))
                {
                    int iCodCST = CST.Codigo.ToInt32();
                    // Example: CST "05" parses to 5 and continues to the lookup, while "50" parses
                    // to 50 and returns the empty nature without any message.
                    if (iCodCST >= 4 && iCodCST <= 9)
                    {
                        if (!String.IsNullOrEmpty(codNatReceita))
                        {
                            string where = null;

                            // The filter column follows the tax of the given CST, so the same
                            // nature code can match different rows for PIS and COFINS.
                            switch (tributo)
                            {
                                case EnmTributo.Pis:
                                    where = "cod_cst_pis = " + CST.Codigo.ToQuoted();
                                    break;
                                case EnmTributo.Cofins:
                                    where = "cod_cst_cofins = " + CST.Codigo.ToQuoted();
                                    break;
                            }

                            if (!String.IsNullOrEmpty(where))
                            {
                                // The row must match both the CST code and the nature code.
                                string sql = "select * from fis_natureza_receita_pis_cofins where " + where + " and cod_natureza_receita_pis_cofins = " + codNatReceita.ToQuoted();
                                DataSet data = db.GetDataSet(sql);
                                if (data != null &&
                                    data.Tables != null &&
                                    data.Tables[0].Rows != null &&
                                    data.Tables[0].Rows.Count > 0)
                                {
                                    natReceita.Codigo = data.GetCell<string>("cod_natureza_receita_pis_cofins");
                                    natReceita.Descricao = data.GetCell<string>("descricao");
                                    natReceita.DH_Alteracao = data.GetCell<DateTime>("datahora_alteracao");
                                    natReceita.DH_Insercao = data.GetCell<DateTime>("datahora_insercao");
                                    natReceita.Id = data.GetCell<int>("id_fis_natureza_receita_pis_cofins");
                                    natReceita.Inativo = data.GetCell<bool>("inativo");

                                    // The given CST is kept as it is, and the row names the CST of
                                    // the other tax, which is loaded here so the result carries
                                    // both. When that column is empty, the counterpart stays a
                                    // blank MdCstPisCofins.
                                    MdCstPisCofins CST_Pis = new MdCstPisCofins();
                                    MdCstPisCofins CST_Cofins = new MdCstPisCofins();
                                    string cod_cst_carregar = null;

                                    if (tributo == EnmTributo.Pis)
                                    {
                                        CST_Pis = CST;
                                        cod_cst_carregar = data.GetCell<string>("cod_cst_cofins");
                                        if (!String.IsNullOrEmpty(cod_cst_carregar))
                                        {
                                            CST_Cofins = CarregaCST(cod_cst_carregar, EnmTributo.Cofins, out msgErro);
                                        }

                                        // msgErro is still null before the counterpart load, so a
                                        // non-empty value here can only come from that CarregaCST
                                        // call. That error aborts with a blank nature rather than
                                        // one holding a single CST.
                                        if (!String.IsNullOrEmpty(msgErro))
                                        {
                                            return new MdNaturezaReceitaPisCofins();
                                        }
                                    }
                                    else if (tributo == EnmTributo.Cofins)
                                    {
                                        CST_Cofins = CST;
                                        cod_cst_carregar = data.GetCell<string>("cod_cst_pis");
                                        if (!String.IsNullOrEmpty(cod_cst_carregar))
                                        {
                                            CST_Pis = CarregaCST(cod_cst_carregar, EnmTributo.Pis, out msgErro);
                                        }

                                        if (!String.IsNullOrEmpty(msgErro))
                                        {
                                            return new MdNaturezaReceitaPisCofins();
                                        }
                                    }

                                    // Both CST properties are set only after a row matched. An
                                    // unmatched nature code returns the object with no CSTs and no
                                    // message.
                                    natReceita.CstPis = CST_Pis;
                                    natReceita.CstCofins = CST_Cofins;
                                }
                            }
                        }
                        else
                        {
                            msgErro = "Código da Natureza de Receita " + msgTributo + " não pode ser nulo ou vazio!";
                        }
                    }
                }
                else
                {
                    // Reached for a null CST or an empty code. A code outside 4 to 9 does not
                    // reach this branch and produces no message.
                    msgErro = "Código do CST " + msgTributo + " não pode ser nulo ou vazio!";
                }
                return natReceita;
            }
            catch (Exception ex)
            {
                trataErro.Handle(ex);
                msgErro = "Erro ao carregar a Natureza da Receita " + msgTributo + " . " + ex.Message;
                return new MdNaturezaReceitaPisCofins();
            }
        }
        #endregion

        #region Natureza de Crédito Pis/Cofins
        /// <summary>
        /// Carrega a Natureza de Crédito do Pis/Cofins.
        /// </summary>
        /// <param name="codNatCredito">Código da Natureza de Crédito.</param>
        /// <param name="tributo">Tipo do tributo.</param>
        /// <param name="msgErro">Mensagem de erro, caso exista.</param>
        /// <returns>Retorna a classe MdNaturezaCreditoPisCofins preenchida.</returns>
        public MdNaturezaCreditoPisCofins CarregaNaturezaCredito(string codNatCredito, EnmTributo tributo, out string msgErro)
        {
            // tributo only shapes the messages. Credit natures come from a single table shared by
            // both taxes.
            string msgTributo = (tributo == EnmTributo.Pis) ? "de PIS" : "de COFINS";
            msgErro = null;
            try
            {
                MdNaturezaCreditoPisCofins natCredito = new MdNaturezaCreditoPisCofins();

                // An empty code returns the blank object with an error message. A code with no
                // matching row returns it with msgErro null.
                if (!String.IsNullOrEmpty(codNatCredito))
                {
                    String sql = "select * from fis_natureza_credito_pis_cofins where cod_natureza_credito_pis_cofins = " + codNatCredito.ToQuoted();
                    DataSet data = db.GetDataSet(sql);
                    if (data != null &&
                        data.Tables != null &&
                        data.Tables[0].Rows != null &&
                        data.Tables[0].Rows.Count > 0)
                    {
                        // Only code, description, timestamps and the inactive flag are mapped; no
                        // id is read.
                        natCredito.Codigo = data.GetCell<string>("cod_natureza_credito_pis_cofins");
                        natCredito.Descricao = data.GetCell<string>("descricao");
                        natCredito.DH_Alteracao = data.GetCell<DateTime>("datahora_alteracao");
                        natCredito.DH_Insercao = data.GetCell<DateTime>("datahora_insercao");
                        natCredito.Inativo = data.GetCell<bool>("inativo");
                    }
                }
                else
                {
                    msgErro = "Código da Natureza de Crédito " + msgTributo + " não pode ser nulo ou vazio!";
                }

                return natCredito;
            }
            catch (Exception ex)
            {
                trataErro.Handle(ex);
                msgErro = "Erro ao carregar a Natureza de Crédito " + msgTributo + ". " + ex.Message;
                return new MdNaturezaCreditoPisCofins();
            }
        }
        #endregion

        #region Tipo de Credito Pis/Cofins
        /// <summary>
        /// Carregar o Tipo de Crédito do Pis/Cofins.
        /// </summary>
        /// <param name="codTipoCredito">Código do Tipo de Crédito.</param>
        /// <param name="tributo">Tipo do tributo.</param>
        /// <param name="msgErro">Mensagem de erro, caso exista.</param>
        /// <returns>Retorna a classe MdTipoCreditoPisCofins.</returns>
        public MdTipoCreditoPisCofins CarregaTipoCredito(string codTipoCredito, EnmTributo tributo, out string msgErro)
        {
            // As with credit natures, tributo only affects the messages, and one shared table
            // serves both taxes.
            string msgTributo = (tributo == EnmTributo.Pis) ? "de PIS" : "de COFINS";
            msgErro = null;

            try
            {
                MdTipoCreditoPisCofins tipoCredito = new MdTipoCreditoPisCofins();

                // An empty code yields an error message. A code with no matching row yields the
                // blank object and no message.
                if (!String.IsNullOrEmpty(codTipoCredito))
                {
                    String sql = "select * from fis_tipo_credito_pis_cofins where cod_tipo_credito_pis_cofins = " + codTipoCredito.ToQuoted();
                    DataSet data = db.GetDataSet(sql);
                    if (data != null &&
                        data.Tables != null &&
                        data.Tables[0].Rows != null &&
                        data.Tables[0].Rows.Count > 0)
                    {
                        tipoCredito.Codigo = data.GetCell<string>("cod_tipo_credito_pis_cofins");
                        tipoCredito.Descricao = data.GetCell<string>("descricao");
                        tipoCredito.DH_Alteracao = data.GetCell<DateTime>("datahora_alteracao");
                        tipoCredito.DH_Insercao = data.GetCell<DateTime>("datahora_insercao");
                        tipoCredito.Inativo = data.GetCell<bool>("inativo");
                    }
                }
                else
                {
                    msgErro = "Código do Tipo de Crédito " + msgTributo + " não pode ser nulo ou vazio!";
                }

                return tipoCredito;
            }
            catch (Exception ex)
            {
                trataErro.Handle(ex);
                msgErro = "Erro ao carregar o Tipo de Crédito " + msgTributo + ". " + ex.Message;
                return new MdTipoCreditoPisCofins();
            }
        }
        #endregion

        #region Aliquota Pis/Cofins
        /// <summary>
        /// Carrega as informações de Aliquota de PIS ou COFINS.
        /// </summary>
        /// <param name="idAliquota">Id no fis_aliquota_pis ou no fis_aliquota_cofins, dependendo do tributo.</param>
        /// <param name="tributo">Tipo do tributo.</param>
        /// <param name="msgErro">Mensagem de erro, caso exista.</param>
        /// <returns>Retorna a classe MdAliquota preenchida.</returns>
        public MdAliquota CarregaAliquotaPisCofins(int idAliquota, EnmTributo tributo, out string msgErro)
        {
            string msgTributo = (tributo == EnmTributo.Pis) ? "de PIS" : "de COFINS";
            msgErro = null;
            try
            {
                MdAliquota _aliquota = new MdAliquota();

                string tabela = null;
                string col_aliquota = null;
                string col_perc_aliquota = null;

                // Maps the tax to its table, id column and percentage column; for example, Cofins
                // gives fis_aliquota_cofins, id_aliquota_cofins and perc_aliquota_cofins. Other
                // EnmTributo values leave all three null, so no query runs and a blank MdAliquota
                // returns without a message.
                switch (tributo)
                {
                    case EnmTributo.Pis:
                        tabela = "fis_aliquota_pis";
                        col_aliquota = "id_aliquota_pis";
                        col_perc_aliquota = "perc_aliquota_pis";
                        break;
                    case EnmTributo.Cofins:
                        tabela = "fis_aliquota_cofins";
                        col_aliquota = "id_aliquota_cofins";
                        col_perc_aliquota = "perc_aliquota_cofins";
                        break;
                }

                if (!String.IsNullOrEmpty(tabela) && !String.IsNullOrEmpty(col_aliquota) && !String.IsNullOrEmpty(col_perc_aliquota))
                {
                    // The id is not validated and a missing row is not reported, so callers see an
                    // empty MdAliquota with msgErro null.
                    String sql = "select * from " + tabela + " where " + col_aliquota + " = " + idAliquota;
                    DataSet data = db.GetDataSet(sql);
                    if (data != null &&
                      data.Tables != null &&
                      data.Tables[0].Rows != null &&
                      data.Tables[0].Rows.Count > 0)
                    {
                        // The id is read back from the filter column and the percentage from the
                        // tax-specific column. No partial totaliser code is mapped here, unlike
                        // the ISS rate.
                        _aliquota.Id = data.GetCell<int>(col_aliquota);
                        _aliquota.IdEmpresa = data.GetCell<int>("id_empresa");
                        _aliquota.Descricao = data.GetCell<string>("descricao");
                        _aliquota.DH_Alteracao = data.GetCell<DateTime>("datahora_alteracao");
                        _aliquota.DH_Insercao = data.GetCell<DateTime>("datahora_insercao");
                        _aliquota.Inativo = data.GetCell<bool>("inativo");
                        _aliquota.PercAliquota = data.GetCell<decimal>(col_perc_aliquota);
                    }
                }
                return _aliquota;
            }
            catch (Exception ex)
            {
                trataErro.Handle(ex);
                msgErro = "Erro ao carregar as informações de Alíquota " + msgTributo + ". " + ex.Message;
                return new MdAliquota();
            }
        }
        #endregion
        
    }
}
