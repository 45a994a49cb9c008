/*
 * Builds an MdCfop for a given code and, when a database connection was supplied, fills its flags
 * and texts from the matching fis_cfop row. Without a connection the object carries only the code
 * passed in, so callers get the same kind of result either way. Errors never escape the method.
 * Validation problems and caught exceptions are reported through the msgErro out parameter, and
 * exceptions go to the ExceptionHandler first.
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
    public class BsCfop
    {
        private DatabaseConnection db;
        private ExceptionHandler trataErro;
        /// <summary>
        /// Set once in the constructor from whether a connection was given. It is the only switch
        /// between running a lookup and returning the code-only object.
        /// </summary>
        private bool consultarDB = false;

        public BsCfop(ExceptionHandler aTrataErro, DatabaseConnection aDb = null)
        {
            db = aDb;
            trataErro = aTrataErro;
            consultarDB = (db != null) ? true : false;
        }

        /// <summary>
        /// Carrega a informações do CFOP.
        /// </summary>
        /// <param name="codigo">Código CFOP no fis_cfop.</param>
        /// <param name="msgErro">Mensagem de erro, caso exista.</param>
        /// <returns>Retorna a classe MdCfop preenchida.</returns>
        public MdCfop CarregaCFOP(string codigo, out string msgErro)
        {
            msgErro = null;

            try
            {
                // Created before any lookup. A code with no matching row, or a missing connection,
                // therefore still returns an object holding the requested code, with msgErro left
                // null.
                MdCfop cfop = new MdCfop(codigo);

                if (consultarDB)
                {
                    // The empty-code check runs only when querying. With no connection, an empty
                    // code comes back as an MdCfop with no error message.
                    if (!String.IsNullOrEmpty(codigo))
                    {
                        String sql = "select * from fis_cfop where cod_cfop = " + codigo.ToQuoted();
                        DataSet data = db.GetDataSet(sql);

                        if (data != null &&
                            data.Tables != null &&
                            data.Tables[0].Rows != null &&
                            data.Tables[0].Rows.Count > 0)
                        {
                            // Replaces the code passed in with the value stored in the row.
                            cfop.Codigo = data.GetCell<string>("cod_cfop");
                            cfop.AtualizaPrecoVenda = data.GetCell<bool>("atualiza_preco_venda");
                            cfop.Descricao = data.GetCell<string>("descricao");
                            cfop.DestacaIcms = data.GetCell<bool>("destaca_icms");
                            cfop.DestacaST = data.GetCell<bool>("destaca_icms_st");
                            cfop.Devolucao = data.GetCell<bool>("devolucao");
                            cfop.DH_Alteracao = data.GetCell<DateTime>("datahora_alteracao");
                            cfop.DH_Insercao = data.GetCell<DateTime>("datahora_insercao");
                            cfop.Inativo = data.GetCell<bool>("inativo");
                            cfop.MovimentaEstoque = data.GetCell<bool>("movimenta_estoque");
                            cfop.Obs = data.GetCell<string>("obs");
                            cfop.PermiteCreditoIcms = data.GetCell<bool>("permite_credito_icms");
                            cfop.TipoEntradaSaida = data.GetCell<string>("tipo_entrada_saida");
                            cfop.TipoOperacaoPisCofins = data.GetCell<string>("tipo_operacao_pis_cofins");
                            cfop.TributadoIss = data.GetCell<bool>("tributado_iss");
                            cfop.UsaPrecoEntrada = data.GetCell<bool>("usa_preco_entrada");
                            cfop.VinculaFinanceiro = data.GetCell<bool>("vincula_financeiro");
                        }
                    }
                    else
                    {
                        msgErro = "Código do CFOP não pode ser nulo ou vazio!";
                    }
                }

                return cfop;
            }
            catch (Exception ex)
            {
                // The exception is handed to trataErro first. A fresh MdCfop built with null then
                // replaces any partly filled one, so callers should test msgErro rather than the
                // returned object.
                trataErro.Handle(ex);
                msgErro = "Erro ao carregar o CFOP " + codigo + ". " + ex.Message;
                return new MdCfop(null);
            }
        }
    }
}
