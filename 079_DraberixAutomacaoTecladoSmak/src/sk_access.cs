namespace Draberix.Automacao.Teclado.Smak
{
	using System.Runtime.InteropServices;
	
	/// <summary>
	/// Native entry points of the keyboard driver. Each returns an int, and SK44TEC treats 0 from
	/// Disp and Gotoxy as success.
	/// </summary>
	internal sealed class sk_access
    {
		// Exibicao
		
		[DllImport(@"\Drivers\Teclado\Smak\sk_access.dll",
			 CharSet=CharSet.Ansi, EntryPoint="Disp")]
		public static extern int Disp(
			string texto);

		[DllImport(@"\Drivers\Teclado\Smak\sk_access.dll",
			 CharSet=CharSet.Ansi, EntryPoint="Clear_Disp")]
		public static extern int Clear_Disp();
		
		[DllImport(@"\Drivers\Teclado\Smak\sk_access.dll",
			 CharSet=CharSet.Ansi, EntryPoint="Clear_L1")]
		public static extern int Clear_L1();

		[DllImport(@"\Drivers\Teclado\Smak\sk_access.dll",
			 CharSet=CharSet.Ansi, EntryPoint="Apaga_L1")]
		public static extern int Apaga_L1();

		[DllImport(@"\Drivers\Teclado\Smak\sk_access.dll",
			 CharSet=CharSet.Ansi, EntryPoint="Clear_L2")]
		public static extern int Clear_L2();

		[DllImport(@"\Drivers\Teclado\Smak\sk_access.dll",
			 CharSet=CharSet.Ansi, EntryPoint="Apaga_L2")]
		public static extern int Apaga_L2();

		[DllImport(@"\Drivers\Teclado\Smak\sk_access.dll",
			 CharSet=CharSet.Ansi, EntryPoint="Free_Sk_Access")]
		public static extern int Free_Sk_Access();

		[DllImport(@"\Drivers\Teclado\Smak\sk_access.dll",
			 CharSet=CharSet.Ansi, EntryPoint="Line_Feed")]
		public static extern int Line_Feed();

		/// <summary>
		/// The column comes first and the line second, and MovimentaCursor passes them in that
		/// order.
		/// </summary>
		[DllImport(@"\Drivers\Teclado\Smak\sk_access.dll",
			 CharSet=CharSet.Ansi, EntryPoint="Gotoxy")]
		public static extern int Gotoxy(
			int coluna,
			int linha);

		[DllImport(@"\Drivers\Teclado\Smak\sk_access.dll",
			 CharSet=CharSet.Ansi, EntryPoint="Back_Space")]
		public static extern int Back_Space();

		//Redirect dados USB -> Serial SMAK
		[DllImport(@"\Drivers\Teclado\Smak\sk_access.dll", CharSet=CharSet.Ansi, EntryPoint="Redirect")]
		public static extern int Redirect();

		//caso o teclado fique preso no driver de entrada USB/TCL, usar este método para retornar ao display
		[DllImport(@"\Drivers\Teclado\Smak\sk_access.dll", CharSet=CharSet.Ansi, EntryPoint="Reset_Interface")]
		public static extern int Reset_Interface();

		//método que ativa mostra os comandos do booty no display do teclado
		[DllImport(@"\Drivers\Teclado\Smak\sk_access.dll", CharSet=CharSet.Ansi, EntryPoint="Set_Eco_On")]
		public static extern int Set_Eco_On();

		//método que desativa mostra os comandos do booty no display do teclado
		[DllImport(@"\Drivers\Teclado\Smak\sk_access.dll", CharSet=CharSet.Ansi, EntryPoint="Set_Eco_Off")]
		public static extern int Set_Eco_Off();
	}
}
