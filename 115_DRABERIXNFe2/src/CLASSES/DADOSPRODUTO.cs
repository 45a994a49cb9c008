/*
 * Holds one ITEM, one TRIBUTACAO and one VEICULO together behind plain get/set properties with no
 * checks. ITEM and TRIBUTACAO start as new instances, while VEICULO starts empty.
 */
using System;


namespace DRABERIX.NFe2.CLASSES
{
    [Serializable()]
    public class DADOSPRODUTO
    {
        public DADOSPRODUTO()
        {
        }
        ITEM _item = new ITEM();
        TRIBUTACAO _tributacao = new TRIBUTACAO();
        /// <summary>
        /// Not initialized, so Veiculo returns null until something assigns it; callers must handle
        /// that case.
        /// </summary>
        VEICULO _veiculo;

        public ITEM Item
        {
            get
            {
                return _item;
            }
            set
            {
                _item = value;
            }
        }
        public TRIBUTACAO Tributacao
        {
            get
            {
                return _tributacao;
            }
            set
            {
                _tributacao = value;
            }
        }
        public VEICULO Veiculo
        {
            get
            {
                return _veiculo;
            }
            // Any value is accepted, including null, and replaces the stored reference.
            set
            {
                _veiculo = value;
            }
        }
    }
}
