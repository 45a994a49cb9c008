/*
 * Validates an MdIss and computes its ISS amount, and loads ISS rate records from fis_aliquota_iss
 * either by id or by partial totaliser code. Calcular works on a new MdIss filled from the input
 * through CopyInstance. It checks that a CFOP code is present and, when that CFOP is taxed by ISS,
 * that a tribute, a rate and a partial totaliser code exist before the values are normalised and
 * multiplied. Every method reports problems through msgErro and returns an empty model instead of
 * throwing, and caught exceptions also go to the ExceptionHandler.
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
    /// Classe responsável por realizar os cálculos do Iss.
    /// </summary>
    public class BsIss
    {
        private DatabaseConnection db;
        private ExceptionHandler trataErro;
        /// <summary>
        /// Built with the same handler and connection as this instance.
        /// </summary>
        private BsCfop bsCfop;
        /// <summary>
        /// Rounding rule passed to every ToDecimal call in Calcular. It holds the default value of
        /// RoundingRule and is never reassigned in this class.
        /// </summary>
        private RoundingRule regraIAT = default(RoundingRule);

        public BsIss(ExceptionHandler aTrataErro, DatabaseConnection aDb)
        {
            db = aDb;
            trataErro = aTrataErro;
            bsCfop = new BsCfop(trataErro, db);
        }

        /// <summary>
        /// Efetua o cálculo automático do Iss, de acordo com a classe recebida como parâmetro.
        /// </summary>
        /// <param name="obj">Classe MdIss preenchida para validação e cálculo.</param>
        /// <param name="msgErro">Mensagem de erro, caso exista.</param>
        /// <returns>Retorna a class MdIss com as informações de ISS válidas e devidamente atualizadas.</returns>
        public MdIss Calcular(MdIss obj, out string msgErro)
        {
            msgErro = null;

            try
            {
                // The computed values are written to this new instance, filled from obj by
                // CopyInstance, and this is the object returned on success.
                MdIss iss = new MdIss();
                obj.CopyInstance(iss);

                // The checks are ordered so each one can rely on the object the previous one
                // proved non-null: CFOP first, then Tributo, then Aliquota, then CodTotParcial.
                // Any failure returns a blank MdIss rather than the partly validated copy.
                if (iss.Cfop == null || String.IsNullOrEmpty(iss.Cfop.Codigo))
                {
                    msgErro = "CFOP de ISS não pode ser nulo ou vazio!";
                    return new MdIss();
                }

                // The CFOP must already be loaded on the input. Only its TributadoIss flag decides
                // whether a tax is computed and whether the tribute fields are required at all.
                if (iss.Cfop.TributadoIss)
                {
                    if (iss.Tributo == null)
                    {
                        msgErro = "Tributo de ISS não pode ser nula ou vazia!";
                        return new MdIss();
                    }

                    if (iss.Tributo.Aliquota == null)
                    {
                        msgErro = "Alíquota de ISS não pode ser nula ou vazia!";
                        return new MdIss();
                    }

                    // Required only for ISS-taxed CFOPs. The value is checked for presence but not
                    // looked up, so an unknown code still passes.
                    if (String.IsNullOrEmpty(iss.Tributo.Aliquota.CodTotParcial))
                    {
                        msgErro = "Código do Totalizador Parcial de ISS não pode ser nulo ou vazio!";
                        return new MdIss();
                    }

                    // Base and rate are normalised before multiplying, the base to 2 places and
                    // the percentage to 3. The product is then taken from exactly the values
                    // stored back on the object.
                    iss.Tributo.VlrBase = iss.Tributo.VlrBase.ToDecimal(2, regraIAT);
                    iss.Tributo.Aliquota.PercAliquota = iss.Tributo.Aliquota.PercAliquota.ToDecimal(3, regraIAT);

                    // The percentage is divided by 100 before multiplying. For example, a base of
                    // 123.45 at 2.500 gives 123.45 × 0.025 = 3.08625, which ToDecimal with two
                    // places and regraIAT then reduces on the next line.
                    iss.Tributo.VlrTributo = iss.Tributo.VlrBase * (iss.Tributo.Aliquota.PercAliquota / 100);
                    iss.Tributo.VlrTributo = iss.Tributo.VlrTributo.ToDecimal(2, regraIAT);
                }
                else
                {
                    // For a CFOP not taxed by ISS, any incoming tribute, rate and amounts are
                    // dropped in favour of an empty MdTributoIss.
                    iss.Tributo = new MdTributoIss();
                }
                return iss;
            }
            catch (Exception ex)
            {
                trataErro.Handle(ex);
                msgErro = "Erro ao validar o Iss." + ex.Message;
                return new MdIss();
            }
        }

        #region Aliquota Iss
        /// <summary>
        /// Carrega as informações de Aliquota de Iss.
        /// </summary>
        /// <param name="idAliquota">Id no fis_aliquota_iss.</param>
        /// <param name="msgErro">Mensagem de erro, caso exista.</param>
        /// <returns>Retorna a classe MdAliquotaIss preenchida.</returns>
        public MdAliquotaIss CarregaAliquotaIss(int idAliquota, out string msgErro)
        {
            msgErro = null;
            try
            {
                // When no row matches, this empty instance is returned with msgErro still null, so
                // an unknown id is not reported as an error.
                MdAliquotaIss _aliquota = new MdAliquotaIss();

                // The id is not range-checked. Zero or negative ids simply run the query and
                // usually come back empty.
                String sql = "select * from fis_aliquota_iss where id_aliquota_iss = " + idAliquota;
                DataSet data = db.GetDataSet(sql);

                if (data != null &&
                    data.Tables != null &&
                    data.Tables[0].Rows != null &&
                    data.Tables[0].Rows.Count > 0)
                {
                    _aliquota.Id = data.GetCell<int>("id_aliquota_iss");
                    _aliquota.IdEmpresa = data.GetCell<int>("id_empresa");
                    _aliquota.CodTotParcial = data.GetCell<string>("cod_tot_parcial");
                    _aliquota.Descricao = data.GetCell<string>("descricao");
                    _aliquota.DH_Alteracao = data.GetCell<DateTime>("datahora_alteracao");
                    _aliquota.DH_Insercao = data.GetCell<DateTime>("datahora_insercao");
                    _aliquota.Inativo = data.GetCell<bool>("inativo");
                    _aliquota.PercAliquota = data.GetCell<decimal>("perc_aliquota_iss");
                }
                return _aliquota;

            }
            catch (Exception ex)
            {
                trataErro.Handle(ex);
                msgErro = "Erro ao carregar as informações de Alíquota de Iss. " + ex.Message;
                return new MdAliquotaIss();
            }
        }

        /// <summary>
        /// Carrega as informações de Aliquota de Iss.
        /// </summary>
        /// <param name="codTotParcial">Código do Totalizador Parcial da Aliquota no fis_aliquota_iss.</param>
        /// <param name="msgErro">Mensagem de erro, caso exista.</param>
        /// <returns>Retorna a classe MdAliquotaIss preenchida.</returns>
        public MdAliquotaIss CarregaAliquotaIss(string codTotParcial, out string msgErro)
        {
            msgErro = null;
            try
            {
                MdAliquotaIss _aliquota = new MdAliquotaIss();

                // An empty code skips the query and returns the empty instance with an error
                // message, unlike the id overload, which has no input check.
                if (!String.IsNullOrEmpty(codTotParcial))
                {
                    String sql = "select * from fis_aliquota_iss where cod_tot_parcial = " + codTotParcial.ToQuoted();
                    DataSet data = db.GetDataSet(sql);
                    if (data != null &&
                        data.Tables != null &&
                        data.Tables[0].Rows != null &&
                        data.Tables[0].Rows.Count > 0)
                    {
                        // Uses the same column mapping as the id overload, so both overloads
                        // return identically shaped records for the same row.
                        _aliquota.Id = data.GetCell<int>("id_aliquota_iss");
                        _aliquota.IdEmpresa = data.GetCell<int>("id_empresa");
                        _aliquota.CodTotParcial = data.GetCell<string>("cod_tot_parcial");
                        _aliquota.Descricao = data.GetCell<string>("descricao");
                        _aliquota.DH_Alteracao = data.GetCell<DateTime>("datahora_alteracao");
                        _aliquota.DH_Insercao = data.GetCell<DateTime>("datahora_insercao");
                        _aliquota.Inativo = data.GetCell<bool>("inativo");
                        _aliquota.PercAliquota = data.GetCell<decimal>("perc_aliquota_iss");
                    }
                }
                else
                {
                    msgErro = "Código do Totalizador Parcial da Alíquota de ISS não pode ser nulo ou vazio!";
                }
                return _aliquota;

            }
            catch (Exception ex)
            {
                trataErro.Handle(ex);
                msgErro = "Erro ao carregar as informações de Alíquota de Iss. " + ex.Message;
                return new MdAliquotaIss();
            }
        }
        #endregion
    }
}
