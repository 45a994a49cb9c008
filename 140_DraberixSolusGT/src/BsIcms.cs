/*
 * Loads ICMS reference records (rates, taxation codes and origins) from the database into model
 * objects. Each load method first builds a model seeded with the lookup key, then queries only
 * when the instance was built with a connection, copying columns read with GetCell onto the model
 * when the first result table has at least one row. Errors are reported through the out message
 * rather than thrown. Invalid input sets the message and still returns the seeded model, while an
 * exception goes to the shared ExceptionHandler and yields a freshly constructed, unseeded model.
 */
using System;
using System.Data;
using System.Globalization;
using Draberix.Framework.Core;
using Draberix.Framework.Data;
using Draberix.Framework.Handling;

namespace Draberix.Solus.GT
{
    public class BsIcms
    {
        private DatabaseConnection db;

        private ExceptionHandler trataErro;

        private BsCfop bsCfop;

        /// <summary>
        /// Fixed in the constructor from whether a connection was passed; all three load methods
        /// check it, so without a connection they return only the model seeded from their
        /// arguments.
        /// </summary>
        private bool consultarDB;

        /// <summary>
        /// Regra de arredondamento para as operações da IAT.
        /// </summary>
        private RoundingRule regraIAT = default(RoundingRule);

        /// <summary>
        /// Construtor com possibilidade de informar a conexão com o Banco de Dados. Somente quando a conexão for informada
        /// será realizada a consulta no Banco de Dados para carregar as informações.
        /// </summary>
        /// <param name="aTrataErro">Ponteiro de tratamento de erro.</param>
        /// <param name="aDb">Conexão com o Banco de Dados.</param>
        public BsIcms(ExceptionHandler aTrataErro, DatabaseConnection aDb = null)
        {
            db = aDb;
            trataErro = aTrataErro;
            consultarDB = (db != null);
            // The CFOP helper gets the same handler and the same connection, which may be null.
            bsCfop = new BsCfop(trataErro, db);
        }

        /// <summary>
        /// The meaning of valor depends on tipoPesquisa: an integer id, a partial-totalizer code
        /// compared as quoted text, or a percentage. When no row matches, the model built from
        /// valor and tipoPesquisa is returned with msgErro still null, so callers cannot tell "not
        /// found" from "found" by the message alone.
        /// </summary>
        public MdAliquotaIcms CarregaAliquotaIcms(object valor, EnmPesquisaAliquota tipoPesquisa, out string msgErro)
        {
            msgErro = null;
            try
            {
                MdAliquotaIcms retorno = new MdAliquotaIcms(valor, tipoPesquisa);

                if (consultarDB)
                {
                    #region Comando de pesquisa
                    // campo is the filter column, preValor the label used in the validation
                    // message, and valorSql the literal placed in the query.
                    string campo = null;
                    string preValor = null;
                    string valorSql = null;
                    switch (tipoPesquisa)
                    {
                        case EnmPesquisaAliquota.Id:
                            campo = "id_aliquota_icms";
                            preValor = "Código";
                            // Parsing and reformatting under the invariant culture turns valor
                            // into a plain integer literal; a value that is not an integer throws
                            // here and ends in the catch block.
                            valorSql = int.Parse(valor.ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
                            break;

                        case EnmPesquisaAliquota.CodTotParcial:
                            campo = "cod_tot_parcial";
                            preValor = "Código do Totalizador Parcial";
                            valorSql = valor.ToString().ToQuoted();
                            break;

                        case EnmPesquisaAliquota.Aliquota:
                            campo = "perc_aliquota_icms";
                            preValor = "Percentual";
                            // Replacing the comma lets both "17,5" and "17.5" parse under the
                            // invariant culture, and formatting back with it keeps a dot separator
                            // in the query, so "17,5" becomes the literal 17.5.
                            valorSql = decimal.Parse(valor.ToString().Replace(",", "."), NumberStyles.Float, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
                            break;

                        default:
                            break;
                    }
                    #endregion

                    #region Logica de Consulta

                    if (valor != null)
                    {
                        // The column and literal chosen by the switch form the whole filter.
                        string sql = "select * from fis_aliquota_icms where " + campo + " = " + valorSql;

                        DataSet dr = db.GetDataSet(sql);

                        // A missing or empty first table leaves the model with only the values
                        // given to its constructor.
                        if (dr != null && dr.Tables != null && dr.Tables[0].Rows != null && dr.Tables[0].Rows.Count > 0)
                        {
                            retorno.Id = dr.GetCell<int>("id_aliquota_icms");
                            retorno.IdEmpresa = dr.GetCell<int>("id_empresa");
                            retorno.CodTotParcial = dr.GetCell<string>("cod_tot_parcial");
                            retorno.Descricao = dr.GetCell<string>("descricao");
                            retorno.DH_Alteracao = dr.GetCell<DateTime>("datahora_alteracao");
                            retorno.DH_Insercao = dr.GetCell<DateTime>("datahora_insercao");
                            retorno.Inativo = dr.GetCell<bool>("inativo");
                            retorno.PercAliquota = dr.GetCell<decimal>("perc_aliquota_icms");
                        }
                    }
                    else
                    {
                        // The label picked in the switch tells the caller which key was missing.
                        msgErro = preValor + " da Alíquota não pode ser nulo ou vazio!";
                    }

                    #endregion
                }

                return retorno;
            }
            catch (Exception ex)
            {
                trataErro.Handle(ex);
                msgErro = "Erro ao carregar as informações de Alíquota de ICMS. " + ex.Message;
                // On an exception the caller gets an empty model, not the seeded one, together
                // with the handler call and message.
                return new MdAliquotaIcms();
            }
        }

        /// <summary>
        /// An empty or null code is rejected before the connection is considered, so the message is
        /// set even for instances without a database.
        /// </summary>
        public MdTributacaoIcms CarregaTributacao(string codigo, out string msgErro)
        {
            msgErro = null;
            try
            {
                MdTributacaoIcms retorno = new MdTributacaoIcms(codigo);

                if (!string.IsNullOrEmpty(codigo))
                {
                    if (consultarDB)
                    {
                        string sql = "select * from fis_tributacao_icms where cod_tributacao = " + codigo.ToQuoted();

                        DataSet dr = db.GetDataSet(sql);

                        if (dr != null && dr.Tables != null && dr.Tables[0].Rows != null && dr.Tables[0].Rows.Count > 0)
                        {
                            // Codigo is taken from the argument rather than from a column, since
                            // the row was selected by that exact code.
                            retorno.Codigo = codigo;
                            retorno.Descricao = dr.GetCell<string>("descricao");
                            retorno.DestacaIcms = dr.GetCell<bool>("destaca_icms");
                            retorno.DestacaST = dr.GetCell<bool>("destaca_icms_st");
                            retorno.DH_Alteracao = dr.GetCell<DateTime>("datahora_alteracao");
                            retorno.DH_Insercao = dr.GetCell<DateTime>("datahora_insercao");
                            retorno.Inativo = dr.GetCell<bool>("inativo");
                            retorno.Obs = dr.GetCell<string>("obs");
                            retorno.PermiteCreditoIcms = dr.GetCell<bool>("permite_credito_icms");
                            retorno.PermiteDesoneracaoIcms = dr.GetCell<bool>("permite_desoneracao_icms");
                            retorno.ReducaoIcms = dr.GetCell<bool>("reducao_icms");
                            retorno.ReducaoST = dr.GetCell<bool>("reducao_icms_st");
                            retorno.SimplesNacional = dr.GetCell<bool>("simples_nacional");
                            retorno.SubstituicaoTributaria = dr.GetCell<bool>("substituicao_tributaria");
                        }
                    }
                }
                else
                {
                    msgErro = "Código da Tributação de ICMS não pode ser nulo ou vazio!";
                }

                return retorno;
            }
            catch (Exception ex)
            {
                trataErro.Handle(ex);
                msgErro = "Erro ao carregar a Tributação de ICMS " + codigo + ". " + ex.Message;
                return new MdTributacaoIcms();
            }
        }

        /// <summary>
        /// Takes no input validation path: an integer code is always acceptable, so msgErro is set
        /// only when an exception occurs.
        /// </summary>
        public MdOrigemIcms CarregaOrigem(int codigo, out string msgErro)
        {
            msgErro = null;
            try
            {
                MdOrigemIcms retorno = new MdOrigemIcms(codigo);

                if (consultarDB)
                {
                    // The integer is appended directly as a numeric literal.
                    string sql = "select * from fis_origem_icms where cod_origem_icms = " + codigo;

                    DataSet dr = db.GetDataSet(sql);

                    if (dr != null && dr.Tables != null && dr.Tables[0].Rows != null && dr.Tables[0].Rows.Count > 0)
                    {
                        retorno.Codigo = codigo;
                        retorno.Descricao = dr.GetCell<string>("descricao");
                        retorno.DH_Alteracao = dr.GetCell<DateTime>("datahora_alteracao");
                        retorno.DH_Insercao = dr.GetCell<DateTime>("datahora_insercao");
                        retorno.Inativo = dr.GetCell<bool>("inativo");
                    }
                }

                return retorno;
            }
            catch (Exception ex)
            {
                trataErro.Handle(ex);
                msgErro = "Erro ao carregar a Origem de ICMS " + codigo + ". " + ex.Message;
                return new MdOrigemIcms();
            }
        }
    }
}
