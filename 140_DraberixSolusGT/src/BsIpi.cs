/*
 * Calculates the IPI tax amount and loads IPI reference records (CST, rate, enquadramento class,
 * enquadramento and control seal) from the database. Unlike the ICMS loader, these methods query
 * the given connection without checking whether one was supplied. Calcular validates the CST,
 * tribute and rate, rounds base and rate, and derives the tax value. The load methods share one
 * pattern: reject an empty code with a message, run a select, copy columns read with GetCell when
 * the first table has rows, and on an exception call the shared ExceptionHandler and return an
 * empty model.
 */
using Draberix.Framework.Data;
using Draberix.Framework.Handling;
using System;
using System.Data;
using Draberix.Framework.Core;

namespace Draberix.Solus.GT
{
    public class BsIpi
    {
        private DatabaseConnection db;
        private ExceptionHandler trataErro;
        /// <summary>
        /// Holds the enum's default value, and it is the only rule passed to the ToDecimal calls in
        /// Calcular.
        /// </summary>
        private RoundingRule regraIAT = default(RoundingRule);
        public BsIpi(ExceptionHandler aTrataErro, DatabaseConnection aDb)
        {
            db = aDb;
            trataErro = aTrataErro;
        }

        /// <summary>
        /// Returns a new MdIpi instance instead of the argument. On any validation failure it
        /// returns an empty MdIpi with msgErro set, so callers should check the message before
        /// using the amounts.
        /// </summary>
        public MdIpi Calcular(MdIpi obj, out string msgErro)
        {
            msgErro = null;
            try
            {
                MdIpi aux = new MdIpi();
                // CopyInstance fills the new instance from obj, and every later change is made to
                // aux, which is the instance returned.
                obj.CopyInstance(aux);

                if (aux.CST == null || string.IsNullOrEmpty(aux.CST.Codigo))
                {
                    msgErro = "CST de IPI não pode ser nulo ou vazio!";
                    return new MdIpi();
                }
                else
                {
                    // Only a CST marked Destaca needs a tribute and a rate, and only then is an
                    // amount calculated.
                    if (aux.CST.Destaca)
                    {
                        if (aux.Tributo == null)
                        {
                            msgErro = "Tributo de IPI não pode ser nula ou vazia!";
                            return new MdIpi();
                        }
                        else
                        {
                            if(aux.Tributo.Aliquota == null)
                            {
                                msgErro = "Alíquota de IPI não pode ser nula ou vazia!";
                                return new MdIpi();
                            }

                            // Base is reduced to 2 places and the rate to 3 places under regraIAT
                            // before multiplying. For example, base 1250.00 and rate 12.500 give
                            // 1250.00 × 12.500 / 100 = 156.25.
                            aux.Tributo.VlrBase = aux.Tributo.VlrBase.ToDecimal(2, regraIAT);
                            aux.Tributo.Aliquota.PercAliquota = aux.Tributo.Aliquota.PercAliquota.ToDecimal(3, regraIAT);
                            aux.Tributo.VlrTributo = (aux.Tributo.VlrBase * aux.Tributo.Aliquota.PercAliquota) / 100;
                            // The raw product can carry more places than currency allows, for
                            // example 333.33 × 5.000 / 100 = 16.6665. Here it is reduced to 2
                            // places under the same rule.
                            aux.Tributo.VlrTributo = aux.Tributo.VlrTributo.ToDecimal(2, regraIAT);
                        }
                    }
                    else
                    {
                        // When the CST does not Destaca, rate, base and tax are all zeroed so that
                        // no IPI is carried forward.
                        aux.Tributo.Aliquota.PercAliquota = 0;
                        aux.Tributo.VlrBase = 0;
                        aux.Tributo.VlrTributo = 0;
                    }

                }

                return aux;
            }
            catch (Exception ex)
            {
                trataErro.Handle(ex);
                msgErro = "Erro ao validar o Ipi." + ex.Message;
                return new MdIpi();
            }
        }

        /// <summary>
        /// Codigo is read back from the cod_cst_ipi column, so when no row matches, the returned
        /// MdCst keeps its constructor values and msgErro stays null.
        /// </summary>
        public MdCst CarregaCST(string codCST, out string msgErro)
        {
            msgErro = null;
            try
            {
                MdCst retorno = new MdCst();

                if (!string.IsNullOrEmpty(codCST))
                {
                    string sql = "select * from fis_cst_ipi where cod_cst_ipi = " + codCST.ToQuoted();

                    DataSet dr = db.GetDataSet(sql);

                    if (dr != null && dr.Tables != null && dr.Tables[0].Rows != null && dr.Tables[0].Rows.Count > 0)
                    {
                        retorno.Codigo = dr.GetCell<string>("cod_cst_ipi");
                        retorno.Descricao = dr.GetCell<string>("descricao");
                        retorno.Destaca = dr.GetCell<bool>("destaca_ipi");
                        retorno.DH_Alteracao = dr.GetCell<DateTime>("datahora_alteracao");
                        retorno.DH_Insercao = dr.GetCell<DateTime>("datahora_insercao");
                        retorno.Inativo = dr.GetCell<bool>("inativo");
                    }
                }
                else
                {
                    msgErro = "Código do CST de IPI não pode ser nulo ou vazio!";
                }

                return retorno;
            }
            catch (Exception ex)
            {
                trataErro.Handle(ex);
                msgErro = "Erro ao carregar o CST de Ipi. " + ex.Message;
                return new MdCst();
            }
        }

        /// <summary>
        /// Performs no input check. Any id is queried, and a non-matching id returns a fresh
        /// MdAliquota with no message.
        /// </summary>
        public MdAliquota CarregaAliquotaIpi(int idAliquota, out string msgErro)
        {
            msgErro = null;
            try
            {
                string sql = null;

                MdAliquota retorno = new MdAliquota();

                sql = "select * from fis_aliquota_ipi where id_aliquota_ipi = " + idAliquota;

                DataSet dr = db.GetDataSet(sql);

                if (dr != null && dr.Tables != null && dr.Tables[0].Rows != null && dr.Tables[0].Rows.Count > 0)
                {
                    retorno.Id = dr.GetCell<int>("id_aliquota_ipi");
                    retorno.IdEmpresa = dr.GetCell<int>("id_empresa");
                    retorno.Descricao = dr.GetCell<string>("descricao");
                    retorno.DH_Alteracao = dr.GetCell<DateTime>("datahora_alteracao");
                    retorno.DH_Insercao = dr.GetCell<DateTime>("datahora_insercao");
                    retorno.Inativo = dr.GetCell<bool>("inativo");
                    retorno.PercAliquota = dr.GetCell<decimal>("perc_aliquota_ipi");
                }

                return retorno;
            }
            catch (Exception ex)
            {
                trataErro.Handle(ex);
                msgErro = "Erro ao carregar as informações de Alíquota de Ipi. " + ex.Message;
                return new MdAliquota();
            }
        }
        /// <summary>
        /// Follows the same validate, query and copy pattern as CarregaCST, keyed on the quoted
        /// class code.
        /// </summary>
        public MdClasseEnquadramentoIpi CarregaClasseEnquadramento(string codClasse, out string msgErro)
        {
            msgErro = null;
            try
            {
                MdClasseEnquadramentoIpi retorno = new MdClasseEnquadramentoIpi();

                if (!string.IsNullOrEmpty(codClasse))
                {
                    string sql = "select * from fis_classe_enquadramento_ipi where cod_classe_enquadramento_ipi = " + codClasse.ToQuoted();

                    DataSet dr = db.GetDataSet(sql);

                    if (dr != null && dr.Tables != null && dr.Tables[0].Rows != null && dr.Tables[0].Rows.Count > 0)
                    {
                        retorno.Codigo = dr.GetCell<string>("cod_classe_enquadramento_ipi");
                        retorno.Descricao = dr.GetCell<string>("descricao");
                        retorno.DH_Alteracao = dr.GetCell<DateTime>("datahora_alteracao");
                        retorno.DH_Insercao = dr.GetCell<DateTime>("datahora_insercao");
                        retorno.Inativo = dr.GetCell<bool>("inativo");
                    }
                }
                else
                {
                    msgErro = "Código da Classe de Enquadramento de IPI não pode ser nulo ou vazio!";
                }

                return retorno;
            }
            catch (Exception ex)
            {
                trataErro.Handle(ex);
                msgErro = "Erro ao carregar a Classe de Enquadramento de Ipi. " + ex.Message;
                return new MdClasseEnquadramentoIpi();
            }
        }
        /// <summary>
        /// Same pattern as CarregaClasseEnquadramento, keyed on the quoted enquadramento code.
        /// Codigo comes from the row, so it stays unset when nothing matches.
        /// </summary>
        public MdEnquadramentoIpi CarregaEnquadramento(string codEnquadramento, out string msgErro)
        {
            msgErro = null;
            try
            {
                MdEnquadramentoIpi retorno = new MdEnquadramentoIpi();

                if (!string.IsNullOrEmpty(codEnquadramento))
                {
                    string sql = "select * from fis_enquadramento_ipi where cod_enquadramento_ipi = " + codEnquadramento.ToQuoted();

                    DataSet dr = db.GetDataSet(sql);

                    if (dr != null && dr.Tables != null && dr.Tables[0].Rows != null && dr.Tables[0].Rows.Count > 0)
                    {
                        retorno.Codigo = dr.GetCell<string>("cod_enquadramento_ipi");
                        retorno.Descricao = dr.GetCell<string>("descricao");
                        retorno.DH_Alteracao = dr.GetCell<DateTime>("datahora_alteracao");
                        retorno.DH_Insercao = dr.GetCell<DateTime>("datahora_insercao");
                        retorno.Inativo = dr.GetCell<bool>("inativo");
                    }
                }
                else
                {
                    msgErro = "Código de Enquadramento de IPI não pode ser nulo ou vazio!";
                }

                return retorno;
            }
            catch (Exception ex)
            {
                trataErro.Handle(ex);
                msgErro = "Erro ao carregar o Enquadramento de Ipi. " + ex.Message;
                return new MdEnquadramentoIpi();
            }
        }
        /// <summary>
        /// Same pattern again for the control seal, with a not-found code yielding the constructed
        /// model and a null message.
        /// </summary>
        public MdSeloControleIpi CarregaSeloControle(string codSelo, out string msgErro)
        {
            msgErro = null;
            try
            {
                MdSeloControleIpi retorno = new MdSeloControleIpi();

                if (!string.IsNullOrEmpty(codSelo))
                {
                    string sql = "select * from fis_selo_controle_ipi where cod_selo_controle_ipi = " + codSelo.ToQuoted();

                    DataSet dr = db.GetDataSet(sql);

                    if (dr != null && dr.Tables != null && dr.Tables[0].Rows != null && dr.Tables[0].Rows.Count > 0)
                    {
                        retorno.Codigo = dr.GetCell<string>("cod_selo_controle_ipi");
                        retorno.Descricao = dr.GetCell<string>("descricao");
                        retorno.DH_Alteracao = dr.GetCell<DateTime>("datahora_alteracao");
                        retorno.DH_Insercao = dr.GetCell<DateTime>("datahora_insercao");
                        retorno.Inativo = dr.GetCell<bool>("inativo");
                    }
                }
                else
                {
                    msgErro = "Código de Selo de Controle de IPI não pode ser nulo ou vazio!";
                }

                return retorno;
            }
            catch (Exception ex)
            {
                trataErro.Handle(ex);
                msgErro = "Erro ao carregar o Selo de Controle de Ipi. " + ex.Message;
                return new MdSeloControleIpi();
            }
        }
    }
}
