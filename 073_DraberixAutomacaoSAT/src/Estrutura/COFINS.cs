namespace Draberix.Automacao.SAT.Estrutura
{
    /// <summary>
    /// Each field is a separate COFINS variant. The caller picks which one to fill, and the others
    /// stay null.
    /// </summary>
    public class COFINS
    {
        public COFINSAliq COFINSAliq;
        public COFINSQtde COFINSQtde;
        public COFINSNT COFINSNT; //Este é o padrão
        public COFINSSN COFINSSN; // optnal('COFINSSN', 'COFINSNT', 'COFINSQtde', 'COFINSAliq', 'COFINSOutr');
        public COFINSOutr COFINSOutr;
    }
}
