using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Draberix.Sql_Assistant;
using Draberix.Database;
using Draberix.Class;

namespace Draberix.Solus.EnviaProdPDV
{
    /// <summary>
    /// Product load helpers shared by EnviaProdutoPDV, its forms and 002's Cargas: reads the changed products of
    /// DBSOLUS (CDPRODUTOS), checks them for the terminals, writes the terminal script in the server folder
    /// (CFG_SYNOZA.PASTA_SERVER) and hands the supervisor load to CargaProdutosSupervisorPdv.
    /// </summary>
    public class FuncoesSynoza
    {
        /// <summary>A product as it is checked and sent; the tree of frmSelProds keeps one in each node's Tag.</summary>
        public class ParamProd
        {
            public int CodProd;
            public string CodBarra = "";
            public string Descricao = "";
            public string Unidade = "";
            public decimal PrecoVenda;
            public int CodTrib;
            public int CodAliq;
            public int IdNcm;
            public bool Inativo;

            public override bool Equals(object obj)
            {
                ParamProd o = obj as ParamProd;
                return o != null && o.CodProd == CodProd;
            }

            public override int GetHashCode()
            {
                return CodProd;
            }
        }

        public DatabaseConnection _db;
        public dbUtils _dbu;
        public SqlAssistant _ast;
        public string MsgErro = "";
        /// <summary>The supervisor load of EnviaProdutoPDV, set by whoever sends.</summary>
        public Func<int[], bool> CargaProdutosSupervisorPdv;
        /// <summary>The products ticked in frmSelProds (those of a ticked group), set when it closes.</summary>
        public List<ParamProd> Selecionados = new List<ParamProd>();
        private static StreamWriter arqScript;

        public readonly string SQLProdutos = "SELECT CODPROD, CODBARRA, DESCRICAO, UNIDADE, PRECOVEND, CODTRIB, CODALIQ, IDNCM, CODGRUPO, INATIVO, EMBALAGEM FROM CDPRODUTOS";

        public FuncoesSynoza(dbUtils adbu, DatabaseConnection adb)
        {
            _dbu = adbu;
            _db = adb;
            _ast = new SqlAssistant(adb, "CAD_PRODUTOS");
        }

        /// <summary>Folder the terminal scripts are written to (CFG_SYNOZA.PASTA_SERVER), "" when none is set.</summary>
        public string PastaServer
        {
            get
            {
                DataSet ds = _db.AsDataset("SELECT PASTA_SERVER FROM CFG_SYNOZA");
                return ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0 ? ConvertValue.ToString("PASTA_SERVER", ds) : "";
            }
        }

        public void ExibeErro(string msg)
        {
            MsgErro += (MsgErro == "" ? "" : Environment.NewLine) + msg;
        }

        /// <summary>The products changed or repriced since dtAnterior, date and time together (DTALTER with HRALTER,
        /// DTALTERPRECO with HRALTERPRECO) as EnviaProdutoPDV's selects compare them.</summary>
        public DataSet ProdutosPeriodo(DateTime dtAnterior)
        {
            DataSet ds = new DataSet();
            // The connection is closed between queries (the DatabaseConnection closes it after each one).
            bool fechar = _db.Conn.State != ConnectionState.Open;
            if (fechar) _db.Conn.Open();
            try
            {
                using (IDbCommand cmd = _db.Conn.CreateCommand())
                {
                    cmd.CommandText = SQLProdutos + " WHERE ISNULL(DATEADD(DAY, DATEDIFF(DAY, '19000101', DTALTER), CAST(HRALTER AS DATETIME2(7))), CAST('01-01-1900' AS DATETIME)) >= @DTANTERIOR"
                        + " OR ISNULL(DATEADD(DAY, DATEDIFF(DAY, '19000101', DTALTERPRECO), CAST(HRALTERPRECO AS DATETIME2(7))), CAST('01-01-1900' AS DATETIME)) >= @DTANTERIOR";
                    IDbDataParameter p = cmd.CreateParameter();
                    p.ParameterName = "@DTANTERIOR";
                    p.Value = dtAnterior;
                    cmd.Parameters.Add(p);
                    using (IDataReader r = cmd.ExecuteReader())
                        ds.Load(r, LoadOption.OverwriteChanges, "SQL");
                }
            }
            finally { if (fechar) _db.Conn.Close(); }
            return ds;
        }

        /// <summary>True when one of the given installed terminals (all when none given) sells with an electronic document (SAT).</summary>
        public bool VerificaTipoDocPdvs(int[] CodPdv = null)
        {
            string sql = "SELECT COUNT(*) FROM PARAM_PDV WHERE INSTALADO = 'S' AND USA_SAT = 'S'";
            if (CodPdv != null && CodPdv.Length > 0)
                sql += " AND PDV IN (" + string.Join(",", CodPdv.Select(c => c.ToString()).ToArray()) + ")";
            return _db.SQL(sql).ToInt() > 0;
        }

        /// <summary>Fills Prod from row x of ds and checks it; "" or "code|description|what is wrong".</summary>
        public string AtualizaDadosProduto(ref ParamProd Prod, int x, DataSet ds, bool vendaEletronica)
        {
            Prod.CodProd = ConvertValue.ToInt("CODPROD", x, ds);
            Prod.CodBarra = ConvertValue.ToString("CODBARRA", x, ds).Trim();
            Prod.Descricao = ConvertValue.ToString("DESCRICAO", x, ds);
            Prod.Unidade = ConvertValue.ToString("UNIDADE", x, ds);
            Prod.PrecoVenda = ConvertValue.ToDecimal("PRECOVEND", x, ds);
            Prod.CodTrib = ConvertValue.ToInt("CODTRIB", x, ds);
            Prod.CodAliq = ConvertValue.ToInt("CODALIQ", x, ds);
            Prod.IdNcm = ConvertValue.ToInt("IDNCM", x, ds);
            Prod.Inativo = ConvertValue.ToBool(ds.Tables[0].Rows[x]["INATIVO"]);
            return ValidaDados(Prod, vendaEletronica);
        }

        public string ValidaDados(ParamProd Prod, bool vendaEletronica)
        {
            string erro = "";
            if (Prod.CodBarra == "" || !Prod.CodBarra.All(char.IsDigit))
                erro = "Código de Barras inválido";
            else if (Prod.Descricao.Trim() == "")
                erro = "Descrição em branco";
            else if (Prod.Unidade.Trim() == "")
                erro = "Unidade em branco";
            else if (Prod.CodTrib == 0 || Prod.CodAliq == 0)
                erro = "Tributação não informada";
            else if (vendaEletronica && Prod.IdNcm == 0)
                erro = "NCM não informado";
            return erro == "" ? "" : Prod.CodProd + "|" + Prod.Descricao + "|" + erro;
        }

        public void AddFieldProduto(ParamProd Prod)
        {
            _ast.Clear();
            _ast.Table = "CAD_PRODUTOS";
            _ast.AddField("CODBARRA", Prod.CodBarra);
            _ast.AddField("CODPROD", Prod.CodProd);
            _ast.AddField("DESCRICAO", Prod.Descricao);
            _ast.AddField("UNIDADE", Prod.Unidade);
            _ast.AddField("PRECOVEND", Prod.PrecoVenda);
            _ast.AddField("CODTRIB", Prod.CodTrib);
            _ast.AddField("CODALIQ", Prod.CodAliq);
        }

        /// <summary>Writes the product into the terminal script: its old row out, the new one in.</summary>
        public void AtualizaProduto(ParamProd Prod, bool fechaArquivo)
        {
            GravaScript(DelRegInPdv("CAD_PRODUTOS", "CODBARRA", Prod.CodBarra));
            if (Prod.Inativo)
                return;
            AddFieldProduto(Prod);
            GravaScript(_ast.BuildInsert());
            if (fechaArquivo)
                FechaArquivo();
        }

        /// <summary>Writes the packaging rows (CDEMBALAGEM) of a package barcode into the terminal script.</summary>
        public void GravaEmbalagens(string CodBarra)
        {
            GravaScript(DelRegInPdv("CAD_EMBALAGEM", "CODBARRA_EMBAL", CodBarra));
            DataSet ds = _db.AsDataset("SELECT * FROM CDEMBALAGEM WHERE CODBARRA_EMBAL = " + _dbu.QuotedStr(CodBarra));
            if (ds == null || ds.Tables.Count == 0)
                return;
            foreach (DataRow r in ds.Tables[0].Rows)
            {
                SqlAssistant ast = new SqlAssistant(_db, "CAD_EMBALAGEM");
                foreach (DataColumn c in ds.Tables[0].Columns)
                    ast.AddField(c.ColumnName, ConvertValue.ToString(r[c]));
                GravaScript(ast.BuildInsert());
            }
        }

        public string DelRegInPdv(string aTabela, string aCampo, string aValor)
        {
            return "DELETE FROM " + aTabela + " WHERE " + aCampo + " = " + _dbu.QuotedStr(aValor);
        }

        public void GravaScript(string xSQL)
        {
            if (arqScript == null)
                arqScript = new StreamWriter(Path.Combine(PastaServer, "script.sql"), true);
            arqScript.Write(xSQL + "\r\n");
            arqScript.Flush();
        }

        public void FechaArquivo()
        {
            if (arqScript != null)
                arqScript.Close();
            arqScript = null;
        }

        /// <summary>Writes the valid products ticked in frmSelProds into the script (as frmAtualizaProdutos does), closes it and
        /// sends the load to the supervisor for the given terminals: EnviaProdutoPDV's, or without one, a load of its own
        /// from the last product load (AtuDtProd), as frmAtualizaProdutos sends its selection.</summary>
        public bool EnviaScriptPdv(int[] CodPdv)
        {
            bool vendaEletronica = VerificaTipoDocPdvs(CodPdv);
            foreach (ParamProd Prod in Selecionados.Where(p => ValidaDados(p, vendaEletronica) == ""))
                AtualizaProduto(Prod, false);
            FechaArquivo();
            if (CargaProdutosSupervisorPdv == null)
                CargaProdutosSupervisorPdv = new EnviaProdutoPDV(AtuDtProd(), _dbu, _db, null, false).CargaProdutosSupervisorPdv;
            return CargaProdutosSupervisorPdv(CodPdv);
        }

        /// <summary>Sends the load to the supervisor for every installed terminal.</summary>
        public bool EnviarCargaProdutosBancoSupervisor()
        {
            DataSet ds = _db.AsDataset("SELECT PDV FROM PARAM_PDV WHERE INSTALADO = 'S'");
            int[] pdvs = ds == null || ds.Tables.Count == 0 ? new int[0] : ds.Tables[0].Rows.Cast<DataRow>().Select(r => ConvertValue.ToInt(r["PDV"])).ToArray();
            return CargaProdutosSupervisorPdv != null && CargaProdutosSupervisorPdv(pdvs);
        }

        /// <summary>Time of the last product change sent (CFG_SYNOZA.DH_ALTER_PROD).</summary>
        public DateTime AtuDtProd()
        {
            DataSet ds = _db.AsDataset("SELECT DH_ALTER_PROD FROM CFG_SYNOZA");
            return ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0 ? ConvertValue.ToDateTime("DH_ALTER_PROD", ds) : DateTime.Now;
        }
    }
}
