using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


using PDV.UI.Helpers.Enumerates;


namespace PDV.UI.Forms {
  /// <summary>
  /// Interaction logic for FrmPedeString.xaml
  /// </summary>
  public partial class FrmPedeString : Window {

    #region Properties
    /// <summary>
    /// Retorna o valor em TXT que foi definido pelo operador.
    /// Para pegar o valor digitar na mascara (Format) copiado do WinForms
    /// </summary>
    public string Valor;

    /// <summary>
    /// Usado apenas para que não ocorra do leitor de código de barras pressionar ENTER antes de digitar o código
    /// </summary>
    public bool codLeitor = false;

    /// <summary>
    /// Para efetuar a leitura do teclado
    /// </summary>
    private KeyEventArgs teclaPress = null;

    public Window TelaOwnerFocus;

    public bool PermiteEsc { get; set; }

    public bool BloqueiaTraco = false;

    public bool listaComanda = false;

    /// <summary>
    /// Pode ser declarado externo a classe, ele será acionado ao confirmar com ENTER.
    /// caso ele retorne falso o texto inserido no campo será apagado
    /// </summary>
    public Func<string,bool> funcao { get; set; }

    /// <summary>
    /// Pode ser reescrito de externo, porem deve ser registrado em seguida a indicação, lou seja ele não bloqueira o textInput original
    /// caso algum neste novo.
    /// </summary>
    public event TextCompositionEventHandler BloquearTexto;

    public string telefone = "";

    private bool _transparente;
    /// <summary>
    /// Exibe a tela em modo Transparente. Deixa a janela sem seus bordes e o background com Opacidade (0)
    /// </summary>
    public bool TelaTransparente {
      get { return _transparente; }
      set { _transparente = value; }
    }

    /// <summary>
    /// Caso ocorra alguma ação em uma tela no qual esta em primeira instancia igiora, mas que pode ser necessario a disposição.
    /// </summary>
    public event KeyEventHandler Atalhos;

    /// <summary>
    /// Transforma a tela em transparente. Deve ser insersido no 
    /// evento ContentRendered da janela
    /// </summary>
    public void SetTransparentBackground() {
      try {
        AllowsTransparency = false;
        if(TelaTransparente) {
          // WPF only accepts AllowsTransparency = true with WindowStyle.None, so the style must
          // change first.
          WindowStyle = WindowStyle.None;

          ucLogoDraberix.Visibility = Visibility.Hidden;

          AllowsTransparency = true;
          System.Windows.Media.Brush br = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 0, 0));
          // A black brush at opacity 0 is fully see-through.
          br.Opacity = 0f;
          this.Background = br;
        }
      } catch(Exception ex) {
        GBL.GravarErroExibirTela(ex);
      }
    }
    #endregion

    //init    
    private void PermiteComandoTecla(object sender, KeyEventArgs e) {
      try {

        // Any key first deletes the selected text, arrows and Delete included.
        if(ucDisplayPedeString.txtDisplayInput.SelectionLength > 0) {//2023-06-05 apaga o texto que esta selecionado
          ucDisplayPedeString.txtDisplayInput.Text = ucDisplayPedeString.txtDisplayInput.Text.Remove(ucDisplayPedeString.txtDisplayInput.SelectionStart, ucDisplayPedeString.txtDisplayInput.SelectionLength);
        }

        switch(e.Key) {
          case Key.Delete:
            e.Handled = true; //bloqueia o delete
            break;
          case Key.Left:
          case Key.Right:
          case Key.Up:
          case Key.Down:
          case Key.OemMinus:
          case Key.Subtract:
            e.Handled = true; //bloqueio das setas e do sinal de menos
            break;
          default:
            teclaPress = e; //salva para comparar no processo
            break;
        }

        // The caret is always moved to the end, so input can only be appended.
        ucDisplayPedeString.txtDisplayInput.SelectionStart = ucDisplayPedeString.txtDisplayInput.Text.Length;

      } catch(Exception) { }
    } //end PermiteComandoTecla

    //init
    /// <summary>
    /// Construtor
    /// </summary>
    /// <param name="textoSolicitacao"></param>
    public FrmPedeString(string textoSolicitacao, bool ListaComanda) {
      // The global reference is set before InitializeComponent, so it already exists while the UI
      // loads.
      GBL.FrmPedeStringREF = this;

      this.InitializeComponent();

      //seta clear para evitar o erro de não digitar o zero
      this.ucDisplayPedeString.DInputMode = DisplayInputMode.Text;
      this.Iniciar_UI(textoSolicitacao);
      //adiciona a pré-validação aos setes do ponto no qual dispara cada press
      this.ucDisplayPedeString.txtDisplayInput.PreviewTextInput += txtDisplayInput_PreviewTextInput;
      this.ContentRendered += frmPedeString_ContentRendered;

      // Only in this mode is the auxiliary checkbox shown and read on Enter.
      if(ListaComanda) {
        this.ucLegendas.chkAuxiliar.Visibility = Visibility.Visible;
        this.ucLegendas.auxiliar.Visibility = Visibility.Visible;
        listaComanda = true;
      }
    } //end FrmPedeString


    public void CodBarraLeitor(string codigo) {
      ucDisplayPedeString.DisplayInput = codigo;//faz o atributo igual pois não persiste

      // A rejected code clears the field. With no callback, the code stays selected so the next
      // input replaces it, and the dialog does not close.
      if(!funcao.IsNull()) {
        if(funcao(ucDisplayPedeString.DisplayInput)) {
          Valor = ucDisplayPedeString.DisplayInput;
          DialogResult = true; //retorna True
        } else {

          ucDisplayPedeString.DisplayInput = string.Empty; //limpa o campo

          ucDisplayPedeString.Focus(); //campo vai ter o foco
        }
      } else {

        ucDisplayPedeString.Focus(); //campo vai ter o foco

        ucDisplayPedeString.txtDisplayInput.SelectAll();
      }
    }

    #region Eventos
    //init
    /// <summary>
    /// Acionado enquanto o usuario pressiona a teclas no txtDisplayInput.
    /// Para não especificar se é ou não bloqueios
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void txtDisplayInput_PreviewTextInput(object sender, TextCompositionEventArgs e) {
      // Thread.Sleep takes milliseconds and blocks the UI thread on every text input.
      if(PDV.BL.bsPdv.Pdv.UsaTecladoReduzido) {
        if(PDV.BL.bsPdv.Pdv.DelayLeitorPS2 > 0) {
          System.Threading.Thread.Sleep(PDV.BL.bsPdv.Pdv.DelayLeitorPS2);
        }
      }

      GBL.FrmMainREF.DescansoTela.Descanso = -1;

      //verifica se possue o que se sobscrever
      if(BloquearTexto != null)
        BloquearTexto(sender, e);


    } //end txtDisplayInput_PreviewTextInput
    #endregion


    #region Métodos
    //init
    private void Processo() {

      try {
        SetaDisplayTL_UI("Valor: ");
      } catch {
        DialogResult = false;
      }
    }

    ///<summary>
    ///Define o valor do BL do texto na tela. Null ou "" seta sem texto
    ///</summary>
    ///<param name="texto"></param>
    private void SetaDisplayBL_UI(string texto) {

      if(string.IsNullOrEmpty(texto)) {
        ucDisplayPedeString.txtDisplayInput.Text = string.Empty;
      } else {
        ucDisplayPedeString.txtDisplayInput.Text = texto;
      }
    } //end SetaDisplayBL_UI

    //init
    private void SetaPwdBL_UI(string texto) {
      ucDisplayPedeString.pwdDisplayPassword.Password = texto;
    }

    //init
    ///<summary>
    ///Define o valor do BR do texto na tela. Null ou "" seta sem texto
    ///</summary>
    ///<param name="texto"></param>
    private void SetaDisplayBR_UI(string texto) {
      ucDisplayPedeString.txtDisplayBottomRight.Text = texto;
    }

    //init
    ///<summary>
    ///Define o valor do TL do texto na tela. Null ou "" seta sem texto
    ///</summary>
    ///<param name="texto"></param>
    private void SetaDisplayTL_UI(string texto) {
      ucDisplayPedeString.txtDisplayTop.Text = texto;
    }

    //init
    ///<summary>
    ///Define o valor do TR do texto na tela. Null ou "" seta sem texto
    ///</summary>
    ///<param name="texto"></param>
    private void SetaDisplayTR_UI(string texto) {
      ucDisplayPedeString.txtDisplayTopRight.Text = texto;
    }

    //init
    private void frmPedeString_ContentRendered(object sender, EventArgs e) {
      this.ucDisplayPedeString.txtDisplayInput.Focus();
      // 11 = 2-digit area code + 9-digit number, matching "(xx) + xxxxxxxxx". It is read at
      // ContentRendered, so telefone must be set before the window is shown.
      if(telefone.IsNotNullOrEmpty()) this.ucDisplayPedeString.txtDisplayInput.MaxLength = 11;
    }

    //init
    private void frmPedeString_Loaded(object sender, RoutedEventArgs e) {

      // The previous global owner is saved here and put back on closing, but only when
      // PDVIniciado.
      TelaOwnerFocus = GBL.TelaOwner;
      GBL.TelaOwner = this.frmPedeString;
      if(GBL.FrmVendaREF.PDVIniciado)
        GBL.FrmMainREF.DescansoTela.Descanso = -1;

      GBL.CarregaBarraInfo(this.grdBarraInfo);
    }

    //init
    private void Iniciar_UI(string textoSolicitacao) {
      this.Owner = GBL.GetOwnerWindow(this);
      SetaDisplayTL_UI(textoSolicitacao);
      SetaDisplayTR_UI(null);
      SetaDisplayBL_UI(null);
      SetaDisplayBR_UI(null);
      SetaPwdBL_UI(null);
    }

    private void frmPedeString_KeyDown(object sender, KeyEventArgs e) {
      GBL.FrmMainREF.DescansoTela.Descanso = -1;
    }

    bool entrouNumeroPeloPinPad = false;

    protected override void OnPreviewKeyUp(KeyEventArgs e) {
      GBL.FrmMainREF.DescansoTela.Descanso = -1;

      // Enter on an empty display during RV with TEF only sets this flag in PreviewKeyDown; the
      // PIN pad request runs here on key-up, after "Aguarde o Telefone:" has been repainted.
      if(entrouNumeroPeloPinPad) {
        PDV.BL.FNC.BlockInput(true);

        GBL.Repaint(this);

        string numCelPinPad = "";
        bool celRetornada = PDV.BL.FNC.SolicitaCelularPinPad(out numCelPinPad); //ref pra só retornar um false caso tenha ocorrido alguma coisa de errado na mensagem do msgpinpad


        PDV.BL.FNC.BlockInput(false);
        if(celRetornada) {
          // This flag is true only while funcao runs, so the callback can tell a PIN pad number
          // from a typed one. funcao is not null here because the PIN pad flag is only set when
          // funcao exists.
          PDV.BL.Status.ValorDigitadoPeloPinPad = true;
          if(funcao(numCelPinPad)) {
            Valor = numCelPinPad;
            DialogResult = true; //retorna True
          }
          PDV.BL.Status.ValorDigitadoPeloPinPad = false;
        } else {
          // If the PIN pad returns nothing, the dialog stays open. The phone prompt is restored on
          // screen, on the reduced keyboard and on the PIN pad so the operator can type the number
          // instead.
          if(PDV.BL.bsPdv.Pdv.UsaTecladoReduzido) {
            var inf = "INFORME O TELEFONE";
            var exibir = PDV.BL.FNC.ReduzTexto("(xx) + xxxxxxxxx: ", true);

            PDV.BL.bsPdv.TECBLO.LimpaDisplay();
            PDV.BL.bsPdv.TECBLO.ExibirTexto(inf, exibir);
          } //retorna para o operador
          ucDisplayPedeString.txtDisplayTop.Text = "Informe o Telefone (xx) + xxxxxxxxx:";

          GBL.Repaint(this);
          PDV.BL.bsPdv.TEFBLO.It_tef.EscreveMensagemPinPad(PDV.BL.bsPdv.Tef.MsgPinpad);
        }

        // Cleared on every path so later key-ups do not ask the PIN pad again.
        entrouNumeroPeloPinPad = false;
      }
    }

    protected override void OnPreviewKeyDown(KeyEventArgs e) {
      GBL.FrmMainREF.DescansoTela.Descanso = -1;
    }

    private void frmPedeString_Closing(object sender, CancelEventArgs e) {
      if(GBL.FrmVendaREF.PDVIniciado) {
        GBL.FrmMainREF.DescansoTela.Descanso = 0;
        GBL.TelaOwner = TelaOwnerFocus;
      }

      // ClosingTela gets the saved owner, whether or not PDVIniciado.
      GBL.ClosingTela(sender, e, TelaOwnerFocus);
    }

    /// <summary>
    /// Acionado enquanto o usuario pressiona a tecla na tela
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void frmPedeString_PreviewKeyDown(object sender, KeyEventArgs e) {

      GBL.FrmMainREF.DescansoTela.Descanso = -1;

      // Once set, digit echo through ExibirDigito is skipped until Enter clears it.
      if(e.Key == Key.LeftAlt || e.Key == Key.System)
        codLeitor = true;

      // Marks every key as handled, not only the dash; the Enter and Esc logic below still runs.
      if(BloqueiaTraco) {
        e.Handled = true; //BL - bloqueia alguns carateres
      }

      //definição de ação para caso de mascaras com direcionamento
      //caso for requisitado a limpa-se o campo
      if(Atalhos != null) {
        Atalhos(sender, e);
      }
      if(e.Key == Key.Return || e.Key == GBL.ConverteTeclas((short)PDV.BL.bsPdv.Teclado.CodEnter.Value)) {

        codLeitor = false;
        // somenteAuxiliar is only written when the dialog was built with ListaComanda; otherwise
        // it keeps its previous value.
        if(listaComanda) {
          if(ucLegendas.chkAuxiliar.IsChecked == true)
            FrmMenuComanda.somenteAuxiliar = true;
          else
            FrmMenuComanda.somenteAuxiliar = false;
        }         
         
        // Valor takes the raw text before validation, so it keeps a rejected entry when funcao
        // returns false.
        Valor = ucDisplayPedeString.txtDisplayInput.Text;
        if(funcao != null) {

          // By design, an empty display here means the phone number will be read from the PIN pad.
          if(PDV.BL.Status.EmProcessoRV && ucDisplayPedeString.DisplayInput.IsNullOrEmpty() && PDV.BL.bsPdv.Pdv.UsaTef) {
            //SE,  é uma solicitação por TEF e o display esta vazio. Ou seja, por DESIGN, significa que o usuario somente gostaria de usar o TEF. 
            entrouNumeroPeloPinPad = true;

            ucDisplayPedeString.txtDisplayTop.Text = "Aguarde o Telefone:";

            GBL.Repaint(this);

            if(PDV.BL.bsPdv.Pdv.UsaTecladoReduzido) {
              PDV.BL.bsPdv.TECBLO.LimpaDisplay();
              PDV.BL.bsPdv.TECBLO.ExibirTexto(ucDisplayPedeString.txtDisplayTop.Text);
            }
          } else {
            if(funcao(ucDisplayPedeString.DisplayInput)) {
              DialogResult = true; //retorna True 
            } else {
              ucDisplayPedeString.DisplayInput = string.Empty;
              e.Handled = true; //ah, e.Handled block all, and PreviewKeyUp.. 
            }
          }
        } else {
          // With no callback, Enter on an empty display does nothing and the dialog stays open.
          if(ucDisplayPedeString.DisplayInput.Length > 0) {
            DialogResult = true;
            GBL.Repaint(this);
            e.Handled = true;
          } 
        }
      } else if(e.Key == Key.Escape || e.Key == GBL.ConverteTeclas((short)PDV.BL.bsPdv.Teclado.CodEsc.Value)) {
        // When PermiteEsc is false, Esc is ignored and the dialog can only close through Enter.
        if(PermiteEsc) {
          DialogResult = false;
          e.Handled = true; //ELIMINA O DING (TOM TIPO QUEBRA DE VIDRO)
        }
      } else if(e.Key == Key.Space)
        e.Handled = true;

      if(!codLeitor) {
        if(PDV.BL.bsPdv.Pdv.UsaTecladoReduzido) {
          if(PDV.BL.bsPdv.Pdv.DelayLeitorPS2 > 0) {
            System.Threading.Thread.Sleep(PDV.BL.bsPdv.Pdv.DelayLeitorPS2);
          }
        }
        GBL.ExibirDigito(this.ucDisplayPedeString, e, true, 0);
      }

      GBL.KeyDownTela(sender, e);
    }
    #endregion

    /// <summary>
    /// A null list collapses the whole legend panel, and the auxiliary checkbox inside it goes too.
    /// </summary>
    internal void CarregarLegendas(List<LegendaAtalhos> legendas) {
      if(legendas != null) {
        ucLegendas.CarregarLegendas(legendas);
      } else {
        ucLegendas.Visibility = Visibility.Collapsed;
      }
    }

    private void ucDisplayPedeString_KeyDown(object sender, KeyEventArgs e) {
      GBL.FrmMainREF.DescansoTela.Descanso = -1;
      this.PermiteComandoTecla(sender, e);
    }

    private void ucDisplayPedeString_PreviewMouseUp(object sender, MouseButtonEventArgs e) {
      GBL.FrmMainREF.DescansoTela.Descanso = -1;
      // Clicks in the display are swallowed on mouse-up.
      e.Handled = true;
    }

    /// <summary>
    /// Para realizar validações
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void frmPedeString_PreviewMouseDown(object sender, MouseButtonEventArgs e) {
      GBL.FrmMainREF.DescansoTela.Descanso = -1;
    }

    private void frmPedeString_MouseMove(object sender, MouseEventArgs e) {
      GBL.FrmMainREF.DescansoTela.Descanso = -1;
    }
  }
}
