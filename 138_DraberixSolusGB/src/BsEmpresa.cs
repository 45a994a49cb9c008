/*
 * Makes sure imp_cad_empresa holds at least one company and returns its id_empresa. It reads the
 * table, inserts a placeholder company with id 1 only when no row exists, then reads the table
 * again and takes the id from that result. It returns -1 when no row can be read after the insert
 * attempt.
 */
using System;
using System.Data;
using System.Linq;


using Draberix.Framework.Data;

namespace Draberix.Solus.GB
{
    /// <summary>
    /// Classe que tem a finalidade de manipular a Tabela imp_cad_empresa.
    /// Ela utiliza-se da biblioteca DraberixFramework.
    /// A grosso modo ela está representando uma entidade da Tabela Imp_cad_empresa
    /// </summary>
    public class BsEmpresa
    {
        /// <summary>
        /// Insere código empresa padrão no banco e retorna o código.
        /// </summary>
        public static int InsereEmpresaPadraoBanco(DatabaseConnection con)
        {
            const int CodigoErro = -1;

            int codigoEmpresa = CodigoErro;

            string sql = " select * from imp_cad_empresa ";

            DataSet ds = con.GetDataSet(sql);

            int qtd = ds.Tables[0].Rows.Count;

            // caso nao tenha nenhum registro, insere dados padrao no banco.
            if (qtd <= 0)
            {
                // Both timestamps come from the database server's clock through SYSDATETIME(), a
                // SQL Server function, not from this machine.
                sql = " INSERT INTO imp_cad_empresa (id_empresa, razao_social,  fantasia, cnpj, ie, datahora_insercao, datahora_alteracao) " +
                      "values (1,'Registro provisório','Provisório','000.000.000/0000-0','',  SYSDATETIME(),SYSDATETIME())";

                con.TryExecuteNonQuery(sql);
            }


            // The table is read again rather than assuming id 1, so an existing company keeps its
            // own id and an insert that did not land leaves the count at zero.
            sql = " select * from imp_cad_empresa ";

            ds = con.GetDataSet(sql);

            qtd = ds.Tables[0].Rows.Count;

            if (qtd > 0)
            {
                codigoEmpresa = ds.GetCell<int>("id_empresa");   
            }

            return codigoEmpresa;
        }
    }
}
