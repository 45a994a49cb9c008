namespace Draberix.Automacao.TEF.Enumerados
{
    /// <summary>
    /// PIN pad port as kept in cad_pdv (porta_pinpad); AUTO lets the SiTef client look for it.
    /// </summary>
    public enum PortaPinPad
    {
        AUTO = 0,
        COM1 = 1, COM2 = 2, COM3 = 3, COM4 = 4, COM5 = 5, COM6 = 6, COM7 = 7, COM8 = 8, COM9 = 9, COM10 = 10,
        USB = 99
    }
}
