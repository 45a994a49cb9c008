/*
 * Holds a block's list of record strings, tagged with CNPJ, company type and block.
 */
using System.Collections.Generic;

namespace SAF
{
    public class Bloco
    {

        public string CNPJ;
        public enmTipoEmpresa tipoEmpresa;
        public enmBloco bloco;
        public List<string> registros;
    }
}
