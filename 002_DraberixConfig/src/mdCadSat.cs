/*
 * Field-only record for one CAD_SAT row, with the columns that VerificaSatCloud copies except its
 * two timestamps.
 */
using Draberix.Models;
using Draberix.Framework.Data;

namespace Draberix.Config
{
    public class mdCadSat
    {
        public int id_empresa;
        public int id_sat;
        public string marca;
        public string modelo;
        public string modo_sat;
        public string cod_ativacao;
        public string num_serie;
        public string it_sat;
        public bool inativo;
        public string assinatura_ac;
    }
}
