/*
 * Looks up a product by scanned barcode for a point of sale and fills a caller-supplied
 * MdBuscaProd with price, promotion, flags and tax data read through a DatabaseConnection. Buscar
 * first treats the code as a scale label, which is 13 characters, passes BsCodBarraProd.Validar
 * and starts with '2'; if that finds nothing it retries the code as an ordinary barcode. Each
 * PesquisaDados pass runs an existence query built by ProdComum, then the detail query built by
 * DadosProdComum, and PdvOnline selects the imp_-prefixed tables or the plain ones. The last
 * DataSet and SQL text sit in fields that every pass overwrites, and error texts pile up in
 * UltimaMensagem through ExibeErro.
 */
using System;
using System.Data;
using System.Linq;
using Draberix.Framework.Data;
using Draberix.Framework.Core;
using Draberix.Framework.Security;

namespace Draberix.Solus.GB
{
    /// <summary>
    /// Each search writes to the dsProd and Sql fields, so the state they hold after a call belongs
    /// to the last query that pass ran.
    /// </summary>
    public class BsBuscaProd
    {
        /// <summary>
        /// Replaced by each GetDataSet call in PesquisaDados that returns; every column read for
        /// the product comes from it.
        /// </summary>
        DataSet dsProd = null;
        /// <summary>
        /// Connection given to the constructor; used for every query and as the source of the
        /// server date.
        /// </summary>
        DatabaseConnection db = null;

        /// <summary>
        /// SQL text of the latest lookup in PesquisaDados; when its query throws, this text is
        /// handed to ExibeErro, so the failing statement ends up in UltimaMensagem.
        /// </summary>
        String Sql = null;
        /// <summary>
        /// How many digits of a scale label, after its leading character, identify the product;
        /// ConfiguraQtdeDigitoBalanca keeps it at 4, 5 or 6.
        /// </summary>
        Int32 qtdeDigitoBalanca;

        /// <summary>
        /// Passed with IdProduto to BsImpRemota.RetImpressoras when PdvOnline is true.
        /// </summary>
        public Int32 IdOrigemProd { get; set; }
        public Boolean PermiteInativo { get; set; }
        /// <summary>
        /// True, the default, makes every product query read imp_cad_produto*, imp_promocao and
        /// imp_promocao_item; false makes them read cad_produto*, promocao and promocao_item.
        /// </summary>
        public Boolean PdvOnline { get; set; }
        public Int32 IdTipoEstoque { get; set; }
        /// <summary>
        /// Sale quantity used when the product passed in has QtdeVenda zero; RetQtdeArmazenado
        /// turns a zero here into 1.
        /// </summary>
        public Decimal QtdeVendaBusca { get; set; }
        /// <summary>
        /// The setter goes through ConfiguraQtdeDigitoBalanca, so only 4, 5 or 6 is stored; setting
        /// 7 or 0 stores 5.
        /// </summary>
        public Int32 QtdeDigitoBalanca { get { return qtdeDigitoBalanca; } set { ConfiguraQtdeDigitoBalanca(value); } }
        public Int32 SYS_NUM_DEC_QTDE { get; set; }
        /// <summary>
        /// Decimal places used when rounding a price derived from a packaging barcode; the
        /// constructor sets 2.
        /// </summary>
        public Int32 SYS_NUM_DEC_VLR { get; set; }

        /// <summary>
        /// Collects the texts passed to ExibeErro, each followed by "\r"; nothing in this class
        /// clears it after the constructor.
        /// </summary>
        public String UltimaMensagem { get; set; }
        /// <summary>
        /// Set by Buscar to the exception it catches before rethrowing it.
        /// </summary>
        public Exception UltimaExcecao { get; set; }

        /// <summary>
        /// Sets defaults: 3 and 2 decimal places, online tables, inactive items not allowed, and a
        /// 5-digit scale code.
        /// </summary>
        public BsBuscaProd(DatabaseConnection aDatabase)
        {
            this.SYS_NUM_DEC_QTDE = 3;
            this.SYS_NUM_DEC_VLR = 2;
            this.IdOrigemProd = 0;
            this.PermiteInativo = false;
            this.PdvOnline = true;
            this.IdTipoEstoque = 0;
            ConfiguraQtdeDigitoBalanca(5);
            this.UltimaMensagem = "";
            // The empty string is replaced by null right away; ExibeErro still works, because
            // string concatenation treats null as empty.
            this.UltimaMensagem = null;
            this.db = aDatabase;
        }
        /// <summary>
        /// Returns only the text of a query that finds id_produto for an exact cod_barra; the inner
        /// join means a barcode row whose product is missing yields no row. PesquisaDados uses it
        /// as an existence check before the larger detail query. The barcode goes through ToQuoted
        /// and is concatenated into the statement.
        /// </summary>
        public String ProdComum(String CodBarra)
        {
            if (this.PdvOnline == true)
            {
                return " select b.id_produto " +
                       " from imp_cad_produto_codbarra b " +
                       " inner join imp_cad_produto p " +
                       " on b.id_produto = p.id_produto " +
                       " where " +
                       " b.cod_barra = " + CodBarra.ToQuoted();
            }
            else
            {
                return " select b.id_produto " +
                       " from cad_produto_codbarra b " +
                       " inner join cad_produto p " +
                       " on b.id_produto = p.id_produto " +
                       " where " +
                       " b.cod_barra = " + CodBarra.ToQuoted();
            }


        }

        /// <summary>
        /// Builds the detail query for one barcode: product columns, the tax row if there is one,
        /// and any promotion valid on the server date. The left joins keep the product row when no
        /// tax or promotion row exists, so R.* and T.* columns then come back null. Both branches
        /// list the same columns in the same order, so PesquisaDados reads them by name without
        /// knowing which tables were used.
        /// </summary>
        public String DadosProdComum(String CodBarra, Boolean cartaoPromocao)
        {
            String RetSql = "";
            // The promotion window is compared with the database server's date, not the local
            // clock.
            DateTime datalocal = db.GetDateTimeServer();
            String datalocalS = db.GetStrDbValue(DbType.Date, datalocal);
            // With cartaoPromocao false, promotions flagged cartao_promocao are filtered out
            // inside the join, so only ordinary promotions can match; with true, both kinds can
            // match and each yields its own row.
            String clausulaCartaoPromocao = cartaoPromocao ? "" : " and PR.cartao_promocao = 0 ";
            if (PdvOnline == true)
            {
                // Many columns are constants here: estoque_atual, inativo, vlr_peso_bruto, the
                // dimension columns and the warranty columns are always 0, and obs, und_compra,
                // corredor_loja, descricao_pdv are always empty. A promotion counts when
                // data_inicio is on or before today and data_final is on or after today, or when
                // sem_data_final is 1 and data_final is null. Ordering by R.cartao_promocao puts
                // ordinary-promotion rows before card-promotion rows, which PesquisaDados relies
                // on when it drops one row.
                RetSql = " SELECT  A.cod_barra, P.id_produto, P.id_tipo_produto, P.descricao, P.und_venda, '' AS und_compra, " +
                                 " P.vlr_preco_venda, 0 AS vlr_preco_entrada, R.vlr_preco_promo, P.pesavel, P.permite_fraciona, P.vende_pelo_total, " +
                                 " P.id_genero, P.id_grupo, P.id_subgrupo, " +
                                 " P.vlr_preco_custo, P.pega_peso, R.data_inicio, R.data_final, R.sem_data_final,R.perc_desconto,R.cartao_promocao, P.auxiliar, " +
                                 " P.embalagem, P.composicao, P.perc_comissao, P.solicita_num_serie, P.solicita_num_receita, " +
                                 " P.tributado_iss, P.separa_unidade, P.solicita_cliente, " +
                                 " P.perc_taxa_servico, p.perc_desconto_max, " +
                                 " '' AS descricao_pdv, 0 AS visivel_web, 0, 0 AS combustivel, 0 AS vlr_peso_bruto, 0 AS vlr_peso_liquido, " +
                                 " 0 AS num_periodo_garantia, '' AS garantia_periodo, 0 AS vlr_dimensao_largura, 0 AS vlr_dimensao_altura, " +
                                 " 0 AS vlr_dimensao_profundidade, '' AS tipo_dimensao_medida, '' AS descricao_tecnica, 0 AS estoque_atual, " +
                                 " '' AS obs, '' AS corredor_loja, 0 AS vlr_preco_entrada, 0 AS inativo, " +
                                 " T.cod_cfop AS CodCfop, T.cod_ncm AS CodNcm, T.excecao_tipi AS ExcecaoTipi, " +
                                 " T.cod_origem_icms AS CodOrigemIcms, T.cod_tributacao AS CodTributacao, " +
                                 " T.perc_aliquota_nacional AS PercAliquotaNacional, T.perc_aliquota_importado AS PercAliquotaImportado, T.perc_aliquota_estadual AS PercAliquotaEstadual, T.perc_aliquota_municipal AS PercAliquotaMunicipal, " +
                                 " T.perc_aliquota_icms AS PercAliquotaIcms, T.vlr_pauta_icms AS VlrPautaIcms, T.cod_tot_parcial AS CodTotParcial, " +
                                 " T.cod_cst_pis AS CodCstPis, T.perc_aliquota_pis AS PercAliquotaPis, T.cod_natureza_receita_pis AS CodNaturezaReceitaPis, " +
                                 " T.cod_cst_cofins AS CodCstCofins, T.perc_aliquota_cofins AS PercAliquotaCofins, T.cod_natureza_receita_cofins AS CodNaturezaReceitaCofins, " +
                                 " T.perc_aliquota_iss AS PercAliquotaIss, " +
                                 " T.cod_cst_ipi AS CodCstIpi, T.perc_aliquota_ipi AS PercAliquotaIpi, T.cod_classe_enquadramento_ipi AS CodClasseEnquadramentoIpi, " +
                                 " T.cod_enquadramento_ipi AS CodEnquadramentoIpi, T.cod_selo_controle_ipi AS CodSeloControleIpi, T.qtde_selo_controle_ipi AS QtdeSeloControleIpi, " +
                                 " T.cod_tipo_produto_sped AS CodTipoProdutoSped, T.MOD_BC_ICMS as modalidadaeBaseCalculoIcms, T.MOD_BC_ICMS_ST as modalidadeBaseCalculoIcmsSt, " +
                                 " T.MOTIVO_DESON_ICMS as motivoDesoneracaoIcms, T.PERC_ALIQUOTA_ICMS_ST as percAliquotaIcmsSt, T.PERC_ALIQUOTA_MVA as percAliquotaMva, " +
                                 " T.PERC_ALIQUOTA_REDUCAO_BC_ICMS as percAliquotaRedBcIcms, T.PERC_ALIQUOTA_ICMS_DESON as percAliquotaIcmsDesonerado, T.VLR_ICMS_DESON as vlrIcmsDesonerado, " +
                                 " T.VLR_ICMS_ST as vlrIcmsSt, t.PERC_ALIQUOTA_ICMS_NFCE, t.CEST, t.ALIQ_FCP, t.cbenef, R.tipo_promocao, " +
                                 " R.quantidade_pagar, " +
                                 " R.quantidade_levar, R.preco_se_levar_2, R.preco_se_levar_3 " +
                                 " FROM imp_cad_produto_codbarra A " +
                                 " INNER JOIN imp_cad_produto P " +
                                 " ON P.id_produto = A.id_produto " +
                                 " LEFT OUTER JOIN imp_cad_produto_tributacao T ON P.id_produto = T.id_produto" +
                                 " LEFT OUTER JOIN (" +
                                 " select RI.*, PR.data_inicio, PR.data_final, PR.sem_data_final,PR.cartao_promocao from imp_promocao_item RI " +
                                 " INNER JOIN imp_promocao PR " +
                                 " ON RI.id_promocao = PR.id_promocao " + clausulaCartaoPromocao + " and PR.data_inicio <= " + datalocalS + " AND " +
                                 " (PR.data_final >= " + datalocalS + " OR (PR.sem_data_final = 1 AND PR.data_final IS NULL))) " +
                                 " R ON R.id_produto = A.id_produto " +
                                 " WHERE A.cod_barra = " + CodBarra.ToQuoted() + " order by R.cartao_promocao ";
                                 
            }
            else
            {
                // Same columns, filters and ordering as the online branch, against the cad_ and
                // promocao tables.
                RetSql = " SELECT  A.cod_barra, P.id_produto, P.id_tipo_produto, P.descricao, P.und_venda, '' AS und_compra, " +
                                 " P.vlr_preco_venda, 0 AS vlr_preco_entrada, R.vlr_preco_promo, P.pesavel, P.permite_fraciona, P.vende_pelo_total, " +
                                 " P.id_genero, P.id_grupo, P.id_subgrupo, " +
                                 " P.vlr_preco_custo, P.pega_peso, R.data_inicio, R.data_final, R.sem_data_final,R.perc_desconto,R.cartao_promocao, " +
                                 " P.auxiliar, P.embalagem, P.composicao, P.perc_comissao, P.solicita_num_serie, P.solicita_num_receita, " +
                                 " P.tributado_iss, P.separa_unidade, P.solicita_cliente, " +
                                 " P.perc_taxa_servico, p.perc_desconto_max, " +
                                 " '' AS descricao_pdv, 0 AS visivel_web, 0, 0 AS combustivel, 0 AS vlr_peso_bruto, 0 AS vlr_peso_liquido, " +
                                 " 0 AS num_periodo_garantia, '' AS garantia_periodo, 0 AS vlr_dimensao_largura, 0 AS vlr_dimensao_altura, " +
                                 " 0 AS vlr_dimensao_profundidade, '' AS tipo_dimensao_medida, '' AS descricao_tecnica, 0 AS estoque_atual, " +
                                 " '' AS obs, '' AS corredor_loja, 0 AS vlr_preco_entrada, 0 AS inativo, " +
                                 " T.cod_cfop AS CodCfop, T.cod_ncm AS CodNcm, T.excecao_tipi AS ExcecaoTipi, " +
                                 " T.cod_origem_icms AS CodOrigemIcms, T.cod_tributacao AS CodTributacao, " +
                                 " T.perc_aliquota_nacional AS PercAliquotaNacional, T.perc_aliquota_importado AS PercAliquotaImportado, T.perc_aliquota_estadual AS PercAliquotaEstadual, T.perc_aliquota_municipal AS PercAliquotaMunicipal, " +
                                 " T.perc_aliquota_icms AS PercAliquotaIcms, T.vlr_pauta_icms AS VlrPautaIcms, T.cod_tot_parcial AS CodTotParcial, " +
                                 " T.cod_cst_pis AS CodCstPis, T.perc_aliquota_pis AS PercAliquotaPis, T.cod_natureza_receita_pis AS CodNaturezaReceitaPis, " +
                                 " T.cod_cst_cofins AS CodCstCofins, T.perc_aliquota_cofins AS PercAliquotaCofins, T.cod_natureza_receita_cofins AS CodNaturezaReceitaCofins, " +
                                 " T.perc_aliquota_iss AS PercAliquotaIss, " +
                                 " T.cod_cst_ipi AS CodCstIpi, T.perc_aliquota_ipi AS PercAliquotaIpi, T.cod_classe_enquadramento_ipi AS CodClasseEnquadramentoIpi, " +
                                 " T.cod_enquadramento_ipi AS CodEnquadramentoIpi, T.cod_selo_controle_ipi AS CodSeloControleIpi, T.qtde_selo_controle_ipi AS QtdeSeloControleIpi, " +
                                 " T.cod_tipo_produto_sped AS CodTipoProdutoSped, T.MOD_BC_ICMS as modalidadaeBaseCalculoIcms, T.MOD_BC_ICMS_ST as modalidadeBaseCalculoIcmsSt, " +
                                 " T.MOTIVO_DESON_ICMS as motivoDesoneracaoIcms, T.PERC_ALIQUOTA_ICMS_ST as percAliquotaIcmsSt, T.PERC_ALIQUOTA_MVA as percAliquotaMva, " +
                                 " T.PERC_ALIQUOTA_REDUCAO_BC_ICMS as percAliquotaRedBcIcms, T.PERC_ALIQUOTA_ICMS_DESON as percAliquotaIcmsDesonerado, T.VLR_ICMS_DESON as vlrIcmsDesonerado, " +
                                 " T.VLR_ICMS_ST as vlrIcmsSt, t.PERC_ALIQUOTA_ICMS_NFCE, t.CEST, t.ALIQ_FCP, t.cbenef, R.tipo_promocao, " +
                                 "  R.quantidade_pagar, " +
                                 "  R.quantidade_levar, R.preco_se_levar_2, R.preco_se_levar_3 " +
                                 " FROM cad_produto_codbarra A " +
                                 " INNER JOIN cad_produto P " +
                                 " ON P.id_produto = A.id_produto " +
                                 " LEFT OUTER JOIN cad_produto_tributacao T ON P.id_produto = T.id_produto " +
                                 " LEFT OUTER JOIN ( " +
                                 " select RI.*, PR.data_inicio, PR.data_final, PR.sem_data_final, PR.cartao_promocao from promocao_item RI " +
                                 " INNER JOIN promocao PR " +
                                 " ON RI.id_promocao = PR.id_promocao " + clausulaCartaoPromocao + " and PR.data_inicio <= " + datalocalS + " AND " +
                                 " (PR.data_final >= " + datalocalS + " OR (PR.sem_data_final = 1 AND PR.data_final IS NULL))) " +
                                 " R ON R.id_produto = A.id_produto " +
                                 " WHERE A.cod_barra = " + CodBarra.ToQuoted() + " order by R.cartao_promocao ";
            }
            return RetSql;
        }
        /// <summary>
        /// Appends the message and a "\r" to UltimaMensagem instead of replacing it, so several
        /// failures in one search all remain.
        /// </summary>
        private void ExibeErro(String MsgErro)
        {
            this.UltimaMensagem += MsgErro + "\r";
        }
        /// <summary>
        /// Turns a scale label into the stored barcode: its first character, then zeros up to 6
        /// digits, then the qtdeDigitoBalanca digits after that character. For "2012345001234" with
        /// 5 digits: '2' + "0" + "01234" = "2001234"; with 4 digits: '2' + "00" + "0123" =
        /// "2000123"; with 6: "2012345". The result is always 7 characters. Any exception, such as
        /// a code too short for Substring, gives String.Empty, which then matches no barcode.
        /// </summary>
        private String RetBarraPesavel(String codBarra)
        {
            try
            {
                Char primeiroCaractere = codBarra[0];
                String numerosBarra = codBarra.Substring(1, qtdeDigitoBalanca);

                Int32 Pad = 6;
                Int32 qtdeZerosFill = Pad - qtdeDigitoBalanca;
                // qtdeDigitoBalanca is 4, 5 or 6, so 2, 1 or 0 zeros are added.
                String _Fill = "".Fill('0', qtdeZerosFill);

                String barra = primeiroCaractere.ToString() + _Fill + numerosBarra;
                return barra;
            }
            catch { return String.Empty; }
        }
        /// <summary>
        /// Reads the price printed in a 13-character scale label: characters 7-9 as whole units and
        /// 10-11 as cents, joined with a comma and converted. For "2012345001234" that is "001" and
        /// "23", so "001,23" gives 1.23; the last character is not used. Any failure returns zero.
        /// </summary>
        private static Decimal RetPrecoPesavel(String codBarra)
        {
            try
            {
                String inteiro = codBarra.Substring(7, 3);
                String fracao = codBarra.Substring(10, 2);

                String preco = inteiro + "," + fracao;

                Decimal precoPesavel = preco.ConvertTo<Decimal>();

                return precoPesavel;
            }
            catch { return Decimal.Zero; }
        }
        /// <summary>
        /// Falls back to 1 so an item is never sold with quantity zero when neither the product nor
        /// QtdeVendaBusca gives one.
        /// </summary>
        private Decimal RetQtdeArmazenado()
        {
            Decimal Retorno = this.QtdeVendaBusca;
            if (Retorno == 0) { Retorno = 1;}
            return Retorno;
        }
        /// <summary>
        /// Accepts 4 or 6 as given; every other value, negative or zero included, becomes 5. This
        /// keeps RetBarraPesavel's zero fill between 0 and 2.
        /// </summary>
        private void ConfiguraQtdeDigitoBalanca(Int32 qtde)
        {
            switch (qtde)
            {
                case 4:
                    qtdeDigitoBalanca = qtde;
                    break;
                case 6:
                    qtdeDigitoBalanca = qtde;
                    break;
                default:
                    qtdeDigitoBalanca = 5;
                    break;
            }
        }
        /// <summary>
        /// Runs one search pass of the given kind and writes the results into P. Weighed passes
        /// search with the translated scale code and take the sale value from the label; ordinary
        /// passes take price and quantity from the database, including packaging and card-promotion
        /// cases. The principal barcode found for the product ends up in P.CodBarra, and Buscar
        /// uses it to judge whether the product was found. When CodTotParcial is empty, only the
        /// price, promotion and barcode fields are filled.
        /// </summary>
        private void PesquisaDados(EnmTipoBuscaProd Tipo, String CodBarra, ref MdBuscaProd P, Boolean cartaoPromocao)
        {

            // Recomputed on every pass, so a value left from an earlier call does not carry over;
            // later it is replaced with the pesavel column when the product has tax data.
            P.Pesavel = ((CodBarra.Length == 13) && (BsCodBarraProd.Validar(CodBarra)) && (CodBarra[0] == '2'));

            // An ordinary search always runs; a weighed search runs only when the code looks like
            // a scale label.
            bool pesquisar = Tipo != EnmTipoBuscaProd.Pesavel || P.Pesavel;

            if (pesquisar)
            {
                if (Tipo == EnmTipoBuscaProd.Pesavel)
                {
                    // A scale label is looked up by its translated form, for example
                    // "2012345001234" as "2001234" with 5 digits.
                    Sql = ProdComum(RetBarraPesavel(CodBarra));
                }
                else
                {
                    Sql = ProdComum(CodBarra);
                
                }
                // A failed query is reported with its SQL text and the check below decides whether
                // to continue.
                try { dsProd = db.GetDataSet(Sql); }catch { ExibeErro(Sql); }
                

                // The detail query runs only when the existence query returned at least one row.
                if (dsProd != null && dsProd.Tables.Count > 0 && dsProd.Tables[0].Rows.Count > 0) {
                    
                    if (Tipo == EnmTipoBuscaProd.Pesavel)
                    {
                        // The same translated code must be used here, or the detail query would
                        // look for the full label and find nothing.
                        Sql = DadosProdComum(RetBarraPesavel(CodBarra), cartaoPromocao);
                    }
                    else
                    {
                        Sql = DadosProdComum(CodBarra, cartaoPromocao);
                    }
                    try { dsProd = db.GetDataSet(Sql); }catch { ExibeErro(Sql); }
                    

                    if (dsProd != null && dsProd.Tables.Count > 0 && dsProd.Tables[0].Rows.Count > 0)
                    {
                        // With cartaoPromocao, the ordering puts ordinary-promotion rows first, so
                        // dropping row 0 prefers the card promotion; without it, row 1 is dropped.
                        // Only one row is removed, so three or more matches leave more than one
                        // row.
                        if (dsProd.Tables[0].Rows.Count > 1)
                        {
                            if (cartaoPromocao)
                            {
                                dsProd.Tables[0].Rows.RemoveAt(0);
                            }
                            else {
                                dsProd.Tables[0].Rows.RemoveAt(1);
                            }
                        }
                        // Server date; only its Date part is passed to the promotion check.
                        DateTime hoje = db.GetDateTimeServer();

                        Decimal vlrPrecoPromo = dsProd.GetCell<Decimal>("vlr_preco_promo");
                        P.PromoSemDataAte = dsProd.GetCell<Boolean>("sem_data_final");
                        P.TipoCartaoPromocao = dsProd.GetCell<Boolean>("cartao_promocao");
                        String  strDataInicioPromo = dsProd.GetCell<String>("data_inicio");
                        String  strDataFinalPromo = dsProd.GetCell<String>("data_final");
                       P.TipoPromocao = dsProd.GetCell<Int32>("tipo_promocao");
                       P.QuantidadePagar = dsProd.GetCell<Decimal>("quantidade_pagar");
                       P.QuantidadeLevar = dsProd.GetCell<Decimal>("quantidade_levar");
                       P.PrecoSeLevar2 = dsProd.GetCell<Decimal>("preco_se_levar_2");
                       P.PrecoSeLevar3 = dsProd.GetCell<Decimal>("preco_se_levar_3");
                       // A missing or unreadable promotion date becomes DateTime.MinValue rather
                       // than failing.
                       DateTime  DataInicioPromo = Draberix.Framework.Core.ConvertType.ToDateTimeOrDefault(strDataInicioPromo, DateTime.MinValue);
                       DateTime DataFinalPromo = Draberix.Framework.Core.ConvertType.ToDateTimeOrDefault(strDataFinalPromo, DateTime.MinValue);
                        // The result of BsPromoProd.PesquisaPromocao decides, from the promo
                        // price, the open-ended flag and the date range, whether the promo price
                        // replaces the regular one further down.
                        Boolean vlrDataPromo = BsPromoProd.PesquisaPromocao(vlrPrecoPromo, P.PromoSemDataAte, DataInicioPromo,DataFinalPromo , hoje.Date);
                        if (Tipo != EnmTipoBuscaProd.Pesavel)
                        {
                            // A quantity the caller already set is kept; only zero is replaced by
                            // QtdeVendaBusca or 1.
                            P.QtdeVenda = P.QtdeVenda == Decimal.Zero ? this.RetQtdeArmazenado() : P.QtdeVenda;
                            if (String.IsNullOrEmpty(P.CodBarraEmbal))
                            {

                                // For a card promotion the regular price stays in VlrPrecoVenda
                                // and the discount goes to PercDescontoPromocao for later use.
                                if (P.TipoCartaoPromocao && cartaoPromocao) {
 
                                    P.VlrPrecoVenda = dsProd.GetCell<Decimal>("vlr_preco_venda");
                                    P.PercDescontoPromocao = dsProd.GetCell<Decimal>("perc_desconto");
                                
                                }else{
                                
                                    P.VlrPrecoVenda = vlrDataPromo ? dsProd.GetCell<Decimal>("vlr_preco_promo") : dsProd.GetCell<Decimal>("vlr_preco_venda");
                                
                                }

                            }
                            else
                            {
                                // With a packaging barcode, the price of the row found is the
                                // base, and any promotion comes from the product found for
                                // CodBarraEmbal.
                                Decimal precoAntigo = dsProd.GetCell<Decimal>("vlr_preco_venda");  
                                //calcula preco de venda com base no código de barras de embalagem
                                String Sql2 = "";
                                DataSet ds2 = new DataSet();
                                if (Tipo == EnmTipoBuscaProd.Pesavel)
                                {
                                    Sql2 = DadosProdComum(RetBarraPesavel(P.CodBarraEmbal), cartaoPromocao);
                                } else{
                                    Sql2 = DadosProdComum(P.CodBarraEmbal, cartaoPromocao);
                                }
                                // If this query throws, ds2 stays an empty DataSet and the cells
                                // below are read from it.
                                try { ds2 = db.GetDataSet(Sql2); }catch { ExibeErro(Sql2); }
                                

                                Decimal vlrPrecoPromo2 = ds2.GetCell<Decimal>("vlr_preco_promo");
                                Boolean promoSemDataAte2 = ds2.GetCell<Boolean>("sem_data_final");
                                String strDataInicioPromo2 = ds2.GetCell<String>("data_inicio");
                                String strDataFinalPromo2 = ds2.GetCell<String>("data_final");

                                DateTime  DataInicioPromo2 = Draberix.Framework.Core.ConvertType.ToDateTimeOrDefault(strDataInicioPromo2, DateTime.MinValue);
                                DateTime DataFinalPromo2 = Draberix.Framework.Core.ConvertType.ToDateTimeOrDefault(strDataFinalPromo2, DateTime.MinValue);
                                // This check uses the local machine's date, while the first check
                                // used the server date.
                                Boolean vlrDataPromo2 = BsPromoProd.PesquisaPromocao(vlrPrecoPromo2, promoSemDataAte2, DataInicioPromo2, DataFinalPromo2, DateTime.Now.Date);
                                if (vlrDataPromo2)
                                {                                   

                                    Decimal custVendaPai = ds2.GetCell<Decimal>("vlr_preco_venda");
                                    Decimal custVendaGrand = ds2.GetCell<Decimal>("vlr_preco_promo");
                                    // The promotion is turned into a percentage and applied to the
                                    // base price. Example: regular 10.00, promo 8.00 gives 80 and
                                    // a 20 discount; a base of 50.00 loses 10.00 and becomes
                                    // 40.00, rounded to SYS_NUM_DEC_VLR places. Intermediate
                                    // values are truncated to 14 decimal places.
                                    Decimal percDescPromo3 = BsConversao.ConverteValor((custVendaGrand * 100) / custVendaPai, 14, EnmIAT_SYS.Trunca);    
                                    Decimal percDescTotal = BsConversao.ConverteValor(100 - percDescPromo3, 14, EnmIAT_SYS.Trunca);
                                    Decimal custVendaSub = precoAntigo;
                                    // A base price of zero skips the calculation and leaves
                                    // VlrPrecoVenda as it was.
                                    if (custVendaSub != 0)
                                    {                                            
                                        Decimal vlrDescontoSub = BsConversao.ConverteValor(custVendaSub * percDescTotal / 100, 14, EnmIAT_SYS.Trunca);
                                        Decimal custoFinal = custVendaSub - vlrDescontoSub;
                                        // A negative result is clamped to zero.
                                        if (custoFinal < 0)
                                        {                                                
                                            P.VlrPrecoVenda = 0;
                                        }
                                        else
                                            P.VlrPrecoVenda = BsConversao.ConverteValor(custoFinal, this.SYS_NUM_DEC_VLR, EnmIAT_SYS.Arredonda);

                                    }                                            
                                }
                                else {
                                    // Without a valid promotion for the packaging product, the
                                    // row's own promo or regular price is used as in the plain
                                    // case.
                                    P.VlrPrecoVenda = vlrDataPromo ? dsProd.GetCell<Decimal>("vlr_preco_promo") : dsProd.GetCell<Decimal>("vlr_preco_venda");
                                }
                            }                                                   
                        }
                        else
                        {
                            // Weighed items with a packaging barcode always use the regular price
                            // per unit.
                            if (String.IsNullOrEmpty(P.CodBarraEmbal))
                                P.VlrPrecoVenda = vlrDataPromo ? dsProd.GetCell<Decimal>("vlr_preco_promo") : dsProd.GetCell<Decimal>("vlr_preco_venda");
                            else
                                P.VlrPrecoVenda = dsProd.GetCell<Decimal>("vlr_preco_venda");

                            // The label holds a sale value, so the quantity is derived from it.
                            // Example: label 12.50 and price 25.00 per unit give VlrBruto 12.50
                            // and QtdeVenda 0.5; with QtdeVenda 2 beforehand, VlrBruto is 25.00
                            // and QtdeVenda 1.
                            if (P.QtdeVenda > Decimal.One)
                            {
                                P.VlrBruto = RetPrecoPesavel(CodBarra) * P.QtdeVenda;
                                P.QtdeVenda = P.VlrBruto / P.VlrPrecoVenda;
                            }
                            else
                            {
                                P.VlrBruto = RetPrecoPesavel(CodBarra);
                                P.QtdeVenda = P.VlrBruto / P.VlrPrecoVenda;
                            }
                        }

                        // Compared with "" exactly, so a null CodBarraEmbal does not enter this
                        // block.
                        if (P.CodBarraEmbal == "") {
                            P.EmPromocao = vlrDataPromo;

                            EnmTipoPromocao TipoPromocao = (EnmTipoPromocao)P.TipoPromocao;

                            // The text is also built for LeveXPagueY or LeveMaisPagueMenos rows
                            // even when the price check found no active promo price.
                            if (vlrDataPromo || TipoPromocao != EnmTipoPromocao.DescontoSimples) {

                                P.Obs = "";
                                switch (TipoPromocao) {
                                    case EnmTipoPromocao.LeveXPagueY:
                                        // Whole quantities are rounded to scale 0 so that 3.000
                                        // prints as 3, giving "Promoção Leve 3 Pague 2".
                                        Decimal qtdeLevarS = P.QuantidadeLevar % 1 == 0 ? Math.Round(P.QuantidadeLevar, 0) : P.QuantidadeLevar;
                                        Decimal qtdePagarS = P.QuantidadePagar % 1 == 0 ? Math.Round(P.QuantidadePagar, 0) : P.QuantidadePagar;
                                        P.Obs = String.Format("Promoção Leve {0} Pague {1}\n", qtdeLevarS, qtdePagarS);
                                        break;
                                    case EnmTipoPromocao.LeveMaisPagueMenos:
                                        P.Obs = "Promoção Leve Mais Pague Menos\n";
                                        break;
                                }

                                // Ends with either the date range, such as " de 01/jan até
                                // 31/jan", or the start date for an open-ended promotion, both
                                // formatted dd/MMM.
                                P.Obs += "Promoção";
                                if (!P.PromoSemDataAte)
                                {
                                    P.Obs += " de " + dsProd.GetCell<DateTime>("data_inicio").ToString("dd/MMM") + " até " + dsProd.GetCell<DateTime>("data_final").ToString("dd/MMM");
                                }
                                else
                                {
                                    P.Obs += " sem vencimento desde " + dsProd.GetCell<DateTime>("data_inicio").ToString("dd/MMM");
                                }
                            }
                        }

                        // Looks up the product's barcode flagged principal = 1 and stores it in
                        // P.CodBarra; any failure is ignored and P.CodBarra keeps its earlier
                        // value.
                        try
                        {
                            String Sql2 = "";
                            if (PdvOnline == true)
                            {
                                Sql2 = "select distinct cod_barra from imp_cad_produto_codbarra b inner join imp_cad_produto p on p.id_produto = b.id_produto where b.principal = 1 and b.id_produto = " + dsProd.GetCell<String>("id_produto").Trim();
                                                        
                            }
                            else { 
                                Sql2 = "select distinct cod_barra from cad_produto_codbarra b inner join cad_produto p on p.id_produto = b.id_produto where b.principal = 1 and b.id_produto = " + dsProd.GetCell<String>("id_produto").Trim();                            
                            }

                            // DISTINCT removes duplicate barcodes; if several principal barcodes
                            // remain, the cell read decides which one is stored.
                            DataTable dtb = db.GetDataTable(Sql2);
                            if (dtb != null && dtb.Rows.Count > 0)
                                P.CodBarra = dtb.GetCell<String>("cod_barra");
                        }
                        catch { }

                        // Read before the check so Buscar can see an empty value and reject the
                        // product as found without tax data.
                        P.Tributacao.CodTotParcial = dsProd.GetCell<String>("CodTotParcial").Trim();
                        // Without CodTotParcial none of the descriptive or tax fields are loaded.
                        if (P.Tributacao.CodTotParcial.Trim() != "")
                        {
                            P.IdProduto = dsProd.GetCell<Int32>("id_produto");
                            P.Descricao = dsProd.GetCell<String>("descricao").Trim();
                            P.DescricaoPDV = P.Descricao;
                            P.IdTipoProduto = dsProd.GetCell<Int32>("id_tipo_produto");
                            P.UndVenda = dsProd.GetCell<String>("und_venda").Trim();
                            P.UndCompra = dsProd.GetCell<String>("und_compra").Trim();
                            P.EstoqueAtual = dsProd.GetCell<Decimal>("estoque_atual");
                            P.CodGenero = dsProd.GetCell<Int32>("id_genero");
                            P.IdGenero = dsProd.GetCell<Int32>("id_genero"); ;
                            P.IdGrupo = dsProd.GetCell<Int32>("id_grupo"); ;
                            P.IdSubGrupo = dsProd.GetCell<Int32>("id_subgrupo"); ;
                            P.VlrPesoLiquido = dsProd.GetCell<Decimal>("vlr_peso_liquido");
                            P.VlrPesoBruto = dsProd.GetCell<Decimal>("vlr_peso_bruto");
                            P.CodCorredor = dsProd.GetCell<String>("corredor_loja").Trim();
                            P.VlrPrecoCusto = dsProd.GetCell<Decimal>("vlr_preco_custo");
                            P.PercTaxaServico = dsProd.GetCell<Decimal>("perc_taxa_servico");
                            P.VlrPrecoCompra = dsProd.GetCell<Decimal>("vlr_preco_entrada");
                            P.PercComissao = dsProd.GetCell<Decimal>("perc_comissao");
                            P.VlrPrecoEntrada = dsProd.GetCell<Decimal>("vlr_preco_entrada");
                            // The detail query returns inativo as the constant 0.
                            P.Inativo = dsProd.GetCell<Boolean>("inativo");
                            P.PercDescMaxItem = dsProd.GetCell<Decimal>("perc_desconto_max");

                            String strDataInicioPromoP = dsProd.GetCell<String>("data_inicio");
                            String strDataFinalPromoP = dsProd.GetCell<String>("data_final");

                            // Stored as DateTime.MinValue when the product has no promotion dates.
                            P.PromoDataDe = Draberix.Framework.Core.ConvertType.ToDateTimeOrDefault(strDataInicioPromoP, DateTime.MinValue);
                            P.PromoDataAte = Draberix.Framework.Core.ConvertType.ToDateTimeOrDefault(strDataFinalPromoP, DateTime.MinValue);

                            // The promotion text built above takes priority over obs, which the
                            // detail query returns as an empty constant.
                            if (String.IsNullOrEmpty(P.Obs))
                            {
                                P.Obs = dsProd.GetCell<String>("obs").Trim();
                            }
                            P.PegaPeso = dsProd.GetCell<Boolean>("pega_peso");
                            P.PermiteFraciona = dsProd.GetCell<Boolean>("permite_fraciona");
                            P.Embalagem = dsProd.GetCell<Boolean>("embalagem");
                            P.Composicao = dsProd.GetCell<Boolean>("composicao");
                            P.TributadoIss = dsProd.GetCell<Boolean>("tributado_iss");
                            P.VendePeloTotal = dsProd.GetCell<Boolean>("vende_pelo_total");
                            P.ProdAuxiliar = dsProd.GetCell<Boolean>("auxiliar");
                            P.PedeNrSerie = dsProd.GetCell<Boolean>("solicita_num_serie");
                            P.PedeReceita = dsProd.GetCell<Boolean>("solicita_num_receita");
                            P.PedeCliente = dsProd.GetCell<Boolean>("solicita_cliente");
                            P.SeparaUnidade = dsProd.GetCell<Boolean>("separa_unidade");
                            // Replaces the label-based guess from the top of the method with the
                            // product's own pesavel flag.
                            P.Pesavel = dsProd.GetCell<Boolean>("pesavel");

                            P.PeriodoGarantia = dsProd.GetCell<String>("garantia_periodo").Trim();
                            P.VlrDimensaoLargura = dsProd.GetCell<Decimal>("vlr_dimensao_largura");
                            P.VlrDimensaoAltura = dsProd.GetCell<Decimal>("vlr_dimensao_altura");
                            P.VlrDimensaoProfundidade = dsProd.GetCell<Decimal>("vlr_dimensao_profundidade");
                            P.NumPeriodoGarantia = dsProd.GetCell<Int32>("num_periodo_garantia");
                            P.TipoMedidaDimensao = dsProd.GetCell<String>("tipo_dimensao_medida").Trim();
                            P.DescricaoTecnica = dsProd.GetCell<String>("descricao_tecnica").Trim();

                            #region CarregaTributacao
                            // Tax fields come from the tributacao left join and are null-backed
                            // when no tax row exists.
                            P.Tributacao.CodCest = dsProd.GetCell<String>("cest").Trim();

                            P.Tributacao.CodCfop = dsProd.GetCell<String>("CodCfop").Trim();
                            P.Tributacao.CodNcm = dsProd.GetCell<String>("CodNcm").Trim();
                            P.Tributacao.ExcecaoTipi = dsProd.GetCell<String>("ExcecaoTipi").Trim();
                            P.Tributacao.CodOrigemIcms = dsProd.GetCell<Int32>("CodOrigemIcms");
                            P.Tributacao.CodTributacao = dsProd.GetCell<String>("CodTributacao").Trim();
                            P.Tributacao.PercAliquotaIcms = dsProd.GetCell<Decimal>("PercAliquotaIcms");
                            P.Tributacao.VlrPautaIcms = dsProd.GetCell<Decimal>("VlrPautaIcms");
                            P.Tributacao.CodTotParcial = dsProd.GetCell<String>("CodTotParcial").Trim();
                            P.Tributacao.CodCstPis = dsProd.GetCell<String>("CodCstPis").Trim();
                            P.Tributacao.PercAliquotaPis = dsProd.GetCell<Decimal>("PercAliquotaPis");
                            P.Tributacao.CodNaturezaReceitaPis = dsProd.GetCell<String>("CodNaturezaReceitaPis").Trim();
                            P.Tributacao.CodCstCofins = dsProd.GetCell<String>("CodCstCofins").Trim();
                            P.Tributacao.PercAliquotaCofins = dsProd.GetCell<Decimal>("PercAliquotaCofins");
                            P.Tributacao.CodNaturezaReceitaCofins = dsProd.GetCell<String>("CodNaturezaReceitaCofins").Trim();
                            P.Tributacao.PercAliquotaIss = dsProd.GetCell<Decimal>("PercAliquotaIss");

                            P.Tributacao.CodCstIpi = dsProd.GetCell<String>("CodCstIpi").Trim();
                            P.Tributacao.PercAliquotaIpi = dsProd.GetCell<Decimal>("PercAliquotaIpi");
                            P.Tributacao.CodClasseEnquadramentoIpi = dsProd.GetCell<String>("CodClasseEnquadramentoIpi").Trim();
                            P.Tributacao.CodEnquadramentoIpi = dsProd.GetCell<String>("CodEnquadramentoIpi").Trim();
                            P.Tributacao.CodSeloControleIpi = dsProd.GetCell<String>("CodSeloControleIpi").Trim();
                            P.Tributacao.QtdeSeloControleIpi = dsProd.GetCell<Int32>("QtdeSeloControleIpi");
                            P.Tributacao.CodTipoProdutoSped = dsProd.GetCell<String>("CodTipoProdutoSped").Trim();
                            P.Tributacao.PercAliquotaNacional = dsProd.GetCell<Decimal>("PercAliquotaNacional");
                            P.Tributacao.PercAliquotaImportado = dsProd.GetCell<Decimal>("PercAliquotaImportado");
                            P.Tributacao.PercAliquotaEstadual = dsProd.GetCell<Decimal>("PercAliquotaEstadual");
                            P.Tributacao.PercAliquotaMunicipal = dsProd.GetCell<Decimal>("PercAliquotaMunicipal");
                            P.Tributacao.ModalidadeBcIcms = dsProd.GetCell<Int32>("modalidadaeBaseCalculoIcms");
                            P.Tributacao.ModalidadeBcIcmsSt = dsProd.GetCell<Int32>("modalidadeBaseCalculoIcmsSt");
                            P.Tributacao.MotivoDesoneracaoIcms = dsProd.GetCell<Int32>("motivoDesoneracaoIcms");
                            P.Tributacao.PercAliquotaIcmsST = dsProd.GetCell<Decimal>("percAliquotaIcmsSt");
                            P.Tributacao.PercAliquotaMva = dsProd.GetCell<Decimal>("percAliquotaMva");
                            P.Tributacao.PercAliquotaRedBcIcms = dsProd.GetCell<Decimal>("percAliquotaRedBcIcms");
                            P.Tributacao.PercAliquotaIcmsDeson = dsProd.GetCell<Decimal>("percAliquotaIcmsDesonerado");

                            P.Tributacao.AliqFCP = dsProd.GetCell<Decimal>("Aliq_Fcp");

                            P.Tributacao.CodBenef = dsProd.GetCell<String>("cbenef").Trim();

                            #endregion

                            Draberix.Solus.GB.BsImpRemota objBsImpRemota = new Draberix.Solus.GB.BsImpRemota(db);

                            // Remote printers are looked up only for online searches.
                            if (PdvOnline == true)
                            {
                                P.ImpRemotas = objBsImpRemota.RetImpressoras(P.IdProduto, IdOrigemProd);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns the smallest non-negative discount ceiling among product, subgroup, group and
        /// genre, starting from 100. Example: 15, 10, -1 and 20 give 10; all negative gives 100.
        /// The inner joins need all four rows to exist. Any exception is reported through ExibeErro
        /// and also returns 100.
        /// </summary>
        private Decimal PercDescMaxSub(Int32 IdProduto)
        {
            Decimal PercDescMaxn = 100;

            try
            {
                 String Sql =  " select P.perc_desconto_max as PercDescMaxProd, B.perc_desconto_max as PercDescMaxSub, " +
                                " R.perc_desconto_max as PercDescMaxGrupo, E.perc_desconto_max as PercDescMaxGenero " +
                                " FROM cad_produto P, cad_subgrupo B, cad_grupo R, cad_genero E " +
                                " WHERE P.id_produto ="+IdProduto.ToString()+" and " +
                                " P.id_subgrupo = B.id_subgrupo and P.id_grupo = R.id_grupo AND P.id_genero = E.id_genero";

                 DataSet ds = db.GetDataSet(Sql);
                 for (int i = 0; i < 4; i++)
                 {
                     if (ds.GetCell<Decimal>(i) >= 0)
                     {
                         if (PercDescMaxn > (ds.GetCell<Decimal>(i)).ToDecimal())
                             PercDescMaxn = (ds.GetCell<Decimal>(i)).ToDecimal();
                     }
                 }
            }
            catch { ExibeErro("Erro ao verificar percentual de desconto maximo "); }
            return PercDescMaxn;
        }
        /// <summary>
        /// Returns the first ceiling that is present and non-negative, checked in the order
        /// product, subgroup, group, genre. Example: product null and subgroup 12 give 12. Left
        /// joins let missing subgroups, groups or genres be skipped. It returns 0 when none qualify
        /// or a query fails, and it always reads the cad_ tables.
        /// </summary>
        private Decimal PercDescMaxItem(Int32 IdProduto)
        {
            Decimal PercDescMaxn = 0;

            try
            {

                String Sql = "select P.perc_desconto_max as PercDescMaxProd, B.perc_desconto_max as PercDescMaxSub, " +
                             "R.perc_desconto_max as PercDescMaxGrupo, E.perc_desconto_max as PercDescMaxGenero " +
                             "FROM cad_produto P " +
                             "left outer join cad_subgrupo B " +
                             "on P.id_subgrupo = B.id_subgrupo " +
                             "left outer join cad_grupo R " +
                             "on P.id_grupo = R.id_grupo " +
                             "left outer join cad_genero E " +
                             "on P.id_genero = E.id_genero " +
                             "WHERE P.id_produto = " + IdProduto.ToString();

                DataSet ds = db.GetDataSet(Sql);
                for (int i = 0; i < 4; i++)
                {
                    // A null cell is skipped by the empty-string test before its numeric value is
                    // compared.
                    if (!String.IsNullOrEmpty(ds.GetCell<String>(i)) && ds.GetCell<Decimal>(i) >= 0)
                    {
                            PercDescMaxn = ds.GetCell<Decimal>(i).ToDecimal();
                            break;
                    }
                }


            }
            catch { ExibeErro("Erro ao verificar percentual de desconto maximo no item "); }
            return PercDescMaxn;
        }
        /// <summary>
        /// Wraps Buscar for callers that want a yes or no: true only when a product object remains
        /// and its CodBarra is not blank. Any exception, including the one Buscar rethrows, gives
        /// false; the message stays in UltimaMensagem.
        /// </summary>
        public Boolean TentaBuscar(String codBarra, ref MdBuscaProd prod, Boolean cartaoPromocao)
        {
            bool Obj = false;
            try
            {
                Buscar(codBarra, ref prod, cartaoPromocao);
                // Buscar sets the ref argument to null when the product is missing or has no tax
                // data.
                if (prod != null)
                    Obj = !String.IsNullOrEmpty(prod.CodBarra.Trim());
                return Obj;
            }
            catch
            {
                return Obj;
            }
        }
        /// <summary>
        /// Runs the search passes on the caller's object and returns it, or sets it to null and
        /// returns null with a message when nothing usable was found. The caller's ref variable is
        /// updated too, so it must not be used afterwards without checking for null. Exceptions are
        /// logged in UltimaMensagem and UltimaExcecao and then rethrown.
        /// </summary>
        public MdBuscaProd Buscar(String codBarra, ref MdBuscaProd produto, Boolean cartaoPromocao)
        {
            try
            {
                // The weighed pass runs first and never uses card promotions.
                PesquisaDados(EnmTipoBuscaProd.Pesavel, codBarra, ref produto, false);
                // An empty CodBarra after the weighed pass means it found nothing, so the code is
                // retried as an ordinary barcode with the caller's card setting.
                if (String.IsNullOrEmpty(produto.CodBarra))
                {
                    PesquisaDados(EnmTipoBuscaProd.ProdComum, codBarra, ref produto, cartaoPromocao);
                }
                else if (produto.CodBarra != codBarra & cartaoPromocao){
                    PesquisaDados(EnmTipoBuscaProd.ProdComum, produto.CodBarra, ref produto, true);
                }
                // A product with a barcode but without CodTotParcial is rejected, even though some
                // of its fields were filled.
                if (String.IsNullOrEmpty(produto.Tributacao.CodTotParcial) && !String.IsNullOrEmpty(produto.CodBarra.Trim()))
                {
                    produto = null;
                    ExibeErro("Produto encontrado sem tributação");
                }
                else if (String.IsNullOrEmpty(produto.CodBarra.Trim()))
                {
                    produto = null;
                    ExibeErro("Produto não encontrado");
                }
            }
            catch (Exception e)
            {
                // The generic message, the stored exception and the null product are all set
                // before the exception goes back to the caller.
                ExibeErro("Houve um erro tentando localizar o produto");
                UltimaExcecao = e;
                produto = null;
                throw;
            }
            return produto;
        }
    }
}
