/*
 * Prints a delivery order on the remote printer flagged as default. It reads that printer's port,
 * gathers the tab's items with status 1, looks each bar code up as a product with its quantity,
 * and sends the package through GeraImpressao with the general parameters. It returns false when
 * there is no default printer or no product was found, otherwise the printing result.
 */
using System.Data;
using Draberix.Class;
using Draberix.Srv.Imp;
using LayoutImpressao;

namespace Draberix.Solus.Cmt
{
    // Pedido de delivery (pacote DEL): os itens em aberto da comanda, impressos na impressora remota padrão.
    public class DeliveryPrinter
    {
        public bool ImprimePedidoDefault(int comanda, string codigoIntegracao, string tipoIntegracao)
        {
            DataSet imp = Gbl.Dados.Db.AsDataset("SELECT PORTA FROM CDIMP_REMOTA WHERE IMPRESSORA_PADRAO = 'S'");
            if (imp.Tables.Count == 0 || imp.Tables[0].Rows.Count == 0)
                return false;

            // The integration code fills both the title and IfoodCodigo; the integration type also
            // goes in as the observation.
            var pacote = new PctImpressao { Comanda = comanda, Titulo = "PEDIDO: " + codigoIntegracao, Observacao = tipoIntegracao, IfoodCodigo = codigoIntegracao, TipoIntegracao = tipoIntegracao };
            DataSet itens = Gbl.Dados.Db.AsDataset("SELECT V.CODBARRA, V.QTDE FROM CMTCOMANDAVDA V WHERE V.STATUS = 1 AND V.CODCOMANDA = " + comanda);
            var find = new FindProd(Gbl.Dados.Db, Gbl.Dados.Dbu);
            for (int i = 0; i < itens.Tables[0].Rows.Count; i++)
            {
                Prod p = new Prod();
                // Bar codes that match no product are skipped without a message.
                if (find.BuscaProduto(ref p, ConvertValue.ToString("CODBARRA", i, itens)))
                {
                    p.Qtde = ConvertValue.ToDecimal("QTDE", i, itens);
                    pacote.Items.Add(p);
                }
            }
            // An order whose items all failed the look-up is not printed.
            if (pacote.Items.Count == 0)
                return false;

            var impressora = new IT_OBJNF.IT_OBJNF();
            impressora.IT_NF.Porta = ConvertValue.ToString("PORTA", imp);
            var layout = new LayoutImpressao.LayoutImpressao { TituloCabecalho = pacote.Titulo, Pacote = pacote, ParametrosGerais = Gbl.Dados.Par.Geral };
            return new GeraImpressao(Gbl.Dados.Db, impressora.IT_NF).Impressao(layout);
        }
    }
}
