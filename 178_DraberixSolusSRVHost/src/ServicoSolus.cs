namespace Draberix.Solus.SRV.Host
{
    public class ServicoSolus
    {
        /// <summary>
        /// Cria o uc de servico para controle.
        /// </summary>
        /// <returns></returns>
        public static UcServicoDraberix CriaUcServicoDraberix()
        {
            // Every call creates a new control; no instance is shared between callers.
            var ucServico = new UcServicoDraberix();

            return ucServico;
        }
    }
}
