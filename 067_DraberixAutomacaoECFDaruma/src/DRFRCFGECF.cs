/*
 * Keeps the settings of a Daruma fiscal printer and moves them between this object and the
 * DarumaFramework key store. Salvar cuts the string properties to fixed lengths and writes every
 * value with regAlterarValor_Daruma, then patches fixed entries in the DUAL section of
 * DarumaFrameWork.xml. Carregar first fills defaults through SetarValoresPadrao, overlays the keys
 * it can read back, then calls Salvar, so loading also writes everything back. Both public methods
 * call ECF.EstruturaPastas(true, "Daruma") before their work and ECF.EstruturaPastas(false,
 * "Daruma") after it, and report problems through RetornoIF rather than by throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draberix.Automacao.ECF.Structs;
using Draberix.Automacao.ECF.Daruma.Drivers;
using Draberix.Framework.Core;
using Draberix.Framework.IO;
using System.IO;
using Draberix.Framework.Core.TestTools;

namespace Draberix.Automacao.ECF.Daruma
{
	#region Classe DRFRCFGECF
	[DraberixTestAssemblySetting()]
	public class DRFRCFGECF : ICFGECF
	{
		#region Propriedades
		[DraberixTestProperty()]
		public bool AguardarImpressao { get; set; }
		[DraberixTestProperty()]
		public string ArquivoLeituraX { get; set; }
		[DraberixTestProperty()]
		public char CaracterSeparador { get; set; }
		[DraberixTestProperty()]
		public bool ControleAutomatico { get; set; }
		[DraberixTestProperty()]
		public decimal MaxFechamentoAutomatico { get; set; }
		[DraberixTestProperty()]
		public string MensagemApl1 { get; set; }
		[DraberixTestProperty()]
		public string MensagemApl2 { get; set; }
		[DraberixTestProperty()]
		public bool NaoAvisarPoucoPapel { get; set; }
		[DraberixTestProperty()]
		public bool ReceberAvisoEmArquivo { get; set; }
		[DraberixTestProperty()]
		public bool ReceberDescricaoAvisoEmArquivo { get; set; }
		[DraberixTestProperty()]
		public bool ReceberDescricaoErroEmArquivo { get; set; }
		[DraberixTestProperty()]
		public bool ReceberErroEmArquivo { get; set; }
		[DraberixTestProperty()]
		public bool ReceberInfoEstendida { get; set; }
		[DraberixTestProperty()]
		public bool ReceberInfoEstendidaEmArquivo { get; set; }
		[DraberixTestProperty()]
		public bool RetornarAvisoErro { get; set; }
		public bool SinalSonoroIniciar { get; set; }
		[DraberixTestProperty()]
		public int TipoRegistro { get; set; }
		public bool AvisarReducaoZ { get; set; }
		[DraberixTestProperty()]
		public bool ExecutarAntesOuDepois { get; set; }
		[DraberixTestProperty()]
		public LMF_IF TipoLmf { get; set; }
		[DraberixTestProperty()]
		public string PortaSerial { get; set; }
		public bool ReducaoZAutomatica { get; set; }
		[DraberixTestProperty()]
		public string SangriaMensagem { get; set; }
		[DraberixTestProperty()]
		public string SuprimentoMensagem { get; set; }
		[DraberixTestProperty()]
		public int Velocidade { get; set; }
		[DraberixTestProperty()]
		public string LocalArquivos { get; set; }
		private short _numDecQtde;
		[DraberixTestProperty()]
		public short NumDecQtde { get { return _numDecQtde; } set { _numDecQtde = value; } }
		private short _numDecVlr;
		[DraberixTestProperty()]
		public short NumDecVlr { get { return _numDecVlr; } set { _numDecVlr = value; } }
		private bool _guilhotinaHabilitada;
		/// <summary>
		/// Has no setter: Carregar fills the backing field from printer information item 113, and
		/// Salvar never writes it.
		/// </summary>
		[DraberixTestProperty()]
		public bool GuilhotinaHabilitada { get { return _guilhotinaHabilitada; } }
		[DraberixTestProperty()]
		public IAT_IF Iat { get; set; }
		[DraberixTestProperty()]
		public string ModoGaveta { get; set; }
        /// <summary>
        /// Saved under the key TamanhoMinimoDescricao; Carregar replaces a stored value of zero or
        /// less with 15.
        /// </summary>
        public int TamMaxDesc1Linha { get; set; }
		/// <summary>
		/// A constant of 57 that neither Salvar nor Carregar touches.
		/// </summary>
		public int TamanhoMaxLinha
		{
			get { return 57; }
		}
		public int AguardarBitmapRZ { get; set; }
		/// <summary>
		/// Carregar keeps the larger of the stored value and the current one, so after the defaults
		/// it is never below 3600.
		/// </summary>
		public int TimeOutReducaoZ { get; set; }
		#endregion Propriedades
		#region Construtor
		public DRFRCFGECF()
		{
		}
		#endregion Construtor
		#region Funçoes Privadas
		/// <summary>
		/// Edits one line of DarumaFrameWork.xml in the given folder. It finds the first line equal
		/// to &lt;tipo&gt; (trimmed, any case), then the first line from there on containing
		/// &lt;chave&gt;, and the key search runs to the end of the file. For example, with tipo
		/// "DUAL", chave "Velocidade" and valorChave "115200", a line
		/// &lt;velocidade&gt;9600&lt;/velocidade&gt; lacks "115200" and becomes "
		/// &lt;Velocidade&gt;115200&lt;/Velocidade&gt;". A line already containing the value is
		/// left alone, so the file is rewritten only on change. A missing file, section or key does
		/// nothing, and every exception is swallowed.
		/// </summary>
		private static void GravarXmlDaruma(string caminho, string tipo, string chave, string valorChave)
		{
			try
			{
				string filepath = caminho + "\\DarumaFrameWork.xml";
				if (File.Exists(filepath))
				{
					List<string> arquivo = File.ReadAllLines(filepath).ToList();
					int _tipo = arquivo.FindIndex(s => s.ToLower().Trim().Equals("<" + tipo.Trim().ToLower() + ">"));
					if (_tipo > -1)
					{
						int indice = arquivo.FindIndex(_tipo, s => s.ToLower().Trim().Contains("<" + chave.ToLower().Trim() + ">"));
						if (indice > -1)
						{
							if (!arquivo[indice].ToLower().Trim().Contains(valorChave.Trim().ToLower()))
							{
								arquivo[indice] = "    <" + chave + ">" + valorChave.ToUpper() + "</" + chave + ">";
								Draberix.Framework.IO.FileHelper.Write(filepath, arquivo, false, true, true);
							}
						}
					}
				}
			}
			catch
			{
			}
		}
		#endregion Funçoes Privadas
		#region Funções Publicas
		#region Salva
		/// <summary>
		/// Starts as FALHA and ends as COMANDO_RETORNO_OK only when every write runs. A missing DLL
		/// and any exception both give SUCESSO plus an entry in Erros, so callers must check Erros
		/// as well as Retorno. Writes done before an exception stay in place.
		/// </summary>
		public RetornoIF Salvar()
		{
			RetornoIF retorno = new RetornoIF();
			retorno.Retorno = RetornoIF.RetornaMensagem(FrameworkMensagemEnum.FALHA);
			try
			{
                ECF.EstruturaPastas(true, "Daruma");
				// Variavel para buscar o caminho atual do aplicativo..
				string diretorioAtual = Directory.GetCurrentDirectory();
				// Torna o caminho do conector essa dll...
				string _filepath = diretorioAtual + "\\DarumaFrameWork.dll";
				// Verifica se existe essa DLL..
				if (!File.Exists(_filepath))
				{
					// SUCESSO is paired with the error here, so the error list, not Retorno, tells
					// the caller nothing was written.
					retorno.Retorno = RetornoIF.RetornaMensagem(FrameworkMensagemEnum.SUCESSO);
					retorno.Erros.Add(RetornoIF.RetornaMensagem(FrameworkMensagemEnum.ECF_DLL_DARUMA_INEXISTENTE));
				}
				else
				{
					// Cut to 9 characters, which matches the 9-character buffer Carregar uses to
					// read the port back.
					string porta = StringFormatter.GetLeft(this.PortaSerial.AsString(), 9);
					DarumaFramework.regAlterarValor_Daruma("ECF\\PortaSerial", porta);
					DarumaFramework.regAlterarValor_Daruma("ECF\\Velocidade", Velocidade.AsString());
					// Flags are written as the text of their ToInt32 value; Carregar turns them
					// back with ToBool.
					DarumaFramework.regAlterarValor_Daruma("ECF\\AguardarImpressao", AguardarImpressao.ToInt32().AsString());
					// Each cut value is also stored back into its property, so after a save the
					// object holds exactly what was written.
					this.ArquivoLeituraX = StringFormatter.GetLeft(this.ArquivoLeituraX.AsString(), 19);
					DarumaFramework.regAlterarValor_Daruma("ECF\\ArquivoLeituraX", ArquivoLeituraX);
					DarumaFramework.regAlterarValor_Daruma("ECF\\CaracterSeparador", CaracterSeparador.AsString());
					DarumaFramework.regAlterarValor_Daruma("ECF\\ControleAutomatico", ControleAutomatico.ToInt32().AsString());
					DarumaFramework.regAlterarValor_Daruma("ECF\\MaxFechamentoAutomatico", MaxFechamentoAutomatico.ToDecimal().AsString());
					this.MensagemApl1 = StringFormatter.GetLeft(this.MensagemApl1.AsString(), 42);
					DarumaFramework.regAlterarValor_Daruma("ECF\\MensagemApl1", MensagemApl1);
					this.MensagemApl2 = StringFormatter.GetLeft(this.MensagemApl2.AsString(), 42);
					DarumaFramework.regAlterarValor_Daruma("ECF\\MensagemApl2", MensagemApl2);
					DarumaFramework.regAlterarValor_Daruma("ECF\\NaoAvisarPoucoPapel", NaoAvisarPoucoPapel.ToInt32().AsString());
					DarumaFramework.regAlterarValor_Daruma("ECF\\ReceberAvisoEmArquivo", ReceberAvisoEmArquivo.ToInt32().AsString());
					DarumaFramework.regAlterarValor_Daruma("ECF\\ReceberDescricaoAvisoEmArquivo", ReceberDescricaoAvisoEmArquivo.ToInt32().AsString());
					DarumaFramework.regAlterarValor_Daruma("ECF\\ReceberDescricaoErroEmArquivo", ReceberDescricaoErroEmArquivo.ToInt32().AsString());
					DarumaFramework.regAlterarValor_Daruma("ECF\\ReceberErroEmArquivo", ReceberErroEmArquivo.ToInt32().AsString());
					DarumaFramework.regAlterarValor_Daruma("ECF\\ReceberInfoEstendida", ReceberInfoEstendida.ToInt32().AsString());
					DarumaFramework.regAlterarValor_Daruma("ECF\\ReceberInfoEstendidaEmArquivo", ReceberInfoEstendidaEmArquivo.ToInt32().AsString());
					DarumaFramework.regAlterarValor_Daruma("ECF\\RetornarAvisoErro", RetornarAvisoErro.ToInt32().AsString());
					DarumaFramework.regAlterarValor_Daruma("ECF\\SinalSonoroIniciar", SinalSonoroIniciar.ToInt32().AsString());
					DarumaFramework.regAlterarValor_Daruma("START\\TipoRegistro", TipoRegistro.AsString());
					DarumaFramework.regAlterarValor_Daruma("ECF\\REDUCAOZ\\AvisarReducaoZ", AvisarReducaoZ.ToInt32().AsString());
					DarumaFramework.regAlterarValor_Daruma("ECF\\REDUCAOZ\\ExecutarAntesOuDepois", ExecutarAntesOuDepois.ToInt32().AsString());
					// LMFCompleta is written as false only for LMF_IF.MF; every other value,
					// including the default MFD, writes true.
					bool completa = false;
					switch (TipoLmf)
					{
						case LMF_IF.MF:
							break;
						default:
							completa = true;
							break;
					}
					DarumaFramework.regAlterarValor_Daruma("ECF\\LMFCompleta", completa.ToInt32().AsString());
					DarumaFramework.regAlterarValor_Daruma("ECF\\ReducaoZAutomatica", ReducaoZAutomatica.ToInt32().AsString());
					// Sangria and suprimento texts are cut to 619 characters, LocalArquivos to
					// 299, the size of the buffer Carregar reads it with.
					SangriaMensagem = StringFormatter.GetLeft(this.SangriaMensagem.AsString(), 619);
					DarumaFramework.regAlterarValor_Daruma("ECF\\SangriaMensagem", SangriaMensagem);
					SuprimentoMensagem = StringFormatter.GetLeft(this.SuprimentoMensagem.AsString(), 619);
					DarumaFramework.regAlterarValor_Daruma("ECF\\SuprimentoMensagem", SuprimentoMensagem);
					LocalArquivos = StringFormatter.GetLeft(this.LocalArquivos.AsString(), 299);
					DarumaFramework.regAlterarValor_Daruma("START\\LocalArquivos", LocalArquivos);
					string arrecadarInteiro;
					// T is written as "T" and every other IAT_IF value as "A"; Carregar maps the
					// text back with the same default.
					switch (Iat)
					{
						case IAT_IF.T:
							arrecadarInteiro = "T";
							break;
						default:
							arrecadarInteiro = "A";
							break;
					}
					DarumaFramework.regAlterarValor_Daruma("ECF\\ArredondarTruncar", arrecadarInteiro);
                    DarumaFramework.regAlterarValor_Daruma("ECF\\CF\\TamanhoMinimoDescricao", TamMaxDesc1Linha.ToString());
					// A null ModoGaveta throws here, and the catch turns it into
					// ECF_DADOS_INVALIDOS after the earlier keys are already written.
					DarumaFramework.regAlterarValor_Daruma("ECF\\ModoGaveta", ModoGaveta.ToString());
					DarumaFramework.regAlterarValor_Daruma("ECF\\AguardarBitmapRZ", AguardarBitmapRZ.AsString());
					DarumaFramework.regAlterarValor_Daruma("ECF\\REDUCAOZ\\TimeOutReducaoZ", TimeOutReducaoZ.AsString());
					// These DUAL entries take fixed values, not this object's properties, and each
					// is rewritten only if its line lacks the value.
					GravarXmlDaruma(diretorioAtual, "DUAL", "Velocidade", "115200");
					GravarXmlDaruma(diretorioAtual, "DUAL", "PortaComunicacao", "COM3");
					GravarXmlDaruma(diretorioAtual, "DUAL", "AguardarProcesso", "1");
					GravarXmlDaruma(diretorioAtual, "DUAL", "CodePageAutomatico", "1");
					GravarXmlDaruma(diretorioAtual, "DUAL", "EnterFinal", "1");
					GravarXmlDaruma(diretorioAtual, "DUAL", "ModoGaveta", "1");
					GravarXmlDaruma(diretorioAtual, "DUAL", "Tabulacao", "'5,10,15,20,30,40'");
					GravarXmlDaruma(diretorioAtual, "DUAL", "Termica", "1");
					GravarXmlDaruma(diretorioAtual, "DUAL", "ZeroCortado", "1");
					GravarXmlDaruma(diretorioAtual, "DUAL", "ControleAutomatico", "1");
					retorno.Retorno = RetornoIF.RetornaMensagem(FrameworkMensagemEnum.COMANDO_RETORNO_OK);
				}
			}
			catch
			{
				retorno.Retorno = RetornoIF.RetornaMensagem(FrameworkMensagemEnum.SUCESSO);
				retorno.Erros.Add(RetornoIF.RetornaMensagem(FrameworkMensagemEnum.ECF_DADOS_INVALIDOS));
			}
            // Runs on every path, since the catch above stops all exceptions.
            ECF.EstruturaPastas(false, "Daruma");
			return retorno;
		}
		#endregion Salva

		#region Carrega
		/// <summary>
		/// Takes one of three paths. Without the DLL it reports ECF_DLL_DARUMA_INEXISTENTE. Without
		/// the XML it calls the version check and, if the file exists afterwards, returns the
		/// result of saving the defaults; if the file is still missing, the result stays FALHA with
		/// no errors. With both files it reads the settings and returns the result of Salvar.
		/// </summary>
		public RetornoIF Carregar()
		{
			RetornoIF retorno = new RetornoIF();
			retorno.Retorno = RetornoIF.RetornaMensagem(FrameworkMensagemEnum.FALHA);
			try
			{
                ECF.EstruturaPastas(true, "Daruma");
				//Variavel para buscar o caminho atual do aplicativo...
				string diretorioAtual = Directory.GetCurrentDirectory();
				//Torna o caminho da dll e arquivo XML..
				string arquivoIni = diretorioAtual + "\\DarumaFrameWork.xml";
				string arquivoDll = diretorioAtual + "\\DarumaFrameWork.dll";
				// Verifica se existe essa dll..
				if (!File.Exists(arquivoDll))
				{
					retorno.Retorno = RetornoIF.RetornaMensagem(FrameworkMensagemEnum.SUCESSO);
					retorno.Erros.Add(RetornoIF.RetornaMensagem(FrameworkMensagemEnum.ECF_DLL_DARUMA_INEXISTENTE));
				}
				else
					if (!File.Exists(arquivoIni))
					{
						string versao = "";
						DarumaFramework.eVerificarVersaoDLL_Daruma(ref versao);
						// The file is checked again after the version call; only if it now exists
						// are defaults set and saved.
						if (File.Exists(arquivoIni))
						{
							this.SetarValoresPadrao();
							// Returns before this method's own closing EstruturaPastas call;
							// Salvar makes that call itself.
							return this.Salvar();
						}
					}
					else
					{
						// Defaults go in first because several properties, such as TipoLmf,
						// MensagemApl1, SangriaMensagem and ReducaoZAutomatica, are not read
						// below; they keep their defaults and Salvar writes those back.
						this.SetarValoresPadrao();
						// Cria as variaveis
						string sValorRetorno = new string(' ', 1);
						// Le as informações das variaveis
						DarumaFramework.regRetornaValorChave_DarumaFramework("ECF", "CaracterSeparador", ref sValorRetorno);
						// Each read fills a string made beforehand with spaces; lengths follow the
						// values expected, 1 for flags, 9 for the port, 299 for LocalArquivos.
						CaracterSeparador = sValorRetorno.ToChar();
						// The one-character buffer is reused for every flag and TipoRegistro until
						// the port read below.
						sValorRetorno = new string(' ', 1);
						DarumaFramework.regRetornaValorChave_DarumaFramework("ECF", "NaoAvisarPoucoPapel", ref sValorRetorno);
						NaoAvisarPoucoPapel = sValorRetorno.ToBool();
						DarumaFramework.regRetornaValorChave_DarumaFramework("ECF", "ReceberAvisoEmArquivo", ref sValorRetorno);
						ReceberAvisoEmArquivo = sValorRetorno.ToBool();
						DarumaFramework.regRetornaValorChave_DarumaFramework("ECF", "ReceberDescricaoAvisoEmArquivo", ref sValorRetorno);
						ReceberDescricaoAvisoEmArquivo = sValorRetorno.ToBool();
						DarumaFramework.regRetornaValorChave_DarumaFramework("ECF", "ReceberDescricaoErroEmArquivo", ref sValorRetorno);
						ReceberDescricaoErroEmArquivo = sValorRetorno.ToBool();
						DarumaFramework.regRetornaValorChave_DarumaFramework("ECF", "ReceberErroEmArquivo", ref sValorRetorno);
						ReceberErroEmArquivo = sValorRetorno.ToBool();
						DarumaFramework.regRetornaValorChave_DarumaFramework("ECF", "ReceberInfoEstendida", ref sValorRetorno);
						ReceberInfoEstendida = sValorRetorno.ToBool();
						DarumaFramework.regRetornaValorChave_DarumaFramework("ECF", "ReceberInfoEstendidaEmArquivo", ref sValorRetorno);
						ReceberInfoEstendidaEmArquivo = sValorRetorno.ToBool();
						DarumaFramework.regRetornaValorChave_DarumaFramework("ECF", "RetornarAvisoErro", ref sValorRetorno);
						RetornarAvisoErro = sValorRetorno.ToBool();
						DarumaFramework.regRetornaValorChave_DarumaFramework("ECF", "SinalSonoroIniciar", ref sValorRetorno);
						SinalSonoroIniciar = sValorRetorno.ToBool();
						DarumaFramework.regRetornaValorChave_DarumaFramework("START", "TipoRegistro", ref sValorRetorno);
						TipoRegistro = sValorRetorno.ToInt32();
						sValorRetorno = new string(' ', 9);
						DarumaFramework.regRetornaValorChave_DarumaFramework("ECF", "PortaSerial", ref sValorRetorno);
						PortaSerial = sValorRetorno.Trim();
						sValorRetorno = new string(' ', 6);
						DarumaFramework.regRetornaValorChave_DarumaFramework("ECF", "Velocidade", ref sValorRetorno);
						Velocidade = sValorRetorno.ToInt32();
						sValorRetorno = new string(' ', 299);
						DarumaFramework.regRetornaValorChave_DarumaFramework("START", "LocalArquivos", ref sValorRetorno);
						LocalArquivos = sValorRetorno.Trim();
						int Decimais = 0;
						int DecimaisQtd = 0;
						// Both counts come from one call; the first goes to _numDecQtde and the
						// second to _numDecVlr.
						DarumaFramework.rLerDecimaisInt_ECF_Daruma(ref Decimais, ref DecimaisQtd);
						// Only the first digit of each count is kept, so 23 becomes 2 and 3 stays
						// 3; if the conversion throws, the saved value is restored.
						int saveDec = Decimais;
						try
						{
							string decimais = Decimais.ToString();
							if (decimais.IsNotNullOrEmpty() && decimais.Length > 0)
								Decimais = decimais.Substring(0, 1).ConvertTo<int>();
						}
						catch { Decimais = saveDec; }
						_numDecQtde = Decimais.ToInt16();
						saveDec = DecimaisQtd;
						try
						{
							string decimaisQtd = DecimaisQtd.ToString();
							if (decimaisQtd.IsNotNullOrEmpty() && decimaisQtd.Length > 0)
								DecimaisQtd = decimaisQtd.Substring(0, 1).ConvertTo<int>();
						}
						catch { DecimaisQtd = saveDec; }
						_numDecVlr = DecimaisQtd.ToInt16();
						sValorRetorno = new string(' ', 1);
						DarumaFramework.rRetornarInformacao_ECF_Daruma("113", ref sValorRetorno);
						// Any positive number from information item 113 counts as an enabled
						// guillotine.
						_guilhotinaHabilitada = sValorRetorno.ToInt32() > 0;
						sValorRetorno = new string(' ', 1);
						DarumaFramework.regRetornaValorChave_DarumaFramework("ECF", "ArredondarTruncar", ref sValorRetorno);
						// Only an exact "T" selects truncation; any other text, including an
						// unchanged blank buffer, gives IAT_IF.A.
						switch (sValorRetorno)
						{
							case "T":
								Iat = IAT_IF.T;
								break;
							default:
								Iat = IAT_IF.A;
								break;
						}
						sValorRetorno = new string(' ', 1);
						DarumaFramework.regRetornaValorChave_DarumaFramework("ECF", "ModoGaveta", ref sValorRetorno);
						ModoGaveta = sValorRetorno;
                        // A separate two-character buffer is used, and a value that converts to
                        // zero or less falls back to 15.
                        string sValorRetorno1 = new string(' ', 2);
                        DarumaFramework.regRetornaValorChave_DarumaFramework("ECF\\CF", "TamanhoMinimoDescricao", ref sValorRetorno1);
                        TamMaxDesc1Linha = ConvertType.ToInt32(sValorRetorno1);
                        if (TamMaxDesc1Linha <= 0)
                            TamMaxDesc1Linha = 15;
						sValorRetorno1 = new string(' ', 10);
						DarumaFramework.regRetornaValorChave_DarumaFramework("ECF\\REDUCAOZ", "TimeOutReducaoZ", ref sValorRetorno1);
						// A value that cannot be read gives 0, so the default wins; stored 1800
						// becomes 3600, while stored 7200 stays 7200.
						int t = sValorRetorno1.ToInt32OrDefault(0);
						TimeOutReducaoZ = t < TimeOutReducaoZ ? TimeOutReducaoZ : t;
						// Loading ends by saving, which cuts the strings, rewrites every key and
						// patches the XML again; its result becomes this method's result.
						retorno = this.Salvar();
					}
			}
			catch
			{
				// Same pattern as Salvar: SUCESSO with ECF_DADOS_INVALIDOS in Erros.
				retorno.Retorno = RetornoIF.RetornaMensagem(FrameworkMensagemEnum.SUCESSO);
				retorno.Erros.Add(RetornoIF.RetornaMensagem(FrameworkMensagemEnum.ECF_DADOS_INVALIDOS));
			}
            ECF.EstruturaPastas(false, "Daruma");
			return retorno;
		}
		#endregion Carrega
		#region SetaValoresPadrao
		/// <summary>
		/// Sets every settable property to its default without writing anything; Salvar must be
		/// called to store them. The decimal counts and the guillotine flag are left as they are,
		/// and the default messages fit within the 42 and 619 character cuts in Salvar.
		/// </summary>
		public void SetarValoresPadrao()
		{
			TipoLmf = LMF_IF.MFD;
			PortaSerial = "COM1";
			ReducaoZAutomatica = false;
			Velocidade = 9600;
			Iat = IAT_IF.A;
			LocalArquivos = "C:\\";
			SangriaMensagem = "****** Exemplo Sistemas Comerciais ******" + "\n" + "********* www.sistemas.example *********";
			SuprimentoMensagem = "****** Exemplo Sistemas Comerciais ******" + "\n" + "********* www.sistemas.example *********";
			AguardarImpressao = true;
			ArquivoLeituraX = "LeituraX.ser";
			CaracterSeparador = ';';
			ControleAutomatico = false;
			MaxFechamentoAutomatico = 0;
			MensagemApl1 = "****** Exemplo Sistemas Comerciais ******";
			MensagemApl2 = "********* www.sistemas.example *********";
			NaoAvisarPoucoPapel = false;
			ReceberAvisoEmArquivo = false;
			ReceberDescricaoAvisoEmArquivo = false;
			ReceberDescricaoErroEmArquivo = false;
			ReceberErroEmArquivo = false;
			ReceberInfoEstendida = true;
			ReceberInfoEstendidaEmArquivo = false;
			RetornarAvisoErro = true;
			SinalSonoroIniciar = true;
			TipoRegistro = 2;
			AvisarReducaoZ = false;
			ExecutarAntesOuDepois = true;
			ModoGaveta = "0";
            TamMaxDesc1Linha = 15;
			AguardarBitmapRZ = 1;
			TimeOutReducaoZ = 3600;
		}
		#endregion SetaValoresPadrao
		#endregion Funções Publicas
	}
	#endregion Classe
}
