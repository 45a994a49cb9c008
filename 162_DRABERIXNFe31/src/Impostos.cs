/*
 * Builds the tax block of one NF-e item from the public fields of an Impostos instance, which the
 * caller sets before calling preencheImpostos with the item, a shared Id counter object and the
 * CRT code. diferenciaImpostos first decides which tax groups apply and which ICMS, PIS and COFINS
 * variant fits, storing that in lstImpostos and the tp* fields. aplicaImpostos then puts a fresh
 * DadosImpostos on the item and hands each listed tax to a preenche* method, which copies field
 * values into it as dot-decimal strings. The counters in Id only ever go up, so numbering
 * continues across every item that shares one Id.
 */
using System;
using System.Collections.Generic;
using DRABERIX.NFe40.Classes;
using DRABERIX.NFe40.Classes.Estrutura;

using Classes = DRABERIX.NFe40.Classes;

namespace DRABERIX.NFe31
{
	/// <summary>
	/// Tabela de NFE.NET - Impostos (Tabela M)
	/// </summary>
	[Serializable()]
	public class Impostos 
	{
						
		// METODO PARA PREENCHER O CAMPO IMPOSTO DA NFE
		public void preencheImpostos(ref DadosDet det, ref Id IdImposto, string crt)
		{
			// This call must come first. It rebuilds lstImpostos and sets tpICMS, tpPIS and
			// tpCOFINS, which aplicaImpostos and every preenche* method read. Without it, the list
			// and variants left from the previous item would be applied again.
			diferenciaImpostos(crt);
			// The item and the Id instance are passed on by ref. After this call det.imposto holds
			// a newly built object and the counters in IdImposto have advanced, so the caller must
			// pass the same Id for the next item to keep numbering continuous.
			aplicaImpostos(ref det, ref IdImposto);

		}

		/// <summary>
		/// Cria como se fosse uma variavel global do tipo TipoImposto, para
		/// certificar assim do imposto que será realmente incluido do XML
		/// </summary>
		/// <param name="crt"></param>
		private void diferenciaImpostos(string crt)
		{
			// The list is rebuilt from scratch on every call, so one instance can serve item after
			// item. Fields not overwritten between calls keep their old values, though, and flow
			// into the next item.
			lstImpostos.Clear();

			// O ICMS e sempre preenchido, antes era tudo 40, outro valores com simples nacional
			lstImpostos.Add(TipoImposto.icms);

			// crt is trimmed before comparison, so " 1" also selects the Simples Nacional branch.
			// Every other value, including empty text, takes the normal-regime branch, and a null
			// crt throws a NullReferenceException at Trim.
			if (crt.Trim() == "1")
			{
				// Here icmsSitTrib is compared whole and untrimmed, so it must be exactly the
				// three-digit CSOSN. A null value matches no case label and lands in default like
				// any unknown code.
				switch (icmsSitTrib)
				{
					case "101":
						// CSOSN 101 gets its own group because preencheICMS101 adds the credit
						// rate and credit value to origin and code.
						tpICMS = Impostos.TipoIcms.icmsSn101;
						break;
					// Preenche o CSOSN com "102", "103", "300" ou "400".
					case "102":
						// Four CSOSN values share one variant. preencheICMS102_103_300_400 writes
						// icmsSitTrib itself as the code, so the exact CSOSN still reaches the
						// output.
						tpICMS = Impostos.TipoIcms.icmsSn102_103_300_400;
						break;
					case "103":
						tpICMS = Impostos.TipoIcms.icmsSn102_103_300_400;
						break;
					case "201":
						// 201 differs from 202/203 only in that preencheICMSSN201 also writes the
						// Simples Nacional credit rate and credit value after the ST fields.
						tpICMS = Impostos.TipoIcms.icmsSn201;
						break;
					case "202":
						// 202 and 203 share the ST-only group. preencheICMSSN202_203 copies the
						// raw code, so the two stay distinguishable.
						tpICMS = Impostos.TipoIcms.icmsSn202_203;
						break;
					case "203":
						tpICMS = Impostos.TipoIcms.icmsSn202_203;
						break;
					case "300":
						tpICMS = Impostos.TipoIcms.icmsSn102_103_300_400;
						break;
					case "400":
						tpICMS = Impostos.TipoIcms.icmsSn102_103_300_400;
						break;
					case "500":
						// CSOSN 500 carries only the previously retained ST base and value.
						tpICMS = Impostos.TipoIcms.icmsSn500;
						break;
					case "900":
						// CSOSN 900 fills the widest Simples Nacional group: own ICMS, ST and
						// credit values.
						tpICMS = Impostos.TipoIcms.icmsSn900;
						break;
					default:
						// Unknown CSOSN text, for example with stray spaces, falls to the
						// 102/103/300/400 group. That group still emits the raw icmsSitTrib as its
						// code, so the odd text reaches the output unchanged.
						tpICMS = Impostos.TipoIcms.icmsSn102_103_300_400;
						break;
				}
			}else { // Regime normal
				// Only the two characters GetRight(2) takes from the trimmed code decide the
				// variant, so a code carrying an extra leading digit still matches the CST cases.
				// A null icmsSitTrib throws here, because Trim is called on it.
				switch (icmsSitTrib.Trim().GetRight(2)){
					case "00":
						// CST 00 produces the plain taxed group: base, rate and value.
						tpICMS = Impostos.TipoIcms.icms00;
						break;
					case "10":
						// CST 10 adds the ST fields to the taxed group.
						tpICMS = Impostos.TipoIcms.icms10;
						break;
					case "20":
						// CST 20 adds a base-reduction percentage and optional desoneração to the
						// taxed group.
						tpICMS = Impostos.TipoIcms.icms20;
						break;
					case "30":
						// CST 30 has only ST and desoneração fields, no own base or value.
						tpICMS = Impostos.TipoIcms.icms30;
						break;
					case "40":
						// 40, 41 and 50 share one variant. The code written out is decided again
						// inside preencheICMS40_41_50 from icmsSitTrib.
						tpICMS = Impostos.TipoIcms.icms40_41_50;
						break;
					case "41":
						tpICMS = Impostos.TipoIcms.icms40_41_50;
						break;
					case "50":
						tpICMS = Impostos.TipoIcms.icms40_41_50;
						break;
					case "51":
						// CST 51 carries the deferral percentage, deferral value and operation
						// value.
						tpICMS = Impostos.TipoIcms.icms51;
						break;
					case "60":
						// CST 60 carries only retained ST base and value.
						tpICMS = Impostos.TipoIcms.icms60;
						break;
					case "70":
						// CST 70 combines base reduction, own ICMS, ST and optional desoneração.
						tpICMS = Impostos.TipoIcms.icms70;
						break;
					case "90":
						// CST 90 fills its own group and also the partilha and ST groups, through
						// the two calls at the end of preencheICMS90.
						tpICMS = Impostos.TipoIcms.icms90;
						break;
					// Any unrecognised CST falls into the 40/41/50 group. Its final code is
					// decided again in preencheICMS40_41_50, which yields "40" unless the last two
					// characters of the code say "41" or "50".
					default:
						tpICMS = Impostos.TipoIcms.icms40_41_50;
						break;
				}
			}

			// INICIO PIS
			lstImpostos.Add(TipoImposto.pis);
			// PIS is always listed. When nfce is true, preenchePIS emits nothing. The switch
			// compares exact strings, so " 01" or a null code falls to default.
			switch (pisCodigoSituacaoTributaria)
			{
				case "01":		// Com aliquota ad valorem
					// CST 01 and 02 both select the rate-based form (percentage times base).
					tpPIS = Impostos.TipoPis.pisAliq;
					break;
				case "02":		// Com aliquota ad valorem
					tpPIS = Impostos.TipoPis.pisAliq;
					break;
				case "03":		// Com aliquota por unidade de produto
					// CST 03 selects the quantity form: units sold times a per-unit value.
					tpPIS = Impostos.TipoPis.pisQtde;
					break;
				case "04":
					// CST 04 to 09 all select the non-taxed form. Only "05" also produces a PIS ST
					// group, inside preenchePISNT.
					tpPIS = Impostos.TipoPis.pisNt;
					break;
				case "05":
					tpPIS = Impostos.TipoPis.pisNt;
					break;
				case "06":
					tpPIS = Impostos.TipoPis.pisNt;
					break;
				case "07":
					tpPIS = Impostos.TipoPis.pisNt;
					break;
				case "08":
					tpPIS = Impostos.TipoPis.pisNt;
					break;
				case "09":
					tpPIS = Impostos.TipoPis.pisNt;
					break;
				default:		// Outros (vendido com isneção segundo normativa abaixo Regime normal PIS 30/40 sem credito também)
					// Every other code, including null, becomes the "other" form. That form writes
					// rate, base and value, and leaves the per-unit fields null.
					tpPIS = Impostos.TipoPis.pisOutr;
					break;
			}
			// FIM PIS

			// INICIO COFINS
			lstImpostos.Add(TipoImposto.cofins);
			// COFINS is decided independently from its own CST, with the same string mapping as
			// PIS. A PIS code therefore does not influence the COFINS variant.
			switch (cofinsCodigoSituacaoTributaria)
			{
				case "01":		// Com aliquota ad valorem
					// CST 01 and 02 select the percentage-rate COFINS form.
					tpCOFINS = Impostos.TipoCofins.cofinsAliq;
					break;
				case "02":		// Com aliquota ad valorem
					tpCOFINS = Impostos.TipoCofins.cofinsAliq;
					break;
				case "03":		// Com aliquota por unidade de produto
					// CST 03 selects the per-unit COFINS form, with four-decimal quantity and unit
					// value.
					tpCOFINS = Impostos.TipoCofins.cofinsQtde;
					break;
				case "04":
					// CST 04 to 09 select the non-taxed COFINS form. Only "05" adds a COFINS ST
					// group.
					tpCOFINS = Impostos.TipoCofins.cofinsNt;
					break;
				case "05":
					tpCOFINS = Impostos.TipoCofins.cofinsNt;
					break;
				case "06":
					tpCOFINS = Impostos.TipoCofins.cofinsNt;
					break;
				case "07":
					tpCOFINS = Impostos.TipoCofins.cofinsNt;
					break;
				case "08":
					tpCOFINS = Impostos.TipoCofins.cofinsNt;
					break;
				case "09":
					tpCOFINS = Impostos.TipoCofins.cofinsNt;
					break;
				default:		// Outros (vendido com isneção segundo normativa abaixo Regime normal PIS 30/40 sem credito também)
					// Unmatched or null COFINS codes end here and are written in the "other" form
					// with rate, base and value.
					tpCOFINS = Impostos.TipoCofins.cofinsOutr;
					break;
			}

			// IPI
			if (ipiVlr > 0 || (!string.IsNullOrEmpty(cfop) && cfop.Substring(0,1) == "3"))
			{
				// Dados do Imposto ipi
				switch (ipiCodigoSituacaoTributaria)
				{
					// This switch only runs when ipiVlr is positive or the CFOP begins with "3".
					// The four credit and taxed situations add an IPI taxed group, and the ten
					// zero-rate, exempt, non-taxed, immune or suspended situations add the
					// non-taxed group. Any other enum value adds no IPI group at all, even with a
					// positive ipiVlr.
					case Classes.Enumerados.CodigoSituacaoTributariaIpi.entradaComRecuperacaoDeCredito:
						lstImpostos.Add(TipoImposto.ipiTrib);
						break;
					case Classes.Enumerados.CodigoSituacaoTributariaIpi.saidaTributada:
						lstImpostos.Add(TipoImposto.ipiTrib);
						break;
					case Classes.Enumerados.CodigoSituacaoTributariaIpi.outrasSaidas:
						lstImpostos.Add(TipoImposto.ipiTrib);
						break;
					case Classes.Enumerados.CodigoSituacaoTributariaIpi.outrasEntradas:
						lstImpostos.Add(TipoImposto.ipiTrib);
						break;
					case Classes.Enumerados.CodigoSituacaoTributariaIpi.entradaTributadaComAliquotaZero:
						// From here on, every situation maps to ipiNt, whose group carries only
						// the code and id, no values.
						lstImpostos.Add(TipoImposto.ipiNt);
						break;
					case Classes.Enumerados.CodigoSituacaoTributariaIpi.entradaIsenta:
						lstImpostos.Add(TipoImposto.ipiNt);
						break;
					case Classes.Enumerados.CodigoSituacaoTributariaIpi.entradaNaoTributada:
						lstImpostos.Add(TipoImposto.ipiNt);
						break;
					case Classes.Enumerados.CodigoSituacaoTributariaIpi.entradaImune:
						lstImpostos.Add(TipoImposto.ipiNt);
						break;
					case Classes.Enumerados.CodigoSituacaoTributariaIpi.entradaComSuspensao:
						lstImpostos.Add(TipoImposto.ipiNt);
						break;
					case Classes.Enumerados.CodigoSituacaoTributariaIpi.saidaTributadaComAliquotaZero:
						lstImpostos.Add(TipoImposto.ipiNt);
						break;
					case Classes.Enumerados.CodigoSituacaoTributariaIpi.saidaIsenta:
						lstImpostos.Add(TipoImposto.ipiNt);
						break;
					case Classes.Enumerados.CodigoSituacaoTributariaIpi.saidaNaoTributada:
						lstImpostos.Add(TipoImposto.ipiNt);
						break;
					case Classes.Enumerados.CodigoSituacaoTributariaIpi.saidaImune:
						lstImpostos.Add(TipoImposto.ipiNt);
						break;
					case Classes.Enumerados.CodigoSituacaoTributariaIpi.saidaComSuspensao:
						lstImpostos.Add(TipoImposto.ipiNt);
						break;
				}
			}
			// FIM IPI

			// ISSQN
			if (issVlr > 0)
			{
				// Dados do Imposto issqn
				lstImpostos.Add(TipoImposto.issqn);
			}
			// FIM ISSQN

			// II
			if (!string.IsNullOrEmpty(cfop) && cfop.Substring(0,1) == "3")
			{
				// II is listed only for a CFOP whose first character is "3". The same test forces
				// the IPI decision above, so such an item can carry IPI with a zero ipiVlr. The
				// list order (ICMS, PIS, COFINS, IPI, ISSQN, II) is the order in which
				// aplicaImpostos fills the groups.
				lstImpostos.Add(TipoImposto.ii);
			}
			// II
		}

		/// <summary>
		/// Método que Aplica os impostos para montar o objeto de impostos
		/// </summary>
		/// <param name="detalhamento"></param>
		private void aplicaImpostos(ref DadosDet detalhamento, ref Id IdImposto)
		{

			// A new DadosImpostos replaces whatever the item held. Running preencheImpostos twice
			// on one item therefore rebuilds the block rather than merging into it.
			detalhamento.imposto = new DadosImpostos();
			// Zero or negative values give "0.00". Positive ones go through ToDecimalFormat(2) and
			// have every comma swapped for a dot, so a result like "12,30" is stored as "12.30".
			detalhamento.imposto.vlrTotTributos = vlrTotTributos > 0 ? vlrTotTributos.ToDecimalFormat(2).Replace(",",".") : "0.00";
			detalhamento.imposto.percDevolucao = percDevolucao > 0 ? percDevolucao.ToDecimalFormat(2).Replace(",",".") : "0.00";
			detalhamento.imposto.vlrIpiDevolucao = vlrIpiDevolucao > 0 ? vlrIpiDevolucao.ToDecimalFormat(2).Replace(",",".") : "0.00";

			// ICMS is always added by diferenciaImpostos, so after preencheImpostos this test
			// always passes.
			if (lstImpostos.Count > 0)
			{
				// idxImposto advances once per item, before the loop, so every group of this item
				// shares one impostoId. With a fresh Id the first item gets 1, the second 2.
				IdImposto.idxImposto ++;

				foreach(TipoImposto i in lstImpostos){
					// The child groups copy impostoId from this parent object when they are
					// created, so it must be set before dispatching. Reassigning it on each pass
					// writes the same value again.
					detalhamento.imposto.impostoId = IdImposto.idxImposto;
					detalhamento.imposto.detId = detalhamento.detId;
					// Each branch passes the matching counter of IdImposto by ref, and the called
					// method increments it. ipiTrib and ipiNt share idxIPI, and an item gets at
					// most one of the two.
					switch (i)
					{
						case TipoImposto.ii:
							preencheII(ref detalhamento.imposto);
							break;
						case TipoImposto.issqn:
							preencheISSQN(ref detalhamento.imposto);
							break;
						case TipoImposto.ipiTrib:
							preencheIPITRIB(ref detalhamento.imposto, ref IdImposto.idxIPI);
							break;
						case TipoImposto.ipiNt:
							preencheIPINT(ref detalhamento.imposto, ref IdImposto.idxIPI);
							break;
						case TipoImposto.pis:
							preenchePIS(ref detalhamento.imposto, ref IdImposto.idxPIS);
							break;
						case TipoImposto.cofins:
							preencheCOFINS(ref detalhamento.imposto, ref IdImposto.idxCOFINS);
							break;
						case TipoImposto.icms:
							preencheICMS(ref detalhamento.imposto, ref IdImposto.idxICMS);
							break;
					}
				}
			}

		}

		#region IMPOSTO DE IMPORTAÇÃO

		/// <summary>
		/// All four II values are always written, zeros included, with two decimals. The "0.00"
		/// pattern uses the current culture's decimal separator and has no digit grouping, so the
		/// Replace turns a culture comma into a dot: 1500.5 gives "1500,50" and then "1500.50".
		/// </summary>
		private void preencheII(ref DadosImpostos impostos)
		{
			// The II group hangs directly on DadosImpostos and has no counter of its own; it is
			// tied to the item only through impostoId.
			impostos.impostoImportacao = new DadosImpostoImportacao();
			impostos.impostoImportacao.impostoId = impostos.impostoId;
			impostos.impostoImportacao.vlrBaseCalculo = iiVlrBC.ToString("0.00").Replace(",",".");
			impostos.impostoImportacao.vlrDespesasAduaneiras = iiVlrDespesasAduaneiras.ToString("0.00").Replace(",",".");
			impostos.impostoImportacao.vlrImpostoImportacao = iiVlr.ToString("0.00").Replace(",",".");
			impostos.impostoImportacao.vlrImpostoOperacoesFinanceiras = iiVlrIOF.ToString("0.00").Replace(",",".");
		}

		#endregion

		#region ISSQN

		/// <summary>
		/// Codes, indicators and the process number are copied as stored, even when null. Every
		/// monetary field is optional: a value of zero or less yields null, while 12.5 yields
		/// "12.50".
		/// </summary>
		private void preencheISSQN(ref DadosImpostos impostos)
		{
			impostos.issqn = new DadosISSQN();
			impostos.issqn.codListaServicos = issListaServicos;
			impostos.issqn.codMunicipioFatoGerador = issCodigoMunicipioFatoGerador;
			// Both integer codes become plain decimal text with no padding, so an unset code of 0
			// is written as "0".
			impostos.issqn.codMunicipioIncidencia = issCodMunIncid.ToString();
			impostos.issqn.vlrDeducao = issVlrDeducao > 0 ? issVlrDeducao.ToString("0.00").Replace(",",".") : null;
			impostos.issqn.vlrOutrasRetencoes = issVlrOutro > 0 ? issVlrOutro.ToString("0.00").Replace(",",".") : null;
			impostos.issqn.vlrDescontoIncondicionado = issVlrDescIncond > 0 ? issVlrDescIncond.ToString("0.00").Replace(",",".") : null;
			impostos.issqn.vlrDescontoCondicionado = issVlrDescCond > 0 ? issVlrDescCond.ToString("0.00").Replace(",",".") : null;
			impostos.issqn.vlrRetencaoISS = issVlrISSRet > 0 ? issVlrISSRet.ToString("0.00").Replace(",",".") : null;
			impostos.issqn.exigibilidadeIss = issIndExigibilidade;
			impostos.issqn.codServicoMunicipio = issCodServico;
			impostos.issqn.codPaisServico = issCodPais.ToString();
			impostos.issqn.numProcessoSuspensao = issNumProcesso;
			impostos.issqn.incentivoFiscal = issIndIncentivo;
			impostos.issqn.impostoId = impostos.impostoId;
			// Rate and base are optional, but vlrISSQN is always non-null when reached through
			// aplicaImpostos, because ISSQN is only listed when issVlr > 0.
			impostos.issqn.vlrAliquota = issAliquota > 0 ? issAliquota.ToString("0.00").Replace(",",".") : null;
			impostos.issqn.vlrBaseCalculo = issVlrBC > 0 ? issVlrBC.ToString("0.00").Replace(",",".") : null;
			impostos.issqn.vlrISSQN = issVlr > 0	? issVlr.ToString("0.00").Replace(",",".") : null ;
		}

		#endregion

		#region IPI

		/// <summary>
		/// Shared part of both IPI variants. It receives the id already incremented by its caller,
		/// by value, and copies classification, legal framing and control-seal fields as stored.
		/// </summary>
		private void preencheIPI(ref DadosImpostos impostos, int idxIPI)
		{
			impostos.ipi = new DadosIpi();
			impostos.ipi.impostoId = impostos.impostoId;
			impostos.ipi.ipiClasseEnquadramento = ipiClasseEnquadramento;
			impostos.ipi.ipiCodEnquadramentoLegal = ipiCodEnquadramentoLegal;
			impostos.ipi.ipiCodSeloControle = ipiCodSeloControle;
			impostos.ipi.ipiId = idxIPI;
			impostos.ipi.ipiQtdeSeloControle = ipiQtdeSeloControle;
		}

		private void preencheIPITRIB(ref DadosImpostos impostos, ref int idxIPI)
		{
			// The pre-increment means the first IPI group under a fresh Id gets 1. Because idxIPI
			// came by ref, the new value flows back into IdImposto.idxIPI.
			preencheIPI(ref impostos, ++idxIPI);

			impostos.ipi.ipiTrib = new DadosIpiTrib();
			// The CST is the enum's numeric value, padded to two digits: an underlying value of 0
			// becomes "00", one of 50 stays "50".
			impostos.ipi.ipiTrib.codigosTributacaoIcms = ((int) ipiCodigoSituacaoTributaria).ToString().PadLeft(2,'0');
			impostos.ipi.ipiTrib.ipiId = impostos.ipi.ipiId;
			// The IPI amount is always written with two decimals, in both the unit and the rate
			// form.
			impostos.ipi.ipiTrib.vlrIpi = ipiVlr.ToString("0.00").Replace(",",".");

			// tributadoUnd selects one of two forms. Per-unit value and quantity are written with
			// four decimals, or the rate and base with two. Only the chosen pair is set on the new
			// object.
			if(tributadoUnd)
			{
				// Four decimals keep fractional unit values: 0.125 becomes "0.1250".
				impostos.ipi.ipiTrib.vlrUnidade = ipiVlrUnidade.ToString("0.0000").Replace(",",".");
				impostos.ipi.ipiTrib.quantidadeUnidade = ipiQtdeUnidade.ToString("0.0000").Replace(",",".");
			}
			else
			{
				impostos.ipi.ipiTrib.aliqIpi = ipiAliquota.ToString("0.00").Replace(",",".");
				impostos.ipi.ipiTrib.vlrBaseCalculo = icmsVlrBC.ToString("0.00").Replace(",",".");
			}
		}

		private void preencheIPINT(ref DadosImpostos impostos, ref int idxIPI)
		{
			// The non-taxed variant still advances idxIPI through preencheIPI, so taxed and
			// non-taxed IPI groups share one running sequence.
			preencheIPI(ref impostos, ++idxIPI);
			impostos.ipi.ipiNt = new DadosIpiNT();

			// Only the padded code and id are set. No amount is written for non-taxed IPI.
			impostos.ipi.ipiNt.codigosTributacaoIcms = ((int) ipiCodigoSituacaoTributaria).ToString().PadLeft(2,'0');
			impostos.ipi.ipiNt.ipiId = impostos.ipi.ipiId;
		}

		#endregion

		#region PIS

		private void preenchePIS(ref DadosImpostos impostos, ref int idxPIS)
		{
			// With nfce set, no PIS group is created and idxPIS is not advanced, so the numbering
			// counts only emitted PIS groups.
			if (!nfce) // NFC-e não tem PIS de cabeçalho
			{
				impostos.pis = new DadosPis();
				impostos.pis.impostoId = impostos.impostoId;
				// Pre-increment: under a fresh Id the first emitted PIS group gets 1. The
				// sub-methods receive the counter by ref but do not change it.
				impostos.pis.pisId = ++idxPIS;
				// tpPIS was set by diferenciaImpostos in this same call. The default branch treats
				// any unexpected value like pisOutr.
				switch (tpPIS)
				{
					case TipoPis.pisAliq:
						preenchePISALIQ(ref impostos, ref idxPIS);
						break;
					case TipoPis.pisQtde:
						preenchePISQTDE(ref impostos, ref idxPIS);
						break;
					case TipoPis.pisNt:
						preenchePISNT(ref impostos, ref idxPIS);
						break;
					case TipoPis.pisOutr:
						preenchePISOUTR(ref impostos, ref idxPIS);
						break;
					default:
						preenchePISOUTR(ref impostos, ref idxPIS);
						break;
				}
			}
		}

		private void preenchePISALIQ(ref DadosImpostos impostos, ref int idxPIS)
		{
			impostos.pis.pisAliq = new DadosPisAliq();
			// Rate and base use two decimals; the rate here is a percentage, not a per-unit
			// amount.
			impostos.pis.pisAliq.aliqPis = pisAliquota.ToString("0.00").Replace(",",".");
			impostos.pis.pisAliq.vlrBaseCalculo = pisVlrBC.ToString("0.00").Replace(",",".");
			impostos.pis.pisAliq.pisId = impostos.pis.pisId;
			// The CST is rebuilt from its numeric value and left-padded, so a code holding 1 is
			// written as "01".
			impostos.pis.pisAliq.codigoSituacaoTributaria = pisCodigoSituacaoTributaria.ToInt32().ToString().PadLeft(2,'0');
			impostos.pis.pisAliq.vlrPis = pisVlr.ToString("0.00").Replace(",",".");
		}

		private void preenchePISQTDE(ref DadosImpostos impostos, ref int idxPIS)
		{
			impostos.pis.pisQtde = new DadosPisQtde();
			impostos.pis.pisQtde.codigosTributacaoIcms = pisCodigoSituacaoTributaria.ToInt32().ToString().PadLeft(2,'0');
			impostos.pis.pisQtde.pisId = impostos.pis.pisId;
			// Quantity and per-unit value keep four decimals, while the PIS amount keeps two.
			impostos.pis.pisQtde.quantidadeBCVendida = pisQtdeVendida.ToString("0.0000").Replace(",",".");
			impostos.pis.pisQtde.vlrpis = pisVlr.ToString("0.00").Replace(",",".");
			impostos.pis.pisQtde.vlrAliquotaPis = pisAliquotaVlr.ToString("0.0000").Replace(",",".");
		}

		private void preenchePISNT(ref DadosImpostos impostos, ref int idxPIS)
		{
			impostos.pis.pisNt = new DadosPisNT();
			// idxPIS was already incremented in preenchePIS, so this equals impostos.pis.pisId.
			impostos.pis.pisNt.pisId = idxPIS;
			impostos.pis.pisNt.CodigoSituacaoTributaria = pisCodigoSituacaoTributaria.ToInt32().ToString().PadLeft(2,'0');

			// Only CST "05", as an exact string, also produces a PIS ST group on the parent. It
			// carries base, percentage rate with two decimals, and amount, while the per-product
			// fields stay null.
			if (pisCodigoSituacaoTributaria == "05") {
				// The ST group sits on DadosImpostos itself, not inside impostos.pis, and is
				// linked by impostoId.
				impostos.pisSt = new DadosPisST();
				impostos.pisSt.aliqPisProd = null;
				impostos.pisSt.impostoId = impostos.impostoId;
				impostos.pisSt.quantidadeBaseCalculoProd = null;
				impostos.pisSt.vlrBaseCalculo = pisVlrBC.ToString("0.00").Replace(",",".");
				impostos.pisSt.vlrAliquotaPis = pisAliquota.ToString("0.00").Replace(",",".");
				impostos.pisSt.vlrPIS = pisVlr.ToString("0.00").Replace(",",".");
			}
		}

		private void preenchePISOUTR(ref DadosImpostos impostos, ref int idxPIS)
		{
			// The "other" form always uses the percentage representation. Rate, base and value are
			// written, and both per-unit fields are set to null explicitly.
			impostos.pis.pisOutr = new DadosPisOutr();
			impostos.pis.pisOutr.aliqPis = pisAliquota.ToString("0.00").Replace(",",".");
			impostos.pis.pisOutr.pisId = impostos.pis.pisId;
			impostos.pis.pisOutr.codigoSituacaoTributaria = pisCodigoSituacaoTributaria.ToInt32().ToString().PadLeft(2,'0');
			impostos.pis.pisOutr.vlrBaseCalculo = pisVlrBC.ToString("0.00").Replace(",",".");
			impostos.pis.pisOutr.vlrPis = pisVlr.ToString("0.00").Replace(",",".");
			impostos.pis.pisOutr.vlrAliquotaPis = null;
			impostos.pis.pisOutr.quantidadeBCVendida = null;

		}

		#endregion

		#region COFINS

		private void preencheCOFINS(ref DadosImpostos impostos, ref int idxCOFINS)
		{
			// Same rule as PIS: under NFC-e no COFINS group is created and idxCOFINS stays
			// unchanged.
			if (!nfce) // NFC-e não tem COFINS de cabeçalho
			{
				impostos.cofins = new DadosCofins();
				impostos.cofins.impostoId = impostos.impostoId;
				// Pre-increment, so the first emitted COFINS group under a fresh Id gets 1.
				impostos.cofins.cofinsId = ++idxCOFINS;
				// tpCOFINS comes from diferenciaImpostos. Unexpected values fall back to the
				// "other" form.
				switch (tpCOFINS)
				{
					case TipoCofins.cofinsAliq:
						preencheCOFINSALIQ(ref impostos, ref idxCOFINS);
						break;
					case TipoCofins.cofinsQtde:
						preencheCOFINSQTDE(ref impostos, ref idxCOFINS);
						break;
					case TipoCofins.cofinsNt:
						preencheCOFINSNT(ref impostos, ref idxCOFINS);
						break;
					case TipoCofins.cofinsOutr:
						preencheCOFINSOUTR(ref impostos, ref idxCOFINS);
						break;
					default:
						preencheCOFINSOUTR(ref impostos, ref idxCOFINS);
						break;
				}
			}
		}

		private void preencheCOFINSALIQ(ref DadosImpostos impostos, ref int idxCOFINS)
		{
			impostos.cofins.cofinsAliq = new DadosCofinsAliq();
			// Percentage rate and base with two decimals, as in the PIS rate form.
			impostos.cofins.cofinsAliq.aliqCofins = cofinsAliquota.ToString("0.00").Replace(",",".");
			impostos.cofins.cofinsAliq.vlrBaseCalculo = cofinsVlrBC.ToString("0.00").Replace(",",".");
			impostos.cofins.cofinsAliq.cofinsId = impostos.cofins.cofinsId;
			// The CST is rebuilt from its numeric value and padded to two digits, so 1 becomes
			// "01".
			impostos.cofins.cofinsAliq.codSituacaoTributaria = cofinsCodigoSituacaoTributaria.ToInt32().ToString().PadLeft(2,'0');
			impostos.cofins.cofinsAliq.vlrCofins = cofinsVlr.ToString("0.00").Replace(",",".");
		}

		private void preencheCOFINSQTDE(ref DadosImpostos impostos, ref int idxCOFINS)
		{
			impostos.cofins.cofinsQtde = new DadosCofinsQtde();
			impostos.cofins.cofinsQtde.codigoSituacaoTributaria = cofinsCodigoSituacaoTributaria.ToInt32().ToString().PadLeft(2,'0');
			impostos.cofins.cofinsQtde.cofinsId = impostos.cofins.cofinsId;
			// The quantity and the per-unit value use four decimals; the COFINS amount uses two.
			impostos.cofins.cofinsQtde.quantidadeBaseCalculoProd = cofinsQtdeVendida.ToString("0.0000").Replace(",",".");
			impostos.cofins.cofinsQtde.vlrCofins = cofinsVlr.ToString("0.00").Replace(",",".");
			impostos.cofins.cofinsQtde.aliqCofinsProd = cofinsAliquotaVlr.ToString("0.0000").Replace(",",".");
		}

		private void preencheCOFINSNT(ref DadosImpostos impostos, ref int idxCOFINS)
		{
			impostos.cofins.cofinsNt = new DadosCofinsNT();
			// Non-taxed COFINS writes only the padded code and the id.
			impostos.cofins.cofinsNt.codSituacaoTributaria = cofinsCodigoSituacaoTributaria.ToInt32().ToString().PadLeft(2,'0');
			impostos.cofins.cofinsNt.cofinsId = impostos.cofins.cofinsId;
			// As with PIS, CST "05" adds an ST group on the parent. Here the rate is the
			// percentage cofinsAliquota with two decimals, as in the PIS ST group.
			if (cofinsCodigoSituacaoTributaria == "05") {
				// Like the PIS ST group, this hangs on the parent and carries no per-unit values.
				impostos.cofinsSt = new DadosCofinsST();
				impostos.cofinsSt.vlrAliqProd= null;
				impostos.cofinsSt.impostoId = impostos.impostoId;
				impostos.cofinsSt.quantidadeBaseCalculoProd = null;
				impostos.cofinsSt.vlrBaseCalculo = cofinsVlrBC.ToString("0.00").Replace(",",".");
				impostos.cofinsSt.aliqCofins = cofinsAliquota.ToString("0.00").Replace(",",".");
				impostos.cofinsSt.vlrCofins = cofinsVlr.ToString("0.00").Replace(",",".");
			}
		}

		private void preencheCOFINSOUTR(ref DadosImpostos impostos, ref int idxCOFINS)
		{
			// Always the percentage form. The per-unit fields of DadosCofinsOutr are not touched
			// here.
			impostos.cofins.cofinsOutr = new DadosCofinsOutr();
			impostos.cofins.cofinsOutr.aliqCofins = cofinsAliquota.ToString("0.00").Replace(",",".");
			impostos.cofins.cofinsOutr.cofinsId = impostos.cofins.cofinsId;
			impostos.cofins.cofinsOutr.codigoSituacaoTributaria = cofinsCodigoSituacaoTributaria.ToInt32().ToString().PadLeft(2,'0');
			impostos.cofins.cofinsOutr.vlrBaseCalculo = cofinsVlrBC.ToString("0.00").Replace(",",".");
			impostos.cofins.cofinsOutr.vlrCofins = cofinsVlr.ToString("0.00").Replace(",",".");
		}
		
		#endregion

		#region ICMS

		private void preencheICMS(ref DadosImpostos imp, ref int idxICMS)
		{
			// A new ICMS container is created per item and numbered from idxICMS. The variant was
			// chosen in diferenciaImpostos from crt and icmsSitTrib.
			imp.icms = new DadosIcms();
			imp.icms.impostoId = imp.impostoId;
			// ICMS is always listed, so under a fresh Id the n-th item gets icmsId n.
			imp.icms.icmsId = ++idxICMS;
			// Each branch fills one sub-group, except icms90, which also fills the partilha and ST
			// groups. The default branch uses the 40/41/50 group.
			switch (tpICMS)
			{
				case TipoIcms.icms00:
					preencheICMS00(ref imp);
					break;
				case TipoIcms.icms10:
					preencheICMS10(ref imp);
					break;
				case TipoIcms.icms20:
					preencheICMS20(ref imp);
					break;
				case TipoIcms.icms30:
					preencheICMS30(ref imp);
					break;
				case TipoIcms.icms40_41_50:
					preencheICMS40_41_50(ref imp);
					break;
				case TipoIcms.icms51:
					preencheICMS51(ref imp);
					break;
				case TipoIcms.icms60:
					preencheICMS60(ref imp);
					break;
				case TipoIcms.icms70:
					preencheICMS70(ref imp);
					break;
				case TipoIcms.icms90:
					preencheICMS90(ref imp);
					break;
				case TipoIcms.icmsSt:
					preencheICMSST(ref imp);
					break;
				case TipoIcms.icmsSn101:
					preencheICMS101(ref imp);
					break;
				case TipoIcms.icmsSn102_103_300_400:
					preencheICMS102_103_300_400(ref imp);
					break;
				case TipoIcms.icmsSn201:
					preencheICMSSN201(ref imp);
					break;
				case TipoIcms.icmsSn202_203:
					preencheICMSSN202_203(ref imp);
					break;
				case TipoIcms.icmsSn500:
					preencheICMSSN500(ref imp);
					break;
				case TipoIcms.icmsSn900:
					preencheICMSSN900(ref imp);
					break;
				default:
					preencheICMS40_41_50(ref imp);
					break;
			}
		}

		private void preencheICMS00(ref DadosImpostos imp)
		{
			imp.icms.icms00 = new DadosIcms00();
			imp.icms.icms00.origemMercadoria = icmsOrigemMercadoria;
			// 0 padded to two digits gives "00". The code is fixed per method, not copied from
			// icmsSitTrib.
			imp.icms.icms00.codigosTributacaoICMS = 0.ToString().PadLeft(2,'0');
			// Enums are written as their numeric value. The same cast is used for the ST modality
			// in the groups that have one.
			imp.icms.icms00.modalidadeBaseCalculo = (int) icmsModalidadeBaseCalculo;
			imp.icms.icms00.vlrBaseCalculo = icmsVlrBC.ToString("0.00").Replace(",",".");
			imp.icms.icms00.aliqImposto = icmsAliquota.ToString("0.00").Replace(",",".");
			imp.icms.icms00.vlrIcms = icmsVlr.ToString("0.00").Replace(",",".");
			imp.icms.icms00.icmsId = imp.icms.icmsId;
		}

		private void preencheICMS10(ref DadosImpostos imp)
		{
			// CST 10: own ICMS plus ST. The MVA and ST base-reduction percentages pass through
			// trataDecimal, so zero becomes null. The remaining values are always written.
			imp.icms.icms10 = new DadosIcms10();
			imp.icms.icms10.origemMercadoria = icmsOrigemMercadoria;
			imp.icms.icms10.codigosTributacaoIcms = 10.ToString().PadLeft(2,'0');
			imp.icms.icms10.modalidadeBaseCalculo = (int) icmsModalidadeBaseCalculo;
			imp.icms.icms10.vlrBaseCalculo = icmsVlrBC.ToString("0.00").Replace(",",".");
			imp.icms.icms10.aliqImposto = icmsAliquota.ToString("0.00").Replace(",",".");
			imp.icms.icms10.vlrICMS = icmsVlr.ToString("0.00").Replace(",",".");
			imp.icms.icms10.modalidadeBaseCalculoSubTrib = (int) icmsModalidadeBaseCalculoSubTrib;
			imp.icms.icms10.pctMargemValorAdicionado = trataDecimal(icmsPctMargemValorAdicionado);
			imp.icms.icms10.pctReducaoBCST = trataDecimal(icmsPctReducaoBcSt);
			imp.icms.icms10.vlrBCST = icmsVlrBcSt.ToString("0.00").Replace(",",".");
			imp.icms.icms10.aliquotaST = icmsAliquotaSt.ToString("0.00").Replace(",",".");
			imp.icms.icms10.vlrST = icmsVlrSt.ToString("0.00").Replace(",",".");
			imp.icms.icms10.icmsId = imp.icms.icmsId;
		}

		private void preencheICMS20(ref DadosImpostos imp)
		{
			imp.icms.icms20 = new DadosIcms20();
			imp.icms.icms20.origemMercadoria = icmsOrigemMercadoria;
			imp.icms.icms20.codigosTributacaoIcms = 20.ToString().PadLeft(2,'0');
			imp.icms.icms20.modalidadeBaseCalculo = (int) icmsModalidadeBaseCalculo;
			// Here the base-reduction percentage is always written, even when zero, unlike CST 51
			// and 90, which use trataDecimal.
			imp.icms.icms20.pctReducaoBC = icmsPctReducaoBc.ToString("0.00").Replace(",",".");
			imp.icms.icms20.vlrBaseCalculo = icmsVlrBC.ToString("0.00").Replace(",",".");
			imp.icms.icms20.aliquotaImposto = icmsAliquota.ToString("0.00").Replace(",",".");
			imp.icms.icms20.vlrIcms = icmsVlr.ToString("0.00").Replace(",",".");

			//add tag vICMSDeson
			if (icmsVlrDeson > 0)
			{
				//desoneração
				imp.icms.icms20.vlrIcmsDesonerado = icmsVlrDeson.ToString("0.00").Replace(",",".");
				// The desoneração amount and its reason are set only when the amount is positive.
				imp.icms.icms20.motivoDesoneracaoIcms = icmsMotivoDesoneracao;
			}
			else
			{
				// Without desoneração the reason is nulled, and the amount keeps whatever a new
				// DadosIcms20 holds.
				imp.icms.icms20.motivoDesoneracaoIcms = null;
			}

			imp.icms.icms20.icmsId = imp.icms.icmsId;
		}
		
		private void preencheICMS30(ref DadosImpostos imp)
		{
			// CST 30 has no own base, rate or ICMS value; only ST fields and optional desoneração
			// are set.
			imp.icms.icms30 = new DadosIcms30();
			imp.icms.icms30.origemMercadoria = icmsOrigemMercadoria;
			imp.icms.icms30.codigosTributacaoIcms = 30.ToString().PadLeft(2,'0');
			imp.icms.icms30.modalidadeBaseCalculo = (int) icmsModalidadeBaseCalculo;
			imp.icms.icms30.pctMargemValorAdicionado = trataDecimal(icmsPctMargemValorAdicionado);
			imp.icms.icms30.pctReducaoBCST = trataDecimal(icmsPctReducaoBcSt);
			imp.icms.icms30.vlrBCST = icmsVlrBcSt.ToString("0.00").Replace(",",".");
			imp.icms.icms30.aliqST = icmsAliquotaSt.ToString("0.00").Replace(",",".");
			imp.icms.icms30.vlrST = icmsVlrSt.ToString("0.00").Replace(",",".");
			//add tag vICMSDeson
			if (icmsVlrDeson > 0)
			{
				// Same rule as CST 20: both fields are set only for a positive icmsVlrDeson.
				imp.icms.icms30.motivoDesoneracaoIcms = icmsMotivoDesoneracao;
				imp.icms.icms30.vlrICMSDesonerado = icmsVlrDeson.ToString("0.00").Replace(",",".");
			}
			else
			{
				imp.icms.icms30.motivoDesoneracaoIcms = null;
			}

			imp.icms.icms30.icmsId = imp.icms.icmsId;
		}

		/// <summary>
		/// A code of two characters or more is trimmed and its last two characters inspected:
		/// "41" and "041" give "41", "150" gives "50". Any pair other than 40, 41 or 50 keeps
		/// "40".
		/// </summary>
		private void preencheICMS40_41_50(ref DadosImpostos imp)
		{
			imp.icms.icms40_41_50 = new DadosIcmsIsentaNT();
			// Starts from "40". The try/catch swallows failures such as a null icmsSitTrib
			// throwing at Length, so the code then stays "40".
			string tipoICMS = "40";

			try
			{
				// Codes shorter than two characters skip the inspection and keep "40".
				if (icmsSitTrib.Length >= 2)
				{
					string tipoIcms = icmsSitTrib.Trim().GetRight(2);
					switch (tipoIcms)
					{
						case "40":
							tipoICMS = 40.ToString();
							break;
						case "41":
							tipoICMS = 41.ToString();
							break;
						case "50":
							tipoICMS = 50.ToString();
							break;
					}
				}
			}
			catch {}

			imp.icms.icms40_41_50.origemMercadoria = icmsOrigemMercadoria;
			imp.icms.icms40_41_50.codigosTributacaoIcms = tipoICMS;
			imp.icms.icms40_41_50.icmsId = imp.icms.icmsId;

			// add tag <vICMSDeson> e <motDesICMS> 2012 isenção do ICMS no valor da desonerção
			if (icmsVlrDeson > 0)
			{
				// In this group vlrIcms holds the desonerated amount, not an ICMS due. Both fields
				// are null when there is no desoneração.
				imp.icms.icms40_41_50.motivoDesoneracao = icmsMotivoDesoneracao;
				imp.icms.icms40_41_50.vlrIcms = icmsVlrDeson.ToString("0.00").Replace(",",".");
			}
			else
			{
				imp.icms.icms40_41_50.motivoDesoneracao = null;
				imp.icms.icms40_41_50.vlrIcms = null;
			}
		}
		
		private void preencheICMS51(ref DadosImpostos imp)
		{
			// CST 51: base-reduction percentage, ICMS value and deferred value go through
			// trataDecimal and become null at zero. The deferral percentage and operation value
			// are always written.
			imp.icms.icms51 = new DadosIcms51();
			imp.icms.icms51.origemMercadoria = icmsOrigemMercadoria;
			imp.icms.icms51.codigosTributacaoICMS = 51.ToString().PadLeft(2,'0');
			imp.icms.icms51.modalidadeBaseCalculo = (int) icmsModalidadeBaseCalculo;
			imp.icms.icms51.pctReducaoBC = trataDecimal(icmsPctReducaoBc);
			imp.icms.icms51.vlrBaseCalculo = icmsVlrBC.ToString("0.00").Replace(",",".");
			imp.icms.icms51.aliqImposto = icmsAliquota.ToString("0.00").Replace(",",".");
			imp.icms.icms51.vlrICMS = trataDecimal(icmsVlr);
			imp.icms.icms51.percDiferimento = icmsPercAliqDiferimento.ToString("0.00").Replace(",",".");
			imp.icms.icms51.vlrDiferimento = trataDecimal(icmsVlrDiferimento);
			imp.icms.icms51.vlrICMSDaOperacao = icmsVlrOperacaoDiferimento.ToString("0.00").Replace(",",".");
			imp.icms.icms51.icmsId = imp.icms.icmsId;
		}

		private void preencheICMS60(ref DadosImpostos imp)
		{
			// CST 60 carries only the base and value of ST retained earlier, always with two
			// decimals.
			imp.icms.icms60 = new DadosIcms60();
			imp.icms.icms60.origemMercadoria = icmsOrigemMercadoria;
			imp.icms.icms60.codigosTributacaoIcms = 60.ToString().PadLeft(2,'0');
			imp.icms.icms60.vlrBaseCalculoSTRetido = icmsVlrBcStRetido.ToString("0.00").Replace(",",".");
			imp.icms.icms60.vlrSTRetido = icmsVlrStRetido.ToString("0.00").Replace(",",".");
			imp.icms.icms60.icmsId = imp.icms.icmsId;
		}

		private void preencheICMS70(ref DadosImpostos imp)
		{
			// CST 70 mirrors CST 10 plus base reduction and desoneração. Its own base-reduction
			// percentage is always written, and the ST percentages are null at zero.
			imp.icms.icms70 = new DadosIcms70();
			imp.icms.icms70.origemMercadoria = icmsOrigemMercadoria;
			imp.icms.icms70.codigosTributacaoIcms = 70.ToString().PadLeft(2,'0');
			imp.icms.icms70.modalidadeBaseCalculo = (int) icmsModalidadeBaseCalculo;
			imp.icms.icms70.pctReducaoBC = icmsPctReducaoBc.ToString("0.00").Replace(",",".");
			imp.icms.icms70.vlrBaseCalculo = icmsVlrBC.ToString("0.00").Replace(",",".");
			imp.icms.icms70.aliqImposto = icmsAliquota.ToString("0.00").Replace(",",".");
			imp.icms.icms70.vlrIcms = icmsVlr.ToString("0.00").Replace(",",".");
			imp.icms.icms70.modalidadeBaseCalculoSubTrib = (int) icmsModalidadeBaseCalculoSubTrib;
			imp.icms.icms70.pctMargemValorAdicionado = trataDecimal(icmsPctMargemValorAdicionado);
			imp.icms.icms70.pctReducaoBCST = trataDecimal(icmsPctReducaoBcSt);
			imp.icms.icms70.vlrBCST = icmsVlrBcSt.ToString("0.00").Replace(",",".");
			imp.icms.icms70.aliqST = icmsAliquotaSt.ToString("0.00").Replace(",",".");
			imp.icms.icms70.vlrST = icmsVlrSt.ToString("0.00").Replace(",",".");
			//add tag vICMSDeson
			if (icmsVlrDeson > 0)
			{
				//desoneração
				imp.icms.icms70.motivoDesoneracaoICMS = icmsMotivoDesoneracao;
				imp.icms.icms70.vlrICMSDesonerado = icmsVlrDeson.ToString("0.00").Replace(",",".");
			}
			else
			{
				imp.icms.icms70.motivoDesoneracaoICMS = null;
			}
			imp.icms.icms70.icmsId = imp.icms.icmsId;
		}
		
		private void preencheICMS90(ref DadosImpostos imp)
		{
			// CST 90 writes its full field set, with base reduction, MVA and ST reduction null
			// when zero.
			imp.icms.icms90 = new DadosIcms90();
			imp.icms.icms90.origemMercadoria = icmsOrigemMercadoria;
			imp.icms.icms90.codigosTributacaoIcms = 90.ToString().PadLeft(2,'0');
			imp.icms.icms90.modalidadeBaseCalculo = (int) icmsModalidadeBaseCalculo;
			imp.icms.icms90.vlrBaseCalculo = icmsVlrBC.ToString("0.00").Replace(",",".");
			imp.icms.icms90.pctReducaoBC = trataDecimal(icmsPctReducaoBc);
			imp.icms.icms90.aliquotaImposto = icmsAliquota.ToString("0.00").Replace(",",".");
			imp.icms.icms90.vlrICMS = icmsVlr.ToString("0.00").Replace(",",".");
			imp.icms.icms90.modalidadeBaseCalculoSubTrib = (int) icmsModalidadeBaseCalculoSubTrib;
			imp.icms.icms90.pctMargemValorAdicionado = trataDecimal(icmsPctMargemValorAdicionado);
			imp.icms.icms90.pctReducaoBCST = trataDecimal(icmsPctReducaoBcSt);
			imp.icms.icms90.vlrBCST = icmsVlrBcSt.ToString("0.00").Replace(",",".");
			imp.icms.icms90.aliqST = icmsAliquotaSt.ToString("0.00").Replace(",",".");
			imp.icms.icms90.vlrST = icmsVlrSt.ToString("0.00").Replace(",",".");
			//add tag vICMSDeson
			if (icmsVlrDeson > 0)
			{
				//desoneração
				imp.icms.icms90.motivoDesoneracaoIcms = icmsMotivoDesoneracao;
				// Desoneração is handled as in CST 20 and 70: the reason is nulled when no amount
				// is given.
				imp.icms.icms90.vlrIcmsDesonerado = icmsVlrDeson.ToString("0.00").Replace(",",".");
			}
			else
			{
				imp.icms.icms90.motivoDesoneracaoIcms = null;
			}

			imp.icms.icms90.icmsId = imp.icms.icmsId;

			// Ramo 90 tem partilha e substituição teoricamente se não tiver valor não deveria ser criado
			// mas por gerado uma estrutura maior valor máximo deve ser zero, foi gerado pela tela errada
			// era para ser gerado um Icms Part ou Icms Outros por não ser padrão.
			preencheICMSPart(ref imp);
			// The ST group is filled after partilha. Both hang on the same DadosIcms, so a CST 90
			// item carries three ICMS sub-groups sharing one icmsId.
			preencheICMSST(ref imp);

		}
		
		private void preencheICMSPart(ref DadosImpostos imp)
		{
			imp.icms.icmsPart = new DadosIcmsPart();
			imp.icms.icmsPart.origemMercadoria = icmsOrigemMercadoria;
			// The enum's numeric value is padded to two digits when non-negative, so 5 becomes
			// "05"; a negative value gives null.
			int cPart = (int) icmsCodigoTributacaoIcmsPart;
			imp.icms.icmsPart.codigoTributacaoICMS = cPart >= 0 ? cPart.ToString().PadLeft(2,'0') : null;
			imp.icms.icmsPart.modalidadeBaseCalculo = (int) icmsModalidadeBaseCalculo;
			imp.icms.icmsPart.vlrBaseCalculo = icmsVlrBC.ToString("0.00").Replace(",",".");
			// Unlike the other trataDecimal-based groups, the base reduction here is always
			// written, zero included.
			imp.icms.icmsPart.pctReducaoBC = icmsPctReducaoBc.ToString("0.00").Replace(",",".");
			imp.icms.icmsPart.aliqImposto = icmsAliquota.ToString("0.00").Replace(",",".");
			imp.icms.icmsPart.vlrIcms = icmsVlr.ToString("0.00").Replace(",",".");
			imp.icms.icmsPart.modalidadeBaseCalculoSubTrib = (int) icmsModalidadeBaseCalculoSubTrib;
			imp.icms.icmsPart.pctMargemValorAdicionado = trataDecimal(icmsPctMargemValorAdicionado);
			imp.icms.icmsPart.pctReducaoBCST = trataDecimal(icmsPctReducaoBcSt);
			imp.icms.icmsPart.vlrBCST = icmsVlrBcSt.ToString("0.00").Replace(",",".");
			imp.icms.icmsPart.aliqST = icmsAliquotaSt.ToString("0.00").Replace(",",".");
			imp.icms.icmsPart.vlrST = icmsVlrSt.ToString("0.00").Replace(",",".");
			imp.icms.icmsPart.pctDeterminacaoVlrBC = icmsPctDeterminacaoValorBc.ToString("0.00").Replace(",",".");
			// The ST state is copied as stored and may be null if never set.
			imp.icms.icmsPart.ufST = icmsUfSt;
			imp.icms.icmsPart.icmsId = imp.icms.icmsId;
		}
		
		private void preencheICMSST(ref DadosImpostos imp)
		{
			// The code written is always "41", whatever icmsSitTrib holds. The ST base and value
			// retained earlier and those for the destination state are all written with two
			// decimals.
			imp.icms.icmsST = new DadosIcmsSt();
			imp.icms.icmsST.origemMercadoria = icmsOrigemMercadoria;
			imp.icms.icmsST.codigosTributacaoIcms = "41";
			imp.icms.icmsST.vlrBCSTRetido = icmsVlrBcStRetido.ToString("0.00").Replace(",",".");
			imp.icms.icmsST.vlrSTRetido = icmsVlrStRetido.ToString("0.00").Replace(",",".");
			imp.icms.icmsST.vlrBcSTUf = icmsVlrBcStUf.ToString("0.00").Replace(",",".");
			imp.icms.icmsST.vlrSTUf = icmsVlrStUf.ToString("0.00").Replace(",",".");
			imp.icms.icmsST.icmsId = imp.icms.icmsId;
		}

		private void preencheICMS101(ref DadosImpostos imp)
		{
			imp.icms.icms101 = new DadosIcmsSN101();
			imp.icms.icms101.origemMercadoria = icmsOrigemMercadoria;
			// The code is the untrimmed icmsSitTrib, exactly as matched in diferenciaImpostos.
			imp.icms.icms101.codigoSituacaoOperacaoSimplesNacional = icmsSitTrib;
			// The credit rate and credit value are always written, even when zero.
			imp.icms.icms101.aliqCalculoCreditoSimplesNacional = aliquotaCalculoCreditoSimplesNacional.ToString("0.00").Replace(",",".");
			imp.icms.icms101.vlrCreditoSimplesNacional = icmsSNVlrCredito.ToString("0.00").Replace(",",".");
			imp.icms.icms101.icmsId = imp.icms.icmsId;
		}

		private void preencheICMS102_103_300_400(ref DadosImpostos imp)
		{
			// Only origin, raw code and id are set; these CSOSN groups carry no values.
			imp.icms.icms102_103_300_400 = new DadosIcmsSNSemCredNTImune();
			imp.icms.icms102_103_300_400.origemMercadoria = icmsOrigemMercadoria;
			imp.icms.icms102_103_300_400.codigoSituacaoOperacaoSimplesNacional = icmsSitTrib;
			imp.icms.icms102_103_300_400.icmsId = imp.icms.icmsId;
		}

		private void preencheICMSSN201(ref DadosImpostos imp)
		{
			// Holds the ST fields of CSOSN 201 plus the Simples Nacional credit, with zero MVA and
			// ST reduction written as null.
			imp.icms.icmsSn201 = new DadosIcmsSN201();
			imp.icms.icmsSn201.origemMercadoria = icmsOrigemMercadoria;
			imp.icms.icmsSn201.codigoSituacaoOperacaoSimplesNacional = icmsSitTrib;
			imp.icms.icmsSn201.modalidadeBaseCalculoSubTrib = (int) icmsModalidadeBaseCalculoSubTrib;
			imp.icms.icmsSn201.pctMargemValorAdicionado = trataDecimal(icmsPctMargemValorAdicionado);
			imp.icms.icmsSn201.pctReducaoBCST = trataDecimal(icmsPctReducaoBcSt);
			imp.icms.icmsSn201.vlrBCST = icmsVlrBcSt.ToString("0.00").Replace(",",".");
			imp.icms.icmsSn201.aliqST = icmsAliquotaSt.ToString("0.00").Replace(",",".");
			imp.icms.icmsSn201.vlrST = icmsVlrSt.ToString("0.00").Replace(",",".");
			imp.icms.icmsSn201.aliqCalculoCreditoSimplesNacinal = aliquotaCalculoCreditoSimplesNacional.ToString("0.00").Replace(",",".");
			imp.icms.icmsSn201.vlrCreditoIcmsSimplesNacional = icmsSNVlrCredito.ToString("0.00").Replace(",",".");
			imp.icms.icmsSn201.icmsId = imp.icms.icmsId;
		}

		private void preencheICMSSN202_203(ref DadosImpostos imp)
		{
			imp.icms.icmsSn202_203 = new DadosIcmsSNSubsTrib();
			imp.icms.icmsSn202_203.origemMercadoria = icmsOrigemMercadoria;
			imp.icms.icmsSn202_203.codigoSituacaoOperacaoSimplesNacional = icmsSitTrib; 
			// Convert.ToInt32 on the enum yields the same numeric value as the casts used
			// elsewhere.
			imp.icms.icmsSn202_203.modalidadeBCST = Convert.ToInt32(icmsModalidadeBaseCalculoSubTrib);
			imp.icms.icmsSn202_203.pctMargemVlrAdicionado = trataDecimal(icmsPctMargemValorAdicionado);
			imp.icms.icmsSn202_203.pctReducaoBCST = trataDecimal(icmsPctReducaoBcSt);
			imp.icms.icmsSn202_203.vlrBCST = icmsVlrBcSt.ToString("0.00").Replace(",",".");
			imp.icms.icmsSn202_203.aliqST = icmsAliquotaSt.ToString("0.00").Replace(",",".");
			imp.icms.icmsSn202_203.vlrST = icmsVlrSt.ToString("0.00").Replace(",",".");
			imp.icms.icmsSn202_203.icmsId = imp.icms.icmsId;
		}

		private void preencheICMSSN500(ref DadosImpostos imp) {
			// CSOSN 500 writes only the retained ST base and value next to origin and code.
			imp.icms.icmsSn500 = new DadosIcmsSN500();
			imp.icms.icmsSn500.origemMercadoria = icmsOrigemMercadoria;
			imp.icms.icmsSn500.codSituacaoOperacaoSimplesNacional = icmsSitTrib;
			imp.icms.icmsSn500.vlrBCSTRetido = icmsVlrBcStRetido.ToString("0.00").Replace(",",".");
			imp.icms.icmsSn500.vlrSTRetido = icmsVlrStRetido.ToString("0.00").Replace(",",".");
			imp.icms.icmsSn500.icmsId = imp.icms.icmsId;
		}

		private void preencheICMSSN900(ref DadosImpostos imp) {
			// CSOSN 900 combines own ICMS, ST and credit fields. Only the three percentage fields
			// go through trataDecimal and become null at zero.
			imp.icms.icmsSn900 = new DadosIcmsSN900();
			imp.icms.icmsSn900.origemMercadoria = icmsOrigemMercadoria;
			imp.icms.icmsSn900.codSituacaoOperacaoSimplesNacional = icmsSitTrib;
			imp.icms.icmsSn900.modalidadeBC = (int) icmsModalidadeBaseCalculo;
			imp.icms.icmsSn900.vlrBC = icmsVlrBC.ToString("0.00").Replace(",",".");
			imp.icms.icmsSn900.pctReducaoBC = trataDecimal(icmsPctReducaoBc);
			imp.icms.icmsSn900.aliquotaImposto = icmsAliquota.ToString("0.00").Replace(",",".");
			imp.icms.icmsSn900.vlrIcms = icmsVlr.ToString("0.00").Replace(",",".");
			imp.icms.icmsSn900.modalidadeBCST = (int) icmsModalidadeBaseCalculoSubTrib;
			imp.icms.icmsSn900.pctMargemVlrAdicionado = trataDecimal(icmsPctMargemValorAdicionado);
			imp.icms.icmsSn900.pctReducaoBCST = trataDecimal(icmsPctReducaoBcSt);
			imp.icms.icmsSn900.vlrBCST = icmsVlrBcSt.ToString("0.00").Replace(",",".");
			imp.icms.icmsSn900.aliqST = icmsAliquotaSt.ToString("0.00").Replace(",",".");
			imp.icms.icmsSn900.vlrST = icmsVlrSt.ToString("0.00").Replace(",",".");
			imp.icms.icmsSn900.aliqCalculoCreditoSimplesNacinal = aliquotaCalculoCreditoSimplesNacional.ToString("0.00").Replace(",",".");
			imp.icms.icmsSn900.vlrCreditoIcmsSimplesNacional = icmsSNVlrCredito.ToString("0.00").Replace(",",".");
			imp.icms.icmsSn900.icmsId = imp.icms.icmsId;
		}
		
		#endregion

		#region Funções Auxiliares

		/// <summary>
		/// Turns zero into null so optional fields can be left out, while any other value is
		/// formatted as "0.00" with a dot: 0 gives null, 4.5 gives "4.50", -2 gives "-2.00".
		/// </summary>
		private string trataDecimal(decimal valor)
		{
			if (valor == 0)
				return null;
			else
				return valor.ToString("0.00").Replace(",",".");
		}

		#endregion

		#region DADOS DO IMPOSTO

		public Impostos()
		{
		}

		/// <summary>
		/// Internal selector for the ICMS sub-group. Being private, it is only read by the switches
		/// of this class, and its numbers are never written out.
		/// </summary>
		private enum TipoIcms 
		{ 
			icms00 = 0, 
			icms10 = 1, 
			icms20 = 2, 
			icms30 = 3, 
			icms40_41_50 = 4, 
			icms51 = 5, 
			icms60 = 6, 
			icms70 = 7, 
			icms90 = 8, 
			icmsPart = 9, 
			icmsSt = 10, 
			icmsSn101 = 11, 
			icmsSn102_103_300_400 = 12, 
			icmsSn201 = 13, 
			icmsSn202_203 = 14, 
			icmsSn500 = 15, 
			icmsSn900 = 16
		}

		/// <summary>
		/// Selector for the COFINS form, set from the COFINS CST in diferenciaImpostos.
		/// </summary>
		private enum TipoCofins 
		{
			cofinsAliq = 0, 
			cofinsQtde = 1,
			cofinsNt = 2,
			cofinsOutr = 3
		}

		/// <summary>
		/// Selector for the PIS form, set from the PIS CST in diferenciaImpostos.
		/// </summary>
		private enum TipoPis 
		{
			pisAliq = 0, 
			pisQtde = 1,
			pisNt = 2,
			pisOutr = 3
		}

		/// <summary>
		/// The numeric order here does not decide the filling order. Groups are filled in the order
		/// they were added to lstImpostos.
		/// </summary>
		private enum TipoImposto
		{
			ii = 0,
			issqn = 1,
			ipiTrib = 2,
			ipiNt = 3,
			icms = 4,
			pis = 5,
			cofins = 6
		}

		/// <summary>
		/// Classe Id de preenchimento de numeros de controle
		/// </summary>
		public class Id 
		{ 
			/// <summary>
			/// Advanced once per item in aplicaImpostos and shared as impostoId by every group of
			/// that item.
			/// </summary>
			public int idxImposto = 0;
			/// <summary>
			/// Shared by taxed and non-taxed IPI groups; advanced only for items that receive an
			/// IPI group.
			/// </summary>
			public int idxIPI = 0;
			/// <summary>
			/// Advanced only when a PIS group is actually emitted, which never happens while nfce
			/// is true.
			/// </summary>
			public int idxPIS = 0;
			/// <summary>
			/// Advanced only when a COFINS group is emitted, so it stays unchanged for NFC-e items.
			/// </summary>
			public int idxCOFINS = 0;
			/// <summary>
			/// Advanced for every item, since ICMS is always listed.
			/// </summary>
			public int idxICMS = 0;

			public Id()
			{
			}
		}

		/// <summary>
		/// Tipo de ICMS escolhido para o item
		/// </summary>
		private TipoIcms tpICMS;

		/// <summary>
		/// Tipo de PIS escolhido para o item
		/// </summary>
		private TipoPis tpPIS;

		/// <summary>
		/// Tipo de COFINS escolhido para o item
		/// </summary>
		private TipoCofins tpCOFINS;
	
		/// <summary>
		/// Campo nfce da classe DadosNF para preencher tipo = nfce
		/// </summary>
		public bool nfce = false;

		/// <summary>
		/// Campo cfop da tabela X - Cobrança do IPI, II, ISSQN
		/// </summary>
		public string cfop;
		
		/// <summary>
		/// Campo UTD
		/// </summary>  
		public bool tributadoUnd = false;

		/// <summary>
		/// Campo pisVlrBC
		/// </summary>    
		public decimal pisVlrBC = 0;

		/// <summary>
		/// Campo pisAliquota
		/// </summary>   
		public decimal pisAliquota = 0;

		/// <summary>
		/// Campo pisVlr
		/// </summary>   
		public decimal pisVlr = 0;

		/// <summary>
		/// Campo pisQtdeVendida
		/// </summary>    
		public decimal pisQtdeVendida = 0;

		/// <summary>
		/// Campo pisAliquotaVlr
		/// </summary>  
		public decimal pisAliquotaVlr = 0;

		/// <summary>
		/// Campo pisCodigoSituacaoTributaria
		/// </summary>
		public string pisCodigoSituacaoTributaria = null;

		/// <summary>
		/// Campo cofinsVlrBC
		/// </summary>    
		public decimal cofinsVlrBC = 0;

		/// <summary>
		/// Campo cofinsAliquota
		/// </summary>   
		public decimal cofinsAliquota = 0;

		/// <summary>
		/// Campo cofinsVlr
		/// </summary>  
		public decimal cofinsVlr = 0;

		/// <summary>
		/// Campo cofinsQtdeVendida
		/// </summary>    
		public decimal cofinsQtdeVendida = 0;

		/// <summary>
		/// Campo cofinsAliquotaVlr
		/// </summary>
		public decimal cofinsAliquotaVlr = 0;

		/// <summary>
		/// Campo cofinsCodigoSituacaoTributaria
		/// </summary>
		public string cofinsCodigoSituacaoTributaria = null;

		/// <summary>
		/// Campo iiVlr
		/// </summary>   
		public decimal iiVlr = 0;

		/// <summary>
		/// Campo iiVlrDespesasAduaneiras
		/// </summary>   
		public decimal iiVlrDespesasAduaneiras = 0;

		/// <summary>
		/// Campo iiVlrIOF
		/// </summary>   
		public decimal iiVlrIOF = 0;

		/// <summary>
		/// Campo iiVlrBC
		/// </summary>    
		public decimal iiVlrBC = 0;

		/// <summary>
		/// Campo issListaServicos
		/// </summary>  
		public string issListaServicos;

		/// <summary>
		/// Campo issSituacaoTributaria
		/// </summary>      
		public Classes.Enumerados.SituacaoTributariaIssqn issSituacaoTributaria;

		/// <summary>
		/// Campo issAliquota
		/// </summary>  
		public decimal issAliquota = 0;

		/// <summary>
		/// Campo issVlr
		/// </summary> 
		public decimal issVlr = 0;

		/// <summary>
		/// Campo issVlrBC
		/// </summary>   
		public decimal issVlrBC = 0;

		/// <summary>
		/// Campo issCodigoMunicipioFatoGerador
		/// </summary>  
		public int issCodigoMunicipioFatoGerador = 0;

		/// <summary>
		/// Campo issCodMunIncid
		/// </summary>   
		public int issCodMunIncid = 0;

		/// <summary>
		/// Campo issVlrDeducao
		/// </summary>  
		public decimal issVlrDeducao = 0;

		/// <summary>
		/// Campo issVlrOutro
		/// </summary>   
		public decimal issVlrOutro = 0;

		/// <summary>
		/// Campo issVlrDescIncond
		/// </summary>   
		public decimal issVlrDescIncond = 0;

		/// <summary>
		/// Campo issVlrDescCond
		/// </summary>   
		public decimal issVlrDescCond = 0;

		/// <summary>
		/// Campo issVlrISSRet
		/// </summary>    
		public decimal issVlrISSRet = 0;

		/// <summary>
		/// Campo indExigibilidadeIss
		/// </summary>
		public Classes.Enumerados.IndicadorExigibilidadeIss issIndExigibilidade;

		/// <summary>
		/// Campo issCodServico
		/// </summary>   
		public string issCodServico;

		/// <summary>
		/// Campo issCodPais
		/// </summary>    
		public int issCodPais = 0;

		/// <summary>
		/// Campo issNumProcesso
		/// </summary>   
		public string issNumProcesso;

		/// <summary>
		/// Campo issIndIncentivo
		/// </summary>
		public int issIndIncentivo = 0;

		/// <summary>
		/// Campo ipiCodigoSituacaoTributaria
		/// </summary>
		public Classes.Enumerados.CodigoSituacaoTributariaIpi ipiCodigoSituacaoTributaria;

		/// <summary>
		/// Campo ipiAliquota
		/// </summary>    
		public decimal ipiAliquota = 0;

		/// <summary>
		/// Campo ipiQtdeUnidade
		/// </summary>    
		public decimal ipiQtdeUnidade = 0;

		/// <summary>
		/// Campo ipiVlr
		/// </summary>   
		public decimal ipiVlr = 0;

		/// <summary>
		/// Campo ipiVlrUnidade
		/// </summary>   
		public decimal ipiVlrUnidade = 0;

		/// <summary>
		/// Campo ipiClasseEnquadramento
		/// </summary>   
		public string ipiClasseEnquadramento;

		/// <summary>
		/// Campo ipiCodEnquadramentoLegal
		/// </summary>   
		public string ipiCodEnquadramentoLegal;

		/// <summary>
		/// Campo ipiCodSeloControle
		/// </summary>  
		public string ipiCodSeloControle;

		/// <summary>
		/// Campo ipiQtdeSeloControle
		/// </summary>   
		public string ipiQtdeSeloControle;

		/// <summary>
		/// Campo icmsMotivoDesoneracao
		/// </summary>
		public Classes.Enumerados.MotivoDesoneracaoIcms icmsMotivoDesoneracao;

		/// <summary>
		/// Campo icmsCodigoTributacaoIcmsPart
		/// </summary>
		public Classes.Enumerados.CodigosTributacaoIcms icmsCodigoTributacaoIcmsPart;

		/// <summary>
		/// Campo icmsModalidadeBaseCalculo
		/// </summary>
		public Classes.Enumerados.ModalidadeBaseCalculoIcms icmsModalidadeBaseCalculo;

		/// <summary>
		/// Campo icmsModalidadeBaseCalculoSubTrib
		/// </summary>
		public Classes.Enumerados.ModalidadeBaseCalculoIcmsSubTrib icmsModalidadeBaseCalculoSubTrib;

		/// <summary>
		/// Campo icmsOrigemMercadoria
		/// </summary>
		public Classes.Enumerados.OrigemMercadoria icmsOrigemMercadoria;

		/// <summary>
		/// Campo aliquotaCalculoCreditoSimplesNacional
		/// </summary>
		public decimal aliquotaCalculoCreditoSimplesNacional = 0;

		/// <summary>
		/// Campo icmsAliquota
		/// </summary>  
		public decimal icmsAliquota = 0;

		/// <summary>
		/// Campo icmsAliquotaSt
		/// </summary>    
		public decimal icmsAliquotaSt = 0;

		/// <summary>
		/// Campo icmsPctDeterminacaoValorBc
		/// </summary>
		public decimal icmsPctDeterminacaoValorBc = 0;

		/// <summary>
		/// Campo icmsPctMargemValorAdicionado
		/// </summary>
		public decimal icmsPctMargemValorAdicionado = 0;

		/// <summary>
		/// Campo icmsPctReducaoBc
		/// </summary>  
		public decimal icmsPctReducaoBc = 0;

		/// <summary>
		/// Campo icmsPctReducaoBcSt
		/// </summary>    
		public decimal icmsPctReducaoBcSt = 0;

		/// <summary>
		/// Campo icmsSNVlrCredito
		/// </summary>    
		public decimal icmsSNVlrCredito = 0;

		/// <summary>
		/// Campo icmsVlr
		/// </summary>   
		public decimal icmsVlr = 0;

		/// <summary>
		/// Campo icmsVlrSt
		/// </summary>    
		public decimal icmsVlrSt = 0;

		/// <summary>
		/// Campo eicmsVlrStRetido
		/// </summary>   
		public decimal icmsVlrStRetido = 0;

		/// <summary>
		/// Campo icmsVlrStUf
		/// </summary>    
		public decimal icmsVlrStUf = 0;

		/// <summary>
		/// Campo icmsVlrBcStUf
		/// </summary>    
		public decimal icmsVlrBcStUf = 0;

		/// <summary>
		/// Campo icmsVlrBC
		/// </summary>    
		public decimal icmsVlrBC = 0;

		/// <summary>
		/// Campo icmsVlrBcSt
		/// </summary>    
		public decimal icmsVlrBcSt = 0;

		/// <summary>
		/// Campo icmsVlrBcStRetido
		/// </summary> 
		public decimal icmsVlrBcStRetido = 0;

		/// <summary>
		/// Campo icmsVlrDeson
		/// </summary>
		public decimal icmsVlrDeson = 0;

		/// <summary>
		/// Campo icmsSitTrib
		/// </summary>  
		public string icmsSitTrib;

		/// <summary>
		/// Campo icmsUfSt
		/// </summary> 
		public string icmsUfSt;

		/// <summary>
		/// Campo icmsVlrDiferimento
		/// </summary>  
		public decimal icmsVlrDiferimento = 0;

		/// <summary>
		/// Campo icmsPercAliqDiferimento
		/// </summary>   
		public decimal icmsPercAliqDiferimento = 0;

		/// <summary>
		/// Campo icmsVlrOperacaoDiferimento
		/// </summary>
		public decimal icmsVlrOperacaoDiferimento = 0;

		/// <summary>
		/// Campo vlrTotalTributo
		/// </summary> 
		public decimal vlrTotTributos = 0;

		/// <summary>
		/// Campo percDevolucao
		/// </summary>
		public decimal percDevolucao = 0;

		/// <summary>
		/// Campo vlrIpiDevolucao
		/// </summary>    
		public decimal vlrIpiDevolucao = 0;
		
		#endregion

		/// <summary>
		/// Coleção de impostos
		/// </summary>
		private List<TipoImposto> lstImpostos = new List<TipoImposto>();
	}
}
