/*
 * Simulates a data-collection terminal in a shared on-screen form rather than on hardware. Each
 * instance keeps its state in an entry of a static list, keyed by terminal number. Conectar adds
 * the entry and, for a nonzero number, opens the single shared form. Enviar, Receber and Imprimir
 * read or write that entry. Desconectar removes the entry and disposes the form once the list is
 * empty, while the weighing calls do nothing.
 */
using Draberix.Class;
using System;
using System.Collections.Generic;
using System.Windows.Forms;


namespace Draberix.Cmt
{
    public class SM_CMT : CMT_ABS 
    {

        #region Construtor

        public SM_CMT(ref enmStatusTerminal status) 
        {
            this.status = status;
        }

        #endregion

        #region Variáveis

        /// <summary>
        /// Static, so every instance shares these entries and the form; they last for the process,
        /// not for one connection.
        /// </summary>
        public static List<CfgTerminal> Terminais = new List<CfgTerminal>();
        public static frmColetor Emulador = null;
        public static Boolean ExibirEmulador = false;
        enmStatusTerminal status;

        #endregion

        #region Métodos sobrescritos

        public override bool Conectar(int aNrTerminal, string aParametros, ref enmStatusTerminal status, int idx = -1, Boolean iniciarTransmissao = true)
        {
            try {
                // Terminal number 0 registers a terminal without showing the form.
                ExibirEmulador = aNrTerminal == 0 ? false : true;
                if ((Emulador == null)) 
                {
                    if (ExibirEmulador)
                    {
                        status = enmStatusTerminal.Conectado;
                        Emulador = new frmColetor();
                        Emulador.Show();
                    }
                    else
                        status = enmStatusTerminal.Desconectado;
                }
                else
                    status = enmStatusTerminal.Desconectado;

                NrTerminal = aNrTerminal;
                CfgTerminal CfgTerminal = new CfgTerminal();
                CfgTerminal.NrTerminal = aNrTerminal;
                // A new entry is added on every call, even for a number already listed;
                // Desconectar's lookup then removes the earliest matching entry.
                Terminais.Add(CfgTerminal);

                status = enmStatusTerminal.Conectado;
                return true;
            } catch {
                status = enmStatusTerminal.Desconectado;
                return false;
            }
        }

        public override bool Desconectar() 
        {
            try {
                // Removes only this instance's entry; the shared form is closed when none remain.
                Terminais.Remove(Terminais.Find(t => t.NrTerminal == NrTerminal));
                if (Terminais.Count == 0)
                {
                    if (Emulador != null)
                        Emulador.Dispose();
                    Emulador = null;
                }
                return true;
            } catch {
                return false;
            }
        }

        public override void Enviar(string aTitulo, string aPrompt)
        {
            var cfgTerminal = GetCfgTerminal(Terminais, NrTerminal);
            cfgTerminal.Pergunta.Titulo = aTitulo;
            cfgTerminal.Pergunta.Prompt = aPrompt;
        }

        public override string Receber()
        {
            var cfgTerminal = GetCfgTerminal(Terminais, NrTerminal);
            var ret = cfgTerminal.Resposta;
            // Clearing the reply means each answer is returned once; a second call before a new
            // answer yields an empty string.
            cfgTerminal.Resposta = "";
            return ret;
        }

        public override void Imprimir(List<string> Items)
        {
            var cfgTerminal = GetCfgTerminal(Terminais, NrTerminal);
            cfgTerminal.Impressao.AddRange(Items);
        }

        public override void setPasso(int idxTerminal, enmPassoTerminal Passo)
        {
            try
            {
                // The index is a position in the shared list, not a terminal number; an
                // out-of-range index is ignored.
                Terminais[idxTerminal].Passo = Passo;
            }
            catch { }
        }

        public override void SolicitarPeso(int aNrTerminal)
        {
        }

        public override string CapturarPeso(int aNrTerminal)
        {
            // No weight is read here, so callers always get null.
            return null;
        }

        #endregion
    }
}
