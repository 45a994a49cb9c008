/*
 * Settings for one point-of-sale terminal of a company. They cover the attached devices (fiscal
 * printer, dual printer, scale, reader, pinpad, SAT, keyboard), each with a model code, port and
 * speed, along with table-service (mesa) options, TEF options and NFC-e settings. The class is a
 * plain property bag, so in a new instance every bool is false, every number is zero and every
 * string is null: all devices and features start off until the settings are loaded.
 */
namespace PDV.BL
{


    public class CadPdv
    {
        public int IdEmpresa { get; set; }

        public string CodPdv { get; set; }

        public int IdTeclado { get; set; }

        /// <summary>
        /// Stored as a short, so values are limited to -32768..32767.
        /// </summary>
        public short TempoEspera { get; set; }

        public string LetreiroEspera { get; set; }

        public string DirImg { get; set; }

        /// <summary>
        /// Set by BsBalanca.CarregarDriver to "TOLEDO", "FILIZOLA" or "TOLEDOEXE", depending on
        /// which driver was loaded.
        /// </summary>
        public string MarcaBalanca { get; set; }

        public string MarcaEcf { get; set; }

        public string MarcaDual { get; set; }

        public string MarcaSat { get; set; }

        public bool UsaGaveta { get; set; }

        public bool UsaLeitor { get; set; }

        public bool UsaTef { get; set; }

        public bool UsaEcf { get; set; }

        public bool UsaBalanca { get; set; }

        public bool UsaDual { get; set; }

        public bool UsaTelaPesagem { get; set; }

        public bool UsaPrecoTelaPesagem { get; set; }

        public bool GeraArqNfpAuto { get; set; }

        /// <summary>
        /// The Mesa flags below are independent switches for table-service behaviour; nothing in
        /// this class keeps them consistent with UsaMesa.
        /// </summary>
        public bool UsaMapaMesa { get; set; }

        public bool UsaIndicadorMapaMesa { get; set; }

        public bool ObrigaNumPessoaMesa { get; set; }

        public bool ObrigaMotivoCancItemMesa { get; set; }

        public bool FechaPdvMesaAberta { get; set; }

        public bool UsaMesa { get; set; }

        public bool GeraMesa { get; set; }

        public bool FechaMesa { get; set; }

        public bool PermitePgtoParcialMesa { get; set; }

        public bool TransfereMesa { get; set; }

        public bool ConsultaMesa { get; set; }

        public bool CancelaMesa { get; set; }

        public bool EmiteMesa { get; set; }

        public bool BloqueiaMesaFechar { get; set; }

        public bool BloqueiaMesa { get; set; }

        public bool MesaImprimeRemoto { get; set; }

        public bool MesaPedeSenhaVendedor { get; set; }

        public string NumSerieEcf { get; set; }

        public int VelocidadeEcf { get; set; }

        public int VelocidadeDual { get; set; }

        public string ItEcf { get; set; }

        public string ItDual { get; set; }

        public string ItLeitor { get; set; }

        /// <summary>
        /// Scale model code, the same kind of string that BsBalanca.CarregarDriver switches on (for
        /// example "TLGEN" or "FZCS").
        /// </summary>
        public string ItBalanca { get; set; }

        /// <summary>
        /// Ports are free-form strings; this class does not check their format.
        /// </summary>
        public string PortaEcf { get; set; }

        public string PortaDual { get; set; }

        public string PortaLeitor { get; set; }

        public string PortaBalanca { get; set; }

        public string PortaPinpad { get; set; }

        public string CodAcionaGavetaDual { get; set; }

        public int TipoEtiquetaDual { get; set; }

        public int TempoImpressaoDual { get; set; }

        public bool ImprimeComprovanteDual { get; set; }

        public bool UsaTefRedeCieloPremia { get; set; }

        public string CodTefTerminal { get; set; }

        /// <summary>
        /// A single-character code; an unset value is '\0'.
        /// </summary>
        public char TipoGaveta { get; set; }

        /// <summary>
        /// Zero until it is set.
        /// </summary>
        public decimal VlrMaxItem { get; set; }

        public bool EmiteResumoVendaItens { get; set; }

        public bool ImprimeContraValeDual { get; set; }

        public bool ImpressaoRemotaVendaDireta { get; set; }

        public string OrdemResumoVendaItens { get; set; }

        public string Descricao { get; set; }

        public int TaxaAtuDisplay { get; set; }

        public string ItTeclado { get; set; }

        public bool UsaRecargaTef { get; set; }

        public bool UsaElsaVo { get; set; }

        public bool MesaImprimeListaLocal { get; set; }

        public string ComandoIniciaDual { get; set; }

        public bool UsaTaxaEmbarqueTEF { get; set; }

        public bool UsaTaxaServicoTEF { get; set; }

        public bool UsaSaqueTEF { get; set; }

        public bool UsaTecladoReduzido { get; set; }

        public int Num_Ecf { get; set; }

        public bool UsaEcopag { get; set; }

        public bool UsaSat { get; set; }

        public string ItSAT { get; set; }

        public string NumSerieSat { get; set; }

        public string CodAtivacaoSat { get; set; }

        /// <summary>
        /// A single-character code like TipoGaveta; it is '\0' until set.
        /// </summary>
        public char ModoSat { get; set; }

        public bool UsaNFCE { get; set; }

        public int NumLinhaEspDual { get; set; }

        /// <summary>
        /// An int code; zero in a new instance.
        /// </summary>
        public int AmbienteNFCe { get; set; }

        public bool AlteraStatusMesa { get; set; }

        public bool AlteraStatusMesaAuxiliar { get; set; }

        /// <summary>
        /// Paired with DescricaoOrigem, which holds the description for this id.
        /// </summary>
        public int IdOrigem { get; set; }

        public string DescricaoOrigem { get; set; }

        public int DelayLeitorPS2 { get; set; }

        public string AssinaturaAc { get; set; }
    }
}
