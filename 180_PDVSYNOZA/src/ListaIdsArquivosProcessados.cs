using System.Runtime.Serialization;

namespace PDV.SYNOZA
{
    /// <summary>
    /// Highest id written to each exp_pdv_* table in one ProcessarEventos run; the host posts it as JSON to
    /// url_api_supervisor.
    /// </summary>
    [DataContract]
    public class ListaIdsArquivosProcessados
    {
        [DataMember] public long IdAcao { get; set; }
        [DataMember] public long IdPdvVendaCnf { get; set; }
        [DataMember] public long IdPdvVendaCf { get; set; }
        [DataMember] public long IdPdvSangria { get; set; }
        [DataMember] public long IdPdvSuprimento { get; set; }
        [DataMember] public long IdPdvAberturaCaixa { get; set; }
        [DataMember] public long IdPdvFechCaixa { get; set; }
        [DataMember] public long IdPdvRz { get; set; }
    }
}
