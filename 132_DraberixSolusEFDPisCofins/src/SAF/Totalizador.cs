/*
 * Plain data holder pairing a block and record string with a count.
 */
namespace SAF
{
    public class Totalizador
    {

        public enmBloco bloco;
        public string registro;
        public int qtde;
    }
}
