/*
 * A value-type record linking a CodForma to a CodCond, with further numeric, flag and text values
 * and an enmStatusItem status. Its properties only wrap private fields. Start produces a blank
 * record marked as included.
 */
using System;
using Draberix.Solus.Enums;

namespace Draberix.Solus.Structs
{
    public struct ralmefenCondForma
    {
        private Int32 _IdCondForma;
        private Int32 _CodForma;
        private Int32 _CodCond;
        private Int32 _VarDiasDtVenc;
        private Boolean _Inativo;
        private Decimal _DescComissao;
        private Decimal _PerAcresc;
        private String _DescricaoCondicao;
        private enmStatusItem _Status;

        public Int32 IdCondForma
        {
            get { return _IdCondForma; }
            set { _IdCondForma = value; }
        }

        public Int32 CodForma
        {
            get { return _CodForma; }
            set { _CodForma = value; }
        }

        public Int32 CodCond
        {
            get { return _CodCond; }
            set { _CodCond = value; }
        }

        public Int32 Var_Dias_DtVenc
        {
            get { return _VarDiasDtVenc; }
            set { _VarDiasDtVenc = value; }
        }

        public Boolean Inativo
        {
            get { return _Inativo; }
            set { _Inativo = value; }
        }

        public Decimal Desc_Comissao
        {
            get { return _DescComissao; }
            set { _DescComissao = value; }
        }

        public Decimal PerAcresc
        {
            get { return _PerAcresc; }
            set { _PerAcresc = value; }
        }

        public String DescricaoCondicao
        {
            get { return _DescricaoCondicao; }
            set { _DescricaoCondicao = value; }
        }

        public enmStatusItem Status
        {
            get { return _Status; }
            set { _Status = value; }
        }

        /// <summary>
        /// Start reads nothing from the instance and does not change it; it returns a new value, so
        /// callers must keep the result, as in c = c.Start(). Every number comes back 0, Inativo
        /// false and Status enmStatusItem.Included. DescricaoCondicao is not set, so it stays null.
        /// </summary>
        public ralmefenCondForma Start()
        {
            return new ralmefenCondForma()
            {
                IdCondForma = 0,
                CodForma = 0,
                CodCond = 0,
                Var_Dias_DtVenc = 0,
                Inativo = false,
                Desc_Comissao = 0,
                PerAcresc = 0,
                Status = enmStatusItem.Included
            };
        }
    }
}
