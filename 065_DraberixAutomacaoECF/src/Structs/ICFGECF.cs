using System;

namespace Draberix.Automacao.ECF.Structs
{
    /// <summary>
    /// Settings contract for an ECF driver, with Salvar and Carregar each returning a RetornoIF.
    /// GuilhotinaHabilitada and TamanhoMaxLinha are get-only, so implementations supply their
    /// values rather than callers setting them.
    /// </summary>
    public interface ICFGECF
    {
        LMF_IF TipoLmf { get; set; }

        String PortaSerial { get; set; }

        Boolean ReducaoZAutomatica { get; set; }

        String SangriaMensagem { get; set; }

        String SuprimentoMensagem { get; set; }

        Int32 Velocidade { get; set; }

        String LocalArquivos { get; set; }

        Int16 NumDecQtde { get; set; }

        Int16 NumDecVlr { get; set; }

        Boolean GuilhotinaHabilitada { get; }

        IAT_IF Iat { get; set; }

        String ModoGaveta { get; set; }

        Int32 TamanhoMaxLinha { get; }

        RetornoIF Salvar();

        RetornoIF Carregar();
    }
}
