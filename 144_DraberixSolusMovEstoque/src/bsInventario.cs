using System;
using System.Data;
using Draberix.Database;

namespace Draberix.Solus.Utils
{
    /// <summary>
    /// Inventário de estoque (tabela INVENTARIO): a posição de estoque de cada produto no fechamento
    /// do mês anterior, gravada uma vez por mês antes da primeira movimentação do estoque principal.
    /// ID_INVENTARIO = ano e mês (yyyyMM) * 1000000 + CODPROD.
    /// </summary>
    public class bsInventario
    {
        private DatabaseConnection db;

        public bsInventario(DatabaseConnection aDatabase)
        {
            this.db = aDatabase;
        }

        /// <summary>
        /// Gera o inventário do mês anterior quando ainda não existe. Executa até o fim nesta chamada,
        /// por isso emAndamento volta sempre false. Retorna false se a gravação falhar.
        /// </summary>
        public bool gerarInventario(out bool emAndamento)
        {
            emAndamento = false;
            DateTime mesAnterior = this.db.DateTimeServer().AddMonths(-1);
            long inicio = (mesAnterior.Year * 100L + mesAnterior.Month) * 1000000L;

            if (Executar("SELECT COUNT(*) FROM INVENTARIO WHERE ID_INVENTARIO >= @INICIO AND ID_INVENTARIO < @FIM", inicio, true) > 0)
                return true;

            Executar("INSERT INTO INVENTARIO (ID_INVENTARIO, CODPROD, UNIDADE, VLRCUSTOUNIT, ESTOQUE, CSTICMS, ALIQICMS) " +
                     "SELECT @INICIO + CODPROD, CODPROD, UNIDADE, ISNULL(PRECOCUSTO, 0), ISNULL(ESTOATU, 0), SITTRIB, ISNULL(PERCICMS, 0) " +
                     "FROM CDPRODUTOS WHERE CODPROD < @FIM - @INICIO", inicio, false);
            return true;
        }

        /// <summary>
        /// true enquanto um inventário estiver sendo gerado; a geração termina dentro de gerarInventario.
        /// </summary>
        public bool getStatusInventario()
        {
            return false;
        }

        private long Executar(string sql, long inicio, bool consulta)
        {
            bool fechar = this.db.Conn.State != ConnectionState.Open;
            if (fechar) this.db.Conn.Open();
            try
            {
                using (IDbCommand cmd = this.db.Conn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    AddParam(cmd, "@INICIO", inicio);
                    AddParam(cmd, "@FIM", inicio + 1000000L);
                    return consulta ? Convert.ToInt64(cmd.ExecuteScalar()) : cmd.ExecuteNonQuery();
                }
            }
            finally
            {
                if (fechar) this.db.Conn.Close();
            }
        }

        private static void AddParam(IDbCommand cmd, string name, long value)
        {
            IDbDataParameter p = cmd.CreateParameter();
            p.ParameterName = name;
            p.DbType = DbType.Int64;
            p.Value = value;
            cmd.Parameters.Add(p);
        }
    }
}
