/*
 * Drives a scale through the PCSCALE native functions instead of a port held open by this class.
 * AbreComunicacao checks for PcScale.dll and saves scale 0, model 6, the port number and 9600 baud
 * through SalvaParametrosBalanca. PegaPeso then polls the status and reads the weight, and
 * EncerraComunicacao has nothing to release. ExportaTXT writes the product and sector files, and
 * the FZCS classes reuse this export.
 */
using Draberix.Automacao.Balanca.Enumerados;
using Draberix.Framework.IO;

using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
 
namespace Draberix.Automacao.Balanca.Filizola 
{
	/// Classe GEN da Balanca
	public class FZPCSCALEBP : BP, IBP 
	{
		private const Int32 BALANCA = 0; // 0 = Balanca 1
		private const Int32 MODELO = 6; // 6 = DB9 = FC5/FS5 (USB)
		private const Int32 VELOCIDADE = 9600;
		/// <summary>
		/// Selector of the status read in PegaPeso; the weight is read with PESO.
		/// </summary>
		private const Int32 INFORMACAO = 0; // 0 = Ultima pesagem			
		private const Int32 PESO = 1; // 1 = Peso final

		#region VerificaDll
		
		/// <summary>
		/// Efetua a verificação para ver se o arquivo está presente no diretório executável.
		/// </summary>
		RetornoBP VerificaDll()
		{
			var ret = new RetornoBP();

			try
			{
				EstruturaPastas(true, "Filizola");
				var caminho = Directory.GetCurrentDirectory();
				caminho += @"\PcScale.dll";

				// A missing PcScale.dll is reported with message code 9; any exception while
				// checking gives DllNaoEncontrada.
				if (File.Exists(caminho))
					ret.Retorno = RetornoBP.RetornaMensagem((int)InfoBP.Sucesso);
				else
					ret.Erros.Add(RetornoBP.RetornaMensagem(9));
			}
			catch
			{
				ret.Erros.Add(RetornoBP.RetornaMensagem((int)ErrosBP.DllNaoEncontrada));
			}
			
			EstruturaPastas(false, "Filizola");
			return ret;
		}
		#endregion

        #region ExportaTXT

		/// <summary>
		/// Exporta arquivo TXT.
		/// </summary>
		public virtual RetornoBP ExportaTXT(string diretorio, List<ProdutoArquivoTxt> produtos)
		{
			var ret = new RetornoBP();

			var listaCadastro = new List<string>();
			var listaSetor = new List<string>();

			try
			{
				// An empty or null directory is rejected before any file is touched; a null
				// produtos list throws in foreach and is reported as ExportarTxtBalanca.
				if (!string.IsNullOrEmpty(diretorio))
				{
					foreach (var p in produtos)
					{
						// Both lists are passed by ref to every product in turn and written only
						// afterwards.
						p.RecuperarLinhasFLZ(ref listaCadastro, ref listaSetor);
					}

					var caminhoCadastro = diretorio + @"\CADTXT.TXT";
					var caminhoSetor = diretorio + @"\SETORTXT.TXT";

					// CADTXT.TXT and SETORTXT.TXT are deleted first, so nothing from an earlier
					// export remains in them.
					if (File.Exists(caminhoCadastro))
						File.Delete(caminhoCadastro);

					if (File.Exists(caminhoSetor))
						File.Delete(caminhoSetor);

					FileHelper.Write(caminhoCadastro, listaCadastro, true, Encoding.ASCII, true, true);
					FileHelper.Write(caminhoSetor, listaSetor, true, Encoding.ASCII, true, true);

					ret.Retorno = RetornoBP.RetornaMensagem((int)InfoBP.Sucesso);
				}
				else
				{
					ret.Erros.Add(RetornoBP.RetornaMensagem((int)ErrosBP.PastaEntradaInvalida_Exportar));
				}
			}
			catch (Exception ex)
			{
		  		ret.Erros.Add(RetornoBP.RetornaMensagem((int)ErrosBP.ExportarTxtBalanca, ex));
			}

			return ret;
		}
		#endregion

        #region EncerraComunicacao				
		/// <summary>
		/// No connection is kept, so closing always reports Sucesso.
		/// </summary>
		public virtual RetornoBP EncerraComunicacao()
		{
			var ret = new RetornoBP();

			ret.Retorno = RetornoBP.RetornaMensagem((int)InfoBP.Sucesso);
			return ret;
		}
        #endregion

	    #region AbreComunicacao
		/// <summary>
		/// Unlike the FZCS classes, no port is opened and VerificaPortaCOM is not called: the port
		/// number goes straight to SalvaParametrosBalanca, and a false answer becomes
		/// BalancaAberturaInvalida.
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

                    var x = (int)portaCom;
                    EstruturaPastas(true, "Filizola");
                    Boolean bonito = PCSCALE.SalvaParametrosBalanca(BALANCA, MODELO, x, VELOCIDADE);

                    if (bonito == true)
                    {
                        ret.Retorno = RetornoBP.RetornaMensagem((int)InfoBP.Sucesso);
                    }
                    else
                    {
                        ret.Erros.Add(RetornoBP.RetornaMensagem((int)ErrosBP.BalancaAberturaInvalida));
                    }
				}
			}
			catch (Exception ex)
			{
                ret.Erros.Add(RetornoBP.RetornaMensagem((int)ErrosBP.ConfigurarPortaBalanca, ex));
			}

            EstruturaPastas(false, "Filizola");
            return ret;
		}
        #endregion

		#region PegaPeso

		/// <summary>
		/// Reads the status up to three times (cont 0, 1, 2) with no pause between reads. Status 2
		/// makes it read PESO and return Sucesso, and a third miss adds BalancaPesoNulo. vlrPeso is
		/// written only on success, so otherwise the caller's value stays as passed.
		/// </summary>
		public virtual RetornoBP PegaPeso(ref decimal vlrPeso)
		{
			var ret = new RetornoBP();

			try
			{
                ret = VerificaDll();
                if (ret.Erros.Count == 0)
				{
					ret = new RetornoBP();
					var cont = 0;
					EstruturaPastas(true, "Filizola");
					while (cont <= 2)
					{
						var status = PCSCALE.ObtemInformacao(BALANCA, INFORMACAO).ToInt32();

						if (status == 2) // 2 = Estável e Dentro do Limite
						{
							vlrPeso = PCSCALE.ObtemInformacao(BALANCA, PESO).ToDecimal();
							ret.Retorno = RetornoBP.RetornaMensagem((int)InfoBP.Sucesso);
							break;
						}
						
						if (cont == 2)
						{
							ret.Erros.Add(RetornoBP.RetornaMensagem((int)ErrosBP.BalancaPesoNulo));
						}

						cont++;
					}
				}
			}
			catch (Exception ex)
			{
				ret.Erros.Add(RetornoBP.RetornaMensagem((int)ErrosBP.BalancaPesar, ex));
			}

			EstruturaPastas(false, "Filizola");
			return ret;
		}
		#endregion
	}
}
