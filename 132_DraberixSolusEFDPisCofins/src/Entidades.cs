using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    /// <summary>VDAPDVITEM row as the PIS/COFINS records read it.</summary>
    public class VDAPDVITEMPIS : VDAPDVITEM
    {
        public decimal? BASEPIS_SEM_ICMS { get; set; }
        public decimal? BASECOFINS_SEM_ICMS { get; set; }
        public decimal? VLRPIS_SEM_ICMS { get; set; }
        public decimal? VLRCOFINS_SEM_ICMS { get; set; }
    }

    /// <summary>Base of the PIS map of the PDV items.</summary>
    public class VDAPDVITEM_MAP_PIS
    {
        public int? CODPROD { get; set; }
        public int? CSTPIS { get; set; }
        public decimal? BASEPIS { get; set; }
        public decimal? PERCPIS { get; set; }
        public decimal? BASEPIS_SEM_ICMS { get; set; }
        public decimal? VLRPIS { get; set; }
        public decimal? VLRPIS_SEM_ICMS { get; set; }
        public decimal? QTDE { get; set; }
        public decimal? TOTALITEMLIQ { get; set; }
        public DateTime? DTMOVTO { get; set; }
        public string NUMSERIEECF { get; set; }
    }

    /// <summary>Base of the COFINS map of the PDV items.</summary>
    public class VDAPDVITEM_MAP_COFINS
    {
        public int? CODPROD { get; set; }
        public int? CSTCOFINS { get; set; }
        public decimal? BASECOFINS { get; set; }
        public decimal? PERCCOFINS { get; set; }
        public decimal? BASECOFINS_SEM_ICMS { get; set; }
        public decimal? VLRCOFINS_SEM_ICMS { get; set; }
        public decimal? QTDE { get; set; }
        public decimal? TOTALITEMLIQ { get; set; }
        public DateTime? DTMOVTO { get; set; }
        public string NUMSERIEECF { get; set; }
    }

    /// <summary>VDAPDVITEM row with the product register fields the data preparation fills in.</summary>
    public class VDAPDVITEM_BASE_CADASTRO : VDAPDVITEMPIS
    {
    }
}

namespace Draberix.Solus.EFD.PisCofins.UI.Controls
{
    /// <summary>One ECF assignment the user lists: the PDV's sales in the period get this ECF's model and serial.</summary>
    public class ralmefenAlteracaoEcf
    {
        public DateTime dtDe;
        public DateTime dtAte;
        public int idEcf;
        public int idPdv;
        public string numSerie;
        public string marca;
        public string modelo;
    }

    public delegate void onBefore(ucBuscaComposta sender);
    public delegate void onAfter(ucBuscaComposta sender);
}

namespace Draberix.Solus.EFD.PisCofins.wsNFe
{
    /// <summary>Connection data type of the service's schema (mdlCrud.db).</summary>
    public partial class DatabaseConnection
    {
    }
}
