#pragma warning disable 1591

namespace Draberix.Checker
{
	using System;

	public static class CADASTRO
	{
		public static int Run(Draberix.Models.mdlBaseEdit E)
		{
			return Run(0, Draberix.Models.enmStatusForm.Novo, E);
		}
		public static int Run
				(int aCod, Draberix.Models.enmStatusForm aTipo, Draberix.Models.mdlBaseEdit E)
		{
			try
			{
				int Ret = 0;

				E.ID.CentralObject = aCod;
				E.StatusForm = aTipo;
				if (E.Confirmed()) {
					Ret = E.ID.ToInt();
				}

				return Ret;
			}
			catch(NullReferenceException erro_nullReference) {
				dtDraberix.Checker.Global.dados.le.Save(erro_nullReference.Message);
				return 0;
			}
			catch(Exception) {
				return 0;
			}
		}

		public static void TelaDados(ref int Code, string xMsg_erro, Draberix.Models.mdlBaseEdit E)
		{
			TelaDados(ref Code, xMsg_erro, E, Draberix.Models.enmStatusForm.Edicao);
		}

		public static void TelaDados
			(ref int Code, string xMsg_erro, Draberix.Models.mdlBaseEdit E, Draberix.Models.enmStatusForm sf)
		{
			if (Code != 0) {
				Code = Run(Code, sf, E);
			} else {
				Draberix.Dialog.Msg.Warning(xMsg_erro);
			}
		}

	}

	#pragma warning restore 1591
}
