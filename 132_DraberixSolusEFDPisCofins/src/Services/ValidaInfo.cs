/*
 * Checks PIS/COFINS-related data for missing or inconsistent values and gathers each problem found
 * into one shared DataSet table. Validar loads the sources for one area (issued invoices, PDV
 * sales, registers or received invoices) from Globals query properties into public fields. It then
 * calls the matching Validar* method, which narrows the records, sends a progress total through
 * the callback and runs the Get*InfoInvalidos loops. Each loop builds object[] rules of value,
 * message, column and optional bool flags; ValidarNullo turns the failing rules into a
 * comma-joined message and a column list, and each failing record becomes one row in the table
 * built by CriaDataSet. ValidarCadastros reads nffat, nfentrada and vdaCodigosPdv, which in this
 * class only Validar's other branches assign, and clears most fields afterwards, so the order of
 * calls on one instance matters.
 */
namespace Draberix.Solus.EFD.PisCofins.Services
{
    using Draberix.Database.LinqExtensions;
    using Draberix.Database.LinqExtensions.PredicateBuilderExtension;
    using Draberix.ExtensionMethods;
    using Draberix.Functions.ExtendedClasses.ExtendedConvert.ExtendedStringConvert;
    using Draberix.Solus.EFD.PisCofins.BLL.Rules;
    using Draberix.Solus.Entity.Entities.DBSOLUS;
    using Draberix.Solus.Entity.Entities.DBSOLUS.SAF;
    using CDCFOP = Draberix.Solus.Entity.Entities.DBSOLUS.CDCFOP;
    using CDCLIENTES = Draberix.Solus.Entity.Entities.DBSOLUS.SAF.CDCLIENTES;
    using CDFORNECEDOR = Draberix.Solus.Entity.Entities.DBSOLUS.SAF.CDFORNECEDOR;
    using NFENTRADA = Draberix.Solus.Entity.Entities.DBSOLUS.SAF.NFENTRADA;
    using NFENTRADAITEM = Draberix.Solus.Entity.Entities.DBSOLUS.SAF.NFENTRADAITEM;
    using NFFAT = Draberix.Solus.Entity.Entities.DBSOLUS.SAF.NFFAT;
    using NFFATITEM = Draberix.Solus.Entity.Entities.DBSOLUS.SAF.NFFATITEM;
    using Draberix.Solus.EFD.Info.Classes;
    using Draberix.Sql_Assistant;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Windows.Forms;
    using Draberix.Class;
    using DRABERIX.NFe2;
    using EnviaNFe = DRABERIX.NFe40.Classes.EnviaNFe;


    /// <summary>
    /// Classe que valida as informações de EmissaoNota, Vendas e Cadastro
    /// </summary>
    public sealed class ValidaInfo
    {
        private SqlAssistant asa;
        private DateTime dtInicial, dtFinal;
        /// <summary>
        /// Progress and status callback. Within this class it receives code 0 with a status text, 1
        /// with the total record count, 2 with an increment of 1 per processed record, 3 with null,
        /// and 4 with false before loading and true before validating.
        /// </summary>
        private Action<int, object> ExecutarRotinaExterna;
        /// <summary>
        /// Sources shared between Validar, which loads them, and the Validar* and Get* methods,
        /// which read them. Several are set to null after use, so a given area has to be loaded
        /// again by Validar before it can be checked again.
        /// </summary>
        public IQueryable<NFFAT> nffat;
        public IQueryable<NFFATITEM> nffatitem;
        public IQueryable<CDCFOP> cdcfop;
        public IQueryable<VDAPDV> vdapdv;
        public IQueryable<VDAPDV> vdaCodigosPdv;
        public IQueryable<VDAPDVITEMPIS> vdapdvitem;
        public IQueryable<CDCENTROCUSTO> cdcentrocusto;
        public IQueryable<CDCLIENTES> cdclientes;
        public IQueryable<CDCONTABILISTAS> cdcontabilistas;
        public IQueryable<CDFORMULARIOS> cdformularios;
        public IQueryable<CDFORNECEDOR> cdfornecedor;
        public IQueryable<MAPARESUMO_FALTANTE> maparesumo_pdv;
        public IQueryable<CDTIPONF> cdtiponf;
        public IQueryable<CDUNIDADES> cdunidades;
        public IQueryable<EMPRESA> empresa;
        public IQueryable<PARAM_PDV> param_pdv;
        public IQueryable<CDECFS> cdecfs;
        public IQueryable<NFENTRADA> nfentrada;
        public IQueryable<NFENTRADAITEM> nfentradaitem;
        public IQueryable<fis_nf_agrupamento> fis_nf_agrupamento;

        /// <summary>
        /// Leaves every field at its default, including the callback. The public source fields must
        /// be assigned before a validator reads them.
        /// </summary>
        public ValidaInfo()
        {
        }

        /// <summary>
        /// Stores the callback and the period, then copies the register sources from Globals.
        /// Validar uses these register sources and loads the invoice and sales sources itself.
        /// </summary>
        public ValidaInfo(DateTime dataInicial, DateTime dtFinal, Action<int, object> externMethod)
        {
            this.asa = new SqlAssistant(Globals.db);

            this.ExecutarRotinaExterna = externMethod;
            // Any start date before the fixed minimum in the code is raised to that minimum; a
            // later start date is kept as given.
            if (dataInicial < new DateTime(2011, 7, 1))
            {
                dataInicial = new DateTime(2011, 7, 1);
            }
            this.dtInicial = dataInicial;
            this.dtFinal = dtFinal;

            // Register tables are taken once here, and this is the only place in this class that
            // assigns them. Because ValidarCadastros clears them, an instance can run the register
            // check only once unless the fields are set again from outside.
            this.cdcfop = Globals.DBSOLUS.Tables.CDCFOP;
            this.cdcentrocusto = Globals.DBSOLUS.Tables.CDCENTROCUSTO;
            this.cdclientes = Globals.DBSOLUS.Tables.CDCLIENTES;
            this.cdcontabilistas = Globals.DBSOLUS.Tables.CDCONTABILISTAS;
            this.cdformularios = Globals.DBSOLUS.Tables.CDFORMULARIOS;
            this.cdfornecedor = Globals.DBSOLUS.Tables.CDFORNECEDOR;
            // The instance keeps the query read here; the global property is then cleared, so a
            // later read of that property gives whatever its getter returns after the reset.
            this.maparesumo_pdv = Globals.DBSOLUSQueries.MAPARESUMOFALTANTEQuery;
            Globals.DBSOLUSQueries.MAPARESUMOFALTANTEQuery = null;
            this.cdtiponf = Globals.DBSOLUS.Tables.CDTIPONF;
            this.cdunidades = Globals.DBSOLUS.Tables.CDUNIDADES;
            this.empresa = Globals.DBSOLUS.Tables.EMPRESA;
            this.param_pdv = Globals.DBSOLUS.Tables.PARAM_PDV;
            this.cdecfs = Globals.DBSOLUS.Tables.CDECFS;
            this.fis_nf_agrupamento = Globals.DBSOLUS.Tables.FIS_NF_AGRUPAMENTO;
        }

        /// <summary>
        /// Método para validar as informações de acordo co o enumerador passado por parâmetro.
        /// </summary>
        /// <param name="enm"></param>
        /// 
        /// <returns></returns>
        public DataSet Validar(enmInfo enm)
        {
            // Returned as is for enmInfo.Default or any value not handled by the switch: a DataSet
            // with no tables at all, unlike the one from CriaDataSet.
            DataSet dset = new DataSet();

            // Codes 3 and 4 are sent before any data is loaded. Each validator later sends code 4
            // with true once its sources are ready.
            ExecutarRotinaExterna(3, null);
            ExecutarRotinaExterna(4, false);

            switch (enm)
            {
                case enmInfo.EmissaoDeNota:
                    ExecutarRotinaExterna(0, "Carregando Informações de Emissão de Notas.");

                    // Both query properties are cleared before they are read below, so the values
                    // used are whatever their getters return after the reset.
                    Globals.DBSOLUSQueries.NFFATQuery = null;
                    Globals.DBSOLUSQueries.NFFATITEMQuery = null;
                    
                    #region FILTRO NOTAS

                    // Keeps only the issued invoices that have at least one item in the item
                    // query.
                    this.nffat = Globals.DBSOLUSQueries.NFFATQuery
                        .FindAll(nota => Globals.DBSOLUSQueries.NFFATITEMQuery
                        .Exists(item => item.IDNFFAT == nota.IDNFFAT));

                    // Keeps only the items whose invoice survived the previous filter. It has to
                    // run after nffat is assigned, because the predicate reads that field.
                    this.nffatitem = Globals.DBSOLUSQueries.NFFATITEMQuery
                        .FindAll(item => nffat
                        .Exists(nf => nf.IDNFFAT == item.IDNFFAT));

                    #endregion

                    dset = this.ValidarEmissaoDeNota();

                    break;
                case enmInfo.Vendas:
                    ExecutarRotinaExterna(0, "Carregando Informações de Vendas.");

                    // Cleared before the read below, in the same way as the invoice queries.
                    Globals.DBSOLUSQueries.VDAPDVQuery = null;

                    #region FILTRO VENDAS

                    // Keeps only the sales that are not cancelled (CANCELADO equal to "N").
                    vdapdv = Globals.DBSOLUSQueries.VDAPDVQuery
                        .FindAll(v => v.CANCELADO == "N")
                        ;

                    // Keeps one sale per CODPDV. ValidarCadastros later uses this field to match
                    // PDV parameters against the PDVs that appear in sales.
                    vdaCodigosPdv = vdapdv
                        .Distinct((x, y) => x.CODPDV == y.CODPDV)
                        .AsQueryable();

                    // The item query is cleared both before and after it is read. vdapdvitem keeps
                    // the result that was read.
                    Globals.DBSOLUSQueries.VDAPDVITEMQuery = null;

                    // Keeps only the sale items that are not cancelled.
                    vdapdvitem = Globals.DBSOLUSQueries.VDAPDVITEMQuery
                        .FindAll(v =>  v.CANCELADO == "N")
                        ;

                    Globals.DBSOLUSQueries.VDAPDVITEMQuery = null;


                    #endregion

                    dset = this.ValidarVendas();

                    break;
                case enmInfo.Cadastros:
                    // Nothing is loaded for this area. ValidarCadastros works from the
                    // constructor's sources and from fields assigned by the other branches.
                    dset = this.ValidarCadastros();
                    break;
                case enmInfo.EntradaDeNota:
                    ExecutarRotinaExterna(0, "Carregando Informações de Entrada de Notas.");

                    // Cleared before it is read, in the same way as the other queries.
                    Globals.DBSOLUSQueries.NFENTRADAQuery = null;
                    #region FILTRO NOTAS ENTRADA
                    // Keeps the received invoices of the store in BLOCO_0.EMPRESA's first row,
                    // whose STATUS_NF is not "CA" and that have at least one item in the item
                    // query.
                    this.nfentrada = Globals.DBSOLUSQueries.NFENTRADAQuery
                        .FindAll(nota => nota.CODLOJA == BLOCO_0.EMPRESA.FirstOrDefault().CODLOJA.ToInt32()
                            && nota.STATUS_NF != "CA"
                            && Globals.DBSOLUSQueries.NFENTRADAITEMQuery
                            .Exists(item => item.IDENF == nota.IDENF));

                    // The item query is cleared between the two filters. The item filter below
                    // reads the property again after this reset.
                    Globals.DBSOLUSQueries.NFENTRADAITEMQuery = null;

                    // Keeps only the items whose invoice is in nfentrada. ValidarEntradaDeNota
                    // applies the same restriction again.
                    this.nfentradaitem = Globals.DBSOLUSQueries.NFENTRADAITEMQuery
                        .FindAll(item => nfentrada
                        .Exists(nf => nf.IDENF == item.IDENF));

                    #endregion

                    dset = this.ValidarEntradaDeNota();
                    break;
                // enmInfo.Default ends here without loading or validating anything.
                default:
                    break;
            }

            return dset;
        }

        /// <summary>
        /// Método que verifica se as informações passadas por paramétro estão null ou empty. 
        /// Caso o obj esteja null ou empity ele cria uma string de erro e devolve por referencia.
        /// </summary>
        /// <param name="validations">Informações a serem validadas</param>
        /// <param name="erros">string out que retornará os erros identificados</param>
        /// <param name="colunas">Lista de string que retornará os campos com erros</param>
        public void ValidarNullo(List<object[]> validations, out string erros, List<string> colunas)
        {
            // Each rule is an object[] of value, message and column name, followed by any number
            // of bool flags. A rule fails when its value is null, when it equals string.Empty
            // (compared as object), or when all of its flags are true.
            erros = string.Empty;
            int i = 0;
            int count = 0;

            // An empty rule list leaves erros empty and colunas unchanged.
            if (validations.Count() > 0)
            {
                foreach (var item in validations)
                {
                    bool condicao = false;

                    #region SEGURANÇA DE BUILD
                    #region CONDIÇÃO BOOL
                    // Only rules with more than three elements carry flags. Without flags,
                    // condicao stays false and only the value decides.
                    if (item.Length > 3)
                    {

                        // aux counts the flags. Example: for Length 5, aux starts at 2 and the
                        // loop reads item[3] and then item[4], so condicao ends as item[3] &&
                        // item[4].
                        int aux = item.Length - 3;
                        condicao = true;
                        while (aux > 0)
                        {
                            // Each flag is cast to bool, so anything other than a bool at index 3
                            // or later throws.
                            condicao &= (bool)item[item.Length - (aux--)];
                        }
                    }
                    #endregion
                    #endregion

                    // A non-null value can still fail through its flags. A null value fails
                    // whatever its flags say.
                    if (item[0] == null || item[0] == string.Empty || condicao)
                    {
                        // i - count is the number of failures before this rule, so a comma is
                        // written before every failure after the first. Because i is always below
                        // the rule count, the second test always holds. Example: fail, pass, fail
                        // gives "A, C".
                        if (((i - count) > 0) && (i - count) < (validations.Count() - count))
                        {
                            erros += ", ";
                        }

                        // The message is appended as it is, with nothing added to it.
                        erros += item[1]?.ToString();


                        // A rule with an empty column name adds to the message only, which is how
                        // the register checks report without naming columns.
                        string aux = item[2].ToString();
                        if (!string.IsNullOrEmpty(aux))
                        {
                            colunas.Add(aux);
                        }
                    }
                    else
                    {
                        count++;
                    }
                    i++;
                }
            }
        }

        /// <summary>
        /// Método que valida uma IQueryable de NFFAT, adiciona o erro em um list de objeto[] e devolve para um DS
        /// </summary>
        /// <param name="nffat">IQueryable de itens NFFAT a serem validados</param>
        /// <param name="dset">DataSet que vão sem adicionados os erros encontrados nso dados</param>
        /// <returns></returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands", Justification = "Caller reviewed.")]
        public DataSet GetNFFATInfoInvalidos(IQueryable<NFFAT> nffat, DataSet dset)
        {
            string resumoErro;
            List<object[]> validations;
            List<string> colunas;

            try
            {
                // The id of the document type with code "55" is looked up once per call and
                // compared with each invoice's form below.
                int codMod55 = Globals.DBSOLUS.Tables.fis_doc_icms.FirstOrDefault(d => d.cod_doc_icms == "55").id_fis_doc_icms;

                // Every record yields one progress increment, whether or not it has errors, which
                // matches the total sent by ValidarEmissaoDeNota.
                foreach (var NotaSaida in nffat)
                {
                    resumoErro = "";
                    validations = new List<object[]>();
                    colunas = new List<string>();

                    #region GRUPO 1
                    // These six rules check only for null, since none of them carries flags.
                    List<object[]> nf = validations;
                    nf.AddRange(
                        new List<object[]>()
                {
                    new object[]{NotaSaida.CODCLI, "Código do Cliente Inválido", "CODCLI"},
                    new object[]{NotaSaida.CODFORM, "Código do Formulário Inválido", "CODFORM"},
                    new object[]{NotaSaida.CODNOTA, "Código da Nota Inválido", "CODNOTA"},
                    new object[]{NotaSaida.TOTVLRCOFINS, "Valor de COFINS Inválido", "TOTVLRCOFINS"},
                    new object[]{NotaSaida.TOTVLRPIS, "Valor de PIS Inválido", "TOTVLRPIS"},
                    new object[]{NotaSaida.TOTVLRNOTA, "Valor Total da Nota Inválido", "TOTVLRNOTA"}
                });

                    // ValidarCadastros sets cdformularios to null, so it is reloaded here from the
                    // table when this runs after the register check.
                    if (this.cdformularios == null)
                        this.cdformularios = Globals.DBSOLUS.Tables.CDFORMULARIOS;

                    // The form of the invoice, used only to decide whether an access key is
                    // required.
                    CDFORMULARIOS formulario = cdformularios.FirstOrDefault(form => NotaSaida.CODFORM == form.CODFORM);

                    // The access key is required only when the form's document type is the "55"
                    // one and CODSTATUSNFE is not 8.
                    if (formulario != null &&
                        formulario.id_fis_doc_icms == codMod55 &&
                        NotaSaida.CODSTATUSNFE != 8) // Status igual a cancelada
                    {
                        validations.Add(new object[] { NotaSaida.CHAVEACESSO, "Chave de Acesso Inválida", "CHAVEACESSO" });
                    }

                    // Concatenating the two texts makes the check below trigger when either of
                    // them has content.
                    string obs = NotaSaida.OBSNOTA + NotaSaida.INFOADIC;

                    if (!String.IsNullOrEmpty(obs))
                    {
                        if (NotaSaida.IDINFOCOMPLEMENTAR == null)
                        {
                            // The rule is added only when its value is null, so it always fails:
                            // any observation text without an IDINFOCOMPLEMENTAR is reported.
                            validations.Add(new object[] { NotaSaida.IDINFOCOMPLEMENTAR, "Observações Inválidas", "IDINFOCOMPLEMENTAR" });
                        }
                    }

            #endregion



                    // resumoErro is overwritten here; its earlier empty value only serves as
                    // initialisation.
                    ValidarNullo(validations, out resumoErro, colunas);

                    if (!String.IsNullOrEmpty(resumoErro))
                    {
                        // One row per invoice. Columns: section label, IDNFFAT, a description with
                        // CODNOTA and the emission date, the joined messages, and the joined
                        // column names.
                        dset.Tables[0].Rows.Add("Emissão de Nota - Capa", NotaSaida.IDNFFAT.ToString(), "- Nota " + NotaSaida.CODNOTA.ToString() + " de emissão em " + NotaSaida.DTEMISSAO.Value.ToShortDateString(), resumoErro, colunas.Join());
                    }

                    if (ExecutarRotinaExterna != null)
                        ExecutarRotinaExterna(2, 1);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return dset;
        }

        /// <summary>
        /// Método que valida uma IQueryable de NFFATITEM, adiciona o erro em um list de objeto[] e devolve para um DS
        /// </summary>
        /// <param name="nffatitem">IQueryable de itens NFFATITEM a serem validados</param>
        /// <param name="dset">Data set que será preenchido com os erros</param>
        /// <returns></returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands", Justification = "Caller reviewed.")]
        public DataSet GetNFFATITEMInfoInvalidos(IQueryable<NFFATITEM> nffatitem, DataSet dset)
        {
            // CST codes, as text, for which a nature-of-revenue code is required when the CFOP
            // generates revenue. Example: a COFINS CST whose code is "06" under a revenue CFOP
            // requires NAT_RECEITA_COFINS.
            List<string> lstCstCofinsCreditavel = new List<string>() { "04", "06", "07", "07", "08", "09" };
            List<string> lstCstPisCreditavel = new List<string>() { "04", "06", "07", "08", "09" };

            try
            {
                foreach (var item in nffatitem)
                {
                    string resumoErro = "";
                    List<string> colunas = new List<string>();
                    List<object[]> validations = new List<object[]>();

                    // The entry/exit type of each CST is read before the next two lines replace
                    // zero or negative CSTs with null.
                    CSTTipoES tipoCstPis = CSTTipoES.Nenhum, tipoCstCofins = CSTTipoES.Nenhum;
                    if (item.CSTPIS != null) tipoCstPis = CST.GetTipoES(item.CSTPIS, CSTTipoPisCofins.PIS);
                    if (item.CSTCOFINS != null) tipoCstCofins = CST.GetTipoES(item.CSTCOFINS, CSTTipoPisCofins.COFINS);
                    // A CST of zero or below becomes null, so its rule below fails on the null
                    // value and its flag expression evaluates to false.
                    item.CSTPIS = item.CSTPIS > 0 ? item.CSTPIS : null;
                    item.CSTCOFINS = item.CSTCOFINS > 0 ? item.CSTCOFINS : null;

                    // Any TIPOES other than "E" is treated as an exit operation.
                    CSTTipoES tipoCstOperacao = item.TIPOES == "E" ? CSTTipoES.OperacoesEntrada : CSTTipoES.OperacoesSaida;
                    CFOPTipoES tipoCfopOperacao = item.TIPOES == "E" ? CFOPTipoES.OperacoesEntrada : CFOPTipoES.OperacoesSaida;

                    // The CFOP rule fails when the CFOP's entry/exit type differs from the item's
                    // direction. The CST rules fail when their type is neither Ambos nor the
                    // item's direction. Example: an item with TIPOES "E" and a CFOP typed as exit
                    // fails.
                    List<object[]> aux = validations;
                    aux.AddRange(
                        new List<object[]>()
                {
                    new object[]{item.DESCRICAO, "Descrição Inválida", "DESCRICAO"},
                    new object[]{item.UNIDADE, "Unidade Inválida", "UNIDADE"},
                    new object[]{item.CODTIPOPRODUTO, "Código do Tipo de Produto Inválido", "CODTIPOPRODUTO"},
                    new object[]{item.VLRTOTAL, "Valor Total Inválido", "VLRTOTAL"},
                    new object[]{item.CODCFOP, "Código CFOP Inválido", "CODCFOP", item.CODCFOP != null ? CFOP.GetTipoES(item.CODCFOP) != tipoCfopOperacao : false},
                    new object[]{item.CSTPIS, "CST de PIS Inválido", "CSTPIS", item.CSTPIS != null ? (tipoCstPis != CSTTipoES.Ambos && tipoCstPis != tipoCstOperacao) : false},
                    new object[]{item.CSTCOFINS, "CST de COFINS Inválido", "CSTCOFINS", item.CSTCOFINS != null ? (tipoCstCofins != CSTTipoES.Ambos && tipoCstCofins != tipoCstOperacao) : false},
                    new object[]{item.PERCPIS, "Alíquota de PIS Inválida", "PERCPIS"},
                    new object[]{item.PERCCOFINS, "Alíquota de COFINS Inválida", "PERCCOFINS"},
                    new object[]{item.BASEPIS, "Base de Cálculo de PIS Inválida", "BASEPIS"},
                    new object[]{item.BASECOFINS, "Base de Cálculo de COFINS Inválida", "BASECOFINS"},
                    new object[]{item.VLRFRETE, "Valor do Frete Inválido", "VLRFRETE"},
                    new object[]{item.VLRSEGURO, "Valor do Seguro Inválido", "VLRSEGURO"},
                    new object[]{item.VLRPIS, "Valor PIS Inválido", "VLRPIS"},
                    new object[]{item.VLRCOFINS, "Valor COFINS Inválido", "VLRCOFINS"},
                });

                    // The revenue type decides whether the four credit-nature and credit-type
                    // fields become mandatory.
                    CFOPReceita tipoReceita = CFOP.GetTipoReceita(item.CODCFOP);

                    if (item.CODCFOP != null && tipoReceita == CFOPReceita.GeraCredito)
                    {
                        aux.AddRange(
                            new List<object[]>(){
                            new object[]{item.COD_NAT_BC_CRED_COFINS, "Código da Natureza da Base de Crédito de COFINS Inválido", "COD_NAT_BC_CRED_COFINS"},
                            new object[]{item.COD_NAT_BC_CRED_PIS, "Código da Natureza da Base de Crédito de PIS Inválido", "COD_NAT_BC_CRED_PIS"},
                            new object[]{item.COD_TIPO_CREDITO_COFINS, "Código do Tipo de Crédito de COFINS Inválido", "COD_TIPO_CREDITO_COFINS"},
                            new object[]{item.COD_TIPO_CREDITO_PIS, "Código do Tipo de Crédito de PIS Inválido", "COD_TIPO_CREDITO_PIS"},
                        });

                        // The constant value 1 is never null, so only the flag decides this rule:
                        // it fails exactly when the COFINS and PIS nature codes differ.
                        object[] diferencaNatureza;
                        // The reported column is COD_NAT_BC_CRED_COFINS when the PIS code is null,
                        // and COD_NAT_BC_CRED_PIS otherwise.
                        if (item.COD_NAT_BC_CRED_PIS == null)
                        {
                            diferencaNatureza = new object[] { 1, "Código da Natureza da Base de Cálculo de Crédito de COFINS está diferente do Código da Natureza da Base de Cálculo de Crédito de PIS", "COD_NAT_BC_CRED_COFINS", item.COD_NAT_BC_CRED_COFINS != item.COD_NAT_BC_CRED_PIS };
                        }
                        else
                        {
                            diferencaNatureza = new object[] { 1, "Código da Natureza da Base de Cálculo de Crédito de PIS está diferente do Código da Natureza da Base de Cálculo de Crédito de COFINS", "COD_NAT_BC_CRED_PIS", item.COD_NAT_BC_CRED_COFINS != item.COD_NAT_BC_CRED_PIS };
                        }

                        validations.AddRange(new List<object[]>() { diferencaNatureza });
                    }

                    #region VALIDAÇÃO NAT RECEITA

                    // The nature-of-revenue checks need a CFOP; without one, neither NAT_RECEITA
                    // field is checked.
                    if (item.CODCFOP != null)
                    {
                        CFOPReceita receita = CFOP.GetTipoReceita(item.CODCFOP);

                        if (item.CSTCOFINS != null)
                        {
                            string codCSTCofins = CST.GetCodCST(item.CSTCOFINS, CSTTipoPisCofins.COFINS);
                            // NAT_RECEITA_COFINS is required for a revenue CFOP with a CST in the
                            // list, or for CST "05" with a COFINS rate of 0. The rule has no
                            // flags, so it fails only when the nature code is null.
                            if ((receita == CFOPReceita.GeraReceita && lstCstCofinsCreditavel.Exists(I => I == codCSTCofins))
                                || (codCSTCofins != null && codCSTCofins == "05" && item.PERCCOFINS == 0))
                            {
                                validations.Add(new object[] { item.NAT_RECEITA_COFINS, "Código da Natureza da Receita de COFINS Inválido", "NAT_RECEITA_COFINS" });
                            }
                        }

                        if (item.CSTPIS != null)
                        {
                            string codCSTPis = CST.GetCodCST(item.CSTPIS, CSTTipoPisCofins.PIS);
                            if ((receita == CFOPReceita.GeraReceita && codCSTPis != null && lstCstPisCreditavel.Exists(I => I == codCSTPis))
                                 || (codCSTPis != null && codCSTPis == "05" && item.PERCPIS == 0))
                            {
                                validations.Add(new object[] { item.NAT_RECEITA_PIS, "Código da Natureza da Receita de PIS Inválido", "NAT_RECEITA_PIS" });
                            }
                        }
                    }

                    // Both CSTs have to be present. After the earlier step, zero or negative
                    // values already count as absent here.
                    if (item.CSTCOFINS != null && item.CSTPIS != null)
                    {
                        string cstPis = CST.GetCodCST(item.CSTPIS, CSTTipoPisCofins.PIS);
                        string cstCofins = CST.GetCodCST(item.CSTCOFINS, CSTTipoPisCofins.COFINS);

                        // Rows where either CST has no code text skip this comparison.
                        if (cstPis != null && cstCofins != null)
                        {
                            // The value is non-null here, so only the flag decides. Example: PIS
                            // code "50" and COFINS code "51" compare 50 with 51, and the rule
                            // fails.
                            validations.Add(new object[] { item.CSTCOFINS, "CST de PIS e COFINS (Compra) devem ser iguais", "CSTCOFINS", cstCofins.ToInt32() != cstPis.ToInt32() });
                        }
                    }

                    #endregion

                    // resultado of all rules for this item goes into one message and one list of
                    // column names.
                    ValidarNullo(validations, out resumoErro, colunas);

                    if (!String.IsNullOrEmpty(resumoErro))
                    {
                        // One row per failing item. The NOME column carries the parent IDNFFAT and
                        // the item's DESCRICAO.
                        dset.Tables[0].Rows.Add("Emissão de Nota - Item", item.IDNFFATITEM.ToString(), "- IDNota = " + item.IDNFFAT.ToString() + " - " + item.DESCRICAO, resumoErro, colunas.Join());
                    }

                    if (ExecutarRotinaExterna != null)
                    {
                        ExecutarRotinaExterna(2, 1);
                    }

                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return dset;
        }

        /// <summary>
        /// Selects from nffat the invoices with a likely missing field, then validates them and all
        /// loaded items. The progress total is set to the sum of both sets, matching the one
        /// increment each loop sends per record.
        /// </summary>
        public DataSet ValidarEmissaoDeNota()
        {
            try
            {
                #region PRELOADS

                DataSet dset = this.CriaDataSet();

                #endregion

                // Only invoices with a null among these fields, or whose form matches the
                // configured NF-e form while the access key is null, are passed to the detailed
                // check. A null IDINFOCOMPLEMENTAR selects an invoice, but an error is reported
                // only if it also has observation text.
                IQueryable<NFFAT> nffatInvalidas = nffat.FindAll(Nota => (Nota.CODCLI == null || Nota.CODFORM == null
                    || Nota.TOTVLRCOFINS == null || Nota.TOTVLRPIS == null || Nota.TOTVLRNOTA == null
                    || Nota.IDINFOCOMPLEMENTAR == null
                    || ((ConvertValue.ToInt(Nota.CODFORM) == Globals.par.Vendas.CodFormNfe)
                        && Nota.CHAVEACESSO == null))
                    );

                // The CFOP rules get their data source before the item check, which calls
                // CFOP.GetTipoES and CFOP.GetTipoReceita. The global query property is then
                // cleared.
                CFOP.SetDataSource(Globals.DBSOLUSQueries.CDCFOPQuery);
                Globals.DBSOLUSQueries.CDCFOPQuery = null;

                // The total counts the pre-selected invoices plus every loaded item, because each
                // Get* loop sends one increment per record it visits.
                int countFinal = nffatInvalidas.Count() + nffatitem.Count();

                ExecutarRotinaExterna(4, true);
                ExecutarRotinaExterna(0, "Validando Emissão de Notas.");
                ExecutarRotinaExterna(1, countFinal);

                // Both calls add rows to the same DataSet, so invoice rows come before item rows.
                GetNFFATInfoInvalidos(nffatInvalidas, dset);
                GetNFFATITEMInfoInvalidos(nffatitem, dset);

                return dset;
            }
            catch (Exception exc)
            {
                // Any failure reaches the caller as an ArgumentException whose message is the full
                // text of the original exception.
                throw new ArgumentException(exc.ToString());
            }
        }

        /// <summary>
        /// Método que valida uma IQueryable de VDAPDV, adiciona o erro em um List de objeto[] e devolve para um DS
        /// </summary>
        /// <param name="vdapdv">IqueryableVDAPDV a ser validado</param>
        /// <param name="dset">Data set que será preenchido com os erros</param>
        /// <returns>Retorna o Data set com o resumo das informações de acordo com o objeto valido</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands", Justification = "Caller reviewed.")]
        public DataSet GetVDAPDVInfoInvalidos(IQueryable<VDAPDV> vdapdv, DataSet dset)
        {
            string resumoErro;
            List<object[]> validations;
            List<string> colunas;

            try
            {
                // Sales are checked one by one and send one progress increment each, matching the
                // total from ValidarVendas.
                foreach (VDAPDV venda in vdapdv)
                {
                    resumoErro = "";
                    validations = new List<object[]>();
                    colunas = new List<string>();

                    #region GRUPO 1
                    // CODPDV and NUMSERIEECF are checked only for null or empty.
                    List<object[]> nf = validations;
                    nf.AddRange(
                        new List<object[]>()
                {
                    new object[]{venda.CODPDV, "Código do PDV Inválido", "CODPDV"},
                    new object[]{venda.NUMSERIEECF, "Numero de Série do ECF Inválido", "NUMSERIEECF"},
                });
                    #endregion

                    // The serial is looked up directly in the CDECFS table, not in the cdecfs
                    // field.
                    if (!string.IsNullOrEmpty(venda.NUMSERIEECF))
                    {
                        CDECFS ecf = Globals.DBSOLUS.Tables.CDECFS.FirstOrDefault(C => C.NUMSERIE == venda.NUMSERIEECF);

                        if (ecf == null)
                        {
                            validations.Add(new object[] { venda.NUMSERIEECF, "Número de Série do ECF não existe no cadastro de ECFs", "NUMSERIEECF" });
                        }

                    }

                    // resumoErro and colunas are filled from the rules gathered for this sale.
                    ValidarNullo(validations, out resumoErro, colunas);

                    if (!string.IsNullOrEmpty(resumoErro))
                    {
                        // The NOME column shows the COO and the PDV code of the sale.
                        dset.Tables[0].Rows.Add("Venda PDV - Capa", venda.IDVDAPDV.ToString(), "- COO " + venda.COO.ToString() + " do PDV " + venda.CODPDV.ToString(), resumoErro, colunas.Join());
                    }

                    ExecutarRotinaExterna(2, 1);

                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return dset;
        }

        /// <summary>
        /// Método que valida uma IQueryable de VDAPDVITEM, adiciona o erro em um list de objeto[] e devolve para um DS
        /// </summary>
        /// <param name="vdapdvitem">Iqueryable a ser validado</param>
        /// <param name="dset">DataSet que receberá os valores preenchidos</param>
        /// <returns>Retorna o DataSet com os itens inválidos</returns>
        public DataSet GetVDAPDVITEMInfoInvalidos(IQueryable<VDAPDVITEMPIS> vdapdvitem, DataSet dset)
        {
            List<string> resultNCM;

            try
            {

                #region VALIDAÇÃO NAT RECEITA

                // Same CST lists as the issued-invoice item check. Here they apply without any
                // CFOP condition, because the rules below do not look at the CFOP.
                List<string> lstCstCofinsCreditavel = new List<string>() { "04", "06", "07", "07", "08", "09" };
                List<string> lstCstPisCreditavel = new List<string>() { "04", "06", "07", "08", "09" };

                #endregion

                foreach (VDAPDVITEMPIS item in vdapdvitem)
                {
                    string resumoErro = "";
                    resultNCM = new List<string>();
                    List<object[]> validations = new List<object[]>();

                    // As in the invoice items, a CST of zero or below becomes null so that its
                    // rule fails.
                    item.CSTPIS = item.CSTPIS > 0 ? item.CSTPIS : null;
                    item.CSTCOFINS = item.CSTCOFINS > 0 ? item.CSTCOFINS : null;

                    List<object[]> ad = validations;
                    ad.AddRange(
                        new List<object[]>()
                {
                    new object[]{item.BASECOFINS, "Base de COFINS Inválida", "BASECOFINS"},
                    new object[]{item.BASEPIS, "Base de PIS Inválida", "BASEPIS"},
                    new object[]{item.CODTIPOPRODUTO, "Código do Tipo de Produto Inválido", "CODTIPOPRODUTO"},
                    new object[]{item.CSTPIS, "CST de PIS Inválido","CSTPIS"},
                    new object[]{item.CSTCOFINS, "CST de COFINS Inválido", "CSTCOFINS"},
                    new object[]{item.PERCPIS, "Alíquota de PIS Inválida", "PERCPIS"},
                    new object[]{item.PERCCOFINS, "Alíquota de COFINS Inválida", "PERCCOFINS"},
                    new object[]{item.TOTALITEM, "Valor Total do Item Inválido", "TOTALITEM"},
                    new object[]{item.UNIDADE, "Unidade Inválida", "UNIDADE"},
                    new object[]{item.CODPROD, "Código do Produto Inválido", "CODPROD"},
                    new object[]{item.VLRPIS, "Valor de PIS do Item  Inválido", "VLRPIS"},
                    new object[]{item.VLRCOFINS, "Valor de COFINS do Item Inválido", "VLRCOFINS"}
                });

                    #region VALIDAÇÃO NAT RECEITA
                    // Any CST with a code in the list requires the matching NAT_RECEITA field; the
                    // rule fails when that field is null.
                    string cstCofins = null, cstPis = null;
                    if (item.CSTCOFINS != null)
                    {
                        cstCofins = CST.GetCodCST(item.CSTCOFINS, CSTTipoPisCofins.COFINS);
                        if (cstCofins != null && lstCstCofinsCreditavel.Exists(I => I == cstCofins))
                        {
                            validations.Add(new object[] { item.NAT_RECEITA_COFINS, "Código da Natureza da Receita de COFINS Inválido", "NAT_RECEITA_COFINS" });
                        }
                    }

                    if (item.CSTPIS != null)
                    {
                        cstPis = CST.GetCodCST(item.CSTPIS, CSTTipoPisCofins.PIS);
                        if (cstPis != null && lstCstPisCreditavel.Exists(I => I == cstPis))
                        {
                            validations.Add(new object[] { item.NAT_RECEITA_PIS, "Código da Natureza da Receita de PIS Inválido", "NAT_RECEITA_PIS" });
                        }
                    }

                    // Compares the numeric form of both CST codes. The value is non-null, so only
                    // the flag decides.
                    if (item.CSTCOFINS != null && item.CSTPIS != null)
                    {
                        validations.Add(new object[] { item.CSTCOFINS, "CST de PIS e COFINS (Compra) devem ser iguais", "CSTCOFINS", cstCofins.ToInt32() != cstPis.ToInt32() });
                    }

                    #endregion

                    // resultNCM receives the column names of the failing rules, like colunas in
                    // the other methods.
                    ValidarNullo(validations, out resumoErro, resultNCM);

                    if (!string.IsNullOrEmpty(resumoErro))
                    {
                        // The NOME column carries only DESCRICAO.GetValueOrDefault() as text, with
                        // no prefix.
                        dset.Tables[0].Rows.Add("Venda PDV - Item", item.IDVDAPDVITEM.ToString(), item.DESCRICAO.GetValueOrDefault().ToString(), resumoErro, resultNCM.Join());
                    }

                    if (ExecutarRotinaExterna != null)
                    {
                        ExecutarRotinaExterna(2, 1);
                    }

                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return dset;
        }

        /// <summary>
        /// Método que valida um IQueryable de venda
        /// </summary>
        /// <returns></returns>
        public DataSet ValidarVendas()
        {
            try
            {
                DataSet ds = this.CriaDataSet();

                // Lets pending window messages run so that the interface can update between steps
                // of this long-running check.
                Application.DoEvents();

                // Total for progress: every loaded sale plus every loaded item. Unlike the invoice
                // checks, there is no pre-selection here.
                int countFinal = vdapdv.Count() + vdapdvitem.Count();

                ExecutarRotinaExterna(4, true);
                ExecutarRotinaExterna(0, "Validando Vendas.");
                ExecutarRotinaExterna(1, countFinal);

                Application.DoEvents();

                GetVDAPDVInfoInvalidos(vdapdv, ds);
                // vdapdv and vdapdvitem are cleared after use, so checking sales again requires
                // Validar(enmInfo.Vendas) to reload them. vdaCodigosPdv is kept for
                // ValidarCadastros.
                vdapdv = null;

                GetVDAPDVITEMInfoInvalidos(vdapdvitem, ds);
                vdapdvitem = null;

                return ds;
            }
            catch (Exception exc)
            {
                // Any failure reaches the caller as an ArgumentException carrying the original
                // exception's text.
                throw new ArgumentException(exc.ToString());
            }
        }

        /// <summary>
        /// Método que valida os cadastros 
        /// </summary>
        /// <returns></returns>
        public DataSet ValidarCadastros()
        {
            try
            {
                DataSet dset = this.CriaDataSet();

                ExecutarRotinaExterna(0, "Carregando Informações de Cadastro.");

                #region FILTRO CLIENTES COM PROBLEMAS
                Application.DoEvents();

                // Selects the clients that fail the rule: legal entities ("J") need a CNPJ,
                // individuals ("F") need a CPF, and every client needs an IBGE code and a
                // corporate name. Example: a "J" client with no CNPJ is selected.
                cdclientes = Globals.DBSOLUSQueries.CDCLIENTESMOVIMENTADOSQuery
                    .FindAll(C => !((C.TIPOJURFIS != "J" || C.CNPJ != null) && (C.TIPOJURFIS != "F" || C.CPF != null)
                    && C.CODIBGE_MUNICIPIO != null && C.RAZAOSOCIAL != null));

                #endregion

                #region FILTRO CONTABILISTAS COM PROBLEMAS
                // Keeps active accountants (INATIVO not "S") that lack a description, a CPF or a
                // CRC.
                cdcontabilistas = cdcontabilistas.FindAll(C => C.INATIVO != "S").FindAll(C => !((C.DESCRICAO != null && C.CPF != null) && C.CRC != null));
                #endregion

                #region FILTRO FORMMULARIOS COM PROBLEMAS
                // Keeps the forms used by at least one received or issued invoice that have no
                // document type. This needs nfentrada and nffat to be loaded first.
                cdformularios = cdformularios.FindAll(C => nfentrada
                    .Exists(E => E.CODFORM == C.CODFORM) || nffat
                    .Exists(F => F.CODFORM == C.CODFORM)).FindAll(C => C.id_fis_doc_icms == null);
                #endregion

                #region FILTRO FORNECEDORES COM PROBLEMAS

                #region FORNECEDORES QUE FORAM MOVIMENTADOS
                // Keeps only the suppliers that appear as CODFORN on a received invoice.
                cdfornecedor = cdfornecedor.FindAll(F => nfentrada.Exists(E => E.CODFORN == F.CODFORN));
                #endregion

                // Same rule as for clients, with CODPAIS also required.
                cdfornecedor = cdfornecedor.FindAll(F => !((F.TIPOJURFIS != "J" || F.CNPJ != null) && (F.TIPOJURFIS != "F" || F.CPF != null)
                    && F.CODIBGE_MUNICIPIO != null && F.CODPAIS != null && F.RAZAOSOCIAL != null));
                #endregion

                #region FILTRO MAPARESUMO COM PROBLEMAS
                // Keeps the map rows that have a missing field or a zero COO final, COO restart or
                // reduction number.
                maparesumo_pdv = maparesumo_pdv.FindAll(M => !(M.COOFINAL != null && M.COOFINAL != 0
                    && M.COREINICIO != null && M.COREINICIO != 0 && M.DTMAPA != null && M.GTTOTAL != null
                    && M.NRREDUC != null && M.NRREDUC != 0 && M.TOTBRUTO != null));
                #endregion

                #region FILTRO TIPONF COM PROBLEMAS
                // Keeps the invoice types used by some issued invoice's TIPONF that have no
                // description.
                cdtiponf = cdtiponf.FindAll(T => nffat.Exists(F => F.TIPONF == T.CODTIPO)).FindAll(T => T.DESCRICAO == null);
                #endregion

                #region FILTRO UNIDADES COM PROBLEMAS
                // Keeps the units referenced by the products in CDPRODUTOSMOVIMENTADOSQuery.
                cdunidades = cdunidades.FindAll(U => Globals.DBSOLUSQueries.CDPRODUTOSMOVIMENTADOSQuery
                    .Exists(P => P.UNIDADE == U.UNIDADE));
                cdunidades = cdunidades.FindAll(U => U.DESCRICAO == null || U.UNIDADE == null);
                #endregion

                #region FILTRO EMPRESA COM PROBLEMAS
                // Only the company row with CODLOJA "1" is checked, and it is kept when any of the
                // listed fields is null.
                empresa = empresa.FindAll(Emp => Emp.CODLOJA == "1" && !(Emp.CNPJ != null && Emp.CODIBGE_MUNICIPIO != null
                    && Emp.ESTADO != null && Emp.RAZAOSOCIAL != null && Emp.REGIME_INCIDENCIA != null
                    && Emp.REGIME_TRIBUTACAO != null));
                #endregion

                #region FILTRO PARAMPDV COM PROBLEMAS
                // Keeps the PDV parameters of PDVs that appear in sales, whose IDECF is not in
                // cdecfs and whose USA_SAT is "N". This reads vdaCodigosPdv, which only the sales
                // branch of Validar assigns.
                param_pdv = param_pdv.FindAll(p => vdaCodigosPdv.Exists(v => v.CODPDV == p.PDV))
                    .FindAll(p => (!cdecfs.Exists(c => c.IDECF == p.IDECF)) && p.USA_SAT.Equals("N"));

                // The PDV code list is released once it has been used.
                vdaCodigosPdv = null;
                #endregion


                #region RESUMO VALIDAÇÃO
                // The progress total is the sum of every list walked below; each loop sends one
                // increment per record. Cost centres are not filtered, so all of them count.
                int countFinal = cdcentrocusto.Count() +
                                cdclientes.Count() +
                                cdcontabilistas.Count() +
                                cdformularios.Count() +
                                cdfornecedor.Count() +
                                maparesumo_pdv.Count() +
                                cdtiponf.Count() +
                                cdunidades.Count() +
                                empresa.Count() +
                                param_pdv.Count();
                #endregion

                ExecutarRotinaExterna(4, true);
                ExecutarRotinaExterna(0, "Validando Cadastros.");
                ExecutarRotinaExterna(1, countFinal);
                Application.DoEvents();

                #region VALIDAÇÃO CENTROCUSTO
                // Cost-centre rows have empty column names, so their fourth column is filled and
                // NOMECOLUNAS is left unset.
                foreach (var item in cdcentrocusto)
                {
                    string resumoErro = "";
                    List<string> colunas = new List<string>();
                    List<object[]> validations = new List<object[]>();

                    validations.Add(new object[] { item.DESCRICAO, "Descrição Inválida", "" });

                    validations.Add(new object[] { item.DTALTER, "Data de Alteração Inválida", "" });

                    ValidarNullo(validations, out resumoErro, colunas);

                    if (!String.IsNullOrEmpty(resumoErro))
                    {
                        dset.Tables[0].Rows.Add("Centro de Custo", item.IDCENTROCUSTO.ToString(), "- " + item.DESCRICAO.GetValueOrDefault(), resumoErro);
                    }
                    ExecutarRotinaExterna(2, 1);
                }
                #endregion

                #region VALIDAÇÃO CLIENTES
                // The flags only add failures when the value is present; a null CNPJ or CPF fails
                // whatever the TIPOJURFIS is.
                foreach (var item in cdclientes)
                {
                    string resumoErro = "";
                    List<string> colunas = new List<string>();
                    List<object[]> validations = new List<object[]>();

                    validations.Add(new object[] { item.CNPJ, "CNPJ Inválido", "", item.TIPOJURFIS == "J" });

                    validations.Add(new object[] { item.CPF, "CPF Inválido", "", item.TIPOJURFIS == "F" });

                    validations.Add(new object[] { item.CODIBGE_MUNICIPIO, "Código IBGE do Município Inválido", "" });
                    validations.Add(new object[] { item.CODPAIS, "Código do País Inválido", "" });
                    validations.Add(new object[] { item.RAZAOSOCIAL, "Razão Social Inválida", "" });


                    ValidarNullo(validations, out resumoErro, colunas);

                    if (!String.IsNullOrEmpty(resumoErro))
                    {
                        dset.Tables[0].Rows.Add("Clientes", item.CODCLI.ToString(), "- " + item.FANTASIA, resumoErro);
                    }
                    ExecutarRotinaExterna(2, 1);
                }
                #endregion

                #region VALIDAÇÃO CONTABILISTAS
                // Checks the accountants left by the filter above.
                foreach (var item in cdcontabilistas)
                {
                    string resumoErro = "";
                    List<string> colunas = new List<string>();
                    List<object[]> validations = new List<object[]>();

                    validations.Add(new object[] { item.DESCRICAO, "Descrição Inválida", "" });

                    validations.Add(new object[] { item.CPF, "CPF Inválido", "" });

                    validations.Add(new object[] { item.CRC, "CRC Inválido", "" });


                    ValidarNullo(validations, out resumoErro, colunas);

                    if (!String.IsNullOrEmpty(resumoErro))
                    {
                        dset.Tables[0].Rows.Add("Contabilistas", item.IDCONTABILISTA.ToString(), "- " + item.DESCRICAO, resumoErro);
                    }
                    ExecutarRotinaExterna(2, 1);
                }
                #endregion

                #region VALIDAÇÃO CDFORM
                // Each form left after the filter is reported with a fixed message, without
                // running ValidarNullo.
                foreach (var item in cdformularios)
                {
                    dset.Tables[0].Rows.Add("Formulário", item.CODFORM.ToString(), "- " + item.MODELO, "Código do Documento Fiscal Inválido");

                    ExecutarRotinaExterna(2, 1);
                }
                #endregion

                #region VALIDAÇÃO FORNECEDOR
                // Same rules as for clients, applied to the suppliers left by the filters above.
                foreach (var item in cdfornecedor)
                {
                    string resumoErro = "";
                    List<string> colunas = new List<string>();
                    List<object[]> validations = new List<object[]>();

                    validations.Add(new object[] { item.CNPJ, "CNPJ Inválido", "", item.TIPOJURFIS == "J" });

                    validations.Add(new object[] { item.CPF, "CPF Inválido", "", item.TIPOJURFIS == "F" });

                    validations.Add(new object[] { item.CODIBGE_MUNICIPIO, "Código IBGE do Município Inválido", "" });
                    validations.Add(new object[] { item.CODPAIS, "Código do País Inválido", "" });
                    validations.Add(new object[] { item.RAZAOSOCIAL, "Razão Social Inválido", "" });


                    ValidarNullo(validations, out resumoErro, colunas);

                    if (!String.IsNullOrEmpty(resumoErro))
                    {
                        dset.Tables[0].Rows.Add("Fornecedor", item.CODFORN.ToString(), "- " + item.FANTASIA, resumoErro);
                    }
                    ExecutarRotinaExterna(2, 1);
                }
                #endregion

                #region VALIDAÇÃO MAPARESUMO
                // Map rows may have null key fields; the row ID falls back to "0" below in that
                // case.
                foreach (var item in maparesumo_pdv)
                {
                    string resumoErro = "";
                    List<string> colunas = new List<string>();
                    List<object[]> validations = new List<object[]>();

                    // When all of these fields including IDMAPA are null, a single always-failing
                    // rule is reported, "Não cadastrado", instead of one message per field.
                    if (item.COOFINAL == null && item.COREINICIO == null && item.GTTOTAL == null && item.NRREDUC == null && item.TOTBRUTO == null && item.IDMAPA == null)
                    {
                        validations.Add(new object[] { item.IDMAPA, "Não cadastrado", "" });

                        ValidarNullo(validations, out resumoErro, colunas);
                    }
                    else
                    {
                        // Null values fail on the null check, because null compared with 0 gives
                        // false for the flag, while zero values fail through the flag. Example:
                        // COOFINAL 0 is non-null, its flag is true, so it fails; COOFINAL null
                        // also fails.
                        validations.Add(new object[] { item.COOFINAL, "COO Final Inválido", "", item.COOFINAL == 0 });
                        validations.Add(new object[] { item.COREINICIO, "COO Reinício Inválido", "", item.COREINICIO == 0 });
                        validations.Add(new object[] { item.DTMAPA, "Data do Mapa Resumo Inválido", "" });
                        validations.Add(new object[] { item.GTTOTAL, "Grande Total Inválido", "" });
                        validations.Add(new object[] { item.NRREDUC, "Numero de Reduções Inválido", "", item.NRREDUC == 0 });
                        validations.Add(new object[] { item.TOTBRUTO, "Total Bruto Inválido", "" });

                        ValidarNullo(validations, out resumoErro, colunas);
                    }

                    if (!String.IsNullOrEmpty(resumoErro))
                    {
                        // IDMAPA is written as "0" when it is missing, and the date part stays
                        // empty when DTMAPA is null.
                        dset.Tables[0].Rows.Add("Mapa Resumo", item.IDMAPA != null && !string.IsNullOrEmpty(item.IDMAPA.ToString()) ? item.IDMAPA.ToString() : "0",
                            "- Dia " + item.DTMAPA?.ToShortDateString() + " do PDV " + item.PDV + " do ECF " + item.NRECF, resumoErro);
                    }
                    ExecutarRotinaExterna(2, 1);

                }
                #endregion

                #region VALIDAÇÃO TIPONF

                // Each invoice type left by the filter is reported with a fixed message.
                foreach (var aux in cdtiponf)
                {
                    dset.Tables[0].Rows.Add("Tipo NF", aux.CODTIPO.ToString(), "- " + aux.DESCRICAO, "Descrição Inválida");

                    ExecutarRotinaExterna(2, 1);
                }

                #endregion

                #region VALIDAÇÃO UNIDADE

                // Checks the units left by the filters above, reporting a missing description or
                // unit code.
                foreach (var item in cdunidades)
                {
                    string resumoErro = "";
                    List<string> colunas = new List<string>();
                    List<object[]> validations = new List<object[]>();
                    validations.Add(new object[] { item.DESCRICAO, "Descrição Inválida", "" });

                    validations.Add(new object[] { item.UNIDADE, "Unidade Inválida", "" });


                    ValidarNullo(validations, out resumoErro, colunas);

                    if (!String.IsNullOrEmpty(resumoErro))
                    {
                        dset.Tables[0].Rows.Add("Unidade", item.CODUNIDADE.ToString(), "- " + item.DESCRICAO, resumoErro);
                    }

                    ExecutarRotinaExterna(2, 1);
                }

                #endregion

                #region VALIDAÇÃO EMPRESA
                // Checks the company row kept by the filter above.
                foreach (var item in empresa)
                {
                    string resumoErro = "";
                    List<string> colunas = new List<string>();
                    List<object[]> validations = new List<object[]>();
                    validations.Add(new object[] { item.CNPJ, "CNPJ Inválido", "" });

                    validations.Add(new object[] { item.CODIBGE_MUNICIPIO, "Código IBGE do Município Inválido", "" });
                    validations.Add(new object[] { item.ESTADO, "Estado Inválido", "" });
                    validations.Add(new object[] { item.RAZAOSOCIAL, "Razão Social Inválida", "" });
                    validations.Add(new object[] { item.REGIME_INCIDENCIA, "Regime de Incidência Inválido", "" });
                    validations.Add(new object[] { item.REGIME_TRIBUTACAO, "Regime de Tributação Inválido", "" });

                    ValidarNullo(validations, out resumoErro, colunas);

                    if (!String.IsNullOrEmpty(resumoErro))
                    {
                        dset.Tables[0].Rows.Add("Empresa", item.CODLOJA.ToString(), "- " + item.FANTASIA, resumoErro);
                    }
                    ExecutarRotinaExterna(2, 1);
                }
                #endregion

                #region VALIDAÇÃO PARAMPDV
                // Each PDV parameter left by the filter is reported as missing from the ECF
                // register.
                foreach (var item in param_pdv)
                {
                    dset.Tables[0].Rows.Add("Param PDV", item.PDV.ToString(), "- " + item.PDV.ToString(), "Não existe no Cadastro de ECF");

                    ExecutarRotinaExterna(2, 1);
                }
                #endregion

                // Releases every source, including the invoice sets loaded by the other branches.
                // After this, the invoice and sales checks need Validar to load again, and the
                // register sources are not reassigned in this class.
                cdcentrocusto = null;
                cdclientes = null;
                cdcontabilistas = null;
                cdformularios = null;
                cdfornecedor = null;
                maparesumo_pdv = null;
                cdtiponf = null;
                cdunidades = null;
                empresa = null;
                param_pdv = null;
                nffat = null;
                nffatitem = null;
                nfentrada = null;
                nfentradaitem = null;

                return dset;
            }
            catch (Exception exc)
            {
                // Any failure reaches the caller as an ArgumentException carrying the original
                // exception's text.
                throw new ArgumentException(exc.ToString());
            }
        }

        /// <summary>
        /// Checks each received invoice passed in for missing header values, a supplier that is not
        /// in the register, a model-55 access key that is inconsistent, a missing series and an
        /// observation without a complement id, and adds one row per failing invoice to
        /// dset.Tables[0].
        /// </summary>
        public DataSet GetNFENTRADAInfoInvalidos(IQueryable<NFENTRADA> nfentrada, DataSet dset)
        {
            string resumoErro;
            List<string> resultNCM;
            List<object[]> validations;

            try
            {
                // The id of the document type with code "55" decides which invoices must carry an
                // access key.
                int codMod55 = Globals.DBSOLUS.Tables.fis_doc_icms.FirstOrDefault(d => d.cod_doc_icms == "55").id_fis_doc_icms;

                // Document type codes for which SERIE is required.
                List<string> lstCodDocIcms55531 = new List<string> { "02", "2D", "2E", "59" };

                foreach (var Nota in nfentrada)
                {
                    resumoErro = "";
                    resultNCM = new List<string>();
                    validations = new List<object[]>();


                    #region GRUPO 1

                    // Header rules that check only for null.
                    List<object[]> nf = validations;
                    nf.AddRange(
                        new List<object[]>(){
                    new object[]{Nota.DTEMISSAO, "Data de Emissão Inválida", "DTEMISSAO"},
                    new object[]{Nota.id_fis_doc_icms, "Código do Documento Fiscal de ICMS Inválido", "id_fis_doc_icms"},
                    new object[]{Nota.STATUS_NF, "Status da Nota Fiscal Inválido", "STATUS_NF"},
                    new object[]{Nota.TOTCOFINS, "Valor Total de COFINS Inválido", "TOTCOFINS"},
                    new object[]{Nota.TOTNOTA, "Valor Total da Nota Inválido", "TOTNOTA"},
                    new object[]{Nota.TOTPIS, "Valor Total de PIS Inválido", "TOTPIS"},
                    new object[]{Nota.id_nf_agrupamento, "Agrupamento Inválido", "id_nf_agrupamento"},

                    new object[]{Nota.TOTCOFINSCRED, "Valor Total de COFINS de Crédito Inválido", "TOTCOFINSCRED"},
                    new object[]{Nota.TOTPISCRED, "Valor Total de PIS de Crédito Inválido", "TOTPISCRED"}
                });
                    #endregion

                    // When items are loaded, an invoice with none gets a rule with a null value,
                    // which always fails. Its empty column name keeps it out of the column list.
                    if (nfentradaitem != null)
                    {
                        if (nfentradaitem.FindAll(I => I.IDENF == Nota.IDENF).Count() <= 0)
                            validations.Add(new object[] { null, "Nota Fiscal não possui Itens", "" });
                    }

                    // The supplier is looked up directly in the table; only a legal entity's CNPJ
                    // is used for the key comparison below.
                    CDFORNECEDOR fornecedor = Globals.DBSOLUS.Tables.CDFORNECEDOR.FirstOrDefault(f => f.CODFORN == Nota.CODFORN);

                    string cnpj = string.Empty;
                    if (fornecedor != null)
                    {
                        if (fornecedor.TIPOJURFIS.Equals("J"))
                        {
                            try
                            {
                                // Strips "/", ".", "," and "-" from the CNPJ, so
                                // "11.111.111/1111-11" becomes "11111111111111". A null CNPJ
                                // throws on Replace, which the catch turns into an empty string,
                                // and that skips the CNPJ comparison.
                                cnpj = fornecedor.CNPJ.Replace("/", "").Replace(".", "").Replace(",", "").Replace("-", "");
                            }
                            catch (Exception)
                            {
                                cnpj = string.Empty;
                            }
                        }
                    }
                    else
                    {
                        // The value comes from the invoice and may be non-null, so the true flag
                        // is what makes this rule always fail.
                        validations.Add(new object[] { Nota.CODFORN, "Código do Fornecedor inválido", "CODFORN", true });
                    }

                    if (Nota.id_fis_doc_icms == codMod55)
                    {
                        // NF-e access keys have 44 digits: 0–1 state, 2–5 year and month, 6–19
                        // issuer CNPJ, 20–21 model, 22–24 series, 25–33 number, 34 emission type,
                        // 35–42 random code, 43 check digit. Only a key of exactly that length is
                        // parsed.
                        if (Nota.CHAVEACESSO != null && Nota.CHAVEACESSO.Length == 44)
                        {
                            EnviaNFe nfe = new EnviaNFe();

                            // The check digit is computed from the first 43 characters and
                            // compared with the 44th.
                            string digChave = nfe.getDigitoVerificChaveAcesso(Nota.CHAVEACESSO.Substring(0, 43));

                            if (digChave != Nota.CHAVEACESSO.Substring(43, 1))
                            {
                                validations.Add(new object[] { Nota.CHAVEACESSO, "Chave de acesso inválida", "CHAVEACESSO", true });
                            }

                            // Takes the 9-digit invoice number field from the key and compares it
                            // with CODNOTA padded with '0' to 9 characters. Example: CODNOTA 1234
                            // is compared as "000001234".
                            string numNota = Nota.CHAVEACESSO.Substring(25, 9);
                            string codNota = Draberix.Class.ConvertValue.ToString(Nota.CODNOTA.ToString(), 9, '0', HorizontalAlignment.Right);
                            if (numNota != codNota)
                            {
                                validations.Add(new object[] { Nota.CHAVEACESSO, "Número da nota (" + codNota + ") não corresponde ao informado na chave de acesso (" + numNota + ")", "CHAVEACESSO_CODNOTA", true });
                            }

                            if (!string.IsNullOrEmpty(cnpj))
                            {
                                // Takes the 14-digit CNPJ field from the key and compares it with
                                // the supplier CNPJ stripped above.
                                string cnpjNota = Nota.CHAVEACESSO.Substring(6, 14);
                                if (cnpjNota != cnpj)
                                {
                                    validations.Add(new object[] { Nota.CHAVEACESSO, "CNPJ do fornecedor (" + cnpj + ") não corresponde ao informado na chave de acesso (" + cnpjNota + ")", "CHAVEACESSO_CODNOTA", true });
                                }
                            }
                        }
                        else if (string.IsNullOrEmpty(Nota.CHAVEACESSO))
                        {
                            // A key that is null or empty gets its own message; every other length
                            // falls through to the next branch.
                            validations.Add(new object[] { Nota.CHAVEACESSO, "Chave de Acesso não informada", "CHAVEACESSO", true });
                        }
                        else
                        {
                            validations.Add(new object[] { Nota.CHAVEACESSO, "Chave de Acesso não tem 44 caracteres", "CHAVEACESSO", true });
                        }
                    }

                    // The invoice's document type is looked up again to test its code against the
                    // list that requires a series.
                    Draberix.Solus.Entity.Entities.DBSOLUS.fis_doc_icms fis_doc_icms = Globals.DBSOLUS.Tables.fis_doc_icms.FirstOrDefault(fis => fis.id_fis_doc_icms == Nota.id_fis_doc_icms);

                    if (fis_doc_icms != null)
                    {
                        if (lstCodDocIcms55531.Exists(mod => mod == fis_doc_icms.cod_doc_icms))
                        {
                            // Without flags, this fails only when SERIE is null or equals
                            // string.Empty.
                            validations.Add(new object[] { Nota.SERIE, "Série da Nota inválida", "SERIE" });
                        }

                    }

                    // Observation text without an IDINFOCOMPLEMENTAR gives a rule with a null
                    // value, which always fails.
                    if (!String.IsNullOrEmpty(Nota.OBS))
                    {
                        if (Nota.IDINFOCOMPLEMENTAR == null)
                        {
                            validations.Add(new object[] { Nota.IDINFOCOMPLEMENTAR, "Observação Inválida", "IDINFOCOMPLEMENTAR" });
                        }
                    }

                    ValidarNullo(validations, out resumoErro, resultNCM);

                    if (!string.IsNullOrEmpty(resumoErro))
                    {
                        // The NOME column shows CODNOTA and the entry date, not the emission date.
                        dset.Tables[0].Rows.Add("Entrada de Nota - Capa", Nota.IDENF.ToString(), "- Nota " + Nota.CODNOTA.ToString() + " de entrada em " + Nota.DTENTRADA.Value.ToShortDateString(), resumoErro, resultNCM.Join());
                    }

                    if (ExecutarRotinaExterna != null)
                    {
                        ExecutarRotinaExterna(2, 1);
                    }
                }
            }
            catch (Exception ex)
            {
                throw (ex);
            }

            return dset;
        }

        /// <summary>
        /// Checks each received-invoice item passed in for missing values, CFOP and CST directions
        /// that do not match an entry, credit fields required by credit-generating CFOPs, and equal
        /// PIS/COFINS codes, adding one row per failing item.
        /// </summary>
        public DataSet GetNFENTRADAITEMInfoInvalidos(IQueryable<NFENTRADAITEM> nfentradaitem, DataSet dset)
        {

            try
            {
                List<string> resultNCM;

                foreach (var item in nfentradaitem)
                {
                    string resumoErro = "";
                    resultNCM = new List<string>();

                    List<object[]> validations = new List<object[]>();

                    CSTTipoES tipoCstPis = CSTTipoES.Nenhum, tipoCstCofins = CSTTipoES.Nenhum;
                    // The "?? 0" only meets the parameter type; these lines run only when the CST
                    // is non-null. The types are read before the next lines null out zero or
                    // negative CSTs.
                    if (item.CSTPIS != null) tipoCstPis = Draberix.Solus.EFD.PisCofins.BLL.Rules.CST.GetTipoES(item.CSTPIS ?? 0, CSTTipoPisCofins.PIS);
                    if (item.CSTCOFINS != null) tipoCstCofins = Draberix.Solus.EFD.PisCofins.BLL.Rules.CST.GetTipoES(item.CSTCOFINS ?? 0, CSTTipoPisCofins.COFINS);
                    item.CSTPIS = item.CSTPIS > 0 ? item.CSTPIS : null;
                    item.CSTCOFINS = item.CSTCOFINS > 0 ? item.CSTCOFINS : null;

                    List<object[]> aux = validations;
                    // Items here are always entries: the CFOP rule fails when CFOP_ENTRADA is not
                    // typed as an entry operation, and each CST rule fails when its type is
                    // neither Ambos nor entry.
                    aux.AddRange(
                        new List<object[]>(){
                    new object[]{item.DESCRNF, "Descrição Inválida", "DESCRNF"},
                    new object[]{item.UNIDADE, "Unidade Inválida", "UNIDADE"},
                    new object[]{item.CODTIPOPRODUTO, "Código do Tipo de Produto Inválido", "CODTIPOPRODUTO"},
                    new object[]{item.VLRTOTAL, "Valor Total Inválido", "VLRTOTAL"},
                    new object[]{item.CFOP_ENTRADA, "Código CFOP Inválido", "CFOP_ENTRADA", item.CFOP_ENTRADA == null ? false : Draberix.Solus.EFD.PisCofins.BLL.Rules.CFOP.GetTipoES(item.CFOP_ENTRADA.ToString()) != CFOPTipoES.OperacoesEntrada},
                    new object[]{item.CSTPIS, "CST de PIS Inválido", "CSTPIS", item.CSTPIS != null ? (tipoCstPis != CSTTipoES.Ambos && tipoCstPis != CSTTipoES.OperacoesEntrada) : false},
                    new object[]{item.CSTCOFINS, "CST de COFINS Inválido", "CSTCOFINS", item.CSTCOFINS != null ? (tipoCstCofins != CSTTipoES.Ambos && tipoCstCofins != CSTTipoES.OperacoesEntrada) : false},
                    new object[]{item.PERCPIS, "Alíquota de PIS Inválida", "PERCPIS"},
                    new object[]{item.PERCOFINS, "Alíquota de COFINS Inválida", "PERCOFINS"},
                    new object[]{item.BASEPIS, "Base de Cálculo de PIS Inválida", "BASEPIS"},
                    new object[]{item.BASECOFINS, "Base de Cálculo de COFINS Inválida", "BASECOFINS"},
                    new object[]{item.VLRPIS, "Valor de PIS Inválido", "VLRPIS"},
                    new object[]{item.VLRCOFINS, "Valor de COFINS Inválido", "VLRCOFINS"},

                    new object[]{item.BASEPISCRED, "Valor da Base de Crédito de PIS Inválido", "BASEPISCRED"},
                    new object[]{item.BASECOFINSCRED, "Valor da Base de Crédito de COFINS Inválido", "BASECOFINSCRED"},
                    new object[]{item.VLRPISCRED, "Valor de Crédito de PIS Inválido", "VLRPISCRED"},
                    new object[]{item.VLRCOFINSCRED, "Valor de Crédito de COFINS Inválido", "VLRCOFINSCRED"},
                    new object[]{item.CODPROD, "Código do produto Inválido", "CODPROD"},
                });

                    // Credit-generating entry CFOPs make both credit-nature codes and both
                    // credit-type codes mandatory.
                    if (item.CFOP_ENTRADA == null ? false : Draberix.Solus.EFD.PisCofins.BLL.Rules.CFOP.GetTipoReceita(item.CFOP_ENTRADA.ToString()) == CFOPReceita.GeraCredito)
                    {
                        aux.AddRange(
                            new List<object[]>(){
                            new object[]{item.COD_NAT_BC_CRED_COFINS, "Código da Natureza da Base de Crédito de COFINS Inválido", "COD_NAT_BC_CRED_COFINS"},
                            new object[]{item.COD_NAT_BC_CRED_PIS, "Código da Natureza da Base de Crédito de PIS Inválido", "COD_NAT_BC_CRED_PIS"},
                            new object[]{item.COD_TIPO_CREDITO_COFINS, "Código do Tipo de Crédito de COFINS Inválido", "COD_TIPO_CREDITO_COFINS"},
                            new object[]{item.COD_TIPO_CREDITO_PIS, "Código do Tipo de Crédito de PIS Inválido", "COD_TIPO_CREDITO_PIS"},

                        });

                        // Added only when the two nature codes differ, and the true flag then
                        // makes it always fail. Both column names go into one entry of the list.
                        if (item.COD_NAT_BC_CRED_COFINS != item.COD_NAT_BC_CRED_PIS)
                        {
                            validations.AddRange(
                            new List<object[]>(){
                                new object[]{item.COD_NAT_BC_CRED_COFINS, "O Código da Base de Cálculo de PIS e COFINS tem que ser iguais", "COD_NAT_BC_CRED_COFINS,COD_NAT_BC_CRED_PIS", item.COD_NAT_BC_CRED_COFINS != item.COD_NAT_BC_CRED_PIS}
                                });
                        }
                    }


                    #region VALIDAÇÕES CÓDIGO DE NATUREZA DA RECEITA

                    // Both CSTs are compared through their numeric codes, in the same way as in
                    // the other item checks.
                    if (item.CSTCOFINS != null && item.CSTPIS != null)
                    {
                        string cstPis = CST.GetCodCST(item.CSTPIS, CSTTipoPisCofins.PIS);
                        string cstCofins = CST.GetCodCST(item.CSTCOFINS, CSTTipoPisCofins.COFINS);


                        if (cstCofins != null && cstPis != null)
                        {
                            validations.Add(new object[] { item.CSTCOFINS, "CST de PIS e COFINS (Compra) devem ser iguais", "CSTCOFINS", cstCofins.ToInt32() != cstPis.ToInt32() });
                        }
                    }

                    #endregion

                    // All rules for this item are reduced to one message and one list of column
                    // names.
                    ValidarNullo(validations, out resumoErro, resultNCM);

                    if (!string.IsNullOrEmpty(resumoErro))
                    {
                        // The NOME column carries the parent IDENF and DESCRNF.
                        dset.Tables[0].Rows.Add("Entrada de Nota - Item", item.IDENFITENS.ToString(), "- IDNota = " + item.IDENF.ToString() + " - " + item.DESCRNF, resumoErro, resultNCM.Join());
                    }

                    if (ExecutarRotinaExterna != null)
                    {
                        ExecutarRotinaExterna(2, 1);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return dset;
        }

        /// <summary>
        /// Selects the received invoices likely to fail, then validates them and all their
        /// items. Progress is counted the same way as for exit invoices.
        /// </summary>
        public DataSet ValidarEntradaDeNota()
        {
            try
            {
                // Document type codes that require a series, used only in the pre-selection below.
                List<string> lstCodDocIcms = new List<string>() { "02", "2D", "2E", "59" };

                DataSet dset = this.CriaDataSet();

                // Lets pending window messages run before the filters are evaluated.
                Application.DoEvents();

                // Keeps only the items whose invoice is in nfentrada, which is the same
                // restriction that Validar already applied.
                nfentradaitem = nfentradaitem.FindAll(I => nfentrada.Exists(E => E.IDENF == I.IDENF));

                int codMod55 = Globals.DBSOLUS.Tables.fis_doc_icms.FirstOrDefault(d => d.cod_doc_icms == "55").id_fis_doc_icms;

                // Pre-selects the invoices the detailed check can fail. The items filtered above
                // are read for each invoice.
                IQueryable<NFENTRADA> nfentradaInvalidas = nfentrada.FindAll(Nota =>
                {
                    bool invalida = Nota.DTEMISSAO == null
                        || Nota.id_fis_doc_icms == null || Nota.STATUS_NF == null
                        || Nota.TOTCOFINS == null || Nota.TOTNOTA == null || Nota.TOTPIS == null || Nota.CNPJFORN == null
                        || Nota.id_nf_agrupamento == null || Nota.IDINFOCOMPLEMENTAR == null
                        || Nota.TOTPISCRED == null || Nota.TOTCOFINSCRED == null;

                    // An invoice with no items is always selected.
                    if (nfentradaitem.FindAll(I => I.IDENF == Nota.IDENF).Count() <= 0)
                        invalida = true;

                    // A model-55 invoice is selected when its access key is null.
                    if (Nota.id_fis_doc_icms == codMod55)
                        invalida |= Nota.CHAVEACESSO == null;

                    // A missing series counts only for credit-generating CFOPs whose document type
                    // is in the list.
                    if (Nota.CODCFOP != null ? Draberix.Solus.EFD.PisCofins.BLL.Rules.CFOP.GetTipoReceita(Nota.CODCFOP) == CFOPReceita.GeraCredito : false)
                    {
                        Draberix.Solus.Entity.Entities.DBSOLUS.fis_doc_icms fis_doc_icms = Globals.DBSOLUS.Tables.fis_doc_icms.FirstOrDefault(fis => fis.id_fis_doc_icms == Nota.id_fis_doc_icms);

                        if (fis_doc_icms != null && lstCodDocIcms.Exists(mod => mod == fis_doc_icms.cod_doc_icms))
                            invalida |= string.IsNullOrEmpty(Nota.SERIE);
                    }

                    return invalida;
                });

                // The total counts the pre-selected invoices plus every item, matching one
                // increment per record in both loops.
                int countFinal = nfentradaInvalidas.Count() + nfentradaitem.Count();

                ExecutarRotinaExterna(4, true);
                ExecutarRotinaExterna(0, "Validando Entrada de Notas.");
                ExecutarRotinaExterna(1, countFinal);

                Application.DoEvents();

                // Invoice rows are added before item rows in the shared DataSet.
                GetNFENTRADAInfoInvalidos(nfentradaInvalidas, dset);
                GetNFENTRADAITEMInfoInvalidos(nfentradaitem, dset);

                return dset;
            }
            catch (Exception exc)
            {
                // Any failure reaches the caller as an ArgumentException carrying the original
                // exception's text.
                throw new ArgumentException(exc.ToString());
            }
        }

        /// <summary>
        /// Builds the single result table that every Get* method writes into by column position, so
        /// the order of these columns must match the Rows.Add calls.
        /// </summary>
        public DataSet CriaDataSet()
        {
            DataSet dset = new DataSet("DBSolus");
            dset.Tables.Add("Tabela");
            dset.Tables[0].Columns.Add(new DataColumn("TIPO", typeof(string)));
            // ID is typed int, while the callers pass ID strings; the DataTable converts them,
            // which is why the map resumo check uses "0" when IDMAPA is missing.
            dset.Tables[0].Columns.Add(new DataColumn("ID", typeof(int)));
            dset.Tables[0].Columns.Add(new DataColumn("NOME", typeof(string)));
            // CAMPOSINVALIDO holds the comma-joined messages, and NOMECOLUNAS the joined column
            // names, which the register rows leave unset.
            dset.Tables[0].Columns.Add(new DataColumn("CAMPOSINVALIDO", typeof(string)));
            dset.Tables[0].Columns.Add(new DataColumn("NOMECOLUNAS", typeof(string)));

            return dset;
        }

        /// <summary>
        /// Selects the area that Validar loads and checks. Default matches no case and returns an
        /// empty DataSet.
        /// </summary>
        public enum enmInfo
        {
            EmissaoDeNota,
            Vendas,
            Cadastros,
            EntradaDeNota,
            Default
        }
    }
}
