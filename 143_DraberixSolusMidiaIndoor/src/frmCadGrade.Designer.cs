namespace Draberix.Solus.MidiaIndoor {
    using System;
    using System.Collections.Generic;
    using Draberix.Controls;
    using Draberix.Models;
    using System.Drawing;
    using System.Windows.Forms;
    public partial class frmCadGrade : mdlBaseEdit {
        TabPage tabPage1;
        TabPage tabPage2;
        TabPage tabPage3;
        TabPage tabPage4;
        Label lblID;
        talsatorTextBox txtID;
        Telerik.WinControls.UI.RadDateTimePicker dtpDataHoraTermino;
        Label label1;
        Telerik.WinControls.UI.RadDateTimePicker rdtpTempoExibicao;
        Label label3;
        Button btnEscolherModeloGrade;
        GroupBox groupBox1;
        talsatorTextBox txtNomeModeloGrade;
        PictureBox pctModeloImagem;
        Panel pnlZONA1Noticia;
        Button btnAdicionarNoticiaZona1;
        DataGridView gdvNoticiaZONA1;
        Panel pnlZONA1Midia;
        Button btnAdicionarMidiaZona1;
        Panel panel2;
        Panel panel3;
        AxWMPLib.AxWindowsMediaPlayer wmaVideoZONA1;
        PictureBox pctZONA1;
        Panel panel4;
        DataGridView gdvMidiasZONA1;
        GroupBox grpTabelaDigital;
        Telerik.WinControls.UI.RadDateTimePicker dtpFracaoTempoExibicaoMidia;
        Label label6;
        Telerik.WinControls.UI.RadDateTimePicker dtpExibirMidiaCada;
        Label label5;
        Button btnEscolherTabelaDigital;
        talsatorTextBox txtNomeTabelaDigital;
        Panel pnlZONA2Noticia;
        Button btnAdicionarNoticiaZona2;
        Panel pnlZONA2Midia;
        Button btnAdicionarMidiaZona2;
        Panel panel8;
        Panel panel9;
        AxWMPLib.AxWindowsMediaPlayer wmaVideoZONA2;
        PictureBox pctZONA2;
        Panel panel10;
        DataGridView gdvMidiasZONA2;
        Panel pnlZONA3Noticia;
        Button btnAdicionarNoticiaZona3;
        Panel pnlZONA3Midia;
        Button btnAdicionarMidiaZona3;
        Panel panel13;
        Panel panel14;
        AxWMPLib.AxWindowsMediaPlayer wmaVideoZONA3;
        PictureBox pctZONA3;
        Panel panel15;
        DataGridView gdvMidiasZONA3;
        Panel pnlZONA4Noticia;
        Button btnAdicionarNoticiaZona4;
        Panel pnlZONA4Midia;
        Button btnAdicionarMidiaZona4;
        Panel panel18;
        Panel panel19;
        AxWMPLib.AxWindowsMediaPlayer wmaVideoZONA4;
        PictureBox pctZONA4;
        Panel panel20;
        DataGridView gdvMidiasZONA4;
        Label lblDataAlteracao;
        talsatorTextBox txtDataAlteracao;
        Label lblDataCadastro;
        talsatorTextBox txtDataCadastro;
        CheckBox chkInativo;
        FlowLayoutPanel flowLayoutPanel1;
        FlowLayoutPanel flowLayoutPanel2;
        FlowLayoutPanel flowLayoutPanel3;
        FlowLayoutPanel flowLayoutPanel4;
        DataGridView gdvNoticiaZONA2;
        DataGridView gdvNoticiaZONA3;
        DataGridView gdvNoticiaZONA4;
        Panel pnlConfigAdicionalTabelaDigital;
        GroupBox groupBox2;
        GroupBox groupbox29;
        Panel pnlCabecalhoBgBottomColor;
        Label label12;
        Button bntEscolherCabecalhoBgCorBottom;
        Panel pnlCabecalhoBgTopColor;
        Label label13;
        Button bntEscolherCabecalhoBgCorTop;
        Panel pnlCabecalhoTextoBottomColor;
        Label label11;
        Button bntEscolherCabecalhoTextoCorBottom;
        Panel pnlCabecalhoTextoTopColor;
        Label label10;
        Button bntEscolherCabecalhoTextoCorTop;
        GroupBox groupBox3;
        Label label8;
        ComboBox cmbFonteFamiliaCabecalho;
        CheckBox chkCabecalhoFonteSublinhado;
        ComboBox cmbFonteTamanhoCabecalho;
        CheckBox chkCabecalhoFonteNegrito;
        Label label9;
        CheckBox chkCabecalhoFonteItalico;
        GroupBox groupBox5;
        Label label2;
        Panel panel1;
        PictureBox pctCabecalhoAlinhamentoVerticalBottom;
        PictureBox pctCabecalhoAlinhamentoVerticalCentro;
        PictureBox pctCabecalhoAlinhamentoVerticalTop;
        Label label7;
        Panel panel5;
        PictureBox pctCabecalhoAlinhamentoHorizontalDireita;
        PictureBox pctCabecalhoAlinhamentoHorizontalCentro;
        PictureBox pctCabecalhoAlinhamentoHorizontalEsquerda;
        ColorDialog colorDialog1;
        CheckBox chkUsarEfeitoVidro;
        TabPage tabPage5;
        Panel panel6;
        Button btnAdicionarMidiaBg;
        Panel panel7;
        Panel panel11;
        AxWMPLib.AxWindowsMediaPlayer wmaVideoBg;
        PictureBox pctBg;
        Panel panel12;
        DataGridView gdvMidiasBg;
        Label lblNome;
        talsatorTextBox txtNome;
        DataGridViewButtonColumn colBtnRemoverBg;
        DataGridViewComboBoxColumn colcbxTipoPreenchimentoBg;
        DataGridViewComboBoxColumn colTxtTempoExibicaoBg;
        DataGridViewComboBoxColumn colTxtExibeCadaBg;
        DataGridViewTextBoxColumn colTxtCaminhoArquivoBg;
        DataGridViewButtonColumn colBtnParaCimaBg;
        DataGridViewButtonColumn colBtnParaBaixoBg;
        DataGridViewButtonColumn colBtnRemover1;
        DataGridViewComboBoxColumn colcbxTipoPreenchimento1;
        DataGridViewComboBoxColumn colTxtTempoExibicao1;
        DataGridViewComboBoxColumn colTxtExibeCada1;
        DataGridViewTextBoxColumn colTxtCaminhoArquivo1;
        DataGridViewButtonColumn colBtnParaCima1;
        DataGridViewButtonColumn colBtnParaBaixo1;
        DataGridViewButtonColumn colBtnRemover2;
        DataGridViewComboBoxColumn colcbxTipoPreenchimento2;
        DataGridViewComboBoxColumn colTxtTempoExibicao2;
        DataGridViewComboBoxColumn colTxtExibeCada2;
        DataGridViewTextBoxColumn colTxtCaminhoArquivo2;
        DataGridViewButtonColumn colBtnParaCima2;
        DataGridViewButtonColumn colBtnParaBaixo2;
        DataGridViewButtonColumn colBtnRemover3;
        DataGridViewComboBoxColumn colcbxTipoPreenchimento3;
        DataGridViewComboBoxColumn colTxtTempoExibicao3;
        DataGridViewComboBoxColumn colTxtExibeCada3;
        DataGridViewTextBoxColumn colTxtCaminhoArquivo3;
        DataGridViewButtonColumn colBtnParaCima3;
        DataGridViewButtonColumn colBtnParaBaixo3;
        DataGridViewButtonColumn colBtnRemover4;
        DataGridViewComboBoxColumn colcbxTipoPreenchimento4;
        DataGridViewComboBoxColumn colTxtTempoExibicao4;
        DataGridViewComboBoxColumn colTxtExibeCada4;
        DataGridViewTextBoxColumn colTxtCaminhoArquivo4;
        DataGridViewButtonColumn colBtnParaCima4;
        DataGridViewButtonColumn colBtnParaBaixo4;
        DataGridViewButtonColumn colBtnRemoverNoticiaZONA1;
        DataGridViewTextBoxColumn colTxtIdNoticiaZONA1;
        DataGridViewTextBoxColumn colTxtNoticiaZONA1;
        DataGridViewComboBoxColumn colcmbTempoExibicaoNoticiaZONA1;
        DataGridViewComboBoxColumn colTxtExibeCadaNoticiaZONA1;
        DataGridViewButtonColumn colBtnParaCimaNoticiaZona1;
        DataGridViewButtonColumn colBtnParaBaixoNoticiaZona1;
        DataGridViewButtonColumn colBtnRemoverNoticiaZONA2;
        DataGridViewTextBoxColumn colTxtIdNoticiaZONA2;
        DataGridViewTextBoxColumn colTxtNoticiaZONA2;
        DataGridViewComboBoxColumn colcmbTempoExibicaoNoticiaZONA2;
        DataGridViewComboBoxColumn colTxtExibeCadaNoticiaZONA2;
        DataGridViewButtonColumn colBtnParaCimaNoticiaZona2;
        DataGridViewButtonColumn colBtnParaBaixoNoticiaZona2;
        DataGridViewButtonColumn colBtnRemoverNoticiaZONA3;
        DataGridViewTextBoxColumn colTxtIdNoticiaZONA3;
        DataGridViewTextBoxColumn colTxtNoticiaZONA3;
        DataGridViewComboBoxColumn colcmbTempoExibicaoNoticiaZONA3;
        DataGridViewComboBoxColumn colTxtExibeCadaNoticiaZONA3;
        DataGridViewButtonColumn colBtnParaCimaNoticiaZona3;
        DataGridViewButtonColumn colBtnParaBaixoNoticiaZona3;
        DataGridViewButtonColumn colBtnRemoverNoticiaZONA4;
        DataGridViewTextBoxColumn colTxtIdNoticiaZONA4;
        DataGridViewTextBoxColumn colTxtNoticiaZONA4;
        DataGridViewComboBoxColumn colcmbTempoExibicaoNoticiaZONA4;
        DataGridViewComboBoxColumn colTxtExibeCadaNoticiaZONA4;
        DataGridViewButtonColumn colBtnParaCimaNoticiaZona4;
        DataGridViewButtonColumn colBtnParaBaixoNoticiaZona4;
        Panel pnlZONA1OrdemMidia;
        Panel pnlZONA2OrdemMidia;
        Panel pnlZONA3OrdemMidia;
        Panel pnlZONA4OrdemMidia;
        Label label4;
        RadioButton rdoZONA1PrioExibN;
        RadioButton rdoZONA1PrioExibVI;
        Label label14;
        RadioButton rdoZONA2PrioExibN;
        RadioButton rdoZONA2PrioExibVI;
        Label label15;
        RadioButton rdoZONA3PrioExibN;
        RadioButton rdoZONA3PrioExibVI;
        Label label16;
        RadioButton rdoZONA4PrioExibN;
        RadioButton rdoZONA4PrioExibVI;
        Telerik.WinControls.UI.RadDateTimePicker dtpDataHoraInicio;
        Label label17;
        #region Campos
        frmTemplateGrade template = new frmTemplateGrade();
        int IdTabelaDigital = 0;
        List<string> horarios = new List<string>();
        System.Windows.Forms.HorizontalAlignment halignHeader = HorizontalAlignment.Left;
        VerticalAlign valignHeader = VerticalAlign.Center;
        string[] rgbCabecalhoTextoTopColor = new string[3];
        string[] rgbCabecalhoTextoBottomColor = new string[3];
        string[] rgbCabecalhoBgTopColor = new string[3];
        string[] rgbCabecalhoBgBottomColor = new string[3];
        string[] fonteTamanhos = new string[30];
        int lastFilterIndexBg = 0;
        int lastFilterIndexZONA1 = 0;
        int lastFilterIndexZONA2 = 0;
        int lastFilterIndexZONA3 = 0;
        int lastFilterIndexZONA4 = 0;
        int indexMediaPlayingExecutingBg = 0;
        int indexMediaPlayingExecutingZONA1 = 0;
        int indexMediaPlayingExecutingZONA2 = 0;
        int indexMediaPlayingExecutingZONA3 = 0;
        int indexMediaPlayingExecutingZONA4 = 0;
        System.ComponentModel.IContainer components = null;
        #endregion

        #region frmCadGrade()
        public frmCadGrade() {
            try { 
                this.InitializeComponent();

                this.chkUsarEfeitoVidro.Checked = true;

                this.pctModeloImagem.Image = null;

                //setando as configurações default do form dentro deste form:
                this.Text = "Cadastro de Grade";
                this.dtpDataHoraTermino.Checked = false;
                this.rdtpTempoExibicao.Checked = false;

                this.dtpDataHoraTermino.Text = DateTime.Now.AddDays(15).ToString("dd/MM/yyyy HH:mm");
                this.rdtpTempoExibicao.Text = "03:00:00";
                this.dtpExibirMidiaCada.Text = "00:01:30";
                this.dtpFracaoTempoExibicaoMidia.Text = "00:00:15";

                this.dtpExibirMidiaCada.Checked = true;                
                this.dtpFracaoTempoExibicaoMidia.Checked = true;                

                this.DesabilitarConfZonas();

                this.SetCabecalhoTextoTopColor(Color.White);
                this.SetCabecalhoTextoBottomColor(Color.White);
                this.SetCabecalhoBgTopColor(Color.Navy);
                this.SetCabecalhoBgBottomColor(Color.Blue);

                this.Load += frmCadGrade_Load;

                this.CarregarCombosFonteFamilia();
                CarregarCombosFonteTamanho();
            } catch (Exception ex) {
                Draberix.Dialog.Msg.Error(ex.Message);
                Global.logEv.Save(ex);
                this.Close();
            }
        }
        #endregion

        #region CarregarConfig()
        void CarregarConfig() {
            System.Data.DataSet ds = Global.db.AsDataset("select * from cfg_cad_horario");

            var colHorarioZona1 = gdvMidiasZONA1.Columns["colTxtTempoExibicao1"] as DataGridViewComboBoxColumn;
            var colHorarioZona2 = gdvMidiasZONA2.Columns["colTxtTempoExibicao2"] as DataGridViewComboBoxColumn;
            var colHorarioZona3 = gdvMidiasZONA3.Columns["colTxtTempoExibicao3"] as DataGridViewComboBoxColumn;
            var colHorarioZona4 = gdvMidiasZONA4.Columns["colTxtTempoExibicao4"] as DataGridViewComboBoxColumn;
            var colHorarioZonaBg = gdvMidiasBg.Columns["colTxtTempoExibicaoBg"] as DataGridViewComboBoxColumn;

            var colHorarioExibeCadaZona1 = gdvMidiasZONA1.Columns["colTxtExibeCada1"] as DataGridViewComboBoxColumn;
            var colHorarioExibeCadaZona2 = gdvMidiasZONA2.Columns["colTxtExibeCada2"] as DataGridViewComboBoxColumn;
            var colHorarioExibeCadaZona3 = gdvMidiasZONA3.Columns["colTxtExibeCada3"] as DataGridViewComboBoxColumn;
            var colHorarioExibeCadaZona4 = gdvMidiasZONA4.Columns["colTxtExibeCada4"] as DataGridViewComboBoxColumn;
            var colHorarioExibeCadaZonaBg = gdvMidiasBg.Columns["colTxtExibeCadaBg"] as DataGridViewComboBoxColumn;

            var colHorarioExibeCadaNoticiaZona1 = gdvNoticiaZONA1.Columns["colTxtExibeCadaNoticiaZONA1"] as DataGridViewComboBoxColumn;
            var colHorarioExibeCadaNoticiaZona2 = gdvNoticiaZONA2.Columns["colTxtExibeCadaNoticiaZONA2"] as DataGridViewComboBoxColumn;
            var colHorarioExibeCadaNoticiaZona3 = gdvNoticiaZONA3.Columns["colTxtExibeCadaNoticiaZONA3"] as DataGridViewComboBoxColumn;
            var colHorarioExibeCadaNoticiaZona4 = gdvNoticiaZONA4.Columns["colTxtExibeCadaNoticiaZONA4"] as DataGridViewComboBoxColumn;

            var colTempoExibicaoNoticiaZona1 = gdvNoticiaZONA1.Columns["colcmbTempoExibicaoNoticiaZONA1"] as DataGridViewComboBoxColumn;
            var colTempoExibicaoNoticiaZona2 = gdvNoticiaZONA2.Columns["colcmbTempoExibicaoNoticiaZONA2"] as DataGridViewComboBoxColumn;
            var colTempoExibicaoNoticiaZona3 = gdvNoticiaZONA3.Columns["colcmbTempoExibicaoNoticiaZONA3"] as DataGridViewComboBoxColumn;
            var colTempoExibicaoNoticiaZona4 = gdvNoticiaZONA4.Columns["colcmbTempoExibicaoNoticiaZONA4"] as DataGridViewComboBoxColumn;

            colHorarioZona1.Items.Add("00:00:00");
            colHorarioZona2.Items.Add("00:00:00");
            colHorarioZona3.Items.Add("00:00:00");
            colHorarioZona4.Items.Add("00:00:00");
            colHorarioZonaBg.Items.Add("00:00:00");

            colHorarioExibeCadaZona1.Items.Add("00:00:00");
            colHorarioExibeCadaZona2.Items.Add("00:00:00");
            colHorarioExibeCadaZona3.Items.Add("00:00:00");
            colHorarioExibeCadaZona4.Items.Add("00:00:00");
            colHorarioExibeCadaZonaBg.Items.Add("00:00:00");

            colHorarioExibeCadaNoticiaZona1.Items.Add("00:00:00");
            colHorarioExibeCadaNoticiaZona2.Items.Add("00:00:00");
            colHorarioExibeCadaNoticiaZona3.Items.Add("00:00:00");
            colHorarioExibeCadaNoticiaZona4.Items.Add("00:00:00");
            
            colTempoExibicaoNoticiaZona1.Items.Add("00:00:00");
            colTempoExibicaoNoticiaZona2.Items.Add("00:00:00");
            colTempoExibicaoNoticiaZona3.Items.Add("00:00:00");
            colTempoExibicaoNoticiaZona4.Items.Add("00:00:00");

            horarios.Add("00:00:00");

            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0) {
                for (int ijx = 0; ijx < ds.Tables[0].Rows.Count; ijx++) {
                    string horario = Draberix.Class.ConvertValue.ToString("horario", ijx, ds);

                    if (!string.IsNullOrEmpty(horario)) {
                        if (!horarios.Contains(horario)) {
                            horarios.Add(horario);
                            colHorarioZona1.Items.Add(horario);
                            colHorarioZona2.Items.Add(horario);
                            colHorarioZona3.Items.Add(horario);
                            colHorarioZona4.Items.Add(horario);
                            colHorarioZonaBg.Items.Add(horario);

                            colHorarioExibeCadaZona1.Items.Add(horario);
                            colHorarioExibeCadaZona2.Items.Add(horario);
                            colHorarioExibeCadaZona3.Items.Add(horario);
                            colHorarioExibeCadaZona4.Items.Add(horario);
                            colHorarioExibeCadaZonaBg.Items.Add(horario);

                            colHorarioExibeCadaNoticiaZona1.Items.Add(horario);
                            colHorarioExibeCadaNoticiaZona2.Items.Add(horario);
                            colHorarioExibeCadaNoticiaZona3.Items.Add(horario);
                            colHorarioExibeCadaNoticiaZona4.Items.Add(horario);
                            
                            colTempoExibicaoNoticiaZona1.Items.Add(horario);
                            colTempoExibicaoNoticiaZona2.Items.Add(horario);
                            colTempoExibicaoNoticiaZona3.Items.Add(horario);
                            colTempoExibicaoNoticiaZona4.Items.Add(horario);
                        }
                    }
                }
            }

        }
        #endregion

        #region DesabilitarConfZonas()
        void DesabilitarConfZonas() {
            this.rdoZONA1PrioExibVI.Checked = true;
            this.rdoZONA2PrioExibVI.Checked = true;
            this.rdoZONA3PrioExibVI.Checked = true;
            this.rdoZONA4PrioExibVI.Checked = true;            
            this.grpTabelaDigital.Enabled = false;

            this.pnlZONA1Midia.Visible = false;
            this.pnlZONA1Noticia.Visible = false;
            this.pnlZONA1OrdemMidia.Visible = false;

            this.pnlZONA2Midia.Visible = false;
            this.pnlZONA2Noticia.Visible = false;
            this.pnlZONA2OrdemMidia.Visible = false;

            this.pnlZONA3Midia.Visible = false;
            this.pnlZONA3Noticia.Visible = false;
            this.pnlZONA3OrdemMidia.Visible = false;

            this.pnlZONA4Midia.Visible = false;
            this.pnlZONA4Noticia.Visible = false;
            this.pnlZONA4OrdemMidia.Visible = false;
        }
        #endregion

        #region CarregarMidiaZona1
        void CarregarMidiaZona1() {
            System.Data.DataSet ds = Global.db.AsDataset("select * from cad_grade_midia where cod_zona = 1 and id_cad_grade = " + ID.ToInt());

            if (ds.Tables.Count > 0) {
                for (int ijx = 0; ijx < ds.Tables[0].Rows.Count; ijx++) {
                    string nomeMidia = Draberix.Class.ConvertValue.ToString("nome_midia", ijx, ds);
                    string tempoExibicao = Draberix.Class.ConvertValue.ToString("tempo_exibicao", ijx, ds);
                    string midiaFile = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + @"\tpd_files\" + nomeMidia;
                    string exibirCada = Draberix.Class.ConvertValue.ToString("exibir_cada", ijx, ds);

                    if (System.IO.File.Exists(midiaFile)) {
                        string tipoPreenchimento = Draberix.Class.ConvertValue.ToString("tipo_preenchimento_midia", ijx, ds);
                        
                        this.gdvMidiasZONA1.Rows.Add();
                        this.gdvMidiasZONA1.Rows[gdvMidiasZONA1.Rows.Count - 1].Cells["colBtnRemover1"].Value = "Remover";
                        this.gdvMidiasZONA1.Rows[gdvMidiasZONA1.Rows.Count - 1].Cells["colcbxTipoPreenchimento1"].Value = tipoPreenchimento;
                        this.gdvMidiasZONA1.Rows[gdvMidiasZONA1.Rows.Count - 1].Cells["colTxtCaminhoArquivo1"].Value = midiaFile;

                        if (!string.IsNullOrEmpty(tempoExibicao)) {
                            this.gdvMidiasZONA1.Rows[gdvMidiasZONA1.Rows.Count - 1].Cells["colTxtTempoExibicao1"].Value = tempoExibicao;
                        }

                        if (!string.IsNullOrEmpty(exibirCada)) {
                            this.gdvMidiasZONA1.Rows[gdvMidiasZONA1.Rows.Count - 1].Cells["colTxtExibeCada1"].Value = exibirCada;
                        }

                        this.gdvMidiasZONA1.Rows[gdvMidiasZONA1.Rows.Count - 1].Cells["colBtnParaCima1"].Value = "«";
                        this.gdvMidiasZONA1.Rows[gdvMidiasZONA1.Rows.Count - 1].Cells["colBtnParaBaixo1"].Value = "»";
                    }
                }

                if (this.gdvMidiasZONA1.Rows.Count > 0) {
                    this.gdvMidiasZONA1.Rows[gdvMidiasZONA1.Rows.Count - 1].Selected = true;
                    this.MostrarControleMidiaZONA1();
                }
            }
        }
        #endregion

        #region CarregarMidiaZona2
        void CarregarMidiaZona2() {
            System.Data.DataSet ds = Global.db.AsDataset("select * from cad_grade_midia where cod_zona = 2 and id_cad_grade = " + ID.ToInt());

            if (ds.Tables.Count > 0) {
                for (int ijx = 0; ijx < ds.Tables[0].Rows.Count; ijx++) {
                    string nomeMidia = Draberix.Class.ConvertValue.ToString("nome_midia", ijx, ds);
                    string tempoExibicao = Draberix.Class.ConvertValue.ToString("tempo_exibicao", ijx, ds);
                    string midiaFile = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + @"\tpd_files\" + nomeMidia;
                    string exibirCada = Draberix.Class.ConvertValue.ToString("exibir_cada", ijx, ds);

                    if (System.IO.File.Exists(midiaFile)) {
                        string tipoPreenchimento = Draberix.Class.ConvertValue.ToString("tipo_preenchimento_midia", ijx, ds);
                        
                        this.gdvMidiasZONA2.Rows.Add();
                        this.gdvMidiasZONA2.Rows[gdvMidiasZONA2.Rows.Count - 1].Cells["colBtnRemover2"].Value = "Remover";
                        this.gdvMidiasZONA2.Rows[gdvMidiasZONA2.Rows.Count - 1].Cells["colcbxTipoPreenchimento2"].Value = tipoPreenchimento;
                        this.gdvMidiasZONA2.Rows[gdvMidiasZONA2.Rows.Count - 1].Cells["colTxtCaminhoArquivo2"].Value = midiaFile;

                        if (!string.IsNullOrEmpty(tempoExibicao)) {
                            this.gdvMidiasZONA2.Rows[gdvMidiasZONA2.Rows.Count - 1].Cells["colTxtTempoExibicao2"].Value = tempoExibicao;
                        }

                        if (!string.IsNullOrEmpty(exibirCada)) {
                            this.gdvMidiasZONA2.Rows[gdvMidiasZONA2.Rows.Count - 1].Cells["colTxtExibeCada2"].Value = exibirCada;
                        }

                        this.gdvMidiasZONA2.Rows[gdvMidiasZONA2.Rows.Count - 1].Cells["colBtnParaCima2"].Value = "«";
                        this.gdvMidiasZONA2.Rows[gdvMidiasZONA2.Rows.Count - 1].Cells["colBtnParaBaixo2"].Value = "»";
                    }
                }

                if (this.gdvMidiasZONA2.Rows.Count > 0) {
                    this.gdvMidiasZONA2.Rows[gdvMidiasZONA2.Rows.Count - 1].Selected = true;
                    this.MostrarControleMidiaZONA2();
                }
            }
        }
        #endregion
    }
}
