namespace Draberix.Printer.Application.Services
{
    /// <summary>
    /// Emitir LOG
    /// </summary>
    public interface ILogService
    {
        /// <summary>
        /// Emitir LOG de Exceção
        /// </summary>
        /// <param name="exception">Exceção</param>
        /// <param name="posCode">Código do POS</param>
        /// <param name="methodName">Nome do método que registrou a excessão</param>
        void LogException(System.Exception exception, string posCode, string methodName);
    }
}
