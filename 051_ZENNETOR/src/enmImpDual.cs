namespace ZENNETOR
{
    /// <summary>
    /// Enumeração da Impressora Modelo para Cupom do IT ABS
    /// </summary>
    public enum enmImpDual
    {
        /// <summary>
        /// Values 0-9 run consecutively from 0, so inserting a member here shifts the numbers of
        /// all those after it.
        /// </summary>
        SM_IMPRESSORA = 0,	/// <param name="0">Impressora Dual com base nas Cfgs</param>
        IT_BMNF,            /// <param name="1">Dual Bematech NF</param>
        IT_DBDNF,           /// <param name="2">Dual Digitron Blk NF</param>
        IT_DRNF,            /// <param name="3">Dual Daruma NF</param>
        IT_DR7NF,           /// <param name="4">Dual Daruma7 NF</param>
        IT_EPNF,            /// <param name="5">Dual Epson NF</param>
        IT_MCNF,            /// <param name="6">Dual MecaTronica NF</param>
        IT_DGMFDNF,         /// <param name="7">Dual DataGeoMedia NF (Nova)</param>
        IT_ELWIND,          /// <param name="8">Dual Elgin WindMatik NF</param>
        IT_LXNF,            /// <param name="9">Dual LXPrinter NF</param>
        /// <summary>
        /// Explicit 99 marks "no dual or use the main one"; the gap up to 100 keeps this sentinel
        /// apart from model codes.
        /// </summary>
        NULL = 99,	        /// <param name="99">Dual Não Existe ou será o Principal</param>			
        /// <summary>
        /// Values 100 and up count consecutively from here; add new models at the end to keep
        /// existing numbers stable.
        /// </summary>
        MELRANIA = 100,    /// <param name="100">Dual Generico EscPos</param>
        IT_BM100NF,         /// <param name="101">Dual Bematech 100 NF</param>
        IT_BM2100NF,		/// <param name="102">Dual Bematech 2100 NF</param>
        IT_BM2500NF,        /// <param name="103">Dual Bematech 2500 NF</param>
        IT_BM4000NF,        /// <param name="104">Dual Bematech 4000 NF</param>
        IT_BM4200NF,        /// <param name="105">Dual Bematech 4200 NF</param>
        IT_DSNF,            /// <param name="106">Dual Daruma Skyline NF</param>
        IT_ELVOXNF,         /// <param name="107">Dual Elgin Vox NF</param>
        IT_ELVOXPNF,        /// <param name="108">Dual Elgin Vox+ NF</param>
        IT_ELI7NF,          /// <param name="109">Dual Elgin I7 NF</param>
        IT_ELI9NF,          /// <param name="110">Dual Elgin I9 NF</param>
        IT_HPRTNF,          /// <param name="111">Dual HPRT NF</param>
        IT_PRTNF,           /// <param name="112">Dual PrintCenter NF</param>
        IT_SWNF,            /// <param name="113">Dual SwiftPOS NF</param>
        IT_SWNF300S,        /// <param name="114">Dual SwiftPOS 300S NF</param>
        IT_TP650,           /// <param name="115">Dual Diebold TP650 NF</param>
        IT_TP825,           /// <param name="116">Dual Diebold TP825 NF</param>
        IT_DR8NF,           /// <param name="117">Dual DarumaFR650 NF</param>
        IT_DMPNF,           /// <param name="118">Dual DM-300/350 NF</param>
        IT_EPT20NF,         /// <param name="119">Dual Epson Tm-t20 NF</param>
        IT_EPT88IVNF,       /// <param name="120">Dual Epson Tm-t88IV NF</param>
        IT_EPT88VNF,         /// <param name="121">Dual Epson Tm-t88V NF</param>
        /// <summary>
        /// Last member, numbered 122.
        /// </summary>
        IT_DR7NFESCPOS      /// <param name="122">Dual Daruma 7 NF EscPos</param>
    }
}
