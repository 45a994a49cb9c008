/*
 * Declares the native entry points of CliSiTef32I.dll as static extern methods, giving the rest of
 * the assembly one place to call the library from. Text arguments are Byte[] buffers filled by the
 * caller, such as the NUL-terminated ASCII arrays that ToArrayByte produces. Results come back as
 * int return codes, as out parameters, or as bytes the library writes into the passed arrays,
 * which ByteToString can turn back into text.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Draberix.Automacao.TEF.SoftwareExpress.Drivers
{
    /// <summary>
    /// Holds only static extern declarations, all sharing the same DLL path, so relocating the
    /// library means changing every attribute below.
    /// </summary>
    internal sealed class CliSiTef32I
    {
        /// <summary>
        /// The path starts with a backslash and has no drive letter, so Windows resolves it from
        /// the root of the current drive rather than from the application folder.
        /// </summary>
        [DllImport("\\Drivers\\Tef\\Sitef\\CliSiTef32I.dll", EntryPoint = "ConfiguraIntSiTefInterativo")]
        public static extern int ConfiguraIntSiTefInterativo(Byte[] enderecoIp, Byte[] codigoLoja, Byte[] numeroTerminal, short reservado);

        [DllImport("\\Drivers\\Tef\\Sitef\\CliSiTef32I.dll", EntryPoint = "ConfiguraIntSiTefInterativoEx")]
        public static extern int ConfiguraIntSiTefInterativoEx(Byte[] enderecoIP, Byte[] codigoLoja, Byte[] numeroTerminal, short reservado, Byte[] parametrosAdicionais);

        [DllImport("\\Drivers\\Tef\\Sitef\\CliSiTef32I.dll", EntryPoint = "IniciaFuncaoSiTefInterativo")]
        public static extern int IniciaFuncaoSiTefInterativo(int formaPgto, Byte[] valor, Byte[] cupomFiscal, Byte[] dataFiscal, Byte[] horaFiscal, Byte[] operador, Byte[] paramAdic);

        /// <summary>
        /// The four out values are written by the native side. The byte array is pinned during the
        /// call, so anything the library writes into buffer is visible afterward. The native code
        /// gets only a pointer, so tamMaxBuffer must not exceed buffer.Length.
        /// </summary>
        [DllImport("\\Drivers\\Tef\\Sitef\\CliSiTef32I.dll", EntryPoint = "ContinuaFuncaoSiTefInterativo")]
        public static extern int ContinuaFuncaoSiTefInterativo(out int comando, out int tipoCampo, out short tamanhoMinimo, out short tamanhoMaximo, Byte[] buffer, int tamMaxBuffer, int continua);

        /// <summary>
        /// Declared void, so the caller gets no return code from this call to check.
        /// </summary>
        [DllImport("\\Drivers\\Tef\\Sitef\\CliSiTef32I.dll", EntryPoint = "FinalizaTransacaoSiTefInterativo")]
        public static extern void FinalizaTransacaoSiTefInterativo(short confirma, Byte[] numeroCuponFiscal, Byte[] dataFiscal, Byte[] horaFiscal);

        [DllImport("\\Drivers\\Tef\\Sitef\\CliSiTef32I.dll", EntryPoint = "VerificaPresencaPinPad")]
        public static extern int VerificaPresencaPinPad();

        [DllImport("\\Drivers\\Tef\\Sitef\\CliSiTef32I.dll", EntryPoint = "EscreveMensagemPermanentePinPad")]
        public static extern int EscreveMensagemPermanentePinPad(Byte[] mensagem);

        [DllImport("\\Drivers\\Tef\\Sitef\\CliSiTef32I.dll", EntryPoint = "LeTrilha3")]
        public static extern int LeTrilha3(Byte[] mensagem);

        [DllImport("\\Drivers\\Tef\\Sitef\\CliSiTef32I.dll", EntryPoint = "LeCartaoSeguro")]
        public static extern int LeCartaoSeguro(Byte[] mensagem);

        [DllImport("\\Drivers\\Tef\\Sitef\\CliSiTef32I.dll", EntryPoint = "LeSenhaInterativo")]
        public static extern int LeSenhaInterativo(Byte[] parametros);

        [DllImport("\\Drivers\\Tef\\Sitef\\CliSiTef32I.dll", EntryPoint = "LeSenhaDireto")]
        public static extern int LeSenhaDireto(Byte[] parametros, Byte[] senha);

        [DllImport("\\Drivers\\Tef\\Sitef\\CliSiTef32I.dll", EntryPoint = "LeSimNaoPinPad")]
        public static extern int LeSimNaoPinPad(Byte[] mensagem);

        [DllImport("\\Drivers\\Tef\\Sitef\\CliSiTef32I.dll", EntryPoint = "CorrespondenteBancarioSiTefInterativo")]
        public static extern int CorrespondenteBancarioSiTefInterativo(Byte[] cupomFiscal, Byte[] dataFiscal, Byte[] horaFiscal, Byte[] operador, Byte[] paramAdic);

        /// <summary>
        /// tipo is set only by the native side through the out reference.
        /// </summary>
        [DllImport("\\Drivers\\Tef\\Sitef\\CliSiTef32I.dll", EntryPoint = "ValidaCampoCodigoEmBarras")]
        public static extern int ValidaCampoCodigoEmBarras(Byte[] dados, out short tipo);

        [DllImport("\\Drivers\\Tef\\Sitef\\CliSiTef32I.dll", EntryPoint = "ObtemQuantidadeTransacoesPendentes")]
        public static extern int ObtemQuantidadeTransacoesPendentes(Byte[] dataFiscal, Byte[] cupomFiscal);

        [DllImport("\\Drivers\\Tef\\Sitef\\CliSiTef32I.dll", EntryPoint = "ObtemVersao")]
        public static extern int ObtemVersao(Byte[] versaoCliSiTef, Byte[] versaoCliSiTefI);

        [DllImport("\\Drivers\\Tef\\Sitef\\CliSiTef32I.dll", EntryPoint = "DescarregaMensagens")]
        public static extern int DescarregaMensagens();

        [DllImport("\\Drivers\\Tef\\Sitef\\CliSiTef32I.dll", EntryPoint = "ObtemInformacoesPinPad")]
        public static extern int ObtemInformacoesPinPad(Byte[] infoPinPad);

        [DllImport("\\Drivers\\Tef\\Sitef\\CliSiTef32I.dll", EntryPoint = "ObtemDadoPinPadDiretoEx")]
        public static extern int ObtemDadoPinPadDiretoEx(Byte[] chaveAcesso, Byte[] identificador, Byte[] entrada, Byte[] saida);
    }
}
