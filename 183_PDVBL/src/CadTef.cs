/*
 * TEF connection settings for a company: display name, server IP, store code and a pinpad message.
 */
namespace PDV.BL
{


    public class CadTef
    {
        public int IdEmpresa { get; set; }

        public int IdTef { get; set; }

        public string Nome { get; set; }

        public string ServidorIp { get; set; }

        public string CodLoja { get; set; }

        public string MsgPinpad { get; set; }
    }
}
