/*
 * Extends _FechamentoCaixa with an integer ID and a _VendaPDV reference.
 */
using System;
using ClsSerializar;

namespace Integrador.TiposServico.DBSolusAntigo
{
    public class FechamentoCaixa : _FechamentoCaixa
    {
        public Int32 ID { get; set; }
        public _VendaPDV VDA { get; set; }


    }
}
