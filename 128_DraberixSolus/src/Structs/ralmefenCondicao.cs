/*
 * Holds a condition record: a code, a description, a count named QtdeParcelas, twelve integer
 * slots Venc1 to Venc12, two percentages, an inactive flag and a form status. Each property only
 * reads or writes its private field, so nothing here validates or derives a value.
 */
using System;
using Draberix.Models;

namespace Draberix.Solus.Structs
{
    /// <summary>
    /// Being a struct, it is copied on assignment and when passed by value, so changing a property
    /// on a copy never reaches the original.
    /// </summary>
    public struct ralmefenCondicao
    {
        private Int32 _CodCond;
        private string _Descricao;
        private Int32 _QtdeParcelas;
        /// <summary>
        /// These are twelve separate slots, not an array, so code that walks them must name each
        /// property in turn. Nothing in this struct ties QtdeParcelas to how many slots are filled,
        /// so callers must keep the two consistent.
        /// </summary>
        private Int32 _Venc1;
        private Int32 _Venc2;
        private Int32 _Venc3;
        private Int32 _Venc4;
        private Int32 _Venc5;
        private Int32 _Venc6;
        private Int32 _Venc7;
        private Int32 _Venc8;
        private Int32 _Venc9;
        private Int32 _Venc10;
        private Int32 _Venc11;
        private Int32 _Venc12;
        /// <summary>
        /// PerAcresc and PerDesc are independent decimals, and no check relates one to the other.
        /// Both are 0 in a default value.
        /// </summary>
        private Decimal _PerAcresc;
        private Decimal _PerDesc;
        private Boolean _Inativo;
        /// <summary>
        /// Uses enmStatusForm, while ralmefenCondForma uses enmStatusItem, so status values cannot be
        /// copied directly between the two.
        /// </summary>
        private enmStatusForm _Status;

        public Int32 CodCond
        {
            get { return _CodCond; }
            set { _CodCond = value; }
        }

        /// <summary>
        /// Null in a default value, since the struct sets no initial text.
        /// </summary>
        public string Descricao
        {
            get { return _Descricao; }
            set { _Descricao = value; }
        }

        public Int32 QtdeParcelas
        {
            get { return _QtdeParcelas; }
            set { _QtdeParcelas = value; }
        }

        public Int32 Venc1
        {
            get { return _Venc1; }
            set { _Venc1 = value; }
        }

        public Int32 Venc2
        {
            get { return _Venc2; }
            set { _Venc2 = value; }
        }

        public Int32 Venc3
        {
            get { return _Venc3; }
            set { _Venc3 = value; }
        }

        public Int32 Venc4
        {
            get { return _Venc4; }
            set { _Venc4 = value; }
        }

        public Int32 Venc5
        {
            get { return _Venc5; }
            set { _Venc5 = value; }
        }

        public Int32 Venc6
        {
            get { return _Venc6; }
            set { _Venc6 = value; }
        }

        public Int32 Venc7
        {
            get { return _Venc7; }
            set { _Venc7 = value; }
        }

        public Int32 Venc8
        {
            get { return _Venc8; }
            set { _Venc8 = value; }
        }

        public Int32 Venc9
        {
            get { return _Venc9; }
            set { _Venc9 = value; }
        }

        public Int32 Venc10
        {
            get { return _Venc10; }
            set { _Venc10 = value; }
        }

        public Int32 Venc11
        {
            get { return _Venc11; }
            set { _Venc11 = value; }
        }

        public Int32 Venc12
        {
            get { return _Venc12; }
            set { _Venc12 = value; }
        }

        public Decimal PerAcresc
        {
            get { return _PerAcresc; }
            set { _PerAcresc = value; }
        }

        public Decimal PerDesc
        {
            get { return _PerDesc; }
            set { _PerDesc = value; }
        }

        public Boolean Inativo
        {
            get { return _Inativo; }
            set { _Inativo = value; }
        }
        
        public enmStatusForm Status
        {
            get { return _Status; }
            set { _Status = value; }
        }
    }
}
