/*
 * Data holders for price readjustment, loyalty-point updates, promotion conflicts, apportionment,
 * tax rules and product origins. They also include clsBasePesquisa, which looks up a code and
 * description in one table, and bsCDPROMOCAOITEM, which loads one promotion item into Tab.
 * clsBasePesquisa builds every query from Sql(): PesquisaDescricao adds a condition on the code,
 * and PesquisaCodigo shows all rows in a modal grid. Both leave their result in the public Codigo
 * and Descricao fields.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Draberix.Class;
using Draberix.Database;
using Draberix.Dialog;

namespace Draberix.Solus
{
    public enum enmTipoAlteracao { Nenhuma, OnLine, OffLine }

    /// <summary>
    /// One price change, each value held before (Ant) and after, with when it happened and how.
    /// </summary>
    public class ralmefenReajustePrecosItem
    {
        public ralmefenReajustePrecosItem(decimal precoEntrAnt, decimal precoEntr, decimal precoCustoAnt, decimal precoCusto,
            decimal margBrutAnt, decimal margBrut, decimal precoVendaAnt, decimal precoVenda, decimal margParamAnt, decimal margParam,
            decimal precoMedioAnt, decimal precoMedio, DateTime dhAlteracao, enmTipoAlteracao tipoAlteracao)
        {
            PrecoEntrAnt = precoEntrAnt; PrecoEntr = precoEntr; PrecoCustoAnt = precoCustoAnt; PrecoCusto = precoCusto;
            MargBrutAnt = margBrutAnt; MargBrut = margBrut; PrecoVendaAnt = precoVendaAnt; PrecoVenda = precoVenda;
            MargParamAnt = margParamAnt; MargParam = margParam; PrecoMedioAnt = precoMedioAnt; PrecoMedio = precoMedio;
            DhAlteracao = dhAlteracao; TipoAlteracao = tipoAlteracao;
        }
        public decimal PrecoEntrAnt, PrecoEntr, PrecoCustoAnt, PrecoCusto, MargBrutAnt, MargBrut, PrecoVendaAnt, PrecoVenda,
            MargParamAnt, MargParam, PrecoMedioAnt, PrecoMedio;
        public DateTime DhAlteracao;
        public enmTipoAlteracao TipoAlteracao;
    }

    /// <summary>
    /// Counters for a loyalty-point update run.
    /// </summary>
    public class ralmefenAtualizacoesPontuacao
    {
        public int totalRegistros;
        public int registrosAtualizados;
        public int registrosNaoAtualizados;
    }

    /// <summary>
    /// One promotion that conflicts with another on the same barcode within its date range.
    /// </summary>
    public class ralmefenConflito
    {
        public string CODBARRA;
        public int CODPROMO;
        public string DESCRICAO;
        public DateTime DTDE;
        public DateTime DTATE;
        public decimal PRECOPROMO;
    }

    /// <summary>
    /// One totaliser in an apportionment: its full value and the share and amount already
    /// apportioned.
    /// </summary>
    public class totalizadorRateio
    {
        public int indiceOrdenacao;
        public string codTotalizador;
        public decimal vlrTotal;
        public decimal percRateado;
        public decimal vlrRateado;
    }

    public class mdRegra
    {
        public int idRegra;
        public enmTipoRegra tipoRegra;
        public int codTrib;
        public int codCfop;
        public int? codAliq;
        public decimal? percIcmsCredito;
        public DateTime dtalter;
        public DateTime hralter;
        public int codusuario;
        public bool inativo;

        /// <summary>
        /// Copies every field of m, including the nullable codAliq and percIcmsCredito, so this
        /// becomes a full copy of m.
        /// </summary>
        public void Assign(mdRegra m)
        {
            idRegra = m.idRegra; tipoRegra = m.tipoRegra; codTrib = m.codTrib; codCfop = m.codCfop; codAliq = m.codAliq;
            percIcmsCredito = m.percIcmsCredito; dtalter = m.dtalter; hralter = m.hralter; codusuario = m.codusuario; inativo = m.inativo;
        }
    }

    public class dtCDPRODUTOORIGEM
    {
        public dtCDPRODUTOORIGEM(int codProd, int idCdOrigem, int codImpRemota)
        {
            CODPROD = codProd; IDCDORIGEM = idCdOrigem; CODIMP_REMOTA = codImpRemota;
        }
        public int CODPROD;
        public int IDCDORIGEM;
        public int CODIMP_REMOTA;
    }

    public class Vendedores
    {
        public int CodVendedor { get; set; }
        public string NomeVendedor { get; set; }
    }

    public class TiposDependente
    {
        public TiposDependente(int codTipoDependente, string descricao) { CODTIPODEPENDENTE = codTipoDependente; DESCRICAO = descricao; }
        public int CODTIPODEPENDENTE { get; set; }
        public string DESCRICAO { get; set; }
        /// <summary>
        /// Lets lists and combos that hold these objects display the description.
        /// </summary>
        public override string ToString() { return DESCRICAO; }
    }

    public class Dependentes
    {
        public int CodDependente { get; set; }
        public string NomeDependente { get; set; }
        public TiposDependente TipoDependente { get; set; }
        public bool Inativo { get; set; }
    }

    public class bloqueios
    {
    }

    public class EstruturaChaveAcesso
    {
        public string UF, AAMM, CNPJ, Modelo, Serie, TipoEmissao, CodigoChave, DigitoVerificador;
        public int NrNota;
    }

    public class clsNomeCampos
    {
        public clsNomeCampos(string campoCodigo, string campoDescricao, string tituloCodigo, string tituloDescricao)
        {
            CampoCodigo = campoCodigo; CampoDescricao = campoDescricao; TituloCodigo = tituloCodigo; TituloDescricao = tituloDescricao;
        }
        public string CampoCodigo, CampoDescricao, TituloCodigo, TituloDescricao;
    }

    /// <summary>Code/description lookup over one table: by code, or by picking from the list.</summary>
    public class clsBasePesquisa
    {
        private DatabaseConnection db;
        private clsNomeCampos campos;
        private string titulo, tabela, filtro, join, ordem, msgInexistente;

        public clsBasePesquisa(DatabaseConnection aDatabase, clsNomeCampos aCampos, string aTitulo, string aTabela, string aFiltro, string aJoin, string aOrdem, string aMsgInexistente)
        {
            db = aDatabase; campos = aCampos; titulo = aTitulo; tabela = aTabela; filtro = aFiltro; join = aJoin; ordem = aOrdem; msgInexistente = aMsgInexistente;
        }

        public bool blnAutoPesquisaAssistente;
        public bool blnMostrarMensagens;
        public int Codigo;
        public string Descricao;

        /// <summary>
        /// The join text comes before the WHERE, and the filter is left out when it is empty; for
        /// example, fields COD and DESCR, table CDX and filter ATIVO='S' give "SELECT COD, DESCR
        /// FROM CDX  WHERE ATIVO='S'".
        /// </summary>
        private string Sql()
        {
            return "SELECT " + campos.CampoCodigo + ", " + campos.CampoDescricao + " FROM " + tabela + " " + join
                + (filtro != "" ? " WHERE " + filtro : "");
        }

        public void PesquisaDescricao()
        {
            // Joins with AND when Sql() already has a WHERE; for example, with the filter above
            // and Codigo 5 it appends " AND COD = 5", otherwise " WHERE COD = 5".
            Descricao = db.SQL(Sql() + (filtro != "" ? " AND " : " WHERE ") + campos.CampoCodigo + " = " + Codigo.ToString()).ToString();
            // An empty description counts as not found; the warning appears only when
            // blnMostrarMensagens is set.
            if (string.IsNullOrEmpty(Descricao) && blnMostrarMensagens)
                Msg.Warning(msgInexistente);
        }

        public void PesquisaCodigo()
        {
            // Cells[0] and Cells[1] below depend on Sql() listing the code before the description.
            DataTable t = db.AsDataset(Sql() + " ORDER BY " + ordem).Tables[0];
            using (Form f = new Form { Text = titulo, Width = 420, Height = 360, StartPosition = FormStartPosition.CenterParent })
            {
                DataGridView g = new DataGridView { Dock = DockStyle.Fill, DataSource = t, ReadOnly = true, SelectionMode = DataGridViewSelectionMode.FullRowSelect };
                // Double-clicking a row closes the modal dialog with OK.
                g.DoubleClick += delegate { f.DialogResult = DialogResult.OK; };
                f.Controls.Add(g);
                // Closing any other way leaves Codigo and Descricao as they were.
                if (f.ShowDialog() == DialogResult.OK && g.CurrentRow != null)
                {
                    Codigo = ConvertValue.ToInt(g.CurrentRow.Cells[0].Value);
                    Descricao = Convert.ToString(g.CurrentRow.Cells[1].Value);
                }
            }
        }
    }
}

namespace Draberix.Solus.CRUD
{
    /// <summary>A row of HISTORICOBLOQCLI (customer block/unblock history).</summary>
    public class HISTORICOBLOQCLI
    {
        public int IDHISTORICOBLOQCLI;
        public int CODCLI;
        public DateTime DTBLOQUEIO;
        public DateTime DTDESBLOQUEIO;
        public string MOTIVOBLOQUEIO;
        public int TIPOBLOQUEIO;

        /// <summary>
        /// Copies all six columns, including the identity.
        /// </summary>
        public void Assign(HISTORICOBLOQCLI tb)
        {
            IDHISTORICOBLOQCLI = tb.IDHISTORICOBLOQCLI; CODCLI = tb.CODCLI; DTBLOQUEIO = tb.DTBLOQUEIO;
            DTDESBLOQUEIO = tb.DTDESBLOQUEIO; MOTIVOBLOQUEIO = tb.MOTIVOBLOQUEIO; TIPOBLOQUEIO = tb.TIPOBLOQUEIO;
        }
    }
}

namespace Draberix.Solus
{
    /// <summary>Reads one CDPROMOCAOITEM row into Tab.</summary>
    public class bsCDPROMOCAOITEM : Draberix.Sql_Assistant.mdlCrud
    {
        public CDPROMOCAOITEM Tab = new CDPROMOCAOITEM();

        public bsCDPROMOCAOITEM(DatabaseConnection adb, Draberix.Sql_Assistant.SqlAssistant asa) : base(adb, asa) { }

        public override void Open(int id)
        {
            DataSet ds = db.AsDataset("SELECT * FROM CDPROMOCAOITEM WHERE ID = " + id.ToString());
            // When no row matches the id, Tab keeps the values it already had.
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                Tab.IDITEM = ConvertValue.ToInt("ID", ds);
                Tab.CODPROMO = ConvertValue.ToInt("CODPROMO", ds);
                Tab.CODBARRA = ConvertValue.ToString("CODBARRA", ds);
                Tab.STATUS = ConvertValue.ToString("STATUS", ds);
                Tab.DATADE = ConvertValue.ToDateTime("DATADE", ds);
                Tab.DATAATE = ConvertValue.ToDateTime("DATAATE", ds);
                // The PRECOPROMO column goes to PRECOPROMOCIONAL.
                Tab.PRECOPROMOCIONAL = ConvertValue.ToDecimal("PRECOPROMO", ds);
                // Only "S" counts as true; any other value, including empty, gives false.
                Tab.PROMO_SEM_VENC = ConvertValue.ToString("PROMO_SEM_VENC", ds) == "S";
            }
        }

        public override bool Save(Draberix.Sql_Assistant.enmCrud tp)
        {
            return false;
        }
    }
}
