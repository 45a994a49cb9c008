namespace Draberix.Automacao.SAT.Estrutura
{
    /// <summary>
    /// Service tax group. Its numeric fields are decimal or int, unlike the string PIS and COFINS
    /// groups. indIncFisc accepts only 1 or 2, so an unset 0 is not a valid value. Because cMunFG
    /// is an int, it cannot keep a leading zero.
    /// </summary>
    public class ISSQN
    {
        /// <summary>
        /// Valor da dedução na base de cálculo do ISSQN, no caso de dedução por dentro da base de cálculo.
        /// </summary>
        public decimal vDeducISSQN;
        /// <summary>
        /// Aliquota aplicável de ISSQN
        /// </summary>
        public decimal vAliq;
        /// <summary>
        /// Código do município de ocorrência do fato gerador do ISSQN. Preencher utilizando a Tabela de Código de Municípios da Tabela do IBGE (coluna CODIGO MUNICÍPIO COMPLETO). Ex. 2chars código do estado, 2chars código da Região de Governo do Estado e partir de 2016, 3 chars  código do município.  No CUPOM, com uso de PAF-ECF, a indisponibilidade do uso da funcionalidade de documentação vinculada a sistema eletrônico automatizado, somado a situações em que aplicativo comercial resida em hospedagem, o campo acima não deverá ser preenchido uma vez que o mesmo não será cobrado no extrato.
        /// </summary>
        public int cMunFG;
        /// <summary>
        /// Código da Lista do Serviço, conforme Anexo da LC 116/2003
        /// </summary>
        public string cListServ;
        /// <summary>
        /// Campo criado para utilização pelos municípios dentro de sua própria ADM Pública
        /// </summary>
        public string cServTribMun;
        /// <summary>
        /// Código Fiscal da Operação de Prestação de Serviço.
        /// </summary>
        public int cNatOp;
        /// <summary>
        /// Indicador de Incentivo Fiscal: 1=Sim, 2=Não.
        /// </summary>
        public int indIncFisc;
    }
}
