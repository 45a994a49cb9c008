/*
 * Reads point-of-sale reference data into keyed DataTables and holds the setters that configure
 * the service. The data covers terminal settings, products with their barcodes, packaging,
 * auxiliary items and tax data, subgroups, keyboards, closing types, sellers, cancellation
 * reasons, financial and terminal parameters, promotions, TEF settings and product notes. Most
 * readers take a date string: when it equals the text of RetornaDataMinima() the whole table is
 * read, otherwise only rows whose datahora_alteracao is at or after that date, quoted by
 * LiteralData. Queries use a {0} placeholder filled by FormatString with the column list, then
 * Fill runs them and a primary key is set on the result. Each "Completo" variant reads every row
 * but mostly only key columns, giving the full identifier set on the source side, while
 * SetIdEmpresa builds the parameter and financial business objects on the connection returned by
 * Conexao.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Draberix.Framework.Data;
using PDV.BL;
using System.Data.SqlClient;
using System.Data.OleDb;
using Draberix.Framework.Handling;
using Draberix.Framework.Windows.Handling;
using Draberix.Framework.Windows.Management;
using Draberix.Solus.GB;
using Draberix.Solus.GF;
using Draberix.Solus.GT;
using ExceptionHandler = Draberix.Framework.Handling.ExceptionHandler;

namespace PDV.SYNOZA
{
    public partial class ServiceSynoza : IServiceSynoza
    {
        #region CarregaCombo

        /// <summary>
        /// Loads terminal configuration rows from imp_cad_pdv, either all of them or only those
        /// changed since dt. It returns them keyed by cod_pdv, with the SAT activation code
        /// replaced by its encrypted form.
        /// </summary>
        private DataTable SelectCadPdv(string dt)
        {
            //trazer os dados de configuração do pdv selecionado no SYNOZA
            var strSql = "select {0} from imp_cad_pdv p ";
            // The minimum date is compared with dt as text. Only a caller passing exactly
            // RetornaDataMinima().ToString() gets a full load; any other string, including the
            // same date written in another format, becomes a date filter.
            var dtMin = RetornaDataMinima();
            // The column is cast to datetime and compared with the quoted dt text from
            // LiteralData, so dt must be in a form the database can convert to datetime.
            if (dt != dtMin.ToString())
                strSql += " where (cast(p.datahora_alteracao as datetime)) >= " + LiteralData(dt);

            // The column list replaces {0}. A few columns are aliased to their own names, which
            // keeps the DataTable column names equal to the field names.
            var tbCadPdv = Fill(strSql.FormatString(@"p.id_empresa, p.cod_pdv, p.id_teclado, p.datahora_insercao, p.datahora_alteracao, p.tempo_espera, p.letreiro_espera, p.dir_img, p.usa_gaveta, p.usa_leitor, p.usa_tef, p.usa_ecf, p.usa_balanca, p.usa_dual, p.usa_tela_pesagem, p.usa_preco_tela_pesagem, p.gera_arq_nfp_auto, p.comando_inicia_dual, mesa_imprime_lista_local, p.usa_mapa_mesa, p.obriga_num_pessoa_mesa, p.fecha_pdv_mesa_aberta, p.usa_mesa, p.gera_mesa, p.fecha_mesa, p.transfere_mesa, p.consulta_mesa, p.cancela_mesa, p.emite_lista_mesa, p.bloqueia_mesa_fechar, p.bloqueia_mesa, p.mesa_imprime_remoto, mesa_obriga_senha_vendedor as mesa_obriga_senha_vendedor,p.permite_pgto_parcial_mesa, p.num_serie_ecf as num_serie_ecf, p.num_ecf as num_ecf, p.velocidade_ecf, p.velocidade_dual, p.it_ecf, p.it_dual, p.it_leitor, p.it_balanca, p.it_teclado, p.porta_ecf, p.porta_dual, p.porta_leitor, p.porta_balanca, p.porta_pinpad, p.imprime_comprovante_dual, p.usa_tef_rede_cielo_premia, p.tipo_gaveta, p.vlr_max_item, p.emite_resumo_venda_itens, p.usa_impressao_remota_venda, p.ordem_resumo_venda_itens, p.descricao, p.taxa_atu_display, p.usa_recarga_tef, p.usa_elsavo, p.usa_taxa_embarque_tef,p.usa_taxa_servico_tef, p.usa_saque_tef, usa_ecopag, p.usa_sat,  p.usa_nfce, p.num_linha_esp_dual, p.num_serie_sat as num_serie_sat, p.cod_ativacao_sat as cod_ativacao_sat, p.it_sat, p.ambiente_nfce, p.altera_status_mesa, p.altera_status_mesa_aux, p.id_origem, p.descricao_origem, p.delay_leitor_ps2, p.assinatura_ac"), "cad_pdv");
            // Setting the key adds a uniqueness rule on cod_pdv, so the assignment throws if the
            // query returns two rows with the same cod_pdv. It also lets callers find a terminal
            // by cod_pdv with Rows.Find.
            tbCadPdv.PrimaryKey = new[] {tbCadPdv.Columns["cod_pdv"]};

            // Rows are rewritten in place, so the returned table never carries the plain
            // activation code for rows where one was present.
            for (var i = 0; i < tbCadPdv.Rows.Count; i++)
            {
                // Null or empty codes are left as they are, since there is nothing to encrypt.
                if (tbCadPdv.Rows[i].GetCell<string>("cod_ativacao_sat").IsNotNullOrEmpty())
                {
                    // The plaintext read from the row is passed to bsSeguranca.Encriptar, and its
                    // result overwrites the same cell.
                    var senha = bsSeguranca.Encriptar(tbCadPdv.Rows[i].GetCell<string>("cod_ativacao_sat"));
                    tbCadPdv.Rows[i]["cod_ativacao_sat"] = senha;
                }
            }
            return tbCadPdv;
        }


        /// <summary>
        /// Reads product master data from imp_cad_produto, either in full or only rows changed
        /// since dt, ordered by id_produto and keyed by id_produto.
        /// </summary>
        private DataTable SelectCadProduto(string dt)
        {//traz os dados do produto da tabela servidor p as gravar na Imp_cad_produto
            var strSql =
                @"select p.id_empresa, p.id_produto, p.und_venda, p.und_compra, p.id_genero, p.id_grupo, p.id_subgrupo, p.id_tipo_produto, p.id_tipo_fech_produto, p.datahora_alteracao, p.datahora_insercao, p.vende_pelo_total, p.descricao, p.cod_fabric, p.vlr_preco_custo, p.vlr_preco_venda, p.perc_comissao, p.pesavel, p.composicao, p.embalagem, p.auxiliar, p.gera_auxiliar, p.separa_unidade, p.pega_peso, p.informa_fech_cego, p.perc_taxa_servico, p.solicita_num_serie, p.solicita_num_receita, p.solicita_cliente, p.perc_desconto_max, p.permite_fraciona, tributado_iss, p.descricao_genero, p.descricao_grupo, p.descricao_subgrupo from imp_cad_produto p ";
            var dtMin = RetornaDataMinima();
            // Both branches end with the same ORDER BY. In the incremental branch it has to come
            // after the WHERE clause, so it is appended together with the filter.
            if (dt != dtMin.ToString())
                strSql += "where  (cast(p.datahora_alteracao as datetime)) >= " + LiteralData(dt) +
                         " order by p.id_produto";
            else
                strSql = strSql + " order by p.id_produto";
            
            // This query has no {0} placeholder, so it goes to Fill directly without FormatString.
            var tbCadProduto = Fill(strSql, "cad_produto");
            tbCadProduto.PrimaryKey = new[] {tbCadProduto.Columns["id_produto"]};
            return tbCadProduto;
        }

        /// <summary>
        /// Returns only id_produto for every product, with no date filter, ordered and keyed by
        /// id_produto. This gives the caller the complete product identifier set.
        /// </summary>
        private DataTable SelectCadProdutoCompleto()
        {//traz os dados do produto da tabela servidor p as gravar na Imp_cad_produto
            var strSql = "select p.id_produto from imp_cad_produto p ";
            var dtMin = RetornaDataMinima();
            strSql = strSql + " order by p.id_produto";
            var tbCadProduto = Fill(strSql, "cad_produto");
            tbCadProduto.PrimaryKey = new[] {tbCadProduto.Columns["id_produto"]};
            return tbCadProduto;
        }

        /// <summary>
        /// Reads barcodes joined to their product. The incremental filter uses the product's
        /// datahora_alteracao rather than the barcode's, so every barcode of a product is resent
        /// whenever that product changes.
        /// </summary>
        private DataTable SelectCadProdutoCodBarra(string dt)
        {
            var strSql =
                "select {0} from imp_cad_produto_codbarra c inner join imp_cad_produto p on p.id_produto = c.id_produto";
            var dtMin = RetornaDataMinima();
            if (dt != dtMin.ToString())
                strSql += " where  (cast(p.datahora_alteracao as datetime)) >= " + LiteralData(dt) +
                         " order by c.id_produto, c.cod_barra ";
            else
                strSql = strSql + " order by c.id_produto, c.cod_barra ";

            // DISTINCT sits at the start of the column list so that it lands right after select
            // when {0} is replaced, removing repeated rows from the join.
            var tbCadProdutoCodbarra = Fill(strSql.FormatString(
                @" distinct c.cod_barra, c.id_produto , c.id_empresa,  c.datahora_alteracao, c.datahora_insercao, c.principal"), "cad_produto_codbarra");
            // The key is cod_barra alone, so each barcode may appear in only one result row. The
            // same code listed under two products would make this assignment throw.
            tbCadProdutoCodbarra.PrimaryKey = new[] {tbCadProdutoCodbarra.Columns["cod_barra"]};
            return tbCadProdutoCodbarra;
        }

        /// <summary>
        /// Returns every cod_barra with its id_produto, for barcodes whose product exists in
        /// imp_cad_produto, ordered by product and barcode.
        /// </summary>
        private DataTable SelectCadProdutoCodBarraCompleto()
        {
            var strSql =
                "select {0} from imp_cad_produto_codbarra c inner join imp_cad_produto p on p.id_produto = c.id_produto ";
            var dtMin = RetornaDataMinima();
            strSql += " order by c.id_produto, c.cod_barra";

            var tbCadProdutoCodbarra = Fill(strSql.FormatString(
                @" distinct c.cod_barra, c.id_produto"), "cad_produto_codbarra");
            tbCadProdutoCodbarra.PrimaryKey = new[] {tbCadProdutoCodbarra.Columns["cod_barra"]};
            return tbCadProdutoCodbarra;
        }

        /// <summary>
        /// Reads packaging components, but only for products whose embalagem field is the text
        /// 'true', since that condition is part of the join. A full load reads every such row. In
        /// an incremental load, a non-empty codItensEmbalagens is placed verbatim into an IN list
        /// such as "10, 20" and selects by product id; otherwise rows changed since dt are read.
        /// </summary>
        private DataTable SelectCadProdutoEmbalagem(string dt, string codItensEmbalagens)
        {
            var strSql =
                "select {0} from imp_cad_produto_embalagem e inner join imp_cad_produto p on p.id_produto = e.id_produto and p.embalagem = 'true' ";
            var dtMin = RetornaDataMinima();
            if (dt != dtMin.ToString())
            {
                // The id list takes precedence over dt: when it is given, the date is ignored,
                // even though this branch is only entered because dt differs from the minimum.
                if (codItensEmbalagens.IsNotNullOrEmpty())
                    strSql = strSql + " where e.id_produto in (" + codItensEmbalagens + ")";
                else
                    strSql = strSql + " where  (cast(e.datahora_alteracao as datetime)) >= " + LiteralData(dt);
            }

            var tbCadProdutoEmbalagem = Fill(strSql.FormatString(
                "e.id_empresa, e.id_produto, e.id_produto_item, e.cod_barra_item, e.qtde, e.datahora_alteracao, e.datahora_insercao"),
                "cad_produto_embalagem");
            // The key is the pair id_produto and id_produto_item, so one product may list many
            // items but each item only once per product.
            tbCadProdutoEmbalagem.PrimaryKey = new[]
                {tbCadProdutoEmbalagem.Columns["id_produto"], tbCadProdutoEmbalagem.Columns["id_produto_item"]};
            return tbCadProdutoEmbalagem;
        }

        /// <summary>
        /// Reads auxiliary-product links for generating products that exist in imp_cad_produto. The
        /// incremental filter uses the link's own datahora_alteracao, and rows are keyed by
        /// generator and auxiliary ids.
        /// </summary>
        private DataTable SelectCadProdutoAuxiliar(string dt)
        {
            var strSql =
                "select {0} from imp_cad_produto_auxiliar e inner join imp_cad_produto p on p.id_produto = e.id_produto_gerador ";
            var dtMin = RetornaDataMinima();
            if (dt != dtMin.ToString())
                strSql += " where  (cast(e.datahora_alteracao as datetime)) >= " + LiteralData(dt);
            

            var tbCadProdutoEmbalagem = Fill(strSql.FormatString(
                "e.id_produto_gerador, e.id_produto_auxiliar, e.qtde, e.datahora_insercao, e.datahora_alteracao"),
                "cad_produto_auxiliar");
            tbCadProdutoEmbalagem.PrimaryKey = new[]
                {tbCadProdutoEmbalagem.Columns["id_produto_gerador"], tbCadProdutoEmbalagem.Columns["id_produto_auxiliar"]};
            return tbCadProdutoEmbalagem;
        }

        /// <summary>
        /// Returns the id pairs of every packaging row whose product is flagged embalagem = 'true',
        /// with the same composite key as SelectCadProdutoEmbalagem.
        /// </summary>
        private DataTable SelectCadProdutoEmbalagemCompleto()
        {
            var strSql =
                "select {0} from imp_cad_produto_embalagem e inner join imp_cad_produto p on p.id_produto = e.id_produto and p.embalagem = 'true' ";
            var dtMin = RetornaDataMinima();

            var tbCadProdutoEmbalagem = Fill(strSql.FormatString(
                "e.id_produto, e.id_produto_item "),
                "cad_produto_embalagem");
            tbCadProdutoEmbalagem.PrimaryKey = new[]
                {tbCadProdutoEmbalagem.Columns["id_produto"], tbCadProdutoEmbalagem.Columns["id_produto_item"]};
            return tbCadProdutoEmbalagem;
        }
        /// <summary>
        /// Returns the generator and auxiliary id pairs of every auxiliary link whose generator
        /// exists in imp_cad_produto.
        /// </summary>
        private DataTable SelectCadProdutoAuxliarCompleto()
        {
            var strSql =
                "select {0} from imp_cad_produto_auxiliar e inner join imp_cad_produto p on p.id_produto = e.id_produto_gerador ";
            var dtMin = RetornaDataMinima();

            var tbCadProdutoEmbalagem = Fill(strSql.FormatString(
                "e.id_produto_gerador, e.id_produto_auxiliar "),
                "cad_produto_auxiliar");
            tbCadProdutoEmbalagem.PrimaryKey = new[]
                {tbCadProdutoEmbalagem.Columns["id_produto_gerador"], tbCadProdutoEmbalagem.Columns["id_produto_auxiliar"]};
            return tbCadProdutoEmbalagem;
        }

        /// <summary>
        /// Reads tax data per product. Like the barcode reader, it filters on the product's
        /// datahora_alteracao, so tax rows follow product changes.
        /// </summary>
        private DataTable SelectCadProdutoTributacao(string dt)
        {
            var strSql =
                "select {0} from imp_cad_produto_tributacao  t inner join imp_cad_produto p on p.id_produto = t.id_produto";
            var dtMin = RetornaDataMinima();
            // The two branches order by t.id_produto and p.id_produto. The join makes these values
            // equal, so the resulting order is the same either way.
            if (dt != dtMin.ToString())
                strSql += " where (cast(p.datahora_alteracao as datetime)) >= " + LiteralData(dt) +
                         " order by t.id_produto";
            else
                strSql = strSql + " order by p.id_produto";

            var tbCadProdutoTributacao = Fill(strSql.FormatString(
                "t.id_empresa, t.id_produto, t.cod_cfop, t.cod_ncm, t.excecao_tipi, t.cod_origem_icms, t.cod_tributacao, t.perc_aliquota_icms, t.vlr_pauta_icms, t.cod_tot_parcial, t.cod_cst_pis, t.perc_aliquota_pis, t.cod_natureza_receita_pis, t.cod_cst_cofins, t.perc_aliquota_cofins, t.cod_natureza_receita_cofins, t.perc_aliquota_iss, t.cod_cst_ipi, t.perc_aliquota_ipi, t.cod_classe_enquadramento_ipi, t.cod_enquadramento_ipi, t.cod_selo_controle_ipi, t.qtde_selo_controle_ipi, t.cod_tipo_produto_sped, t.perc_aliquota_nacional, t.perc_aliquota_importado, t.perc_aliquota_estadual, t.perc_aliquota_municipal,  t.datahora_insercao, t.datahora_alteracao, t.mod_bc_icms, t.mod_bc_icms_st, t.motivo_deson_icms, t.perc_aliquota_icms_st, t.perc_aliquota_mva, t.perc_aliquota_reducao_bc_icms, t.perc_aliquota_icms_deson, t.vlr_icms_deson, t.vlr_icms_st, t.perc_aliquota_icms_nfce, t.cest, t.aliq_fcp, t.cbenef "),
                "cad_produto_tributacao");
            // Keyed by id_produto alone, so each product may have at most one tax row.
            tbCadProdutoTributacao.PrimaryKey = new[] {tbCadProdutoTributacao.Columns["id_produto"]};
            return tbCadProdutoTributacao;
        }

        /// <summary>
        /// Returns id_produto for every tax row whose product exists.
        /// </summary>
        private DataTable SelectCadProdutoTributacaoCompleto()
        {
            var strSql =
                "select {0} from imp_cad_produto_tributacao  t inner join imp_cad_produto p on p.id_produto = t.id_produto ";
            var dtMin = RetornaDataMinima();
            strSql = strSql + " order by p.id_produto";

            var tbCadProdutoTributacao = Fill(strSql.FormatString(
                "t.id_produto "),
                "cad_produto_tributacao");
            tbCadProdutoTributacao.PrimaryKey = new[] {tbCadProdutoTributacao.Columns["id_produto"]};
            return tbCadProdutoTributacao;
        }
        
        /// <summary>
        /// Reads subgroups from cad_subgrupo joined to cad_produto by id_genero. The join can
        /// produce one row per matching product, and subgroups with no product still appear because
        /// it is a left outer join.
        /// </summary>
        private DataTable SelectCadSubGrupo(string dt)
        {//traz os dados dos subgrupos da tabela servidor pdv p as gravar na Imp_cad_subgrupo
            var strSql =
                "select {0} from cad_subgrupo g left outer join cad_produto p  on g.id_genero = p.id_genero ";

            var dtMin = RetornaDataMinima();
            // A subgroup is resent when it changed itself, or when any product with the same
            // id_genero changed since dt.
            if (dt != dtMin.ToString())
                strSql += " where (cast(g.datahora_alteracao as datetime)) >= " + LiteralData(dt) +
                         " or (cast(p.datahora_alteracao as datetime)) >= " + LiteralData(dt);

            // {0} appears twice, so FormatString puts the same column list in both SELECT and
            // GROUP BY. Grouping by every selected column collapses the duplicates the join
            // creates.
            strSql += " group by {0} ";
            var tbCadSubGrupo = Fill(strSql.FormatString(
                                                   "g.id_empresa, g.id_subgrupo, g.id_genero, g.id_grupo, g.descricao, g.perc_desconto_max,  g.datahora_insercao, g.datahora_alteracao, g.inativo, g.cod_subgrupo "),
                                     "cad_subgrupo");
            // Subgroups are identified by id_subgrupo together with id_genero and id_grupo.
            tbCadSubGrupo.PrimaryKey = new[]
                {tbCadSubGrupo.Columns["id_subgrupo"], tbCadSubGrupo.Columns["id_genero"], tbCadSubGrupo.Columns["id_grupo"]};
            return tbCadSubGrupo;
        }

        /// <summary>
        /// Uses the same join and grouping as SelectCadSubGrupo, but selects only the key columns
        /// plus inativo and applies no date filter. The result is every subgroup id with its
        /// inactive flag.
        /// </summary>
        private DataTable SelectCadSubGrupoCompleto()
        {//traz os dados dos subgrupos da tabela servidor pdv p as gravar na Imp_cad_subgrupo
            var strSql =
                "select {0} from cad_subgrupo g left outer join cad_produto p  on g.id_genero = p.id_genero ";
            var dtMin = RetornaDataMinima();
            strSql += " group by {0} ";
            var tbCadSubGrupo = Fill(strSql.FormatString(
                "g.id_subgrupo, g.id_genero, g.id_grupo, g.inativo "),
                "cad_subgrupo");
            tbCadSubGrupo.PrimaryKey = new[]
                {tbCadSubGrupo.Columns["id_subgrupo"], tbCadSubGrupo.Columns["id_genero"], tbCadSubGrupo.Columns["id_grupo"]};
            return tbCadSubGrupo;
        }

        /// <summary>
        /// Reads keyboard definitions from imp_cad_teclado, either in full or only rows changed
        /// since dt. Each row holds the many cod_ columns listed below and is keyed by id_teclado.
        /// </summary>
        private DataTable SelectCadTeclado(string dt)
        {//traz os dados do teclado da tabela servidor p as gravar na Imp_cad_teclado
            var strSql =
                "select {0} from imp_cad_teclado ";
            var dtMin = RetornaDataMinima();
            if (dt != dtMin.ToString())
                strSql += " where (cast(datahora_alteracao as datetime)) >= " + LiteralData(dt);

            var tbCadTeclado = Fill(strSql.FormatString(
                @"id_empresa, id_teclado, descricao, cod_canc_cupom_fiscal, cod_canc_especial, cod_canc_produto, cod_adiciona_produto, cod_adiciona_cliente, cod_backspace, cod_esc, cod_enter, cod_vezes, cod_alt, cod_ctrl, cod_virgula, cod_seta_baixo, cod_seta_cima, cod_gerencia, cod_consulta_preco, cod_gaveta, cod_fech_pdv, cod_desconto, cod_zero, cod_um, cod_dois, cod_tres, cod_quatro, cod_cinco, cod_seis, cod_sete, cod_oito, cod_nove, cod_forma_pgto_1, cod_forma_pgto_2, cod_forma_pgto_3, cod_forma_pgto_4, cod_forma_pgto_outros, cod_solicita_vendedor, cod_importa_pedido, cod_comanda, cod_adiciona_obs, cod_montagem, cod_adiciona_obs_produto, cod_identifica_consumidor, cod_outros_servicos, cod_dois_pontos, cod_reconecta_banco_servidor, cod_del, cod_desconto_item, datahora_insercao, datahora_alteracao, cod_alter_pdv, cod_forma_pgto_5, cod_forma_pgto_6 "),
                "cad_teclado");
            tbCadTeclado.PrimaryKey = new[] {tbCadTeclado.Columns["id_teclado"]};
            return tbCadTeclado;
        }

        /// <summary>
        /// Returns every id_teclado.
        /// </summary>
        private DataTable SelectCadTecladoCompleto()
        {//traz os dados do teclado da tabela servidor p as gravar na Imp_cad_teclado
            var strSql =
                "select {0} from imp_cad_teclado ";
            var dtMin = RetornaDataMinima();
            var tbCadTeclado = Fill(strSql.FormatString(
                "id_teclado "),
                "cad_teclado");
            tbCadTeclado.PrimaryKey = new[] {tbCadTeclado.Columns["id_teclado"]};
            return tbCadTeclado;
        }

        /// <summary>
        /// Reads product closing types from cad_tipo_fech_produto, either in full or only rows
        /// changed since dt, keyed by id_tipo_fech_produto.
        /// </summary>
        private DataTable SelectCadTipoFech(string dt)
        {//traz os dados do tipofech da tabela servidor p as gravar na Imp_cad_tipo_fech
            var strSql =
                "select {0} from cad_tipo_fech_produto ";
            var dtMin = RetornaDataMinima();
            if (dt != dtMin.ToString())
                strSql += " where (cast(datahora_alteracao as datetime)) >= " + LiteralData(dt);

            var tbCadTipoFech = Fill(strSql.FormatString(
                "id_empresa, id_tipo_fech_produto, nome, datahora_insercao, datahora_alteracao, inativo "),
                "cad_tipo_fech_produto");
            tbCadTipoFech.PrimaryKey = new[] {tbCadTipoFech.Columns["id_tipo_fech_produto"]};
            return tbCadTipoFech;
        }

        /// <summary>
        /// Returns every closing type id together with its inativo flag.
        /// </summary>
        private DataTable SelectCadTipoFechCompleto()
        {//traz os dados do tipofech da tabela servidor p as gravar na Imp_cad_tipo_fech
            var strSql =
                "select {0} from cad_tipo_fech_produto ";
            var dtMin = RetornaDataMinima();
            var tbTipoFech = Fill(strSql.FormatString(
                "id_tipo_fech_produto, inativo "),
                "cad_tipo_fech_produto");
            tbTipoFech.PrimaryKey = new[] {tbTipoFech.Columns["id_tipo_fech_produto"]};
            return tbTipoFech;
        }
        /// <summary>
        /// Reads sellers from imp_cad_vendedor, either in full or only rows changed since dt, keyed
        /// by id_vendedor. Unlike the SAT code in SelectCadPdv, no step here transforms the senha
        /// column.
        /// </summary>
        private DataTable SelectCadVendedor(string dt)
        {//traz os dados do vendedor da tabela servidor p as gravar na Imp_cad_vendedor
            var strSql =
                "select {0} from imp_cad_vendedor v ";
            var dtMin = RetornaDataMinima();
            if (dt != dtMin.ToString())
                strSql += " where (cast(v.datahora_alteracao as datetime)) >= " + LiteralData(dt);

            var tbCadVendedor = Fill(strSql.FormatString(
                "v.id_empresa, v.id_vendedor, v.nome, v.senha, perc_comissao, v.datahora_insercao, v.datahora_alteracao "),
                "cad_vendedor");
            tbCadVendedor.PrimaryKey = new[] {tbCadVendedor.Columns["id_vendedor"]};
            return tbCadVendedor;
        }

        /// <summary>
        /// Returns every id_vendedor.
        /// </summary>
        private DataTable SelectCadVendedorCompleto()
        {//traz os dados do vendedor da tabela servidor p as gravar na Imp_cad_vendedor
            var strSql =
                "select {0} from imp_cad_vendedor v ";
            var dtMin = RetornaDataMinima();
            var tbCadVendedor = Fill(strSql.FormatString(
                "v.id_vendedor "),
                "cad_vendedor");
            tbCadVendedor.PrimaryKey = new[] {tbCadVendedor.Columns["id_vendedor"]};
            return tbCadVendedor;
        }

        /// <summary>
        /// Reads cancellation reasons, either in full or only rows changed since dt, keyed by
        /// id_justificativa_cancelamento.
        /// </summary>
        private DataTable SelectCadJustificativaCancelamento(string dt)
        {//traz os dados da justificativacancelamento da tabela servidor p as gravar na Imp_cad_justificativacancelamento
            var dtMin = RetornaDataMinima();
            var strSql = "select {0} from imp_cad_justificativas_cancelamento"; 
            if (dt != dtMin.ToString())
                strSql += " where (cast(datahora_alteracao as datetime)) >= " + LiteralData(dt);

            var tbCadJustificativaCancelamento = Fill(strSql.FormatString(
                " id_empresa,id_justificativa_cancelamento, justificativa_descricao, datahora_alteracao"),
                "cad_justificativas_cancelamento");
            tbCadJustificativaCancelamento.PrimaryKey = new[] { tbCadJustificativaCancelamento.Columns["id_justificativa_cancelamento"] };
            return tbCadJustificativaCancelamento;
        }

        /// <summary>
        /// Unlike the other Completo readers, this one selects the same four columns as
        /// SelectCadJustificativaCancelamento. It is therefore a full load of the same data with no
        /// date filter.
        /// </summary>
        private DataTable SelectCadJustificativaCancelamentoCompleto()
        {
            var strSql = "select {0} from imp_cad_justificativas_cancelamento";

            var tbCadJustificativaCancelamento = Fill(strSql.FormatString(
                " id_empresa,id_justificativa_cancelamento, justificativa_descricao, datahora_alteracao"),
                "cad_justificativas_cancelamento");
            tbCadJustificativaCancelamento.PrimaryKey = new[] { tbCadJustificativaCancelamento.Columns["id_justificativa_cancelamento"] };
            return tbCadJustificativaCancelamento;
        }

        /// <summary>
        /// Reads financial parameters from param_financeiro, either in full or only rows changed
        /// since dt, keyed by id_param_financeiro.
        /// </summary>
        private DataTable SelectParamFinanceiro(string dt)
        {
            var strSql =
                "select {0} from param_financeiro ";
            var dtMin = RetornaDataMinima();
            if (dt != dtMin.ToString())
                strSql += " where (cast(datahora_alteracao as datetime)) >= " + LiteralData(dt);

            var tbParamFinanceiro = Fill(strSql.FormatString(
                                                   "id_empresa, id_param_financeiro, perc_juros_geral, verifica_limite_saldo_cliente, datahora_insercao, datahora_alteracao"),
                                     "param_financeiro");
            tbParamFinanceiro.PrimaryKey = new[]
                {tbParamFinanceiro.Columns["id_param_financeiro"]};
            return tbParamFinanceiro;
        }

        private DataTable SelectParamPdv(string dt)
        {
            // The comma join has no join condition, so every imp_param_pdv row is paired with
            // every param_synoza row. s.dir_arq_servidor is the only column written with the s.
            // prefix.
            var strSql =
                "select {0} from imp_param_pdv p, param_synoza s ";
            var dtMin = RetornaDataMinima();
            // Only p.datahora_alteracao is tested, so a change in param_synoza alone does not
            // bring the row in during an incremental load.
            if (dt != dtMin.ToString())
                strSql += " where (cast(p.datahora_alteracao as datetime)) >= " + LiteralData(dt);

            // The CASE maps tipo_fech_caixa_cego to 'P' when it is 'P', and to 'T' for any other
            // value including null, so the column always holds one of those two letters.
            // pede_num_pessoas_gerar_fechar_comanda is renamed pede_num_pessoas_gerar_fechar in
            // the result.
            var tbParamPdv = Fill(strSql.FormatString(
                @"p.id_empresa, p.id_param_pdv, p.cod_tipo_montagem_produto, p.cod_tipo_comissao, p.vlr_max_sangria, p.vlr_max_peso_balanca, p.solicita_vendedor, p.msg_promo_ecf, p.msg_cabecalho_nf, p.msg_rodape_nf, p.msg_promo_emissao_lista, p.usa_mesa, define_limite_mesa, usa_consumacao, inclui_couvert_consumacao, p.dir_arq_local, p.imprime_valores_fech_dia, p.imprime_fech_caixa_cego, p.usa_tipo_fech_caixa_cego, p.verifica_fech_impressora, case p.tipo_fech_caixa_cego when 'P' then 'P' else 'T'  END as tipo_fech_caixa_cego, p.hora_min_fech_caixa, p.permite_red_z_caixa_aberto, p.imprime_mesa_lugar, p.nr_vias_comprovante_venda, p.rgb_formulario, p.rgb_componente, p.rgb_texto1, p.rgb_texto2, p.msg_adicional_sat, p.solicita_impressao_extrato_cfe, p.tipo_impressao_extrato_cfe, p.tam_min_descricao_item, p.tipo_contingencia_nfce, p.just_contingencia_nfce, p.cod_seg_contribuinte_nfce, p.tipo_nfce, p.info_adic_nfce, p.dir_arq_nfce_local, p.datahora_insercao, p.datahora_alteracao, p.id_tef, p.regra_iat, p.num_digito_vlr, p.num_digito_qtde, p.num_digito_balanca, p.dir_arq_impressao, p.cod_barra_compl_consumacao, p.cod_barra_compl_couvert, p.id_forma_pgto_1, p.id_forma_pgto_2, p.id_forma_pgto_3, p.id_forma_pgto_4, p.dir_arq_nfp, p.dir_arq_cfe, p.senha_numero_digitos_pdv, p.senha_numero_digitos_senha, p.verifica_limite_saldo_cliente, s.dir_arq_servidor, p.desconto_maximo_permitido, p.desconto_senha, p.alter_lanc_fin_pedido, p.id_cod_seg_contribuinte_nfce, p.tipo_senha, p.imprime_cupom_treinamento, p.exibe_opcao_cupom_treinamento,p.pede_senha_venda_multipla,p.id_forma_pgto_5, id_forma_pgto_6, calc_vlr_liquido_tx_servico, p.cod_barra_compl_txservico,p.permite_troco_gorjeta,p.exibe_tela_alterar_parcela,p.exibe_total_consulta_comanda, p.exibe_tela_justificativa_cancel,p.texto_gerar_comanda, p.texto_fechar_comanda, p.texto_emitir_lista_comanda,p.texto_menu_comanda,p.pede_num_pessoas_gerar_fechar_comanda AS pede_num_pessoas_gerar_fechar, p.imprime_remoto_fechar_comanda AS imprime_remoto_fechar_comanda, p.barrar_cliente_nao_cadastrado, p.itens_auxiliares_apos_geradores"),
                "param_pdv");
            // Keyed by id_param_pdv, so the pairing must yield one row per parameter set, which
            // holds when param_synoza has exactly one row. With no param_synoza row, the result is
            // empty.
            tbParamPdv.PrimaryKey = new[] {tbParamPdv.Columns["id_param_pdv"]};
            return tbParamPdv;
        }

        /// <summary>
        /// Reads general parameters with the same unconditioned pairing against param_synoza as
        /// SelectParamPdv, keyed by id_param_geral.
        /// </summary>
        private DataTable SelectParamGeral(string dt)
        {
            var strSql =
                "select {0} from param_geral p, param_synoza s ";
            var dtMin = RetornaDataMinima();
            // Here a change in either param_geral or param_synoza since dt brings the row in, so a
            // change to s.dir_arq_servidor alone is also picked up.
            if (dt != dtMin.ToString())
                strSql += " where (cast(p.datahora_alteracao as datetime)) >= " + LiteralData(dt) +
                         " or  (cast(s.datahora_alteracao as datetime)) >= " + LiteralData(dt);

            var tbParamGeral = Fill(strSql.FormatString(
                @"p.id_empresa, p.id_param_geral, p.regra_iat, p.num_digito_vlr, p.num_digito_qtde, p.num_digito_balanca, p.dir_arq_impressao, p.cod_barra_compl_consumacao, p.cod_barra_compl_couvert, p.id_forma_pgto_1, p.id_forma_pgto_2, p.id_forma_pgto_3, p.id_forma_pgto_4, p.dir_arq_nfp, s.dir_arq_servidor, p.dir_arq_cfe, p.senha_numero_digitos_pdv, p.senha_numero_digitos_senha, p.datahora_insercao, p.datahora_alteracao "),
                "param_geral");
            tbParamGeral.PrimaryKey = new[] {tbParamGeral.Columns["id_param_geral"]};
            return tbParamGeral;
        }

        /// <summary>
        /// Reads promotion items joined to their product and their promotion. Both joins are inner,
        /// so items whose product or promotion is missing are dropped.
        /// </summary>
        private DataTable SelectPromocaoItem(string dt)
        {
            var strSql =
                "select {0} from imp_promocao_item c inner join imp_cad_produto p on p.id_produto = c.id_produto inner join imp_promocao pro on pro.id_promocao = c.id_promocao ";
            var dtMin = RetornaDataMinima();
            // An item is resent when it changed itself, or when its promotion changed since dt.
            if (dt != dtMin.ToString())
                strSql += " where (cast(c.datahora_alteracao as datetime)) >= " + LiteralData(dt) +
                         " or  (cast(pro.datahora_alteracao as datetime)) >= " + LiteralData(dt);

            var tbCadPromocaoItem = Fill(strSql.FormatString(
                @"c.id_empresa, c.id_promocao, c.id_promocao_item, c.id_produto, c.vlr_preco_venda, c.perc_desconto, c.vlr_preco_promo, c.descricao_produto, c.datahora_insercao, c.datahora_alteracao, c.tipo_promocao, c.quantidade_pagar, c.quantidade_levar, c.preco_se_levar_2, c.preco_se_levar_3"),
                "promocao_item");
            // The key is id_promocao together with id_promocao_item.
            tbCadPromocaoItem.PrimaryKey = new[]
                {tbCadPromocaoItem.Columns["id_promocao"], tbCadPromocaoItem.Columns["id_promocao_item"]};
            return tbCadPromocaoItem;
        }

        /// <summary>
        /// Returns the key pairs of every promotion item whose product and promotion both exist.
        /// </summary>
        private DataTable SelectPromocaoItemCompleto()
        {
            var strSql =
                "select {0} from imp_promocao_item c inner join imp_cad_produto p on p.id_produto = c.id_produto inner join imp_promocao pro on pro.id_promocao = c.id_promocao ";
            var dtMin = RetornaDataMinima();

            var tbCadPromocaoItem = Fill(strSql.FormatString(
                @" c.id_promocao, c.id_promocao_item "),
                "promocao_item");
            tbCadPromocaoItem.PrimaryKey = new[]
                {tbCadPromocaoItem.Columns["id_promocao"], tbCadPromocaoItem.Columns["id_promocao_item"]};
            return tbCadPromocaoItem;
        }

        /// <summary>
        /// Reads promotions, either in full or only rows changed since dt, keyed by id_promocao.
        /// </summary>
        private DataTable SelectPromocao(string dt)
        {
            var strSql =
                "select {0} from imp_promocao ";
            var dtMin = RetornaDataMinima();
            if (dt != dtMin.ToString())
                strSql += " where (cast(datahora_alteracao as datetime)) >= " + LiteralData(dt);

            var tbCadPromocao = Fill(strSql.FormatString(
                                                   "id_empresa, id_promocao, data_inicio, data_final, obs, datahora_insercao, datahora_alteracao, sem_data_final, cartao_promocao"),
                                     "promocao");
            tbCadPromocao.PrimaryKey = new[] {tbCadPromocao.Columns["id_promocao"]};
            return tbCadPromocao;
        }

        /// <summary>
        /// Returns every id_promocao.
        /// </summary>
        private DataTable SelectPromocaoCompleto()
        {
            var strSql =
                "select {0} from imp_promocao";
            var dtMin = RetornaDataMinima();

            var tbCadPromocao = Fill(strSql.FormatString(
                "id_promocao "),
                "promocao");
            tbCadPromocao.PrimaryKey = new[] {tbCadPromocao.Columns["id_promocao"]};
            return tbCadPromocao;
        }

        /// <summary>
        /// Reads TEF settings from imp_cad_tef, either in full or only rows changed since dt, keyed
        /// by id_tef.
        /// </summary>
        private DataTable SelectCadTef(string dt)
        {
            var strSql = "select {0} from imp_cad_tef ";

            var dtMin = RetornaDataMinima();
            if (dt != dtMin.ToString())
                strSql += " where (cast(datahora_alteracao as datetime)) >= " + LiteralData(dt);

            var tbCadPromocao = Fill(strSql.FormatString(
                "id_empresa, id_tef, nome, servidor_ip, cod_loja, msg_pinpad, datahora_insercao, datahora_alteracao"),
                "cad_tef");
            tbCadPromocao.PrimaryKey = new[] {tbCadPromocao.Columns["id_tef"]};
            return tbCadPromocao;
        }

        /// <summary>
        /// Returns every id_tef together with its nome.
        /// </summary>
        private DataTable SelectCadTefCompleto()
        {
            var strSql = "select {0} from imp_cad_tef ";

            var dtMin = RetornaDataMinima();
            
            var tbCadPromocao = Fill(strSql.FormatString(
                "id_tef, nome"),
                "cad_tef");
            tbCadPromocao.PrimaryKey = new[] {tbCadPromocao.Columns["id_tef"]};
            return tbCadPromocao;
        }

        /// <summary>
        /// Takes no date and reads every column of every row with select *, so the result's columns
        /// follow the table's current layout. The table must contain id_observacao_prod for the key
        /// assignment to work.
        /// </summary>
        private DataTable SelectObservacaoProd()
        {
            var strSql = "select * from imp_cad_observacao_prod ";

            var tbObsProd = Fill(strSql, "cad_observacao_prod");
            tbObsProd.PrimaryKey = new[] {tbObsProd.Columns["id_observacao_prod"]};
            return tbObsProd;
        }
        
        /// <summary>
        /// Performs the same full read for imp_cad_observacao_prod_grupo, keyed by
        /// id_observacao_prod_grupo.
        /// </summary>
        private DataTable SelectObservacaoProdGrupo()
        {
            var strSql = "select * from imp_cad_observacao_prod_grupo";

            var tbObsProdGrupo = Fill(strSql, "cad_observacao_prod_grupo");
            tbObsProdGrupo.PrimaryKey = new[] {tbObsProdGrupo.Columns["id_observacao_prod_grupo"]};
            return tbObsProdGrupo;
        }

        /// <summary>
        /// Turns a date string into an SQL string literal. Null becomes empty, each single quote is
        /// doubled, and the result is wrapped in quotes, so abc'd becomes 'abc''d'.
        /// </summary>
        private static string LiteralData(string data)
        {
            return "'" + (data ?? string.Empty).Replace("'", "''") + "'";
        }
        #endregion

        /// <summary>
        /// Stores the connection string in _strConnexao; nothing is opened here.
        /// </summary>
        public void StringConexao(string strigConexao)
        {
            _strConnexao = strigConexao;
        }

        /// <summary>
        /// Sets the company and rebuilds everything that depends on it. Calling it again replaces
        /// Parametros and the three financial objects.
        /// </summary>
        public void SetIdEmpresa(int idEmpresa)
        {
            _idEmpresa = idEmpresa;
            // One connection object from Conexao is shared by the parameter load and by all three
            // financial business objects created below.
            var banco = Conexao();
            var parametrosBl = new BsParametro();
            // Parametros receives the company's parameters loaded through BsParametro, using the
            // same handler that is passed to the other objects.
            Parametros = parametrosBl.CarregaParametros(banco, _handler, idEmpresa);
            bsFinanceiro = new BsLancFinanceiro(banco, _handler, -99, idEmpresa);
            bsFinanCheque = new BsLancFinCheque(banco, _handler, idEmpresa);
            bsFinanRateio = new BsLancFinTituloRateio(banco, _handler, idEmpresa);
        }

        public void SetCodPdv(string codPdv)
        {
            _codPdv = codPdv;
        }

        /// <summary>
        /// The integer id is kept as text in _codOperadorCaixa via AsString.
        /// </summary>
        public void SetCodOperadorCaixa(int idOperadorCaixa)
        {
            _codOperadorCaixa = idOperadorCaixa.AsString();
        }

        /// <summary>
        /// Builds, but does not run, a script that deletes every row of nomeTabela. It returns the
        /// script as a one-item list for the caller to execute.
        /// </summary>
        public List<string> DeleteTabela(string nomeTabela)
        {
            // set term ^ switches the statement terminator, so the semicolons inside execute block
            // stay part of the block, which then ends at ^. The last line restores ; as the
            // terminator, and nomeTabela is inserted verbatim.
            var strScripts = new List<string> {"set term ^; \n execute block as begin \n" +
                                   "delete from " + nomeTabela + "; \n" +
                                   " end^\n" +
                                   " set term ;^ "};
            return strScripts;
        }
    }
}
