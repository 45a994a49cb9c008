/*
 * Shows one list row with a status icon, a description and a sub-message, and can run a supplied
 * Action on a background thread. The constructor builds the worker thread; executar starts it, and
 * the worker sends each UI change back through Invoke: SetItemAsExecuting, then SetItemAsExecuted
 * on success or ShowExceptionSubMesssage on failure. A second thread updates the elapsed-time
 * label each second while the Action runs, and ActualExecution records the phase.
 */
using System;
using System.Windows.Forms;
using Draberix.Params;
using Draberix.Class;
using System.Drawing;
using Draberix.Dialog;
using System.Threading;

namespace Draberix.Forms {
  public partial class ucItemList : UserControl {

    #region Propriedades
    private Thread internalProcess = null;
    private Action procedureToExecute = null;
    public string ExceptionMessage = "";
    public ItemExecution ActualExecution = ItemExecution.NotExecuted;
    /// <summary>
    /// Setting this resizes both the top row and the whole control to the same value, so the
    /// sub-message row falls outside the visible area.
    /// </summary>
    public int ItemDescriptionHeigth {
      set {
        this.pnlItemDescription.Height = value;
        this.Height = value;
      }
      get {
        return pnlItemDescription.Height;
      }
    }

    public string DescricaoItem {
      get {
        return this.lblItemDescription.Text;
      }
      set {
        lblItemDescription.Text = value;
      }
    }

    public int ImageIndex {
      set {
        AddImageToItem(value);
      }
    }
    #endregion

    #region Construtores
    public ucItemList(int imageIndex, string message, DockStyle dock, string subMessage = "",
        Action methodToExecute = null, bool exibirBotao = true) {
      this.Dock = dock;
      InitializeComponent(imageIndex, message, subMessage, methodToExecute, exibirBotao);
    }

    private void InitializeComponent(int imageIndex, string message, string subMessage = "",
        Action methodToExecute = null, bool exibirBotao = true) {
      this.TabStop = false;
      InitializeComponent();
      this.Height = 30;
      this.lblSubItemDescription.Text = "";
      this.lblTimeOfWork.Text = "";

      try {
        if (imageIndex >= 0) {
          AddImageToItem(imageIndex);
        }

        this.lblItemDescription.Text = message;
        this.lblSubItemDescription.Text = subMessage;
        if (methodToExecute != null) {
          ActualExecution = ItemExecution.NotExecuted;
          procedureToExecute = methodToExecute;
          btnExecutar.Visible = exibirBotao;
        } else {
          ActualExecution = ItemExecution.IsExecuted;
        }

        internalProcess = new Thread(delegate () {
          try {
            Thread tempoDeExecucao = new Thread(delegate () {
              TimeSpan spentTime = new TimeSpan(0, 0, 0);
              try {
                while (true) {
                  this.Invoke((MethodInvoker)(()=>{
                    this.lblTimeOfWork.Text = spentTime.Minutes.ToString("00") + ":" + spentTime.Seconds.ToString("00");
                  }));
                  Thread.Sleep(1000);
                  spentTime = spentTime.Add(new TimeSpan(00, 00, 01));
                }
              } catch (ObjectDisposedException) {
              } catch (InvalidOperationException) {
              }
            });
            tempoDeExecucao.IsBackground = true;
            try {
              tempoDeExecucao.Start();
              this.Invoke((MethodInvoker)SetItemAsExecuting);
              procedureToExecute();
              this.Invoke((MethodInvoker)SetItemAsExecuted);
              tempoDeExecucao.Abort();
            } catch (Exception ex) {
              tempoDeExecucao.Abort();
              this.ExceptionMessage = ex.Message;
              this.Invoke((MethodInvoker)ShowExceptionSubMesssage);
            }
          } catch { 
            //Não realizar operação aqui.
          }
        });
      } catch (Exception ex) {
        throw ex;
      }
      
    }

    public ucItemList(int imageIndex, string message, string subMessage = "",
        Action methodToExecute = null, bool exibirBotao = true) {
      InitializeComponent(imageIndex, message, subMessage, methodToExecute, exibirBotao);
    }

    #endregion

    #region Métodos
    private void AddImageToItem(int indice) {
      try {
        // The previous picture is removed first so the panel holds one icon at a time.
        this.pnlItemStatus.Controls.Clear();
        PictureBox pic = new PictureBox();

        // Any index other than 1 to 6, including 0, shows the accept image; the constructor skips
        // negative indexes, so the row then has no icon.
        switch (indice) {
          case 1:
            pic.Image = Properties.Resources.error;
            break;
          case 2:
            pic.Image = Properties.Resources.warning;
            break;
          case 3:
            pic.Image = Properties.Resources.exclamation;
            break;
          case 4:
            pic.Image = Properties.Resources.loading1;
            break;
          case 5:
            pic.Image = Properties.Resources.blocked;
            break;
          case 6:
            pic.Image = Properties.Resources.blank;
            break;
          default:
            pic.Image = Properties.Resources.accept;
            break;
        }

        pic.SizeMode = PictureBoxSizeMode.CenterImage;
        pic.Dock = DockStyle.Fill;

        this.pnlItemStatus.Controls.Add(pic);

      } catch (Exception ex) {
        throw ex;
      }
    }

    private void SetItemAsExecuting() {
      try {

        this.ActualExecution = ItemExecution.IsExecuting;
        lblTimeOfWork.Visible = true;
        AddImageToItem(4);
        ShowSubMessage();
      } catch (Exception ex) {
        throw ex;
      }
    }

    private void SetItemAsExecuted() {
      try {
        this.ActualExecution = ItemExecution.IsExecuted;
        this.btnExecutar.Visible = false;
        AddImageToItem(0);
        AddSubMessage("Processo concluído.");
        // Leaves the control at 47 after AddSubMessage set it to 57.
        this.Height = 47;
      } catch (Exception ex) {
        throw ex;
      }
    }

    private void ShowSubMessage() {
      //altura deve ser = altura item + altura submensagem
      this.Height = 57;
    }

    private void AddSubMessage(string mensagem) {
      this.lblSubItemDescription.Text = mensagem;
      ShowSubMessage();
    }

    private void ShowExceptionSubMesssage() {
      this.ActualExecution = ItemExecution.IsExecuted;
      this.btnExecutar.Visible = false;
      AddSubMessage("Ocorreu uma falha ao executar esta operação. Consulte o log do evento gerado.");
      AddImageToItem(1);
    }

    #endregion

    public void executar() {
      try {
        // Disabled first so the button cannot try to start the thread again.
        this.btnExecutar.Enabled = false;
        this.internalProcess.Start();
      } catch (Exception ex) {
        throw ex;
      }
    }

    private void btnExecutar_Click(object sender, EventArgs e) {
      executar();
    }

  }
}
