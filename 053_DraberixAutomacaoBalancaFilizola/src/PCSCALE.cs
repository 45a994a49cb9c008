using System;
using System.Runtime.InteropServices;
 
namespace Draberix.Automacao.Balanca.Filizola 
{
	/// <summary>
	/// P/Invoke bindings to the vendor scale driver. Each import names the DLL by a path starting
	/// with a backslash, which Windows resolves from the root of the current drive, not from the
	/// executable folder.
	/// </summary>
	internal sealed class PCSCALE
	{
		/// <summary>
		/// 
		/// Comando  - Function PCSCALE.InicializaLeitura
		/// 
		/// Atribui valores a variavel que devera ter sua informacao 
		/// de BUFFER de dados destinada ao aplicativo Visual Basic, atraves de Windows 32-bit DLL 
		///
		/// Parametros : 
		/// <I>Handle</I> <b>[INTEGER] [INPUT]</b> - O Handle da variavel que a biblioteca devera atribuir a própria informacao ;
		///
		/// OBS.: A VARIAVEL O HANDLE AINDA DEVERA SER ESPECIFICADA DENTRO DO PROGRAMA COMO UMA STRING CONTANDO A
		///                MESMA CAPACIDADE E ESPACO SUFICIENTE PARA A LEITURA. 						
		///
		///
		/// Retorna : 
		/// <I>Retorno</I> <b>[BOOLEAN] [OUTPUT]</b> - Resultado do Aceite da Ordem de Posicionamento do Buffer ;
		///
		/// Sintaxe do VB > <b><I>Boolean InicializaLeitura( Byval Handle as Integer ) </I></b>
		/// 
		/// </summary>
		[DllImport("\\Drivers\\Balanca\\Filizola\\PCSCALE.DLL")]
		public static extern Boolean InicializaLeitura(
			int Handle
		);


		/// <summary>
		/// 
		/// 
		/// 
		/// 
		///
		/// Parametros : 
		/// <I>Balanca</I> <b>[INTEGER] [INPUT]</b> - Balanca alvo para salvar os dados no Arquivo de Configuracao ;
		/// <I>Modelo</I> <b>[INTEGER] [INPUT]</b> - Identificacao do modelo/tipo da balanca em uso :
		/// 
		/// <b>[0]</b> Nenhum
		/// <b>[1]</b> 2031 / 3030 N.JACK
		/// <b>[2]</b> 2031 / 3030 N.DB9
		/// <b>[3]</b> 4010 / 4020 N.JACK [Antiga]
		/// <b>[4]</b> 4010 / 4020 N.DB9
		/// <b>[5]</b> AS 146 N.JACK [Antiga]
		/// <b>[6]</b> AS 146 N.DB9
		/// <b>[7]</b> 4040 / 4550 N.JACK [Antiga]
		/// <b>[8]</b> 4020 / 4040 / 4550 N.DB9 
		/// <b>[9]</b> 4020 / 4040 / 4550 N.JACK
		/// <b>[10]</b> AS 146 N.DB9 com expansao
		/// <b>[11]</b> AS 146 N.JACK com expansao
		/// <b>[12]</b> 4020 / 4040 / 4550 DB9 com Memoria de PLUs
		/// <b>[13]</b> PS15 DB9-F 
		/// <b>[14]</b> PS 15 DB9-F Antiga
		/// <b>[15]</b> ToledoTCP0
		/// <b>[16]</b> ToledoTCP1
		/// <b>[17]</b> ToledoTCP2
		/// <b>[18]</b> ToledoTCP4
		/// <b>[19]</b> ToledoTCP5
		/// 
		///
		/// <I>Porta</I> <b>[INTEGER] [INPUT]</b> - Porta de comunicacao com a balanca selecionada (1...64) Usar Porta=0 porta TCP/IP ;
		/// <I>taxaTransmissao</I> <b>[INTEGER] [INPUT]</b> - taxa de transmissao na porta para comunicacao com a balanca (1200...115200) baud) ;
		///
		/// Retorna : 
		/// <I>Retorno</I> <b>[BOOLEAN] [OUTPUT]</b> - Retorna se a acao foi realizada com sucesso... ;
		///
		/// Sintaxe do VB > <b><I>SalvaParametrosBalanca( Byval Balanca as Integer, Byval Modelo as Integer, Byval Porta as Integer, Byval taxaTransmissao as Integer )</I></b>
		/// 
		/// </summary>
		[DllImport("\\Drivers\\Balanca\\Filizola\\PCSCALE.DLL")]
		public static extern Boolean SalvaParametrosBalanca(
			int Balanca ,
			int Modelo ,
			int Porta ,
			int taxaTransmissao
		);


		/// <summary>
		/// 
		/// Obtem informacoes da porta de comunicacao com as Balancas...
		/// 
		///
		/// Parametros : 
		/// <I>Balanca</I> <b>[INTEGER] [INPUT]</b> - Balanca alvo para salvar os dados no Arquivo de Configuracao ;
		/// <I>Informacao</I> <b>[INTEGER] [INPUT]</b> - 
		/// [0] = Status da Ultima Pesagem, podendo ser...
		///		[1] = Peso Fora do Limite Minimo;
		///		[2] = Balanca Estavel,Peso Dentro do Limite;
		///		[3] = Balanca Instavel,Peso Dentro do Limite;
		///		[4] = Balanca Estavel,Peso Fora do Limite Minimo;
		///		[5] = Balanca Instavel,Peso Fora do Limite Minimo;
		///		[6] = Balanca Instavel,Peso Fora do Limite;   
		///
		/// Portanto apartir de agora algumas funcoes de informacoes de Status nao precisaram mais ser utilizadas.[*]
		///
		/// Retorna : 
		/// <I>Retorno</I> <b>[INTEGER] [OUTPUT]</b> - Retorna o valor da informacao alvo em tempo real... ;
		///
		///	Balanca recebe um valor - Identificação da Balanca informada ao Aplicativo como TCP/IP ou PORTA COM;
		///	Informacao recebe um valor - Informação Alvo a ser retornada (0= Ultima Pesagem, 1= PesoFinais);
		///
		/// 
		/// Sintaxe do VB > <b><I>Double ObtemInformacao( Byval Balanca as Integer, Byval Informacao as Integer )</I></b>
		/// 
		/// </summary>
		[DllImport("\\Drivers\\Balanca\\Filizola\\PCSCALE.DLL")]
		public static extern Double ObtemInformacao(
			int Balanca ,
			int informacao
		);


		/// <summary>
		/// 
		/// 
		///
		/// Parametros : 
		/// <I>Balanca</I> <b>[INTEGER] [INPUT]</b> - Balanca alvo para salvar os dados no Arquivo de Configuracao ;
		/// <I>Handle</I> <b>[INTEGER] [INPUT]</b> ;
		///
		/// Retorna : 
		/// <I>Retorno</I> <b>[BOOLEAN] [OUTPUT]</b> - Retorna se a acao foi realizada com sucesso... ;
		///
		/// Sintaxe do VB > <b><I>Boolean ConfiguraBalanca( Byval Balanca as Integer, Byval Handle as Integer )</I></b>
		/// 
		/// </summary>
		[DllImport("\\Drivers\\Balanca\\Filizola\\PCSCALE.DLL")]
		public static extern Boolean ConfiguraBalanca(
			int Balanca ,
			int Handle
		);
	}
}
