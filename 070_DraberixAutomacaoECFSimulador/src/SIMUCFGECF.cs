/*
 * Holds configuration values for the simulated fiscal printer behind the ICFGECF interface, and
 * most properties are tagged with DraberixTestProperty. Saving and loading touch no storage; they
 * only return a result built from message code 1.
 */
using System.Security;
using Draberix.Automacao.ECF.Structs;
using Draberix.Framework.IO;
using Draberix.Framework.Core.TestTools;

namespace Draberix.Automacao.ECF.Simulador
{
	[DraberixTestAssemblySetting]
	public class SIMUCFGECF : ICFGECF
	{
		#region [ Campos acessados pelo teste ]

		[DraberixTestProperty]
		public LMF_IF TipoLmf { get; set;}
		
		[DraberixTestProperty]
		public string PortaSerial { get; set;}

		/// <summary>
		/// Unlike its neighbours, this property carries no DraberixTestProperty attribute.
		/// </summary>
		public bool ReducaoZAutomatica { get; set; }
		
		[DraberixTestProperty]
		public string SangriaMensagem { get; set; }
		
		[DraberixTestProperty]
		public string SuprimentoMensagem { get; set;}
		
		[DraberixTestProperty]
		public int Velocidade { get; set;}
		
		[DraberixTestProperty]
		public string LocalArquivos { get; set; }
		
		/// <summary>
		/// Fixed at 57 and has no setter, so callers cannot change the line width.
		/// </summary>
		public int TamanhoMaxLinha { get {return 57;} }

		[DraberixTestProperty]
		public short NumDecQtde { get; set;}

		[DraberixTestProperty]
		public short NumDecVlr { get; set; }

		[DraberixTestProperty]
		public bool GuilhotinaHabilitada { get; set; }

		[DraberixTestProperty]
		public IAT_IF Iat { get; set; }

		[DraberixTestProperty]
		public string ModoGaveta { get; set; }

		#endregion

		#region [ Métodos públicos ]

		public RetornoIF Salvar()
		{
			// Builds the result from message code 1 without writing any property; Carregar returns
			// the same kind of result without reading anything.
			RetornoIF retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(1) };
			return retorno;
		}
				
		public RetornoIF Carregar()
		{
			RetornoIF retorno = new RetornoIF { Retorno = RetornoIF.RetornaMensagem(1) };
			return retorno;
		}		
		#endregion
	}
}
