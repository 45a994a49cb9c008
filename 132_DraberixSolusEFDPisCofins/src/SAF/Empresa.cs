/*
 * Plain data holder for a company: name, CNPJ, date range, type, file path and string lines.
 */
using System;
using System.Collections.Generic;

namespace SAF
{
    public class Empresa
    {

        public string razaoSocial;
        public string CNPJ;
        public DateTime dtInicio;
        public DateTime dtFim;
        public enmTipoEmpresa tipoEmpresa;

        public string caminhoArquivo;

        public List<string> escrituracao;
    }
}
