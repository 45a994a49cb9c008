/*
 * Server connection status: online or offline.
 */
namespace PDV.UI.Helpers.Enumerates
{
    public enum StatusConexaoServidor
    {
        Online = 0,
        OffLine = 1,
    }
}
