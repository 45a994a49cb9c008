/*
 * Defines the abstract contract that each terminal driver implements: connecting and disconnecting
 * a numbered terminal, receiving its input, sending it a title and prompt, printing lines, setting
 * its current step, and requesting and capturing a weight. Each terminal's working state lives in
 * a CfgTerminal, and derived drivers look one up by number with GetCfgTerminal. The enums give the
 * dialogue steps and connection states, and _Lbl holds default display texts.
 */
using System;
using System.Collections.Generic;

using System.Net.Sockets;
using System.Windows.Forms;

namespace Draberix.Cmt
{
    public abstract class CMT_ABS
    {
        protected bool Abortar = false;
        public int NrTerminal = 0;

        #region Lbl *************************************************************************************
        /// <summary>
        /// Default texts a driver can show on the terminal. Lbl is created per driver instance, so
        /// changing one driver's labels does not affect another's.
        /// </summary>
        public class _Lbl { 
            public string MsgInicial        = "Conectado.";
            public string Vendedor          = "Vendedor";
            public string Garcom            = "Garcon";
            public string Comanda           = "Comanda";
            public string Mesa              = "Mesa";
            public string Produto           = "Produto";
            public string ProdutoAbreviado  = "Prod.";
            public string CodBarra          = "Cod. Barra";
            public string Qtde              = "Qtde";
            public string Preco             = "Preco";
            public string NaoExiste         = "nao existe.";
            public string GeraAux           = "Gera aux ";
            public string Bloqueada         = "bloqueada.";
            public string Cobranca          = "em cobrnç.";
            public string ValorInvalido     = "Valor invalido.";
            public string SemPreco          = "Prod. s/ preco.";
            public string QtdeInvalida      = "Qtde invalida.";
            public string ProdNaoPermFracionamento = "Prod. nao permite fracionamento.";
            public string Total = "";
            public string Inativo = "Inativo";
        }
        #endregion
        public _Lbl Lbl = new _Lbl();

        /// <summary>
        /// The status is passed by ref so the implementation can report the terminal's state back.
        /// Callers that omit idx and iniciarTransmissao get -1 and true.
        /// </summary>
        public abstract bool Conectar( int aNrTerminal, string aParametros, ref enmStatusTerminal StatusTerminal, int idx=-1, bool iniciarTransmissao=true);
        public abstract bool Desconectar();
        public abstract String Receber();
        public abstract void Enviar(String aTitulo, String aPrompt);
        public abstract void Imprimir(List<String> Items);
        public abstract void setPasso(int idxTerminal, enmPassoTerminal Passo);
        public abstract void SolicitarPeso(int aNrTerminal);
        public abstract string CapturarPeso(int aNrTerminal);

        #region Métodos *************************************************************************
        /// <summary>
        /// Does a linear scan and returns the first entry whose NrTerminal matches, or null when
        /// none matches or the list is empty. With duplicate numbers the earliest wins: for
        /// terminals 3, 5, 5, asking for 5 returns index 1. A null list throws
        /// NullReferenceException.
        /// </summary>
        protected CfgTerminal GetCfgTerminal(List<CfgTerminal> Terminais, int NrTerminal)
        {
            for (int i = 0; i < Terminais.Count; i++)
            {
                if (NrTerminal == Terminais[i].NrTerminal)
                {
                    return Terminais[i];
                }
            }
            return null;
        }
        #endregion
    }

    #region Configs Gerais *******************************************************
    public enum enmPassoTerminal
    {
        INICIO = -1,
        /// <summary>
        /// PEDE_VENDEDOR takes 0 implicitly, one after INICIO's -1, so it sits right before
        /// PEDE_MESA_COMANDA_VENDA = 1.
        /// </summary>
        PEDE_VENDEDOR,
        PEDE_MESA_COMANDA_VENDA = 1,
        PEDE_PRODUTO = 2,
        PEDE_PRECO = 3,
        PEDE_QTDE = 4,
        PEDE_PESO = 5,
        PEDE_MESA_COMANDA_CONSULTA = 6,
        CONSULTA_MESA_COMANDA = 7,
        PEDE_SENHA_CANCELAMENTO = 8,
        CONFIRMA_CANCELAMENTO = 9,
        PESQUISA_PRODUTO = 10,
        // Steps named by the other terminal drivers (006-009, 188).
        PegaVendedor, PegaComanda, DigitandoComanda, EntraValorVenda, ConfirmaPreco, Consulta,
        /// <summary>
        /// These names continue counting from 10, so PegaVendedor is 11 and ENVIO is 21.
        /// </summary>
        AguardandoImpressao, SenhaSupervisor, PesoRemoto, ENTRADA_ACT, ENVIO
    }

    public enum enmStatusTerminal
    {
        Habilitado=0,
        Desabilitado,
        Conectado,
        Desconectado,
        Erro_de_configuração,
        // Names the other terminal drivers (006-009, 188) use.
        CONECTADO = Conectado, NaoConectado = Desconectado, ERRO_CONFIGURACAO = Erro_de_configuração,
        /// <summary>
        /// Aliases share a value with the name they equal, so CONECTADO and Conectado are both 2
        /// and ToString may print either. Counting resumes after 4: Conectar is 5, Erro and comErro
        /// are 7, MensagemCheckInvalida is 10.
        /// </summary>
        Conectar, Aguardando, Erro, comErro = Erro, ErroIpPorta, ERRO_CONEXAO, MensagemCheckInvalida
    }

    /// <summary>
    /// Per-terminal state that a driver keeps between calls, keyed by NrTerminal. A new instance
    /// starts at step INICIO with empty buffers and no weight captured.
    /// </summary>
    public class CfgTerminal
    {
        public int NrTerminal = 0;

        public object controladorEthernet;

        public String Resposta = "";
        public String Buffer = "";
        public int TmhBuffer = 0;
        public CfgEnvio Pergunta = new CfgEnvio();

        public List<String> Impressao = new List<String>();

        // Controle capturaPeso
        public Boolean capturouPeso = false;
        public int countCapturaPeso = 0;

        // Passo atual
        public enmPassoTerminal Passo = enmPassoTerminal.INICIO;

    }

    public class CfgEnvio
    {
        public String Titulo = "";
        public String Prompt = "";
    }

    /// <summary>
    /// Pairs a TcpListener with the port it was set up on.
    /// </summary>
    public class TCPListenerDRABERIX
    { 
        public TcpListener listener;
        public int porta;
    }
    #endregion
}
