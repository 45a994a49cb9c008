/*
 * Reads a weight from a scale on a serial port once P05.dll and borlndmm.dll are found in the
 * current directory. AbreComunicacao validates the port through VerificaPortaCOM and opens the
 * shared _serialPort. PegaPeso reopens that port, polls it and turns the digits it returns into a
 * decimal, and EncerraComunicacao closes it. The port methods report through RetornoBP.Erros
 * instead of throwing and end with EstruturaPastas(false, "Toledo"), while product export goes to
 * FZPCSCALEBP.
 */
using Draberix.Automacao.Balanca.Enumerados;

using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
 
namespace Draberix.Automacao.Balanca.Filizola
{
	public class FZCS15 : BP, IBP
	{
		/// <summary>
		/// Shared by every method; only PortName changes later, so PegaPeso uses COM1 if
		/// AbreComunicacao never set another name.
		/// </summary>
		private SerialPort _serialPort = new SerialPort("COM1", 2400, Parity.None, 8, StopBits.One);
		private const string LOCAL_ESCRITA = "";
		private const Int32 VELOCIDADE = 2400;

		#region VerificaDll
		/// <summary>
		/// P05.dll missing gives Dll_NaoInstalada, P05 present without borlndmm gives
		/// Dll_NaoEncontrada, and any exception gives DllNaoEncontrada; Retorno is Sucesso only
		/// when both files exist.
		/// </summary>
		static RetornoBP VerificaDll()
		{
			var ret = new RetornoBP();

			try
			{
				EstruturaPastas(true, "Toledo");

				var caminho = Directory.GetCurrentDirectory();

				caminho += @"\P05.dll";

				if (File.Exists(caminho))
				{
					caminho = caminho.Replace("P05", "borlndmm");

					if (File.Exists(caminho))
					{
						ret.Retorno = RetornoBP.RetornaMensagem((int)InfoBP.Sucesso);
					}
					else
					{
						ret.Erros.Add(RetornoBP.RetornaMensagem((int)ErrosBP.Dll_NaoEncontrada));
					}
				}
				else
				{
					ret.Erros.Add(RetornoBP.RetornaMensagem((int)ErrosBP.Dll_NaoInstalada));
				}
			}
			catch (Exception)
			{
				ret.Erros.Add(RetornoBP.RetornaMensagem((int)ErrosBP.DllNaoEncontrada));
			}

			EstruturaPastas(false, "Toledo");

			return ret;
		}
		#endregion

		#region AbreComunicacao

		/// <summary>
		/// The raw porta string becomes PortName only when VerificaPortaCOM answers Sucesso;
		/// otherwise its result is returned and nothing is opened.
		/// </summary>
		public virtual RetornoBP AbreComunicacao(string porta)
		{
			var ret = new RetornoBP();
			try
			{
				ret = VerificaDll();

				if (ret.Erros.Count == 0)
				{
					ret = new RetornoBP();
					var portaCom = (PortaCOM)0;

					Boolean result = porta.AsString().TryConvertTo(ref portaCom);
					ret = VerificaPortaCOM(portaCom);

					if (ret.Retorno.Codigo == (int)InfoBP.Sucesso)
					{
						EstruturaPastas(true, "Toledo");
						var x = (int)portaCom;

						_serialPort.PortName = porta;
						_serialPort.Open();
						ret.Retorno = RetornoBP.RetornaMensagem((int)InfoBP.Sucesso);
					}
				}
			}
			catch (Exception ex)
			{
				ret.Erros.Add(RetornoBP.RetornaMensagem((int)ErrosBP.ConfigurarPortaBalanca, ex));
			}

			EstruturaPastas(false, "Toledo");

			return ret;
		}
		#endregion

		#region EncerraComunicacao

		/// <summary>
		/// Encerra a conexão com a porta COM da balança
		/// </summary>
		/// <returns>Sucesso ou fracasso</returns>
		public virtual RetornoBP EncerraComunicacao()
		{
			var ret = new RetornoBP();
			try
			{
				_serialPort.Close();
				ret.Retorno = RetornoBP.RetornaMensagem((int)InfoBP.Sucesso);
			}
			catch (Exception ex)
			{
				ret.Erros.Add(RetornoBP.RetornaMensagem((int)ErrosBP.FecharPortaBalanca, ex));
				EstruturaPastas(false, "Toledo");
			}

			EstruturaPastas(false, "Toledo");
			return ret;
		}
		#endregion

		#region PegaPeso

		/// <summary>
		/// Stops at 15 rounds, at 3 seconds or at the first positive weight; vlrPeso is zeroed
		/// first, so the caller gets 0 with BalancaPesoNulo when nothing usable arrived.
		/// </summary>
		public virtual RetornoBP PegaPeso(ref decimal vlrPeso)
		{
			vlrPeso = 0;
			var ret = new RetornoBP();
			var cont = 0;
			try
			{
				ret = VerificaDll();
				_serialPort.Close();
				_serialPort.Open();

				if (ret.Erros.Count == 0)
				{
					var pasta = LOCAL_ESCRITA.Trim() == "" ? Directory.GetCurrentDirectory() : "";

					ret = new RetornoBP();
					var inicio = DateTime.Now;
					EstruturaPastas(true, "Toledo");

					while (cont < 15)
					{
						if (DateTime.Now.Subtract(inicio).TotalSeconds >= 3)
						{
							break;
						}

						// Reads only what is already buffered; right after the write that may be
						// nothing, which leaves texto empty until a later round.
						_serialPort.Write(Convert.ToString((char)5));

						var bytes = new byte[_serialPort.BytesToRead];
						_serialPort.Read(bytes, 0, bytes.Length);

						var texto = "";

						foreach (var b in bytes)
						{
							if (b <= 57 && b >= 48)
							{
								var c = Convert.ToChar(b);
								texto += Convert.ToString(c);
							}
						}

						if (texto != "")
						{
							// texto holds digits only, so IndexOf((char)2) is -1 and Substring
							// starts at 0: 01234567890 becomes 01234, then 01,234.
							if (texto.Length % 11 == 0)
							{
								texto = texto.Substring(texto.IndexOf((char)2) + 1, 5);
								texto = texto.Insert(2, ",");
							}
							else if (texto.Length == 5 || texto.Length == 8)
							{
								// A leading zero puts the comma after the first digit (01500 →
								// 0,1500), otherwise after the second (12500 → 12,500).
								if (texto.Substring(0, 1) == "0")
									texto = texto.Insert(1, ",");
								else
									texto = texto.Insert(2, ",");
							}
							else
							{
								// Other lengths keep four digits (1234567 → 1,234); with fewer
								// than four digits Substring throws and the call ends with
								// BalancaPesar.
								texto = texto.Substring(texto.IndexOf((char)2) + 1, 4);
								texto = texto.Insert(1, ",");
							}
							vlrPeso = texto.ConvertTo<decimal>();
						}

						if (vlrPeso > 0)
						{
							break;
						}

						cont++;

						// Espera por 100 milessegundos para evitar loop que não espera e a porta 
						// com .read() não consegue finalizar a execuçãoe fica parada
						System.Threading.Thread.Sleep(100);
					}

					if (vlrPeso > 0)
					{
						ret.Retorno = RetornoBP.RetornaMensagem((int)InfoBP.Sucesso);
					}
					else
					{
						ret.Erros.Add(RetornoBP.RetornaMensagem((int)ErrosBP.BalancaPesoNulo));
					}
				}
			}
			catch (Exception ex)
			{
				ret.Erros.Add(RetornoBP.RetornaMensagem((int)ErrosBP.BalancaPesar, ex));
			}

			EstruturaPastas(false, "Toledo");

			return ret;
		}

		#endregion

		#region ExportaTXT

		/// <summary>
		/// O arquivo de produtos Filizola (CADTXT/SETORTXT) é o mesmo do FZPCSCALEBP.
		/// </summary>
		public virtual RetornoBP ExportaTXT(string diretorio, List<ProdutoArquivoTxt> produtos)
		{
			return new FZPCSCALEBP().ExportaTXT(diretorio, produtos);
		}
		#endregion
	}
}
