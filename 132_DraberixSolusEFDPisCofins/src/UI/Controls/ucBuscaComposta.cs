using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;
using Draberix.Database;
using System.Drawing.Design;
using Draberix.ExtensionMethods;
using Draberix.Dialog;
using Draberix.Class;

namespace Draberix.Solus.EFD.PisCofins.UI.Controls
{
    public partial class ucBuscaComposta : UserControl
    {
        #region Variáveis Internas

        private String _Query;
        private String _DescriptionField;
        private String _SearchField;
        private String _AuxField;
        private String _NotFoundMessage = "Nenhum item encontrado!";
        private String _Advancedfilter;
        private String _CommonFilter;
        private Int32 _PressTab = 0;
        private DatabaseConnection _Connection;
        private List<AdvancedCol> Colunas = new List<AdvancedCol> { };
        private DataSet SearchDataset;
        private Boolean _ShowMessage = true;
        private bool _SearchOnLeave;

        #endregion

        #region Eventos

        [Category("Special Events")]
        [Description("Evento disparado antes de realizar a busca avançada.")]
        public event onBefore onBeforeAdvancedSearch = new onBefore(a => { });

        [Category("Special Events")]
        [Description("Event disparando antes de começar a busca comum.")]
        public event onBefore onBeforeCommonSearch = new onBefore(a => { });

        [Category("Special Events")]
        [Description("Evento disparado no início do processo de pesquisa.")]
        public event onBefore onSearchInit = new onBefore(a => { });

        [Category("Special Events")]
        [Description("Evento disparado logo após realizar a busca avançada(antes da função retornar dados).")]
        public event onAfter onAfterAdvancedSearch = new onAfter(a => { });

        [Category("Special Events")]
        [Description("Evento disparado logo após realizar a busca simples(antes da função retornar dados).")]
        public event onAfter onAfterCommonSearch = new onAfter(a => { });

        [Category("Special Events")]
        [Description("Evento disparado após o final do processo de pesquisa(funções ja retornaram e campos ja foram populados).")]
        public event onAfter onSearchEnd = new onAfter(a => { });

        #endregion

        #region Construtores

        public ucBuscaComposta()
        {
            InitializeComponent();
        }

        public ucBuscaComposta(string ExternQuery, string searchField, string DescField, string auxField)
        {
            InitializeComponent();
            this.Query = ExternQuery;
            this.DescriptionField = DescField;
            this.AuxField = auxField;
            this.SearchField = searchField;
            Connection = Globals.db;

            if (!_SearchOnLeave)
            {
                this.txtPesquisa.Leave -= new System.EventHandler(this.txtPesquisa_Leave);
            }
        }

        #endregion

        #region Propriedades

        #region Internas

        /// <summary>
        /// Propriedade para retornar o Conteudo da LabelDescrição.
        /// </summary>
        [Browsable(false)]
        public string Description
        {
            get
            {
                return Convert.ToString(lblDescricao.Text);
            }
            set
            {
                lblDescricao.Text = value;
            }
        }

        /// <summary>
        /// Propriedade para retornar o Conteudo da LablelAuxiliar.
        /// </summary>
        [Browsable(false)]
        public string Aux
        {
            get
            {
                return Convert.ToString(lblAux.Text);
            }
            set
            {
                lblAux.Text = value;
            }
        }

        /// <summary>
        /// Propriedade para retornar e setar o Conteudo da TextBox.
        /// </summary>
        [Browsable(false)]
        public string Arg
        {
            get
            {
                return Convert.ToString(txtPesquisa.Text);
            }
            set
            {
                txtPesquisa.Text = value;
            }
        }

        #endregion

        #region Sizes

        /// <summary>
        /// Propriedade para a Largura do campo de Descrição.
        /// </summary>
        [Category("Control Sizes")]
        [Description("Largura do campo de Descrição.")]
        public int DescriptionWidth
        {
            get
            {
                return this.lblDescricao.Width;
            }
            set
            {
                this.lblDescricao.Width = value;
            }
        }

        /// <summary>
        /// Propriedade para a Altura do campo de Descrição.
        /// </summary>
        [Category("Control Sizes")]
        [Description("Altura do campo de Descrição.")]
        public int DescriptionHeight
        {
            get
            {
                return this.lblDescricao.Height;
            }
            set
            {
                this.lblDescricao.Height = value;
            }
        }

        /// <summary>
        /// Propriedade para a Largura do campo Auxiliar.
        /// </summary>
        [Category("Control Sizes")]
        [Description("Largura do campo Auxiliar.")]
        public int AuxWidth
        {
            get
            {
                return this.lblAux.Width;
            }
            set
            {
                this.lblAux.Width = value;
            }
        }

        /// <summary>
        /// Propriedade para a Altura do campo Auxiliar.
        /// </summary>
        [Category("Control Sizes")]
        [Description("Altura do campo Auxiliar.")]
        public int AuxHeight
        {
            get
            {
                return this.lblAux.Height;
            }
            set
            {
                this.lblAux.Height = value;
            }
        }

        /// <summary>
        /// Propriedade para a Largura do campo de Busca.
        /// </summary>
        [Category("Control Sizes")]
        [Description("Largura do campo de Busca.")]
        public int SearchWidth
        {
            get
            {
                return this.txtPesquisa.Width;
            }
            set
            {
                this.txtPesquisa.Width = value;
            }
        }

        /// <summary>
        /// Propriedade para a Altura do campo de Busca.
        /// </summary>
        [Category("Control Sizes")]
        [Description("Altura do campo de Busca.")]
        public int SearchHeight
        {
            get
            {
                return this.txtPesquisa.Height;
            }
            set
            {
                this.txtPesquisa.Height = value;
            }
        }
        
        #endregion

        #region Avançadas

        /// <summary>
        /// Propriedade para configurar título do ucComposta.
        /// </summary>
        [Category("Opções Avançadas")]
        [Description("Label que descreve o a busca.")]
        public string lblControl
        {
            get
            {
                return this.lblPesquisa.Text;
            }
            set
            {
                this.lblPesquisa.Text = value;
            }
        }

        /// <summary>
        /// Propriedade para Definir Query a ser realizada na pesquisa.
        /// </summary>
        [Category("Opções Avançadas")]
        [Description("Query a ser utilizada na busca, deve conter um token para ser subistituido no formato {0}.")]
        [Editor("System.ComponentModel.Design.MultilineStringEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
        public string Query
        {
            get
            {
                return _Query;
            }
            set
            {
                _Query = value;
            }
        }

        /// <summary>
        /// Propriedade para Definir Coluna que vai ser usada para Descrição.
        /// </summary>
        [Category("Opções Avançadas")]
        [Description("Coluna que vai ser usada para preencher a label de descrição.")]
        public string DescriptionField
        {
            get
            {
                return _DescriptionField;
            }
            set
            {
                _DescriptionField = value;
            }
        }

        /// <summary>
        /// Propriedade para definir coluna que vai ser usada para pesquisa.
        /// </summary>
        [Category("Opções Avançadas")]
        [Description("Coluna que vai ser usada para pesquisa(Vai ser substituida no Token da query).")]
        public string SearchField
        {
            get
            {
                return _SearchField;
            }
            set
            {
                _SearchField = value;
            }
        }

        /// <summary>
        /// Propriedade para definir coluna que vai ser usada para Auxiliar.
        /// </summary>
        [Category("Opções Avançadas")]
        [Description("Coluna que vai ser usada para preencher o campo auxiliar da descricao.")]
        public string AuxField
        {
            get
            {
                return _AuxField;
            }
            set
            {
                _AuxField = value;
            }
        }

        /// <summary>
        /// Propriedade para Definir Filtro de BuscaAvançada.
        /// </summary>
        [Category("Opções Avançadas")]
        [Description("Filtro para a Busca avançada, deve conter os argumentos do WHERE mas sem escrever o mesmo.")]
        public string AdvancedFilter
        {
            get
            {
                return _Advancedfilter;
            }
            set
            {
                _Advancedfilter = value;
            }
        }

        /// <summary>
        /// Propriedade para Definir Filtro para busca Comum.
        /// </summary>
        [Category("Opções Avançadas")]
        [Browsable(true)]
        public string CommonFilter
        {
            get
            {
                return _CommonFilter;
            }
            set
            {
                _CommonFilter = value;
            }
        }

        /// <summary>
        /// Propriedade para definir mensagem para quando a busca não localizar o código.
        /// </summary>
        [Category("Opções Avançadas")]
        [Description("Mensagem para quando a busca não retornar nada.")]
        public string NotFoundMessage
        {
            get
            {
                return _NotFoundMessage;
            }
            set
            {
                _NotFoundMessage = value;
            }
        }

        /// <summary>
        /// Propriedade para definir para quantas vezes o tab será pressionado para jogar o foco no próximo campo.
        /// </summary>
        [Category("Opções Avançadas")]
        [Description("Quantas vezes o tab vai ser pressionado após o retorno da pesquisa.")]
        public int PressTab
        {
            get
            {
                return _PressTab;
            }
            set
            {
                _PressTab = value;
            }
        }

        /// <summary>
        /// Propriedade para definir a conexão com a base de dados.
        /// </summary>
        [Browsable(false)]
        public DatabaseConnection Connection
        {
            get
            {
                if (_Connection == null)
                    _Connection = Globals.db;
                return _Connection;
            }
            set
            {
                _Connection = value;
            }
        }

        /// <summary>
        /// Propriedade para mostrar ou não mensagem de NotFound.
        /// </summary>
        [Category("Opções Avançadas")]
        [Description("Mostrar ou não alerta quando nada for encontrado.")]
        [DefaultValue(true)]
        public Boolean ShowMessage
        {
            get
            {
                return _ShowMessage;
            }
            set
            {
                _ShowMessage = value;
            }
        }

        /// <summary>
        /// Propriedade para mostrar ou não o campo auxiliar.
        /// </summary>
        [Category("Opções Avançadas")]
        [Description("Mostrar ou não campo auxiliar.")]
        [DefaultValue(true)]
        public Boolean ShowAux
        {
            get
            {
                return lblAux.Enabled;
            }
            set
            {
                lblAux.Enabled = lblAux.Visible = value;
            }
        }

        /// <summary>
        /// Propriedade para definir se deve realizar pesquisa ao sair do campo.
        /// </summary>
        [Category("Opções Avançadas")]
        [Description("Pesquisa ou não ao sair do campo.")]
        [DefaultValue(true)]
        public Boolean SearchOnLeave
        {
            get
            {
                return _SearchOnLeave;
            }
            set
            {
                _SearchOnLeave = value;
            }
        }

        #endregion

        #endregion

        #region Funções Externas

        /// <summary>
        /// Função para Setar o nome da label de pesquisa.
        /// </summary>
        /// <param name="LabelText">Texto que vai ser exibido no campo label.</param>
        public void SetSearchLabel(string LabelText)
        {
            lblPesquisa.Text = LabelText;
        }

        /// <summary>
        /// Adiciona uma nova coluna a ser usada na busca avançada.
        /// </summary>
        /// <param name="ColName">Nome da coluna a ser retornada, usado também como label da coluna.</param>
        /// <param name="Largura">Tamanho das Colunas.</param>
        /// <param name="Alignment">Alinhamento do Texto dentro da coluna.</param>
        public void AddAdvancedCol(string ColName, int Largura, HorizontalAlignment Alignment)
        {
            AddAdvancedCol(ColName, ColName, Largura, Alignment);
        }

        /// <summary>
        /// Adiciona uma nova coluna a ser usada na busca avançada.
        /// </summary>
        /// <param name="Alias">Alias que será exibido nas colunas.</param>
        /// <param name="ColName">Nome da coluna a ser retornada.</param>
        /// <param name="Largura">Tamanho da Coluna para ser exibida.</param>
        /// <param name="Alignment">Alinhamento do texto dentro da coluna.</param>
        public void AddAdvancedCol(string Alias, string ColName, int Largura, HorizontalAlignment Alignment)
        {
            Colunas.Add(new AdvancedCol(Alias, ColName, Largura, Alignment));
        }

        /// <summary>
        /// Limpa a lista de colunas de pesquisa avançada.
        /// </summary>
        public void ClearAdvancedCols()
        {
            Colunas.Clear();
        }

        /// <summary>
        /// Função para executar a pesquisa.
        /// </summary>
        /// <param name="FieldValue">Campo externo para ser pesquisado(se for null ou vazio vai abrir a busca avançada).</param>
        /// <returns>Retorna se encontrou algo ou não.</returns>
        public Boolean Pesquisa(string FieldValue)
        {
            onSearchInit.Invoke(this);
            Boolean Retorno = false;
            if (!string.IsNullOrEmpty(FieldValue))
            {
                Retorno = Busca(FieldValue);
            }
            else
            {
                if (Colunas.Count > 0)
                {
                    Retorno = BuscaAvancada(FieldValue);
                }
                else
                {
                    Skip = true;
                }
            }
            if (Retorno)
            {
                SetField(lblDescricao, ConvertValue.ToString(DescriptionField, SearchDataset));
                SetField(lblAux, ConvertValue.ToString(AuxField, SearchDataset));
                SetField(txtPesquisa, ConvertValue.ToString(_SearchField, SearchDataset));
                if (!SkipTab)
                    SendTab(_PressTab);
            }
            else
            {
                ResetAll();
                if (ShowMessage && !Skip)
                    Msg.Warning(NotFoundMessage);
            }
            Skip = false;
            SkipTab = false;
            onSearchEnd.Invoke(this);
            return Retorno;
        }

        /// <summary>
        /// Método para realizar a busca avançada, somente quando o campo é Vazio.
        /// </summary>
        /// <param name="SearchCod">Codigo a ser pesquisado, por padrão vai ser sempre vazio</param>
        /// <returns>Valor boolean informando se obteve sucesso ou não.</returns>
        public Boolean BuscaAvancada(string SearchCod)
        {
            onBeforeAdvancedSearch.Invoke(this);
            Boolean retorno = false;
            List<string> ConstructionQueryString = new List<string> { };
            Draberix.Forms.AdvancedQuery EditTable = new Draberix.Forms.AdvancedQuery(this.Connection, this.Name, lblPesquisa.Text);
            if (!string.IsNullOrEmpty(_Advancedfilter))
            {
                EditTable.AditionalFilter = _Advancedfilter;
            }
            foreach (AdvancedCol col in Colunas)
            {
                EditTable.AddColumn(col.ColAlias, col.ColName, col.ColSize, col.ColAlign);
                ConstructionQueryString.Add(col.ColName);
            }
            EditTable.Sql = BuildCompositeQuery(Query, ConstructionQueryString);
            EditTable.Table = ExtractTableFromQuery(Query);
            if (EditTable.Confirmed())
            {
                this.Update();
                string campo = EditTable.RetornaCampo(_SearchField);
                if (!string.IsNullOrEmpty(campo))
                {
                    retorno = Busca(campo);
                }
            }
            else
                if (EditTable.ID.CentralObject == null)
                {
                    retorno = false;
                    Skip = true;
                }
            onAfterAdvancedSearch.Invoke(this);
            return retorno;
        }

        /// <summary>
        /// Função para realizar a busca simples.
        /// </summary>
        /// <param name="SearchCod">Codigo ou argumentos da busca.</param>
        /// <returns>Valor boolean informando se a busca foi executada com sucesso.</returns>
        public Boolean Busca(string SearchCod)
        {
            try
            {
                onBeforeCommonSearch.Invoke(this);
                // The searched text goes as the parameter @ARG in place of the query's token (quoted or not), never as SQL text.
                string sql = string.Format("{0} {1}", string.Format(Query.Replace("'{0}'", "{0}"), "@ARG"), _CommonFilter);
                SearchDataset = new DataSet();
                IDbConnection conn = Connection.Conn;
                bool fechar = conn.State != ConnectionState.Open;
                try
                {
                    if (fechar) conn.Open();
                    using (IDbCommand cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = sql;
                        IDbDataParameter p = cmd.CreateParameter();
                        p.ParameterName = "@ARG";
                        p.Value = SearchCod;
                        cmd.Parameters.Add(p);
                        using (IDataReader r = cmd.ExecuteReader())
                            SearchDataset.Load(r, LoadOption.OverwriteChanges, "Table");
                    }
                }
                catch (Exception e)
                {
                    // As Connection.AsDataset: a failing query (text that is no value of the column) finds nothing.
                    DataBaseLog.Add(e.Message);
                }
                finally { if (fechar) conn.Close(); }
                onAfterCommonSearch.Invoke(this);
                return (SearchDataset.Tables.Count > 0) && (SearchDataset.Tables[0].Rows.Count > 0);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Função para criar uma Query de SELECT com as colunas informadas.
        /// </summary>
        /// <param name="Query">Query original que contem a Tabela.</param>
        /// <param name="Colunas">Colunas a serem retornadas.</param>
        /// <returns>String contento query utilizada.</returns>
        private string BuildCompositeQuery(string Query, List<string> Colunas)
        {
            string Tabela = ExtractTableFromQuery(Query);
            string Cols = "*";
            if (Colunas.Count > 0)
                Cols = Colunas.Join(",");
            if (!String.IsNullOrEmpty(Tabela))
                return String.Format("SELECT {0} FROM {1}", Cols, Tabela);
            return string.Empty;
        }

        /// <summary>
        /// Função para criar uma Query simples de SELECT FROM TO
        /// </summary>
        /// <param name="Query">Query original que contem a Tabela.</param>
        /// <returns>String contento query utilizada.</returns>
        private string BuildSimpleQuery(string Query)
        {
            string Tabela = ExtractTableFromQuery(Query);
            if (!string.IsNullOrEmpty(Tabela))
                return string.Format("SELECT * FROM {0}", Tabela);
            return string.Empty;
        }

        /// <summary>
        /// Retorna a Condição do Token para que o usuario possa fazer joins na query que gera a busca.
        /// </summary>
        /// <param name="Query">Query originalmente programada para a busca.</param>
        /// <returns>Retorna a condição do token para que seja aplicada a em uma função join para a query montada dinamicamente.</returns>
        private string ExtractTokenCondition(string Query)
        {
            string[] delimitandoresChecagem = { "=", ">=", "<=", "<", ">", "!=", "<>", "==" };
            string[] delimitadoresRalocamento = { ",", " " };
            string SubQueryEsquerda = String.Empty;
            int nIndexToken = Query.IndexOf("{0}");
            if (nIndexToken < 0)
                return String.Empty;

            SubQueryEsquerda = Query.Substring(0, nIndexToken);

            int nIndex = 0;
            foreach (string delimitador in delimitandoresChecagem)
            {
                nIndex = (nIndex >= SubQueryEsquerda.LastIndexOf(delimitador)) ? nIndex : SubQueryEsquerda.LastIndexOf(delimitador);
            }
            if (nIndex < 0)
                return String.Empty;

            SubQueryEsquerda = SubQueryEsquerda.Substring(0, nIndex);

            int nIndex2 = 0;
            foreach (string delimitador in delimitadoresRalocamento)
            {
                nIndex2 = (nIndex2 >= SubQueryEsquerda.LastIndexOf(delimitador)) ? nIndex2 : SubQueryEsquerda.LastIndexOf(delimitador);
            }
            if (nIndex2 < 0)
                return String.Empty;

            if (nIndex2 >= 0 && nIndex >= 0 && nIndexToken >= 0)
                return Query.Substring(nIndex2 + 1, nIndex - (nIndex2 + 1));

            return String.Empty;
        }

        /// <summary>
        /// Función para extrair a tabela da query originalmente montada.
        /// </summary>
        /// <param name="Query">Query que estará contida a tabela desejada.</param>
        /// <returns>Retorna uma string com o conteudo da tabela.</returns>
        private string ExtractTableFromQuery(string Query)
        {
            Query = Query.ToUpper();
            int startTableIndex = Query.IndexOf("FROM ");
            startTableIndex += "FROM ".Length;
            int endTableIndex = Query.IndexOf(" ", startTableIndex);
            int quebrandoLinha = Query.IndexOf("\r", startTableIndex);
            int quebrandoLinha2 = Query.IndexOf("\n", startTableIndex);
            endTableIndex = (endTableIndex > quebrandoLinha) && (quebrandoLinha >= 0) ? ((quebrandoLinha > quebrandoLinha2) && (quebrandoLinha2 >= 0) ? quebrandoLinha2 : quebrandoLinha) : endTableIndex;
            return Query.Substring(startTableIndex, endTableIndex - startTableIndex);
        }

        /// <summary>
        /// Função para Preencher um campo.
        /// </summary>
        /// <param name="FieldToSet">Objeto do campo a ser preenchido.</param>
        /// <param name="Value">Valor a ser inserido no campo.</param>
        private void SetField(object FieldToSet, object Value)
        {
            if (FieldToSet != null)
            {
                try
                {
                    Type tipo = FieldToSet.GetType();
                    if (tipo.Name == typeof(TextBox).Name)
                    {
                        ((TextBox)FieldToSet).Text = Convert.ToString(Value);
                    }
                    else if (tipo.Name == typeof(Label).Name)
                    {
                        ((Label)FieldToSet).Text = Convert.ToString(Value);
                    }
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Função para Resetar o Campo
        /// </summary>
        /// <param name="FieldToReset">Objeto do campo a ser resetado.</param>
        private void ResetField(object FieldToReset)
        {
            if (FieldToReset != null)
            {
                try
                {
                    Type tipo = FieldToReset.GetType();
                    if (tipo.Name == typeof(TextBox).Name)
                    {
                        ((TextBox)FieldToReset).Clear();
                    }
                    else if (tipo.Name == typeof(Label).Name)
                    {
                        ((Label)FieldToReset).ResetText();
                    }
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Função para resetar todos os campos de uma vez só.
        /// </summary>
        public void ResetAll()
        {
            ResetField(lblDescricao);
            ResetField(lblAux);
            ResetField(txtPesquisa);
        }

        /// <summary>
        /// Função Para Retornar um campo de pesquisa como string.
        /// </summary>
        /// <param name="FieldName">Nome do campo que será retornado.</param>
        /// <returns>Valor contido no campo ou string vazia,</returns>
        public String TryGetFieldAsString(String FieldName)
        {
            String retorno = String.Empty;
            try
            {
                if (SearchDataset != null)
                {
                    retorno = ConvertValue.ToString(FieldName, SearchDataset);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return retorno;
        }

        /// <summary>
        /// Função para programaticamente pressionar(como se tivesse pressionando fisicamente) a tecla Tab.
        /// </summary>
        /// <param name="Vezes">Quantidade de vezes que deverá ser pressionado pressionado.</param>
        private void SendTab(int Vezes = 1)
        {
            while (Vezes > 0)
            {
                System.Windows.Forms.SendKeys.Send("{TAB}");
                Vezes--;
            }
        }

        #endregion

        #region Eventos

        private void txt_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                Pesquisa(txtPesquisa.Text);
            }
        }

        private void btnPesquisa_Click(object sender, EventArgs e)
        {
            Pesquisa(null);
        }

        private void txtPesquisa_Leave(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(txtPesquisa.Text))
            {
                SkipTab = true;
                Pesquisa(txtPesquisa.Text);
            }
            else
            {
                ResetAll();
            }
        }

        #endregion
        private Boolean Skip = false;
        private bool SkipTab = false;
    }
}
