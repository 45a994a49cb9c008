namespace Draberix.Delivery.Ifood.Infrastructure
{

    /// <summary>
    /// ClientId, ClientSecret and Audience are written into the token request body in
    /// GetDraberixAdminToken.
    /// </summary>
    public static class Globals
    {
        public static int IdTelaPedidoItem;

        // Solus Authentication;

        public const string ClientId = "<CLIENT_ID>";
        public const string ClientSecret = "<CLIENT_SECRET>";
        public const string Audience = "https://soluserp.example";

        // Solus API
        public const string ApiUrl = "https://api.example";
    }

}
