/*
 * List row model that holds only a payment method description.
 */
namespace PDV.UI.Forms.ModeloVisual
{
    public class ModeloListaFormaPgto
    {
        private string _descricao;
        public string Descricao {
            get { return _descricao; }
            set { _descricao = value; }
        }
    }
}
