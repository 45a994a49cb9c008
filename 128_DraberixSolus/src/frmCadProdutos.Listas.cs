/*
 * Row types for the product form's lists and grids: accessory and alternate barcodes, supplier
 * links, package or composition items, auxiliary products, image paths, remote printers and their
 * origins, and stock types. The form keeps these objects in in-memory lists and stores each one in
 * the Tag of the row that shows it, so its handlers can cast a selected row back to the object and
 * change it. Only lstFornecedores carries a change flag (status_forn); the other lists are edited
 * in place and redrawn.
 */
using System;

namespace Draberix.Solus
{
    // Rows of the product screen's grids (accessories, alternates, suppliers, packaging/composition, auxiliary items, images, remote printers).

    public class lstAcessorios
    {
        public lstAcessorios(string codBarraPrincipal, string codBarraAcessorio)
        {
            CodBarra_Principal = codBarraPrincipal;
            CodBarra_Acessorio = codBarraAcessorio;
        }
        public string CodBarra_Principal { get; set; }
        public string CodBarra_Acessorio { get; set; }
    }

    public class lstAlternate
    {
        public lstAlternate(string codAlter) { CodAlter = codAlter; }
        public string CodAlter { get; set; }
    }

    /// <summary>
    /// State of a supplier link since it was loaded: insert for links added on the screen, update
    /// for a loaded link whose supplier product code was edited, delete for links the user removed.
    /// Deleted links stay in the list and are only hidden from view.
    /// </summary>
    public enum status_forn { none, insert, update, delete }

    public class lstFornecedores
    {
        public string CodBarra { get; set; }
        public int CodForn { get; set; }
        public string CodProdForn { get; set; }
        public string RazaoSocial { get; set; }
        public status_forn status { get; set; }
    }

    public class lstEmbalComposicao
    {
        /// <summary>
        /// CodBarraProd receives the item's own barcode and CodBarra the barcode of the product
        /// being built, as AddProdutoComposto passes them; SubTotal is the sale value after
        /// VlrDesc.
        /// </summary>
        public lstEmbalComposicao(string codBarraProd, string codBarra, string descricao, decimal qtde, decimal vlrCusto,
            decimal percDesc, decimal vlrVenda, decimal subTotal, decimal vlrDesc, decimal vlrAcres, bool permiteFracionar)
        {
            CodBarraProd = codBarraProd; CodBarra = codBarra; Descricao = descricao; Qtde = qtde; VlrCusto = vlrCusto;
            PercDesc = percDesc; VlrVenda = vlrVenda; SubTotal = subTotal; VlrDesc = vlrDesc; VlrAcres = vlrAcres;
            PermiteFracionar = permiteFracionar;
        }
        public string CodBarraProd { get; set; }
        public string CodBarra { get; set; }
        public string Descricao { get; set; }
        public decimal Qtde { get; set; }
        public decimal VlrCusto { get; set; }
        public decimal PercDesc { get; set; }
        public decimal VlrVenda { get; set; }
        public decimal SubTotal { get; set; }
        public decimal VlrDesc { get; set; }
        public decimal VlrAcres { get; set; }
        public bool PermiteFracionar { get; set; }
    }

    public class lstItensAuxiliares
    {
        public string CodBarraAuxiliar { get; set; }
        public decimal Qtde { get; set; }
        public bool PermiteFracionar { get; set; }
    }

    public class lstVinculadas
    {
        public string Caminho { get; set; }
    }

    public class lstImagemAtual
    {
        public string Caminho { get; set; }
    }

    public class clsImpRemota
    {
        public string CodImp_Remota { get; set; }
        public string Descricao { get; set; }
    }

    public class clsImpOrigens
    {
        public string IdOrigem { get; set; }
        public string Origem { get; set; }
        public string IdImpressora { get; set; }
        public string Impressora { get; set; }
    }

    public class strOrigensImp
    {
        public strOrigensImp(int idOrigem, string descricao) { IdOrigem = idOrigem; Descricao = descricao; }
        public int IdOrigem { get; set; }
        public string Descricao { get; set; }
        /// <summary>
        /// The origin combo lists these objects directly, so this text is what it shows, while
        /// SelectedItem still gives back the id.
        /// </summary>
        public override string ToString() { return Descricao; }
    }

    public class clsTipoEstoque
    {
        public int IdCdTipoEstoque { get; set; }
        public string Descricao { get; set; }
    }

}
