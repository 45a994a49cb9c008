using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Draberix.Class;
using Draberix.Cmt;
using Draberix.Sql_Assistant;
using Draberix.Srv.Imp;
using LayoutImpressao;

namespace Draberix.Solus.Cmt
{
    // Conexão dos terminais, atendimento dos pedidos digitados e impressão das filas.
    public partial class frmPrincipal : Form
    {
        private void Conectar()
        {
            // Everything is loaded before EnviaTela and the timers, so the first screen and the
            // first tick see a full configuration.
            iniciaParams();
            CarregaParametroTxCalcVlrLiquido();
            CarregaProgramas();
            CarregaTeclas();
            CarregaTerminais();
            lblPathImpRemota.Text = DirArquivos;
            for (int I = 0; I < Terminais.Count; I++)
                EnviaTela(I);
            // Being connected also changes closing: from now on the close button hides the window
            // instead of quitting.
            Conectado = true;
            // The menu is disabled so Conectar runs only once per session.
            mnConectar.Enabled = false;
            tmrVenda.Start();
            tmrImpressao.Start();
        }

        private void EnviaTela(int I)
        {
            string prompt;
            // The prompt follows the step: the seller and tab steps ask for those numbers, every
            // other step asks for a bar code; MsgInfo above it carries the last outcome.
            switch (CfgTerminais[I].Passo)
            {
                case enmPassoTerminal.PegaVendedor: prompt = TituloVendedor(I) + ":"; break;
                case enmPassoTerminal.PegaComanda: prompt = TituloComanda(I) + ":"; break;
                default: prompt = Terminais[I].Clt.Lbl.CodBarra + ":"; break;
            }
            Terminais[I].Clt.Enviar(CfgTerminais[I].MsgInfo, prompt);
        }

        /// <summary>Um pedido de microterminal: garçom, comanda, códigos de barras; ENTER vazio envia à produção, DEL cancela o último.</summary>
        private void TrataResposta(int I, string resp)
        {
            // cfg is the terminal's own state object, so every change below lasts between replies.
            var cfg = CfgTerminais[I];
            switch (cfg.Passo)
            {
                case enmPassoTerminal.PegaVendedor:
                    string nome = "";
                    // The reply is read as a seller code; only an existing seller moves on to the
                    // tab step, otherwise the step stays and the message reports it unknown.
                    if (VendedorExiste(ConvertValue.ToInt(resp), ref nome))
                    {
                        cfg.CodVendedor = ConvertValue.ToInt(resp);
                        cfg.NomeVendedor = nome;
                        cfg.MsgInfo = TituloVendedor(I) + ":" + nome;
                        setPasso(I, enmPassoTerminal.PegaComanda);
                    }
                    else
                        cfg.MsgInfo = TituloVendedor(I) + " " + Terminais[I].Clt.Lbl.NaoExiste;
                    break;
                case enmPassoTerminal.PegaComanda:
                    // Checks run in order: unknown, blocked, then being charged; the first failure
                    // keeps the terminal on this step with its message.
                    int cmd = ConvertValue.ToInt(resp);
                    if (!ComandaExiste(cmd))
                        cfg.MsgInfo = TituloComanda(I) + " " + Terminais[I].Clt.Lbl.NaoExiste;
                    else if (!ComandaHabilitada(cmd))
                        cfg.MsgInfo = TituloComanda(I) + " " + Terminais[I].Clt.Lbl.Bloqueada;
                    else if (ComandaEmCobranca(cmd))
                        cfg.MsgInfo = TituloComanda(I) + " " + Terminais[I].Clt.Lbl.Cobranca;
                    else
                    {
                        cfg.Comanda = cmd;
                        // A fresh list is loaded with the tab's existing items; e.g. 3 items
                        // already on the tab give IniPedido 3 and LastIdxSave 2, and
                        // idxProdConsulta is reset.
                        cfg.Items = new List<Prod>();
                        GetItensDB(I);
                        cfg.IniPedido = cfg.Items.Count;
                        cfg.LastIdxSave = cfg.Items.Count - 1;
                        cfg.idxProdConsulta = -1;
                        ExibeTotal(I);
                    }
                    break;
                default:
                    if (resp == "ENTER")
                    {
                        // Only items from IniPedido onward go out: with IniPedido 3 and 5 items,
                        // GetRange(3, 2) sends the last two; an empty order sends nothing but
                        // still returns to the start screen.
                        List<Prod> pedido = cfg.Items.GetRange(cfg.IniPedido, cfg.Items.Count - cfg.IniPedido);
                        if (pedido.Count > 0)
                            EnviaVendaImpressora("CMT" + cfg.CodMicroTerminal, cfg.Origem, TituloComanda(I), "", cfg.Comanda, cfg.CodVendedor, cfg.NomeVendedor, pedido, true, "", null, null, "", verificaDataMovimento());
                        TelaInicial(I);
                    }
                    else if (resp == "DEL")
                    {
                        // DEL may only remove items keyed in this order, never those already on
                        // the tab.
                        if (cfg.Items.Count > cfg.IniPedido)
                            DelUltimoItem(I);
                        ExibeTotal(I);
                    }
                    else
                    {
                        // Any other reply is taken as a bar code, looked up with the terminal's
                        // origin and the remote printing kind; an unknown or inactive product only
                        // sets the message.
                        Prod p = new Prod();
                        var find = new FindProd(Gbl.Dados.Db, Gbl.Dados.Dbu, cfg.Origem.IdCdOrigem, Gbl.Dados.Par.Geral.TipoImpRemota);
                        if (!find.BuscaProduto(ref p, resp) || !p.Ativo)
                            cfg.MsgInfo = Terminais[I].Clt.Lbl.Produto + " " + Terminais[I].Clt.Lbl.NaoExiste;
                        else
                        {
                            cfg.Items.Add(p);
                            // Totaliza is given one unit at the sale price before the step changes
                            // and the total is shown.
                            Totaliza(I, 1, p.VlrVenda);
                            setPasso(I, enmPassoTerminal.AguardandoImpressao);
                            ExibeTotal(I);
                        }
                    }
                    break;
            }
        }

        private void tmrVenda_Tick(object sender, EventArgs e)
        {
            for (int I = 0; I < Terminais.Count; I++)
            {
                // Disabled terminals are neither polled nor printed for.
                if (CfgTerminais[I].status == enmStatusTerminal.Desabilitado)
                    continue;
                // Errors are logged per terminal, so one failing terminal does not stop the others
                // in the same tick.
                try
                {
                    string resp = Terminais[I].Clt.Receber();
                    if (!string.IsNullOrEmpty(resp))
                    {
                        // Replies are trimmed before handling, so ENTER and DEL still match with
                        // spaces around them; the screen is resent only after a reply.
                        TrataResposta(I, resp.Trim());
                        EnviaTela(I);
                    }
                    // The local queue is drained on every tick, whether a reply came or not.
                    ImprimeTerminal(I);
                }
                catch (Exception ex)
                {
                    Gbl.Log.Save(ex);
                }
            }
        }

        private void tmrImpressao_Tick(object sender, EventArgs e)
        {
            // The timer is stopped during the work so a slow print run never overlaps the next
            // tick; it is restarted even after an error.
            tmrImpressao.Stop();
            try
            {
                CarregaPacoteExterno();
                ImprimeRemotos();
            }
            catch (Exception ex)
            {
                Gbl.Log.Save(ex);
            }
            tmrImpressao.Start();
        }

        private LayoutImpressao.LayoutImpressao LayoutPedido(PctImpressao pacote)
        {
            // Every order uses the first terminal's seller title and the CMT margin and beep
            // settings, whatever terminal or port it is for.
            return new LayoutImpressao.LayoutImpressao
            {
                TituloCabecalho = pacote.Titulo,
                TituloVendedor = TituloVendedor(0) + ": ",
                Pacote = pacote,
                NumAvanco = ParamCmt.MargemImpressao,
                ImprimeSinalSonoro = ParamCmt.ImpSinalSonoro,
                ParametrosGerais = Gbl.Dados.Par.Geral
            };
        }

        /// <summary>Pedidos cuja porta é o número de um microterminal saem na impressora do próprio terminal.</summary>
        private void ImprimeTerminal(int I)
        {
            // Each package is rendered to text, sent to the terminal and only then removed; if
            // rendering or sending throws, it stays at the head and is tried again on the next
            // tick.
            while (CfgTerminais[I].Impressao.Count > 0)
            {
                var gera = new GeraImpressao(Gbl.Dados.Db);
                gera.Impressao(LayoutPedido(CfgTerminais[I].Impressao[0]));
                Terminais[I].Clt.Imprimir(gera.TextoImpressao);
                CfgTerminais[I].Impressao.RemoveAt(0);
            }
        }

        /// <summary>As filas remotas: pedidos ao KDS ou à impressora da porta, fechamentos e cancelamentos.</summary>
        private void ImprimeRemotos()
        {
            while (PctImpRemoto.Count > 0)
            {
                var pacote = PctImpRemoto[0];
                // Each package leaves the queue before printing, so one that throws is not tried
                // again.
                PctImpRemoto.RemoveAt(0);
                // A port equal to the KDS marker, ignoring case, sends the order to the KDS; a
                // failed write is logged and the queue carries on.
                if (pacote.PortaImpressao.ToUpper() == businessKDS.str_KDS.ToUpper())
                {
                    string erro;
                    if (!businessKDS.gravarPedido(GeraObjKDS(pacote), out erro, false))
                        Gbl.Log.Save(erro);
                }
                else
                {
                    // The shared ImpRem printer object is pointed at each package's port before
                    // printing.
                    ImpRem.IT_NF.Porta = pacote.PortaImpressao;
                    new GeraImpressao(Gbl.Dados.Db, ImpRem.IT_NF).Impressao(LayoutPedido(pacote));
                }
            }
            while (PctFechaRemoto.Count > 0)
            {
                var pacote = PctFechaRemoto[0];
                PctFechaRemoto.RemoveAt(0);
                ImpRem.IT_NF.Porta = pacote.ImpRemota.Porta;
                var layout = new LayoutFechamento { TituloCabecalho = TituloComanda(0), Pacote = pacote, TipoImpressao = pacote.TipoImpressao, NumAvanco = ParamCmt.MargemImpressao, ParametrosGerais = Gbl.Dados.Par.Geral };
                List<string> linhas;
                // Closings print with a default couvert/consumption setting and the shared
                // calculaTxVlrLiquido value.
                new GeraImpressao(Gbl.Dados.Db, ImpRem.IT_NF, true).Fechamento(layout, new GeraImpressao.ParamCouvertConsumacao(), out linhas, calculaTxVlrLiquido);
            }
            while (PctCancelRemoto.Count > 0)
            {
                var pacote = PctCancelRemoto[0];
                PctCancelRemoto.RemoveAt(0);
                ImpRem.IT_NF.Porta = pacote.PortaImpressao;
                new GeraImpressao(Gbl.Dados.Db, ImpRem.IT_NF).Cancelamento(new LayoutCancelamento { TituloCabecalho = pacote.Titulo, Pacote = pacote, NumAvanco = ParamCmt.MargemImpressao, ParametrosGerais = Gbl.Dados.Par.Geral });
            }
        }

        /// <summary>Itens sem impressora ficam com a lista vazia; as montagens recebem a quantidade de peças.</summary>
        private void tratarItens(ref List<Prod> Items, int Comanda, PctOrigem Origem)
        {
            // Items without remote printers get an empty list, so ImpRemota is never null
            // afterwards.
            foreach (Prod item in Items)
                if (item.ImpRemota == null)
                    item.ImpRemota = new List<mdImpRemota>();
            // Runs after the lists are set, on the same list passed by reference.
            SetQuantidadeItensMontagens(ref Items);
        }

        private bool AtualizaStatusComanda(SqlAssistant sqlHelper, PctImpressao pacote)
        {
            sqlHelper.Clear();
            sqlHelper.Table = "CMTCOMANDAS";
            // Sets the tab back to Aberta; the row is the one whose code ValidaCodigoComanda gives
            // for the package.
            sqlHelper.AddField("STATUS", (int)Draberix.Solus.Comanda.StatusMesa.Aberta);
            return sqlHelper.Update("WHERE CODCOMANDA = " + ValidaCodigoComanda(pacote));
        }

        private string PastaNaoProcessados
        {
            // Subfolder of the input folder; it follows DirArquivos.
            get { return Path.Combine(DirArquivos, "NaoProcessados"); }
        }

        /// <summary>O arquivo que não pôde ser processado sai da pasta de entrada para NaoProcessados.</summary>
        private void EnviaNaoProcessados(string arquivo)
        {
            try
            {
                // Creates the folder when missing and replaces a file of the same name there; if
                // the move fails the error is only logged and the file stays where it was.
                Directory.CreateDirectory(PastaNaoProcessados);
                string destino = Path.Combine(PastaNaoProcessados, Path.GetFileName(arquivo));
                if (File.Exists(destino))
                    File.Delete(destino);
                File.Move(arquivo, destino);
            }
            catch (Exception ex)
            {
                Gbl.Log.Save(ex);
            }
        }

        private int GetIndexOfNaoProcessado(string fileName)
        {
            // Linear search by file name in the list of failed files; -1 when absent.
            for (int i = 0; i < lstNaoExecutados.Items.Count; i++)
                if (lstNaoExecutados.Items[i].Text == fileName)
                    return i;
            return -1;
        }

        private void btnReprocessarArquivos_Click(object sender, EventArgs e)
        {
            if (!Directory.Exists(PastaNaoProcessados))
                return;
            // Only .xml files go back to the input folder; removing the hash of their new path
            // from ArqProcessados lets them be read again as new.
            foreach (string arquivo in Directory.GetFiles(PastaNaoProcessados, "*.xml"))
            {
                File.Move(arquivo, Path.Combine(DirArquivos, Path.GetFileName(arquivo)));
                ArqProcessados.Remove(GeraCodigoHash(Path.Combine(DirArquivos, Path.GetFileName(arquivo))));
            }
        }

        private void mnConectar_Click(object sender, EventArgs e)
        {
            // Connects only when the terminal configuration passes validation.
            if (validaConfigTerminais())
                Conectar();
        }

        private void mnSair_Click(object sender, EventArgs e)
        {
            // Set before Close so the closing handler lets the window really close.
            podeSair = true;
            Close();
        }

        private void restaurarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Show();
            // Brings the hidden window back from the tray.
            ShowInTaskbar = true;
        }

        /// <summary>Conectado, fechar a janela só a esconde na bandeja; Sair encerra.</summary>
        private void frmPrincipal_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a user close while connected is turned into hiding; Sair, other close reasons,
            // or closing before connecting go on to stop the timers and disconnect every terminal.
            if (Conectado && !podeSair && e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
                ntiInfo.Visible = true;
                return;
            }
            tmrVenda.Stop();
            tmrImpressao.Stop();
            foreach (CMT_OBJ terminal in Terminais)
                terminal.Clt.Desconectar();
        }
    }

    // Mensagens dos pacotes de impressão remota que não puderam ser processados.
    public static class strErrosPacotes
    {
        /// <summary>
        /// The leading separator lets these be appended after another text.
        /// </summary>
        public const string PctImpPedSemIdOrigem = " - Pedido sem origem e item sem impressora remota.";
        public const string PctImpCancelSemIdOrigem = " - Cancelamento sem origem e item sem impressora remota.";
        public const string ErroPctImpPed = "Erro ao processar o pacote de pedido.";
        public const string ErroPctImpFech = "Erro ao processar o pacote de fechamento.";
        public const string ErroPctImpCancel = "Erro ao processar o pacote de cancelamento.";
        public const string ArquivoEmUso = "Arquivo em uso: ";
    }
}
