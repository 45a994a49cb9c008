/*
 * Builds small register edit forms from a flat list of caption/column pairs. The constructor lays
 * out one label and one text box per pair. OnLoad fills the boxes from the row whose key equals
 * ID. ToConfirm requires every box to be filled, then writes them back as an insert or an update.
 * Subclasses pass only the table, the key column and the pairs. They may also override
 * CamposExtras to add columns not shown on screen, and Db to use another connection.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Draberix.Class;
using Draberix.Database;
using Draberix.Dialog;
using Draberix.Models;
using Draberix.Sql_Assistant;

namespace Draberix.Solus
{
    /// <summary>
    /// Edit form of the small registers (Cad*): one labelled text box per column of one table, read by
    /// the key in ID and written back through SqlAssistant on confirm.
    /// </summary>
    public class frmCadSimples : mdlBaseEdit
    {
        private readonly string tabela;
        private readonly string chave;
        private readonly string[] colunas;
        protected readonly TextBox[] campos;

        protected virtual DatabaseConnection Db { get { return Global.Dados.db; } }

        public frmCadSimples(string aTitulo, string aTabela, string aChave, params string[] aCampos)
        {
            Text = aTitulo; tabela = aTabela; chave = aChave;
            // aCampos alternates caption and column name, so integer division gives the row count;
            // frmCadCategoria passes 4 items, giving 2 columns, and an odd trailing item would be
            // dropped.
            colunas = new string[aCampos.Length / 2];
            campos = new TextBox[colunas.Length];
            // Height grows 28 px per row: with 2 columns it is 60 + 28 * 2 = 116.
            ClientSize = new Size(420, 60 + 28 * colunas.Length);
            for (int i = 0; i < colunas.Length; i++)
            {
                colunas[i] = aCampos[2 * i + 1];
                Controls.Add(new Label { Text = aCampos[2 * i], Location = new Point(10, 13 + 28 * i), Width = 120 });
                campos[i] = new TextBox { Name = "txt" + colunas[i], Location = new Point(135, 10 + 28 * i), Width = 270 };
                Controls.Add(campos[i]);
            }
            // The boxes are added straight onto the form, so the inherited tab control is hidden
            // when it exists.
            if (tcEdit != null) tcEdit.Visible = false;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // An ID of 0 means a new record, so there is no row to read and the boxes stay empty.
            if (ID.ToInt() == 0) return;
            // Columns are selected in the order of colunas, so value i lands in campos[i].
            DataSet ds = Db.AsDataset("SELECT " + string.Join(", ", colunas) + " FROM " + tabela + " WHERE " + chave + " = " + ID.ToInt().ToString());
            for (int i = 0; i < colunas.Length; i++)
                campos[i].Text = ConvertValue.ToString(colunas[i], ds);
        }

        protected virtual void CamposExtras(SqlAssistant sa) { }

        public override void ToConfirm()
        {
            // Every column is required; the first one that is blank after trimming gets a warning
            // and the focus, and nothing is written.
            for (int i = 0; i < colunas.Length; i++)
                if (campos[i].Text.Trim() == "")
                {
                    Msg.Warning("Informe " + colunas[i]);
                    campos[i].Focus();
                    return;
                }
            SqlAssistant sa = new SqlAssistant(Db);
            sa.Table = tabela;
            for (int i = 0; i < colunas.Length; i++)
                sa.AddField(colunas[i], campos[i].Text.Trim());
            // Runs after the on-screen fields are added, so subclasses only append their own
            // columns to the same statement.
            CamposExtras(sa);
            bool ok;
            if (StatusForm == enmStatusForm.Insert)
            {
                int codigo;
                // The generated key comes back in codigo and is stored in ID, so a later save from
                // this form updates that row instead of inserting again.
                ok = sa.Insert(out codigo, chave);
                if (ok) ID.CentralObject = codigo;
            }
            else
                ok = sa.Update(" WHERE " + chave + " = " + ID.ToInt().ToString());
            // The base confirm step runs only after a successful write.
            if (ok)
                base.ToConfirm();
            else
                Msg.Error("Não foi possível gravar o registro em " + tabela);
        }
    }

    public class frmCadCategoria : frmCadSimples
    {
        public frmCadCategoria() : base("Categoria", "CDCATEGORIA", "IDCATEGORIA", "Descrição", "DESCRICAO", "Inativo (0/1)", "INATIVO") { }
    }

    public class frmCadEvento : frmCadSimples
    {
        public frmCadEvento() : base("Evento", "CDEVENTO", "IDEVENTO", "Descrição", "DESCRICAO", "Inativo (0/1)", "INATIVO") { }
    }

    public class mdfCadGenero : frmCadSimples
    {
        public mdfCadGenero() : base("Gênero", "CDGENEROS", "CODGENERO", "Descrição", "DESCRICAO", "Inativo (S/N)", "INATIVO") { }
    }

    public class mdfCadGrupo : frmCadSimples
    {
        public mdfCadGrupo() : base("Grupo", "CDGRUPOS", "IDGRUPO", "Código", "CODGRUPO", "Grupo", "GRUPO", "Cód. gênero", "CODGENERO", "Inativo (S/N)", "INATIVO") { }
    }

    public class mdfCadSubGrupo : frmCadSimples
    {
        public mdfCadSubGrupo() : base("Subgrupo", "CDSUBGRUPOS", "IDSUBGRUPO", "Código", "CODSUBGRUPO", "Descrição", "DESCRICAO", "Cód. grupo", "CODGRUPO", "Cód. gênero", "CODGENERO", "Inativo (S/N)", "INATIVO") { }
    }

    public class CadTipoProduto : frmCadSimples
    {
        public CadTipoProduto() : base("Tipo de produto", "CDTIPOPRODUTO", "CODTIPOPRODUTO", "Descrição", "DESCRICAO", "Vende (S/N)", "VENDE", "Inativo (S/N)", "INATIVO") { }
    }

    public class frmCadRegras : frmCadSimples
    {
        /// <summary>
        /// Passed in by the caller and written to CODUSUARIO on every save.
        /// </summary>
        private readonly int codUsuario;

        public frmCadRegras(int aCodUsuario) : base("Regra de tributação", "CDREGRAS", "IDREGRA", "Tipo (P/E)", "TIPOREGRA", "Cód. tributação", "CODTRIB",
            "CFOP", "CODCFOP", "Cód. alíquota", "CODALIQ", "% ICMS crédito", "PERCICMSCR", "Inativo (0/1)", "INATIVO")
        {
            codUsuario = aCodUsuario;
        }

        protected override void CamposExtras(SqlAssistant sa)
        {
            // These stamps are added on both insert and update, so each save records the current
            // date, time and user.
            sa.AddField("DTALTER", enmTypeDateField.Date, DateTime.Now);
            sa.AddField("HRALTER", enmTypeDateField.Time, DateTime.Now);
            sa.AddField("CODUSUARIO", codUsuario);
        }
    }

    public class frmCadDocTransporte : frmCadSimples
    {
        /// <summary>
        /// The static fields are shared by all instances and must be assigned before the form
        /// loads, because Db reads db.
        /// </summary>
        public static DatabaseConnection db;
        public static dbUtils dbU;
        public static int codUsuario;

        protected override DatabaseConnection Db { get { return db; } }

        public frmCadDocTransporte() : base("Documento fiscal de transporte", "CDDOCFISCALTRANSPORTE", "ID_CDDOCFISCALTRANSPORTE",
            "Nota (F/E)", "IDLANCTELAS", "Id da nota", "IDREF", "Transportadora", "CODTRANS", "Nº documento", "NRDOC", "Série", "SERIE", "Emissão", "DTEMISSAO") { }

        protected override void CamposExtras(SqlAssistant sa)
        {
            // STATUS is set only on insert, so an update leaves the stored status unchanged.
            if (StatusForm == enmStatusForm.Insert) sa.AddField("STATUS", "AB");
            sa.AddField("DTALTER", enmTypeDateField.Date, DateTime.Now);
        }
    }
}
