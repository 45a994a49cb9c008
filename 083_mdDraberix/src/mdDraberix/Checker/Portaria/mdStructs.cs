namespace mdDraberix.Checker.Portaria
{
    public class mdStructs
    {
        // Client search filters, one per search field; an empty string means no filter.
        public struct filtrosCliente
        {
            public string txtCelularCliente;
            public string txtNomeCliente;
            public string txtCPFCliente;
            public string txtFoneCliente;
            public string txtRgCliente;
            public string txtDocEstrangCliente;
        }
    }
}
