namespace Draberix.Automacao.Teclado.Smak
{
	using System;
	using System.IO;
	using System.Threading;

	/// <summary>
	/// <para/>
	/// Draberix.Automacao.Teclado.Smak.SK44TEC : Teclado.TEC, ITEC
	/// </summary>
	public class SK44TEC : TEC, ITEC
	{
		#region Constantes

		/// <summary>
		/// Zero-based column used by Limpa(int) to put the cursor back after a line is cleared.
		/// </summary>
		private const int COLUNA = 0;

		#endregion

		#region Métodos

		/// <summary>
		/// Exibe texto no teclado SMAK sem tecla no barramento USB no teclado.
		/// </summary>
		/// <param name="texto">Texto a ser exibido no display.</param>
		/// <param name="linha">Linha no display where the text will be exhibited.</param>
		/// <param name="index">Coluna no display where the text will be exhibited.</param>
		/// <param name="posicionaCursorAuto">True posiciona o cursor na linha e coluna informada nos parâmetros;
		///		<para/>False no posiciona o cursor.
		/// </param>
		private RetornoTEC ExibeTexto(string texto, int linha, int index, bool posicionaCursorAuto)
		{
			RetornoTEC retorno = new RetornoTEC();

			try
			{
				retorno = VerificaDll();

				if (retorno.Erros.Count == 0)
				{
					// Public columns start at 0 and the driver's columns start at 1. The column is
					// shifted once here, so MovimentaCursor is called with metodoLocal true and
					// does not shift it again.
					index++;

					AlterarColuna(ref index);

					texto = FormataString(texto, index);

					// If FormataString returns null or empty, nothing is sent, and the result of
					// VerificaDll is returned as it stands.
					if (!string.IsNullOrEmpty(texto))
					{
						retorno = new RetornoTEC();

                        if (posicionaCursorAuto)
                            retorno = MovimentaCursor(linha, index, true);

                        if (retorno.Erros.Count == 0)
                        {
                            retorno = new RetornoTEC();

                            DelayTeclado();

                            EstruturaPastas( true, "Smak" );

    						// Disp takes no position. Through the one-argument overload, the text
    						// goes wherever the driver's cursor already is.
    						int retProcDll = sk_access.Disp(texto);

	    					// A non-zero return adds no error to Erros.
	    					if (retProcDll == 0)
		    					retorno.Retorno = RetornoTEC.RetornaMensagem(1);

			    		}
                    }
				}
			}
			catch
			{
				retorno.Retorno = RetornoTEC.RetornaMensagem(0);
				retorno.Erros.Add(RetornoTEC.RetornaMensagem(2));
			}

			// This runs after the try/catch, so it also runs when the DLL check or a driver call
			// failed.
			EstruturaPastas( false, "Smak" );
			
			return retorno;
		}

		/// <summary>
		/// With metodoLocal true the column is taken as already one-based. With false it is shifted
		/// and clamped to 1..40, so 45 becomes 40 and -3 becomes 1.
		/// </summary>
		private RetornoTEC MovimentaCursor(int linha, int index, bool metodoLocal)
		{
			RetornoTEC retorno = new RetornoTEC();

			try
			{
				retorno = VerificaDll();

				if (retorno.Erros.Count == 0)
				{
					retorno = new RetornoTEC();
					
					AlterarLinha(ref linha);
					
					if (metodoLocal)
					{
						AlterarColuna(ref index);
					}
					else
					{
						index ++;

						if (index <= 0)
							index = 1;
						else if (index > 40)
							index = 40;
					}

					DelayTeclado();

					EstruturaPastas( true, "Smak" );

					// The column goes first, matching the Gotoxy signature.
					int retProcDll = sk_access.Gotoxy(index, linha);
					if (retProcDll == 0)
						retorno.Retorno = RetornoTEC.RetornaMensagem(1);
				}
			}
			catch
			{
				retorno.Retorno = RetornoTEC.RetornaMensagem(0);
				retorno.Erros.Add(RetornoTEC.RetornaMensagem(2));
			}

			EstruturaPastas( false, "Smak" );
			
			return retorno;
		}

		/// <summary>
		/// Verifica se o arquivo SK_ACCESS.DLL existe no diretório. 
		/// </summary>
		/// <returns>Retorno de sucesso ou não em forma de string.</returns>
		private static RetornoTEC VerificaDll()
		{
			RetornoTEC retorno = new RetornoTEC();

			try
			{
				EstruturaPastas( true, "Smak" );

				// The check looks in the process's current directory as it stands after
				// EstruturaPastas(true, "Smak").
				string path = Directory.GetCurrentDirectory();
				path = path + "\\sk_access.dll";

			    if ( File.Exists(path) )
					retorno.Retorno = RetornoTEC.RetornaMensagem(1);
                else
					retorno.Erros.Add(RetornoTEC.RetornaMensagem(7));
			}
			catch ( Exception )
			{
				retorno.Retorno = RetornoTEC.RetornaMensagem(0);
				retorno.Erros.Add(RetornoTEC.RetornaMensagem(2));
			}

			EstruturaPastas( false, "Smak" );
			
			return retorno;
		}

		/// <summary>
		/// Aguarda execução do comando no display.
		/// </summary>
		private void DelayTeclado()
		{
			// Thread.Sleep takes milliseconds, so VELOCIDADE_DISPLAY is a pause in milliseconds
			// before each driver command.
			Thread.Sleep(VELOCIDADE_DISPLAY);
		}
        #endregion

        #region ITEC Members

		#region Métodos

		/// <summary>
		/// Exibe texto no teclado SMAK sem tecla no barramento USB no teclado.
		/// </summary>
		/// <param name="texto">Texto a ser exibido no display.</param>
		/// <returns>Objeto de retorno.</returns>
		public RetornoTEC ExibeTexto(string texto)
		{
			return ExibeTexto(texto, 0, 0, false);
		}

        /// <summary>
		/// Escreve na posição x (Linha) e y (coluna) do display no teclado SMAK que está conectado no USB no computador.
		/// </summary>
		/// <param name="texto">String a ser exibida no display do Teclado.</param>
		/// <param name="linha">Linha onde a mensagem será posicionada.</param>
		/// <param name="index">Coluna onde string será posicionada.</param>
		/// <returns>Objeto de retorno.</returns>
		public RetornoTEC ExibeTexto(string texto, int linha, int index)
		{
			return ExibeTexto(texto, linha, index, true);
		}

		/// <summary>
		/// Limpa todos os displays do teclado
		/// </summary>
		public RetornoTEC Limpa()
		{
			RetornoTEC retorno = new RetornoTEC();
			try
			{
				retorno = VerificaDll();

				// The delay runs even when the DLL check failed. The return value of Clear_Disp is
				// not read, so the result is that of VerificaDll.
				DelayTeclado();

				EstruturaPastas( true, "Smak" );

				if (retorno.Erros.Count == 0)
					sk_access.Clear_Disp();
			}
			catch (Exception e) 
			{
				retorno.Retorno = RetornoTEC.RetornaMensagem(0);
				retorno.Erros.Add(RetornoTEC.RetornaMensagem(2, e));
			}

			EstruturaPastas( false, "Smak" );

			return retorno;
		}

		/// <summary>
		/// Limpa o display de acordo com a Linha.
		/// </summary>
		/// <param name="linha">Linha a ser apagada.</param>
		public RetornoTEC Limpa(int linha)
		{
			RetornoTEC retorno = new RetornoTEC();
	
			try
			{
				retorno = VerificaDll();

				if (retorno.Erros.Count == 0)
				{
					retorno = new RetornoTEC();
					AlterarLinha(ref linha);
					DelayTeclado();

					EstruturaPastas( true, "Smak" );
					// After AlterarLinha, 1 clears the first line and any other value clears the
					// second.
					if (linha == 1)
						sk_access.Clear_L1();
					else
						sk_access.Clear_L2();

					// The result of moving the cursor replaces the earlier result.
					retorno = MovimentaCursor(linha, COLUNA, true);
				}
			}
			catch (Exception e) 
			{
				retorno.Retorno = RetornoTEC.RetornaMensagem(0);
				retorno.Erros.Add(RetornoTEC.RetornaMensagem(2, e));
			}

			EstruturaPastas( false, "Smak" );
			
			return retorno;
		}

		/// <summary>
		/// Posiciona o cursor no display de acordo com a linha e a coluna.
		/// </summary>
		public RetornoTEC PosicionaCursor(int linha, int index)
		{
			return MovimentaCursor(linha, index, false);
		}

		/// <summary>
		/// Apaga um caractere da linha 2 do display.
		/// </summary>
		public RetornoTEC Backspace()
		{
			RetornoTEC retorno = new RetornoTEC();

			try
			{
				retorno = VerificaDll();
				
				DelayTeclado();

				EstruturaPastas( true, "Smak" );

				if (retorno.Erros.Count == 0)
				{
					sk_access.Back_Space();
				}
			}
			catch (Exception e) 
			{
				retorno.Retorno = RetornoTEC.RetornaMensagem(0);
				retorno.Erros.Add(RetornoTEC.RetornaMensagem(2, e));
			}

			EstruturaPastas( false, "Smak" );
			
			return retorno;
		}

		/// <summary>
		/// Altera a velocidade de exibição em milisegundos dos comandos no visor do teclado. Quanto maior o valor
		/// menor a velocidade de exibição no visor.
		/// </summary>
		/// <param name="velocidade">Velocidade de exibição dos ccomandos. Usar valores de 1 a 10 apenas. (Valor = Milisegundos * 10)
		///		<para/>Exemplo: valor de entrada (1) = 10 milisegundos.
		/// </param>
		public RetornoTEC AlteraVelocidade(int velocidade)
		{
			try
			{
				// 0 or a negative value means no pause. Otherwise the value is multiplied by 10,
				// so 1 gives 10 ms and 10 gives 100 ms.
				if (velocidade <= 0)
					velocidade = 0;
				else
					velocidade *= 10;
			}
			catch
			{
				velocidade = 100000;
			}

			return AlteraVelocidadeDisp(velocidade);
		}

		public RetornoTEC RedirectUsbSmak()
		{
			RetornoTEC retorno = new RetornoTEC();
			try
			{
				retorno = VerificaDll();

				if (retorno.Erros.Count == 0)
				{
					// Redirect runs before Set_Eco_On. Neither return value is checked, so the
					// result is that of VerificaDll.
					int retProcDll = sk_access.Redirect();
					retProcDll = sk_access.Set_Eco_On();
				}
			}
			catch
			{
				retorno.Retorno = RetornoTEC.RetornaMensagem(0);
				retorno.Erros.Add(RetornoTEC.RetornaMensagem(2));
			}

			EstruturaPastas( false, "Smak" );
			
			return retorno;
		}
        #endregion
		#endregion
	}
}
