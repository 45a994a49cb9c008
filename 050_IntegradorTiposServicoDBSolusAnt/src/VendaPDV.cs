using ClsSerializar;
using Draberix.Framework.Core;
using Draberix.Solus;

namespace Integrador.TiposServico.DBSolusAntigo
{
    public partial class VendaPDV : _VendaPDV
    {
        /// <summary>
        /// Hides _VendaPDV.Start with new, so it runs only through a VendaPDV reference. The base
        /// Start creates the parts first.
        /// </summary>
        public new void Start()
        {
            base.Start();
            //não deixar alterar os valores para evitar setar padrões para os valores abaixo.
            Valores.TaxaServico = 0;
            Valores.PercComissao = 0;
            InfoVenda.TipoVda = 1;
            InfoVenda.ModeloDoc = "2D";

            InfoCaixa.Coo = 1;
            InfoCaixa.Serie = 1;
            InfoCaixa.CodImpSAT = 103;
        }
    }
}
