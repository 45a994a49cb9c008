/*
 * A value-type record with four properties, each a plain wrapper over its private field, filled by
 * one of two constructors.
 */
using System;

namespace Draberix.Solus.Structs
{
    public struct ralmefenAgrupamento
    {
        private Int32 _ID_NF_AGRUPAMENTO;
        private String _DESCRICAO;
        private Boolean _OBRIGA_ITENS;
        private String _BLOCO_EFD_PIS_COFINS;

        public Int32 ID_NF_AGRUPAMENTO
        {
            get { return _ID_NF_AGRUPAMENTO; }
            set { _ID_NF_AGRUPAMENTO = value; }
        }

        public String DESCRICAO
        {
            get { return _DESCRICAO; }
            set { _DESCRICAO = value; }
        }

        public Boolean OBRIGA_ITENS
        {
            get { return _OBRIGA_ITENS; }
            set { _OBRIGA_ITENS = value; }
        }

        public String BLOCO_EFD_PIS_COFINS
        {
            get { return _BLOCO_EFD_PIS_COFINS; }
            set { _BLOCO_EFD_PIS_COFINS = value; }
        }

        /// <summary>
        /// Short form: OBRIGA_ITENS becomes false and BLOCO_EFD_PIS_COFINS an empty string, whereas
        /// default(ralmefenAgrupamento) would leave that string null.
        /// </summary>
        public ralmefenAgrupamento(Int32 id_nf_agrupamento, String Descricao)
        {
            this._ID_NF_AGRUPAMENTO = id_nf_agrupamento;
            this._DESCRICAO = Descricao;
            this._OBRIGA_ITENS = false;
            this._BLOCO_EFD_PIS_COFINS = "";
        }

        /// <summary>
        /// Takes all four values exactly as given, so a null BlocoEFDPisCofins stays null.
        /// </summary>
        public ralmefenAgrupamento(Int32 id_nf_agrupamento, String Descricao, Boolean ObrigaItens, String BlocoEFDPisCofins)
        {
            this._ID_NF_AGRUPAMENTO = id_nf_agrupamento;
            this._DESCRICAO = Descricao;
            this._OBRIGA_ITENS = ObrigaItens;
            this._BLOCO_EFD_PIS_COFINS = BlocoEFDPisCofins;
        }
    }
}
