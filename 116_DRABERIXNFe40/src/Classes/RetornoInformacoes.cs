namespace DRABERIX.NFe40.Classes
{
    /// <summary>
    /// What the NFC-e send, contingency send, voiding and cancellation hand back to the PDV: the XML sent, the
    /// answer or the error, and the authorization data (key, protocol, date, digest, QR-code and query URL).
    /// </summary>
    public class RetornoInformacoes
    {
        public string ChaveAcesso { get; set; }
        public string ProtocoloAut { get; set; }
        public string DataHoraAut { get; set; }
        public string VerAplicacaoSefaz { get; set; }
        public string DigestValue { get; set; }
        public string QrCode { get; set; }
        public string UrlConsultaNFCe { get; set; }
        public string XMLEnvio { get; set; }
        public string XMLRetorno { get; set; }
        public string XMLErro { get; set; }
    }
}
