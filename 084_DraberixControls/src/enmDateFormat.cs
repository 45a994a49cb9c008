namespace Draberix.Controls
{
    /// <summary>
/// Formato a data que será apresentado no controle
/// </summary>
public enum enmDateFormat
{
    /// <summary>
    /// dd/mm/yyyy comportamento padrão
    /// </summary>
    ddMMyyyy,
    /// <summary>
    /// dd/mm/yyyy HH:mm:ss
    /// </summary>
    ddMMyyyyHHmmss,
    /// <summary>
    /// dd/mm/yyyy e caso não seja digitado separadores a entrada por mascara será de HH:mm
    /// </summary>
    ddMMyyyyHHmm,
    /// <summary>
    /// dd/mm/yy HH:mm:ss
    /// </summary>
    ddMMyyHHmmss,
    /// <summary>
    /// dd/mm/yy e caso não seja digitado separadores a entrada por mascara será de HH:mm
    /// </summary>
    ddMMyyHHmm,
    /// <summary>
    /// dd/mm/yy
    /// </summary>
    ddMMyy,
    /// <summary>
    /// mm/yyyy
    /// </summary>
    MMyyyy,
    /// <summary>
    /// mm/yy
    /// </summary>
    MMyy
}
}
