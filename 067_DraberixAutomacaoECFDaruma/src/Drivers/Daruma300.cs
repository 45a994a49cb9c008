/*
 * Declares P/Invoke entry points into two native Daruma libraries. Daruma300Net.dll supplies the
 * two bool functions, and every other entry comes from Daruma300.dll and returns int. The class
 * holds only static externs, so it is used purely as a namespace for direct native calls. Strings
 * and chars use the default DllImport marshaling, which on .NET Framework is ANSI.
 */
using System.Runtime.InteropServices;

using Draberix.Framework.Core;

namespace Draberix.Automacao.ECF.Daruma.Drivers
{
	internal sealed class Daruma300
	{
		/// <summary>
		/// A bool return is marshaled from a 4-byte Win32 BOOL by default.
		/// </summary>
		[DllImport("Daruma300Net.dll")]
		public static extern bool FecharCupom(string Desconto12, string Mensagem);

		[DllImport("Daruma300Net.dll")]
		public static extern bool TextoLivre(string Porta, string Texto);

		[DllImport("Daruma300.dll")]
		public static extern int DAR_AbreSerial(string conf);

		/// <summary>
		/// Size is passed separately from buf; many entries also take a char wait as their last
		/// argument.
		/// </summary>
		[DllImport("Daruma300.dll")]
		public static extern int DAR_Envia(string buf, int Size, char wait);

		[DllImport("Daruma300.dll")]
		public static extern int DAR_FechaSerial(string wait);

		[DllImport("Daruma300.dll")]
		public static extern int DAR_Erro();

		/// <summary>
		/// VBByRefStr passes dest by reference, so text written by the library is copied back into
		/// the managed string.
		/// </summary>
		[DllImport("Daruma300.dll")]
		public static extern int DAR_Resposta([MarshalAs(UnmanagedType.VBByRefStr)] ref string dest, int maxlen);

		[DllImport("Daruma300.dll")]
		public static extern int DAR_LeEstadoDoc(char wait);

		[DllImport("Daruma300.dll")]
		public static extern int DAR_LeRegsFiscais(char wait);

		[DllImport("Daruma300.dll")]
		public static extern int DAR_LeRegsNaoFiscais(char wait);

		[DllImport("Daruma300.dll")]
		public static extern int DAR_AbreCupomFiscal(char wait);

		/// <summary>
		/// The Desc* item entries share the same leading parameters (St, Cod, D_a, Porc, Preco,
		/// Quant); the two-line, three-line and unit-price forms add Unid before Desc.
		/// </summary>
		[DllImport("Daruma300.dll")]
		public static extern int DAR_Desc1Lin6Dig(string St,
					string Cod,
					char D_a,
					string Porc,
					string Preco,
					string Quant,
					string Desc,
					char wait
				);

		[DllImport("Daruma300.dll")]
		public static extern int DAR_Desc2Lin6Dig(string St,
					string Cod,
					char D_a,
					string Porc,
					string Preco,
					string Quant,
					string Unid,
					string Desc,
					char wait
				);


		[DllImport("Daruma300.dll")]
		public static extern int DAR_Desc3Lin6Dig(string St,
					string Cod,
					char D_a,
					string Porc,
					string Preco,
					string Quant,
					string Unid,
					string Desc,
					char wait
				);

		[DllImport("Daruma300.dll")]
		public static extern int DAR_Desc1Lin13Dig(string St,
					string Cod,
					char D_a,
					string Porc,
					string Preco,
					string Quant,
					string Desc,
					char wait
				);


		[DllImport("Daruma300.dll")]
		public static extern int DAR_Desc2Lin13Dig(string St,
					string Cod,
					char D_a,
					string Porc,
					string Preco,
					string Quant,
					string Unid,
					string Desc,
					char wait
				);


		[DllImport("Daruma300.dll")]
		public static extern int DAR_Desc3Lin13Dig(string St,
					string Cod,
					char D_a,
					string Porc,
					string Preco,
					string Quant,
					string Unid,
					string Desc,
					char wait
				);

		[DllImport("Daruma300.dll")]
		public static extern int DAR_DescPreUn3dF53(string St,
					string Cod,
					char D_a,
					string Porc,
					string Preco,
					string Quant,
					string Unid,
					string Desc,
					char wait
				);

		[DllImport("Daruma300.dll")]
		public static extern int DAR_DescPreUn3d(string St,
					string Cod,
					char D_a,
					string Porc,
					string Preco,
					string Quant,
					string Unid,
					string Desc,
					char wait
				);

		[DllImport("Daruma300.dll")]
		public static extern int DAR_CancelaItem(string NumItem, char wait);

		[DllImport("Daruma300.dll")]
		public static extern int DAR_SubTotal(char wait);

		[DllImport("Daruma300.dll")]
		public static extern int DAR_Totaliza(char D_a, string Val, char wait);

		[DllImport("Daruma300.dll")]
		public static extern int DAR_DescFormPag(char Tipo, string Val, string Text, char wait);

		[DllImport("Daruma300.dll")]
		public static extern int DAR_IdentConsum(string Text, char wait);

		[DllImport("Daruma300.dll")]
		public static extern int DAR_FechaCupom(string Text, char wait);

		[DllImport("Daruma300.dll")]
		public static extern int DAR_CupomAdicional(char wait);

		[DllImport("Daruma300.dll")]
		public static extern int DAR_CancelaDoc(char wait);

		[DllImport("Daruma300.dll")]
		public static extern int DAR_AbreCNFV(char Id, char Tipo, string Coo, string Val, char wait);

		[DllImport("Daruma300.dll")]
		public static extern int DAR_AbreX(char wait);

		[DllImport("Daruma300.dll")]
		public static extern int DAR_LinhaX(string Text, char wait);

		[DllImport("Daruma300.dll")]
		public static extern int DAR_FechaX(char wait);

		[DllImport("Daruma300.dll")]
		public static extern int DAR_AbreCNFNV(char Id, char D_a, string Desc, string Val, string Text, char wait);

		[DllImport("Daruma300.dll")]
		public static extern int DAR_LeituraX(char wait);

		[DllImport("Daruma300.dll")]
		public static extern int DAR_ReducaoZ(string DatHor, char wait);

		/// <summary>
		/// Like DAR_Erro, this entry takes no arguments at all.
		/// </summary>
		[DllImport("Daruma300.dll")]
		public static extern int DAR_AbreGaveta();

		[DllImport("Daruma300.dll")]
		public static extern int DAR_MontaMapaResumo(char wait);

		[DllImport("Daruma300.dll")]
		public static extern int DAR_LeStatus(char wait);
	}
}
