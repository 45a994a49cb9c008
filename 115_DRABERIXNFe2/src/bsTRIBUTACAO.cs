/*
 * Loads and stores one item's tax data. Open reads the TRIBUTACAO row into Tab and then the
 * ITEMIMPORTACAO row for the same IDITEM, and Save writes Tab back in the same two steps. Both
 * tables are keyed by IDITEM, which the caller supplies; the database does not generate it.
 * Several properties map to columns with different names, and the PIS and COFINS blocks are
 * flattened into suffixed columns, so Open and Save must be changed together. Save touches
 * ITEMIMPORTACAO only after the TRIBUTACAO write succeeds, and returns true only if both writes
 * report success.
 */
using System.Data;
using Draberix.Class;
using Draberix.Database;
using Draberix.Sql_Assistant;

namespace DRABERIX.NFe2
{
    public class bsTRIBUTACAO : mdlCrud
    {
        public bsTRIBUTACAO(DatabaseConnection adb, SqlAssistant asa) :
            base(adb, asa)
        {
            Tab = new TRIBUTACAO();
        }

        /// <summary>
        /// This is the single record that Open fills and Save writes. Assign copies into it rather
        /// than replacing it.
        /// </summary>
        public TRIBUTACAO Tab { get; set; }

        public override void Open(int id)
        {
            DataSet ds = db.AsDataset(" Select * from TRIBUTACAO where IDITEM = " + id.ToString());
            // If no TRIBUTACAO row exists, Tab keeps whatever it held before, since Open never
            // resets it. The import query below still runs.
            if ((ds.Tables.Count != 0) && (ds.Tables[0].Rows.Count != 0))
            {
                Tab.IDITEM = ConvertValue.ToInt("IDITEM", ds);
                Tab.ORIGEM = ConvertValue.ToInt("ORIGEM", ds);
                Tab.CST = ConvertValue.ToInt("CST", ds);
                Tab.MODALIDADE = ConvertValue.ToInt("MODALIDADE", ds);
                Tab.BASEICMS = ConvertValue.ToDecimal("BASEICMS", ds);
                Tab.BASEST = ConvertValue.ToDecimal("BASEST", ds);
                Tab.BASEIPI = ConvertValue.ToDecimal("BASEIPI", ds);
                Tab.BASEISS = ConvertValue.ToDecimal("BASEISS", ds);
                Tab.ALIQICMS = ConvertValue.ToDecimal("ALIQICMS", ds);
                Tab.ALIQST = ConvertValue.ToDecimal("ALIQST", ds);
                Tab.ALIQIPI = ConvertValue.ToDecimal("ALIQIPI", ds);
                Tab.ALIQISS = ConvertValue.ToDecimal("ALIQISS", ds);
                Tab.VLRICMS = ConvertValue.ToDecimal("VLRICMS", ds);
                Tab.VLRST = ConvertValue.ToDecimal("VLRST", ds);
                Tab.VLRIPI = ConvertValue.ToDecimal("VLRIPI", ds);
                Tab.VLRISS = ConvertValue.ToDecimal("VLRISS", ds);
                Tab.PERCREDBASEICMS = ConvertValue.ToDecimal("PERCREDBASEICMS", ds);
                Tab.MODALIDADEST = ConvertValue.ToInt("MODALIDADEST", ds);
                Tab.PERCMARGVLRADICST = ConvertValue.ToDecimal("PERCMARGVLRADICST", ds);
                Tab.PERCREDBASEST = ConvertValue.ToDecimal("PERCREDBASEST", ds);
                Tab.CODSELOCONTROLE = ConvertValue.ToString("CODSELOCONTROLE", ds);
                Tab.QTDESELOCONTROLE = ConvertValue.ToInt("QTDESELOCONTROLE", ds);
                Tab.CODENQUAD = ConvertValue.ToString("CODENQUAD", ds);
                Tab.CNPJPRODUTOR = ConvertValue.ToString("CNPJPRODUTOR", ds);
                Tab.TIPOCALCIPI = ConvertValue.ToString("TIPOCALCIPI", ds);
                Tab.VLRUNPADRAOIPI = ConvertValue.ToDecimal("VLRUNPADRAOIPI", ds);
                Tab.QTDEUNPADRAOIPI = ConvertValue.ToDecimal("QTDEUNPADRAOIPI", ds);
                Tab.SITTRIBIPI = ConvertValue.ToInt("SITTRIBIPI", ds);
                // From here on, several properties load from columns with different names; for
                // example, UF_DEVIDO_ICMSST loads from UF_DEVIDO_ICMS_RETIDO_ST. Save uses the
                // same column names, so rename both together.
                Tab.UF_DEVIDO_ICMSST = ConvertValue.ToString("UF_DEVIDO_ICMS_RETIDO_ST", ds);
                Tab.PERCBCOPERPROPRIA = ConvertValue.ToDecimal("PERC_BC_OPERACAO_PROPRIA", ds);
                Tab.BASEICMSRET = ConvertValue.ToDecimal("VLR_BC_ICMSST_RETIDO_UF_REMETENTE", ds);
                Tab.VLRICMSRET = ConvertValue.ToDecimal("VLR_ICMSST_RETIDO_UF_REMETENTE", ds);
                Tab.BASEICMSSTUFDESTINO = ConvertValue.ToDecimal("VLR_BC_ICMSST_UF_DESTINO", ds);
                Tab.VLRICMSSTUFDESTINO = ConvertValue.ToDecimal("VLR_ICMSST_UF_DESTINO", ds);
                Tab.PERCCREDITOSN = ConvertValue.ToDecimal("ALIQUOTA_CREDITO_ICMS_SN",ds);
                Tab.VLRCREDITOSN = ConvertValue.ToDecimal("VLR_CREDITO_ICMS_SN",ds);
                Tab.CSTPARTILHA = ConvertValue.ToInt("CSTPARTILHA",ds);

                // The PIS and COFINS blocks are stored flat in TRIBUTACAO as columns ending in PIS
                // or COFINS. All six values of each block load whatever the CST is, even though
                // Save nulls two of them per block.
                Tab.PIS.ALIQUOTA_PERCENTUAL = ConvertValue.ToDecimal("ALIQPERCPIS", ds);
                Tab.PIS.ALIQUOTA_VALOR = ConvertValue.ToDecimal("ALIQVLRPIS", ds);
                Tab.PIS.BASE_CALCULO = ConvertValue.ToDecimal("BASEPIS", ds);
                Tab.PIS.CST = ConvertValue.ToString("CSTPIS", ds);
                Tab.PIS.QTDE_VENDIDA = ConvertValue.ToDecimal("QTDEPIS", ds);
                Tab.PIS.VALOR = ConvertValue.ToDecimal("VLRPIS", ds);

                Tab.COFINS.ALIQUOTA_PERCENTUAL = ConvertValue.ToDecimal("ALIQPERCCOFINS", ds);
                Tab.COFINS.ALIQUOTA_VALOR = ConvertValue.ToDecimal("ALIQVLRCOFINS", ds);
                Tab.COFINS.BASE_CALCULO = ConvertValue.ToDecimal("BASECOFINS", ds);
                Tab.COFINS.CST = ConvertValue.ToString("CSTCOFINS", ds);
                Tab.COFINS.QTDE_VENDIDA = ConvertValue.ToDecimal("QTDECOFINS", ds);
                Tab.COFINS.VALOR = ConvertValue.ToDecimal("VLRCOFINS", ds);
                Tab.VLRTOTIMPOSTO = ConvertValue.ToDecimal("VLRTOTIMPOSTO", ds);
                Tab.PERCIBPT = ConvertValue.ToDecimal("PERCIBPT",ds);
                Tab.CSTREPASSE = ConvertValue.ToString("CSTREPASSE", ds);
                Tab.VLRICMSDIF = ConvertValue.ToDecimal("VLRICMSDIF",ds);
                Tab.PERCDIF = ConvertValue.ToDecimal("PERCDIF",ds);
                Tab.VLRICMSOP = ConvertValue.ToDecimal("VLRICMSOP",ds);
                Tab.MOTIVODESONERACAO = ConvertValue.ToInt("MOTIVO_DESONERACAO_ICMS", ds);
                Tab.VLRICMSDESON = ConvertValue.ToDecimal("VLRICMSDESON",ds);
                // Only the two FCP rates are loaded, so the other FCP amounts on Tab keep their
                // previous values.
                Tab.PERCFCP = ConvertValue.ToDecimal("ALIQ_FCP", ds);
                Tab.PERCFCPST = ConvertValue.ToDecimal("ALIQ_FCPST", ds);


            }

            // The import amounts come from a separate table keyed by the same IDITEM. Without a
            // row there, Tab.IMPORTACAO keeps its previous values.
            ds = db.AsDataset("Select * from ITEMIMPORTACAO where IDITEM = " + id.ToString());
            if ((ds.Tables.Count != 0) && (ds.Tables[0].Rows.Count != 0))
            {
                Tab.IMPORTACAO.VLRBASECALCULO = ConvertValue.ToDecimal("VLRBASECALCULO", ds);
                Tab.IMPORTACAO.VLRDESPADUANEIRAS = ConvertValue.ToDecimal("VLRDESPADUANA", ds);
                Tab.IMPORTACAO.VLRIMPOPFINANCEIRAS = ConvertValue.ToDecimal("VLRIMPOPFINANC", ds);
                Tab.IMPORTACAO.VLRIMPOSTOIMPORTACAO = ConvertValue.ToDecimal("VLRIMPIMPORTACAO", ds);
            }
        }
        /// <summary>
        /// Copies the other record's values into this Tab, nested blocks included, so the two
        /// objects stay independent afterward.
        /// </summary>
        public void Assign(bsTRIBUTACAO bs)
        {
            Tab.Assign(bs.Tab);
        }
        /// <summary>
        /// Writes the TRIBUTACAO row as an insert or an update, depending on tp, and then the
        /// import amounts. It returns true only when every write reports success.
        /// </summary>
        public override bool Save(enmCrud tp)
        {
            sa.Clear();
            sa.Table = "TRIBUTACAO";
            // IDITEM is sent as a field because the caller chooses the key; it is not generated on
            // insert the way CDCFOP's key is.
            sa.AddField("IDITEM",Tab.IDITEM);
            // A negative origin is stored as zero, so -1 becomes 0 while 2 stays 2.
            sa.AddField("ORIGEM", Tab.ORIGEM < 0 ? 0 : Tab.ORIGEM);
            sa.AddField("CST", Tab.CST);
            sa.AddField("MODALIDADE", Tab.MODALIDADE);
            sa.AddField("BASEICMS", Tab.BASEICMS);
            sa.AddField("BASEST", Tab.BASEST);
            sa.AddField("BASEIPI", Tab.BASEIPI);
            sa.AddField("BASEISS", Tab.BASEISS);
            sa.AddField("ALIQICMS", Tab.ALIQICMS);
            sa.AddField("ALIQST", Tab.ALIQST);
            sa.AddField("ALIQIPI", Tab.ALIQIPI);
            sa.AddField("ALIQISS", Tab.ALIQISS);
            sa.AddField("VLRICMS", Tab.VLRICMS);
            sa.AddField("VLRST", Tab.VLRST);
            sa.AddField("VLRIPI", Tab.VLRIPI);
            sa.AddField("VLRISS", Tab.VLRISS);
            sa.AddField("PERCREDBASEICMS", Tab.PERCREDBASEICMS);
            sa.AddField("MODALIDADEST", Tab.MODALIDADEST);
            sa.AddField("PERCMARGVLRADICST", Tab.PERCMARGVLRADICST);
            sa.AddField("PERCREDBASEST", Tab.PERCREDBASEST);
            sa.AddField("CODSELOCONTROLE", Tab.CODSELOCONTROLE);
            sa.AddField("QTDESELOCONTROLE", Tab.QTDESELOCONTROLE);
            sa.AddField("CODENQUAD", Tab.CODENQUAD);
            sa.AddField("CNPJPRODUTOR", Tab.CNPJPRODUTOR);
            
            sa.AddField("TIPOCALCIPI", Tab.TIPOCALCIPI);
            sa.AddField("VLRUNPADRAOIPI", Tab.VLRUNPADRAOIPI);
            sa.AddField("QTDEUNPADRAOIPI", Tab.QTDEUNPADRAOIPI);
            sa.AddField("SITTRIBIPI", Tab.SITTRIBIPI);

            sa.AddField("UF_DEVIDO_ICMS_RETIDO_ST", Tab.UF_DEVIDO_ICMSST);
            sa.AddField("PERC_BC_OPERACAO_PROPRIA", Tab.PERCBCOPERPROPRIA);
            sa.AddField("VLR_BC_ICMSST_RETIDO_UF_REMETENTE", Tab.BASEICMSRET);
            sa.AddField("VLR_ICMSST_RETIDO_UF_REMETENTE",Tab.VLRICMSRET);
            sa.AddField("VLR_BC_ICMSST_UF_DESTINO",Tab.BASEICMSSTUFDESTINO);
            sa.AddField("VLR_ICMSST_UF_DESTINO",Tab.VLRICMSSTUFDESTINO);
            sa.AddField("ALIQUOTA_CREDITO_ICMS_SN",Tab.PERCCREDITOSN);
            sa.AddField("VLR_CREDITO_ICMS_SN",Tab.VLRCREDITOSN);
            sa.AddField("CSTPARTILHA", Tab.CSTPARTILHA);
            sa.AddField("CSTPIS",Tab.PIS.CST);
            sa.AddField("VLRPIS",Tab.PIS.VALOR);
            // Only the exact string "03" selects the quantity form: the per-unit rate and the
            // quantity are stored, and the percentage and base are nulled. Any other CST,
            // including null or "3", stores the percentage and base and nulls the other two. For
            // CST "01" with 1.65 percent on a base of 100, ALIQPERCPIS gets 1.65, BASEPIS gets
            // 100, and ALIQVLRPIS and QTDEPIS are null.
            if (Tab.PIS.CST == "03")
            {
                sa.AddField("ALIQPERCPIS", null);
                sa.AddField("ALIQVLRPIS", Tab.PIS.ALIQUOTA_VALOR);
                sa.AddField("BASEPIS", null);
                sa.AddField("QTDEPIS", Tab.PIS.QTDE_VENDIDA);
            }
            else
            {
                sa.AddField("ALIQPERCPIS", Tab.PIS.ALIQUOTA_PERCENTUAL);
                sa.AddField("ALIQVLRPIS", null);
                sa.AddField("BASEPIS", Tab.PIS.BASE_CALCULO);
                sa.AddField("QTDEPIS", null);
            }

            sa.AddField("CSTCOFINS",Tab.COFINS.CST);
            sa.AddField("VLRCOFINS",Tab.COFINS.VALOR);
            // The same CST "03" split applies to COFINS, independently of the choice made for PIS.
            if (Tab.COFINS.CST == "03")
            {
                sa.AddField("ALIQPERCCOFINS", null);
                sa.AddField("ALIQVLRCOFINS", Tab.COFINS.ALIQUOTA_VALOR);
                sa.AddField("BASECOFINS", null);
                sa.AddField("QTDECOFINS", Tab.COFINS.QTDE_VENDIDA);
            }
            else
            {
                sa.AddField("ALIQPERCCOFINS", Tab.COFINS.ALIQUOTA_PERCENTUAL);
                sa.AddField("ALIQVLRCOFINS", null);
                sa.AddField("BASECOFINS", Tab.COFINS.BASE_CALCULO);
                sa.AddField("QTDECOFINS", null);
            }

            sa.AddField("VLRTOTIMPOSTO",Tab.VLRTOTIMPOSTO);
            sa.AddField("PERCIBPT",Tab.PERCIBPT);
            sa.AddField("CSTREPASSE",Tab.CSTREPASSE);
            sa.AddField("VLRICMSDIF",Tab.VLRICMSDIF);
            sa.AddField("PERCDIF",Tab.PERCDIF);
            sa.AddField("VLRICMSOP",Tab.VLRICMSOP);
            sa.AddField("MOTIVO_DESONERACAO_ICMS", Tab.MOTIVODESONERACAO);
            sa.AddField("VLRICMSDESON",Tab.VLRICMSDESON);
            sa.AddField("ALIQ_FCP", Tab.PERCFCP);
            sa.AddField("ALIQ_FCPST", Tab.PERCFCPST);

            bool resp = false;
            if (tp == enmCrud.Insert)
            {
                // No key is read back, since IDITEM was already sent with the fields.
                resp = sa.Insert();
            }
            else resp = sa.Update(" where IDITEM = " + Tab.IDITEM.ToString());

            // The import amounts are written only after a successful TRIBUTACAO write. They always
            // go through sa.Update, even when tp is Insert, so they reach an ITEMIMPORTACAO row
            // already present for this IDITEM; Save never inserts one.
            if (resp)
            {

                // Resets the assistant before switching tables, as at the start of Save, so the
                // TRIBUTACAO fields are not reused.
                sa.Clear();
                sa.Table = "ITEMIMPORTACAO";
                sa.AddField("VLRBASECALCULO",Tab.IMPORTACAO.VLRBASECALCULO);
                sa.AddField("VLRDESPADUANA",Tab.IMPORTACAO.VLRDESPADUANEIRAS);
                sa.AddField("VLRIMPOPFINANC",Tab.IMPORTACAO.VLRIMPOPFINANCEIRAS);
                sa.AddField("VLRIMPIMPORTACAO",Tab.IMPORTACAO.VLRIMPOSTOIMPORTACAO);

                // resp is true at this point, so the result becomes the import update's result. A
                // failed TRIBUTACAO write returns false and leaves the import row untouched.
                resp &= sa.Update(" where IDITEM = " + Tab.IDITEM.ToString());
            }

            return resp;
        }
    }
}
