/*
 * Builds the part of the PDV load script that removes payment forms, administrators and
 * form-condition links no longer valid, and records the load's send times in CFG_SYNOZA. The
 * delete methods read active, PDV-allowed payment forms and their condition pairs and pass DELETE
 * statements to GravaScript, keeping only rows whose codes appear in the generated lists.
 * GravaScriptDeleteForma writes the form deletes and then calls GravaScriptDeleteCondForma. The
 * two condition-form methods share the gerouDeleteCondForma flag, so once it is set, later calls
 * to either write nothing. atualizaDtEnvioCargaDado stores the load time and, depending on
 * OnlySettings and the stored markers, the start time, reporting the outcome through
 * RetornoAtualizouDtCargaDados and a warning.
 */
using Draberix.Class;
using Draberix.Database;
using Draberix.Dialog;
using Draberix.Sql_Assistant;
using System;
using System.Windows.Forms;

namespace Draberix.Solus.EnviaCargaPDV
{
	/// <summary>
	/// Classe responsável por concentrar os métodos de envio da carga para o PDV.
	/// </summary>
	public partial class EnviaCargaPDV
	{
		public enum enmModulo { PDV, Totem }
		public delegate void ProcessoEventHandler(int PassoAtual, int PassosTotais);       // Processo event handler
		public delegate void LogEventHandler(string Texto);

		private class ValChave
		{
			public ValChave(String aNome, Int32 aValor)
			{
				Nome = aNome;
				Valor = aValor;
			}
			public String Nome { get; set; }
			public Int32 Valor { get; set; }
		}

		/// <summary>
		/// RetornoAtualizouDtCargaDados ends true only if every update run succeeded.
		/// DTULTIMOENVIODADO is written on every call, but the start marker is written only when
		/// OnlySettings is false and permitirAtualizar holds.
		/// </summary>
		private void atualizaDtEnvioCargaDado(DateTime dtCriaCarga)
		{
			RetornoAtualizouDtCargaDados = false;
			try
			{
				DtUltimoEnvioDado = dtCriaCarga.ToString();
				// DtInicio is converted to a database date value up front because it is the value
				// later written to the start marker.
				var data_carga = dbConn.getDbDateValue(Draberix.Database.enmTypeDateField.DateTime, DtInicio);
				String dtInicioUltimoEnvioDado = "";
				String dtUltimoEnvioRecebido = "";
				String dtUltimoEnvioDado = "";
				Boolean permitirAtualizar = false;
				if (!OnlySettings)
				{
					var ds = dbConn.AsDataset(@"SELECT DH_INICIO_ULTIMO_ENVIO_DADO_INTEGRACAO, DH_ULTIMO_ENVIO_DADO_RECEBIDO_INTEGRACAO, DTULTIMOENVIODADO FROM CFG_SYNOZA");
					// With no CFG_SYNOZA row, all three values stay empty, so the start marker is
					// allowed to update.
					if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
					{
						dtInicioUltimoEnvioDado = ConvertValue.ToString("DH_INICIO_ULTIMO_ENVIO_DADO_INTEGRACAO", ds);
						dtUltimoEnvioRecebido = ConvertValue.ToString("DH_ULTIMO_ENVIO_DADO_RECEBIDO_INTEGRACAO", ds);
						dtUltimoEnvioDado = ConvertValue.ToString("DTULTIMOENVIODADO", ds);
					}
					
					if (!String.IsNullOrEmpty(dtInicioUltimoEnvioDado))
					{
						var dtInicioUltimoEnvioDadoData = ConvertValue.ToDateTime(dtInicioUltimoEnvioDado);

						// The start marker may move when the last received marker equals the last
						// sent one (compared as text, ignoring case) or when DtInicio is earlier
						// than the stored start. For example, with a stored start of 10:00,
						// received 09:00, sent 09:30 and DtInicio 09:45, the update is allowed
						// because 09:45 < 10:00.
						permitirAtualizar = dtUltimoEnvioRecebido.Equals(dtUltimoEnvioDado, StringComparison.InvariantCultureIgnoreCase) || DtInicio < dtInicioUltimoEnvioDadoData;
					}
					else
                    {
						permitirAtualizar = true;
                    }
				}

				RetornoAtualizouDtCargaDados = dbConn.ToModify("UPDATE CFG_SYNOZA SET DTULTIMOENVIODADO = " + dbUt.QuotedStr(DtUltimoEnvioDado));

				if (!OnlySettings)
				{
					if (permitirAtualizar)
					{
						// The &= keeps a false result from the first update, so one warning covers
						// a failure of either statement.
						RetornoAtualizouDtCargaDados &= dbConn.ToModify("UPDATE CFG_SYNOZA SET DH_INICIO_ULTIMO_ENVIO_DADO_INTEGRACAO = " + dbUt.QuotedStr(data_carga));
					}
				}

				if (RetornoAtualizouDtCargaDados == false)
				{
					Msg.Warning("Erro ao atualizar a data do último envio de carga de dado.");
				}
			}
			catch (Exception)
			{
				Msg.Warning("Erro ao atualizar a data do último envio de carga de dado.");
			}
		}

		/// <summary>
		/// The body matches GravaScriptDeleteCondForma, and both use gerouDeleteCondForma, so
		/// whichever runs first writes the statements.
		/// </summary>
		private void GravaScriptDeletecdCondFormaRelacao()
		{
			if (!gerouDeleteCondForma)
			{
				gerouDeleteCondForma = true;
				var ds = dbConn.AsDataset(@"SELECT CODFORMA FROM CDFORMAPGTO WHERE INATIVO = 'N' AND PERMITENOPDV = 'S'");
				if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
				{
					// The list is built with a trailing separator that is trimmed afterwards.
					// Forms 1 and 3 give "(1, 3, ", then "(1, 3", then "(1, 3)". If no forms are
					// found, no delete is written.
					var codFormaWhereNotIn = $"(";

					for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
					{
						codFormaWhereNotIn += $"{ConvertValue.ToString("CODFORMA", i, ds)}, ";
					}

					codFormaWhereNotIn = codFormaWhereNotIn.Substring(0, codFormaWhereNotIn.Length - 2);
					codFormaWhereNotIn += ")";

					GravaScript($"DELETE FROM CAD_CONDFORMA WHERE CODFORMAPGTO NOT IN {codFormaWhereNotIn}");
				}

				// Rows are ordered by form and then condition, so each form's conditions are
				// contiguous, which the grouping loop below depends on.
				ds = dbConn.AsDataset(@"SELECT CF.CODFORMA AS CODFORMAPGTO, CF.CODCOND AS CODCONDPGTO FROM CDCONDFORMA CF " +
					 "INNER JOIN CDCONDPGTO C ON C.CODCOND = CF.CODCOND AND C.INATIVO = 'N'" +
					 "INNER JOIN CDFORMAPGTO F ON F.CODFORMA = CF.CODFORMA AND F.INATIVO = 'N' AND F.PERMITENOPDV = 'S'" +
					 "ORDER BY CODFORMAPGTO, CODCONDPGTO");
				if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
				{
					// codFormaPgtoAntigo is the form of the group being built, and codFormaIn
					// collects that group's condition codes.
					var codFormaPgtoAntigo = ConvertValue.ToInt("CODFORMAPGTO", ds);
					var codFormaIn = $"(";

					// For rows (1,10), (1,11), (2,20), the list grows to "(10, 11, ". On form 2 it
					// closes as "(10, 11)" and is written for form 1, then "(20, " starts and,
					// being the last row, closes as "(20)" for form 2.
					for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
					{
						var codFormaPgtoAtual = ConvertValue.ToInt("CODFORMAPGTO", i, ds);
						if (codFormaPgtoAntigo == codFormaPgtoAtual)
						{
							if (i < ds.Tables[0].Rows.Count - 1)
							{
								codFormaIn += $"{ConvertValue.ToString("CODCONDPGTO", i, ds)}, ";
							}
							else
							{
								// When the last row belongs to the current group, the list is
								// closed directly with ")" and its delete is written.
								codFormaIn += $"{ConvertValue.ToString("CODCONDPGTO", i, ds)})";
								GravaScript($"DELETE FROM CAD_CONDFORMA WHERE CODFORMAPGTO = {codFormaPgtoAntigo.ToString()} AND CODCONDPGTO NOT IN {codFormaIn}");
							}
						}
						else
						{
	
							if (codFormaIn.Length < 2)
							{
								codFormaIn += $"{codFormaPgtoAtual.ToString()})";
							}
							else
							{
								// This drops the trailing ", " so the previous group's list can be
								// closed before its delete is written.
								codFormaIn = codFormaIn.Substring(0, codFormaIn.Length - 2);
								codFormaIn += ")";
							}

							GravaScript($"DELETE FROM CAD_CONDFORMA WHERE CODFORMAPGTO = {codFormaPgtoAntigo.ToString()} AND CODCONDPGTO NOT IN {codFormaIn}");

							// The new group starts with the current row's condition, because that
							// row belongs to the new form.
							codFormaIn = $"({ConvertValue.ToString("CODCONDPGTO", i, ds)}, ";
							codFormaPgtoAntigo = codFormaPgtoAtual;

							// When a form's only row is also the last row, it is closed here as a
							// one-item list, such as "(20)".
							if (i == ds.Tables[0].Rows.Count - 1)
							{
								codFormaIn = codFormaIn.Substring(0, codFormaIn.Length - 2) + ")";
								GravaScript($"DELETE FROM CAD_CONDFORMA WHERE CODFORMAPGTO = {codFormaPgtoAntigo.ToString()} AND CODCONDPGTO NOT IN {codFormaIn}");
							}
						}						
					}
				}
			}
		}

		/// <summary>
		/// Called from GravaScriptDeleteForma, and produces the same statements as
		/// GravaScriptDeletecdCondFormaRelacao under the same shared flag.
		/// </summary>
		private void GravaScriptDeleteCondForma()
		{
			if (!gerouDeleteCondForma)
			{
				gerouDeleteCondForma = true;
				var ds = dbConn.AsDataset(@"SELECT CODFORMA FROM CDFORMAPGTO WHERE INATIVO = 'N' AND PERMITENOPDV = 'S'");
				if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
				{
					var codFormaWhereNotIn = $"(";

					for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
					{
						codFormaWhereNotIn += $"{ConvertValue.ToString("CODFORMA", i, ds)}, ";
					}

					codFormaWhereNotIn = codFormaWhereNotIn.Substring(0, codFormaWhereNotIn.Length - 2);
					codFormaWhereNotIn += ")";

					GravaScript($"DELETE FROM CAD_CONDFORMA WHERE CODFORMAPGTO NOT IN {codFormaWhereNotIn}");
				}

				ds = dbConn.AsDataset(@"SELECT CF.CODFORMA AS CODFORMAPGTO, CF.CODCOND AS CODCONDPGTO FROM CDCONDFORMA CF " +
					 "INNER JOIN CDCONDPGTO C ON C.CODCOND = CF.CODCOND AND C.INATIVO = 'N'" +
					 "INNER JOIN CDFORMAPGTO F ON F.CODFORMA = CF.CODFORMA AND F.INATIVO = 'N' AND F.PERMITENOPDV = 'S'" +
					 "ORDER BY CODFORMAPGTO, CODCONDPGTO");
				if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
				{
					var codFormaPgtoAntigo = ConvertValue.ToInt("CODFORMAPGTO", ds);
					var codFormaIn = $"(";

					for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
					{
						var codFormaPgtoAtual = ConvertValue.ToInt("CODFORMAPGTO", i, ds);
						if (codFormaPgtoAntigo == codFormaPgtoAtual)
						{
							if (i < ds.Tables[0].Rows.Count - 1)
							{
								codFormaIn += $"{ConvertValue.ToString("CODCONDPGTO", i, ds)}, ";
							}
							else
							{
								codFormaIn += $"{ConvertValue.ToString("CODCONDPGTO", i, ds)})";
								GravaScript($"DELETE FROM CAD_CONDFORMA WHERE CODFORMAPGTO = {codFormaPgtoAntigo.ToString()} AND CODCONDPGTO NOT IN {codFormaIn}");
							}
						}
						else
						{

							if (codFormaIn.Length < 2)
							{
								codFormaIn += $"{codFormaPgtoAtual.ToString()})";
							}
							else
							{
								codFormaIn = codFormaIn.Substring(0, codFormaIn.Length - 2);
								codFormaIn += ")";
							}

							GravaScript($"DELETE FROM CAD_CONDFORMA WHERE CODFORMAPGTO = {codFormaPgtoAntigo.ToString()} AND CODCONDPGTO NOT IN {codFormaIn}");

							codFormaIn = $"({ConvertValue.ToString("CODCONDPGTO", i, ds)}, ";
							codFormaPgtoAntigo = codFormaPgtoAtual;

							if (i == ds.Tables[0].Rows.Count - 1)
							{
								codFormaIn = codFormaIn.Substring(0, codFormaIn.Length - 2) + ")";
								GravaScript($"DELETE FROM CAD_CONDFORMA WHERE CODFORMAPGTO = {codFormaPgtoAntigo.ToString()} AND CODCONDPGTO NOT IN {codFormaIn}");
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// When no active PDV-allowed form exists, no statements are written, including the
		/// condition-form deletes.
		/// </summary>
		private void GravaScriptDeleteForma()
		{
			var ds = dbConn.AsDataset(@"SELECT CODFORMA FROM CDFORMAPGTO WHERE INATIVO = 'N' AND PERMITENOPDV = 'S'");
			if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
			{
				var codFormaWhereNotIn = $"(";

				for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
				{
					codFormaWhereNotIn += $"{ConvertValue.ToString("CODFORMA", i, ds)}, ";
				}

				codFormaWhereNotIn = codFormaWhereNotIn.Substring(0, codFormaWhereNotIn.Length - 2);
				codFormaWhereNotIn += ")";

				// Administrators and payment forms are pruned with the same list of form codes.
				GravaScript($"DELETE FROM CAD_ADMINISTRADORAS WHERE CODFORMAPGTO NOT IN {codFormaWhereNotIn}");
				GravaScript($"DELETE FROM CAD_FORMAPGTO WHERE CODFORMAPGTO NOT IN {codFormaWhereNotIn}");

				// The condition-form deletes are written here only if neither condition-form
				// method has already set gerouDeleteCondForma.
				GravaScriptDeleteCondForma();
			}
		}	 
	}
}
