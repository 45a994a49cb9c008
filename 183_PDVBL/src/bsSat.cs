/*
 * Turns a point-of-sale sale into a SAT fiscal coupon and cancels coupons that were already
 * issued. CarregarDriver picks a device driver from a configuration code. The Converte* methods
 * map customer, items, payments, issuer and totals into the driver's SAT structures, and VendaSat
 * sends them in a loop that an operator can retry. After a successful send, VendaSat stores the
 * returned key, writes an XML backup and prints the receipt. The Valida* methods check product
 * fields against length and range limits. VendaSat and CancelamentoSAT both work through members
 * of bsPdv (current sale, parameters, local database and the driver held by bsPdv.SATBLO), so
 * CarregarDriver must have run on that instance first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml;
using Draberix.Automacao.SAT;
using Draberix.Automacao.SAT.Estrutura;
using Draberix.Framework.Core.Helpers;
using Draberix.Framework.Data;
using Draberix.Solus.GB;
using Draberix.Solus.GT;
using Draberix.Solus.GT.SatCFe;

namespace PDV.BL
{
    public class bsSat
    {

        /// <summary>
        /// VendaSat appends this code to the coupon note whenever it is non-empty. The field is
        /// only replaced when geraSenhaPdv is true, so a value from an earlier call on the same
        /// instance, or one set by a caller, is appended again.
        /// </summary>
        public string senhaPDV = "";
        /// <summary>
        /// Holds the driver chosen by CarregarDriver and stays null until that method runs.
        /// CancelamentoSAT reaches it directly through bsPdv.SATBLO.it_sat, and VendaSat reaches it
        /// through the It_sat property of that same object.
        /// </summary>
        private ISAT it_sat;
        public ISAT It_sat
        {
            get { return it_sat; }
        }

        /// <summary>
        /// Replaces the current driver with a new instance chosen by the code in it. It also
        /// records a brand string in bsPdv.Pdv.MarcaSat that other code can read. Some codes share
        /// a brand: BMGEN and BMGENII both set "BEMATECH", and DMGEN and DMGENII both set "DIMEP".
        /// Matching is exact and case-sensitive, so "bmgen" does not match "BMGEN".
        /// </summary>
        public void CarregarDriver(string it)
        {
            // The old driver is dropped first, so a failing constructor below leaves it_sat null
            // rather than the previous driver.
            it_sat = null;
            switch (it)
            {
                case "BMGEN":
                    it_sat = new Draberix.Automacao.SAT.Bematech.BematechSAT();
                    bsPdv.Pdv.MarcaSat = "BEMATECH";
                    break;
                case "BMGENII":
                    it_sat = new Draberix.Automacao.SAT.Bematech.BematechSAT2();
                    bsPdv.Pdv.MarcaSat = "BEMATECH";
                    break;
                case "BMGENGO":
                    it_sat = new Draberix.Automacao.SAT.BematechGo.BematechGoSAT();
                    bsPdv.Pdv.MarcaSat = "BEMATECHGO";
                    break;
                case "CIDGEN":
                    it_sat = new Draberix.Automacao.SAT.ControlID.ControlIDSAT();
                    bsPdv.Pdv.MarcaSat = "CONTROLID";
                    break;
                case "DRGEN":
                    it_sat = new Draberix.Automacao.SAT.Daruma.DarumaSAT();
                    bsPdv.Pdv.MarcaSat = "DARUMA";
                    break;
                case "DMGEN":
                    it_sat = new Draberix.Automacao.SAT.Dimep.DimepSAT();
                    bsPdv.Pdv.MarcaSat = "DIMEP";
                    break;
                case "DMGENII":
                    it_sat = new Draberix.Automacao.SAT.Dimep.DimepSAT2();
                    bsPdv.Pdv.MarcaSat = "DIMEP";
                    break;
                case "EGGEN":
                    it_sat = new Draberix.Automacao.SAT.Elgin.ElginSAT();
                    bsPdv.Pdv.MarcaSat = "ELGIN";
                    break;
                case "EGGENII":
                    it_sat = new Draberix.Automacao.SAT.Elgin.ElginLinker2SAT();
                    bsPdv.Pdv.MarcaSat = "ELGIN";
                    break;
                case "EGGENSMART":
                    it_sat = new Draberix.Automacao.SAT.ElginSmart.ElginSmartSAT();
                    bsPdv.Pdv.MarcaSat = "ELGINSMART";
                    break;
                case "GTGEN":
                    it_sat = new Draberix.Automacao.SAT.Gertec.GertecSAT();
                    bsPdv.Pdv.MarcaSat = "GERTEC";
                    break;
                case "KRGEN":
                    it_sat = new Draberix.Automacao.SAT.Kriptus.KriptusSAT();
                    bsPdv.Pdv.MarcaSat = "KRIPTUS";
                    break;
                case "SWGEN":
                    it_sat = new Draberix.Automacao.SAT.Sweda.SwedaSAT();
                    bsPdv.Pdv.MarcaSat = "SWEDA";
                    break;
                case "SWGENII":
                    it_sat = new Draberix.Automacao.SAT.SwedaII.SwedaSATII();
                    bsPdv.Pdv.MarcaSat = "SWEDAII";
                    break;
                case "URGEN":
                    it_sat = new Draberix.Automacao.SAT.Urano.UranoSAT();
                    bsPdv.Pdv.MarcaSat = "URANO";
                    break;
                case "TCGEN":
                    it_sat = new Draberix.Automacao.SAT.Tanca.TancaSAT();
                    bsPdv.Pdv.MarcaSat = "TANCA";
                    break;
                case "NTGEN":
                    it_sat = new Draberix.Automacao.SAT.Nitere.NitereSAT();
                    bsPdv.Pdv.MarcaSat = "NITERE";
                    break;

                // Any unrecognised code falls through to the emulator, and so does a null code,
                // because a C# string switch on null takes the default branch. A typo in
                // configuration therefore selects "SIMULADOR" without raising an error.
                default:
                    it_sat = new Draberix.Automacao.SAT.Emulador.EmuladorSAT();
                    bsPdv.Pdv.MarcaSat = "SIMULADOR";
                    break;
            }
        }

        /// <summary>
        /// Returns null when cpfCnpj is null or empty, which VendaSat passes on as "no consumer".
        /// Otherwise it always returns an object, even when the document fits neither length below.
        /// </summary>
        public ConsumidorSAT ConverteConsumidor(string nome, string cpfCnpj)
        {
            ConsumidorSAT consumidor = null;
            if (cpfCnpj.IsNotNullOrEmpty())
            {
                consumidor = new ConsumidorSAT();
                // Length is measured after FNC.LimpaCPFCNPJ, so a document typed with punctuation
                // is judged by what that helper leaves.
                cpfCnpj = FNC.LimpaCPFCNPJ(cpfCnpj);
                // Exactly 11 characters fill Cpf and exactly 14 fill Cnpj. Any other length leaves
                // both empty, but the object is still returned and still carries the name.
                if (cpfCnpj.Length == 11)
                {
                    consumidor.Cpf = cpfCnpj;
                }
                else if (cpfCnpj.Length == 14)
                {
                    consumidor.Cnpj = cpfCnpj;
                }
                // The name is attached only when a document was given, because this whole block is
                // skipped without one.
                if (nome.IsNotNullOrEmpty())
                    consumidor.RazaoSocial = nome;
            }
            return consumidor;
        }

        /// <summary>
        /// A null product skips validation and returns a fresh RetornoSAT whose state is whatever
        /// its constructor sets. A non-null product runs the full chain in ValidaProdutoSAT.
        /// </summary>
        public RetornoSAT ValidaProduto(Produto prod)
        {
            RetornoSAT retorno = new RetornoSAT();
            SAT sat = new SAT();
            if (!prod.IsNull())
            {
                retorno = ValidaProdutoSAT(prod);
            }
            return retorno;
        }

        /// <summary>
        /// Delegates to SAT.ValidaEmitente only when both CNPJ and IE are present. Otherwise it
        /// shows a message saying which value is missing and returns a fresh RetornoSAT without
        /// calling the SAT class.
        /// </summary>
        public RetornoSAT ValidaEmitente(string cnpj, string ie)
        {
            RetornoSAT retorno = new RetornoSAT();
            SAT sat = new SAT();
            if (cnpj.IsNotNullOrEmpty() && ie.IsNotNullOrEmpty())
            {
                retorno = sat.ValidaEmitente(cnpj, ie);
            }
            else
            {
                // Both missing is tested first, so the operator sees a single combined message
                // instead of two separate ones.
                if (cnpj.IsNullOrEmpty() && ie.IsNullOrEmpty())
                {
                    bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "CNPJ e IE do emitente NÃO podem ser nulos." });

                }
                else if (cnpj.IsNullOrEmpty())
                {
                    bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "CNPJ do emitente NÃO pode ser nulo." });
                }
                else
                {
                    bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "IE do emitente NÃO pode ser nulo." });
                }
            }

            return retorno;
        }

        /// <summary>
        /// Runs the field checks in a fixed order: code, description and unit, then quantity, unit
        /// price, discount, surcharge, NCM/CFOP and ICMS. It stops at the first check whose
        /// Retorno.Codigo is not 1 and returns that check's result. Code 1 is what every caller
        /// here tests for as success.
        /// </summary>
        public RetornoSAT ValidaProdutoSAT(Produto prod)
        {

            RetornoSAT retorno = new RetornoSAT();
            // Preset to code 0. The first chained call replaces retorno with its own result
            // anyway, so this preset matters only if reading prod.produto throws before that call.
            retorno.Retorno = RetornoSAT.RetornaMensagem(0);
            try
            {
                string codigo = prod.produto.CodBarra;
                string descricao = prod.produto.Descricao;
                string unidade = prod.produto.UndVenda;
                // The ref arguments are local copies, so a description or unit that the callee
                // truncates ends up in these locals. It does not reach prod.
                retorno = ValidaCodDescricaoUnidade(ref codigo, ref descricao, ref unidade);
                // Each nested level runs only if the previous check returned code 1. For example,
                // a zero quantity stops the chain before the price is ever checked.
                if (retorno.Retorno.Codigo == 1)
                {
                    retorno = ValidaQuantidade(prod.produto.QtdeVenda);
                    if (retorno.Retorno.Codigo == 1)
                    {
                        retorno = ValidaValor(prod.produto.VlrPrecoVenda);
                        if (retorno.Retorno.Codigo == 1)
                        {
                            retorno = ValidaValorDesAcres(prod.VlrDesconto);
                            if (retorno.Retorno.Codigo == 1)
                            {
                                retorno = ValidaValorDesAcres(prod.VlrAcrescimo);
                                if (retorno.Retorno.Codigo == 1)
                                {
                                    // NCM and CFOP are read from prod.produto.Tributacao. A null
                                    // Tributacao throws here, and the catch below records code 2.
                                    retorno = ValidaNcmCfop(prod.produto.Tributacao.CodNcm, prod.produto.Tributacao.CodCfop);
                                    if (retorno.Retorno.Codigo == 1)
                                    {
                                        // ICMS is the last check. The PIS and COFINS validators
                                        // defined later are not part of this chain.
                                        retorno = ValidaIcms(prod);
                                        if (retorno.Retorno.Codigo == 1)
                                        {
                                        }
                                    }
                                }
                            }
                        }
                    }

                }
            }
            catch
            {
                // Adds error code 2 to whichever result was assigned last, so the returned object
                // can hold errors from an earlier step plus this one.
                retorno.Erros.Add(RetornoSAT.RetornaMensagem(2));
            }
            return retorno;
        }

        /// <summary>
        /// Checks the code for presence and a maximum of 60 characters, and the description and
        /// unit for presence. An over-long description or unit is not rejected: it is cut to 120 or
        /// 2 characters and handed back through the ref parameter. All three checks run, so several
        /// errors can collect in one result.
        /// </summary>
        private RetornoSAT ValidaCodDescricaoUnidade(ref string codigo, ref string descricao, ref string unidade)
        {
            RetornoSAT retorno = new RetornoSAT();
            retorno.Retorno = RetornoSAT.RetornaMensagem(0);
            try
            {
                // An over-long code is rejected, not truncated, unlike the description and unit
                // below.
                if (string.IsNullOrEmpty(codigo) || (codigo.Length > 60))
                {
                    retorno.Retorno = RetornoSAT.RetornaMensagem(0);
                    retorno.Erros.Add(RetornoSAT.RetornaMensagem(43));
                }
                if (string.IsNullOrEmpty(descricao))
                {
                    retorno.Retorno = RetornoSAT.RetornaMensagem(0);
                    retorno.Erros.Add(RetornoSAT.RetornaMensagem(44));
                }
                else if (descricao.Length > 120)
                {
                    // For example, a 130-character description comes back as its first 120
                    // characters, and validation still passes.
                    descricao = descricao.Substring(0, 120);
                }
                if (string.IsNullOrEmpty(unidade))
                {
                    retorno.Retorno = RetornoSAT.RetornaMensagem(0);
                    retorno.Erros.Add(RetornoSAT.RetornaMensagem(45));
                }
                else if (unidade.Length > 2)
                {
                    // A unit such as "UNID" becomes "UN" and is accepted.
                    unidade = unidade.Substring(0, 2);
                }
                // Success is set only when no check added an error. Otherwise Retorno stays at
                // code 0.
                if (retorno.Erros.Count == 0)
                {
                    retorno.Retorno = RetornoSAT.RetornaMensagem(1);
                }
            }
            catch
            {
                retorno.Retorno = RetornoSAT.RetornaMensagem(0);
                retorno.Erros.Add(RetornoSAT.RetornaMensagem(2));
            }

            return retorno;
        }

        /// <summary>
        /// Accepts a quantity greater than 0 and at most 9999999999. Zero and negative values are
        /// rejected, so 0.001 passes but 0 does not.
        /// </summary>
        private RetornoSAT ValidaQuantidade(decimal quantidade)
        {
            RetornoSAT retorno = new RetornoSAT();
            retorno.Retorno = RetornoSAT.RetornaMensagem(0);
            if ((quantidade <= 0) || (quantidade > 9999999999))
            {
                retorno.Retorno = RetornoSAT.RetornaMensagem(0);
                retorno.Erros.Add(RetornoSAT.RetornaMensagem(56));
            }
            else
            {
                retorno.Retorno = RetornoSAT.RetornaMensagem(1);
            }
            return retorno;
        }

        /// <summary>
        /// Uses the same open-closed range as ValidaQuantidade, so a zero unit price is rejected
        /// with code 47.
        /// </summary>
        private RetornoSAT ValidaValor(decimal vlrUnitario)
        {
            RetornoSAT retorno = new RetornoSAT();
            retorno.Retorno = RetornoSAT.RetornaMensagem(0);
            if ((vlrUnitario <= 0) || (vlrUnitario > 9999999999))
            {
                retorno.Retorno = RetornoSAT.RetornaMensagem(0);
                retorno.Erros.Add(RetornoSAT.RetornaMensagem(47));
            }
            else
            {
                retorno.Retorno = RetornoSAT.RetornaMensagem(1);
            }
            return retorno;
        }

        /// <summary>
        /// Unlike price and quantity, zero is allowed here because most items carry no discount or
        /// surcharge. Only negative values or values above 9999999999 are rejected.
        /// </summary>
        private RetornoSAT ValidaValorDesAcres(decimal vlrDescAcresc)
        {
            RetornoSAT retorno = new RetornoSAT();
            retorno.Retorno = RetornoSAT.RetornaMensagem(0);
            if ((vlrDescAcresc < 0) || (vlrDescAcresc > 9999999999))
            {
                retorno.Retorno = RetornoSAT.RetornaMensagem(0);
                retorno.Erros.Add(RetornoSAT.RetornaMensagem(48));
            }
            else
            {
                retorno.Retorno = RetornoSAT.RetornaMensagem(1);
            }
            return retorno;
        }

        /// <summary>
        /// Checks NCM first and looks at CFOP only when NCM passes, so at most one of the two
        /// errors is ever reported.
        /// </summary>
        private RetornoSAT ValidaNcmCfop(string ncm, string cfop)
        {
            RetornoSAT retorno = new RetornoSAT();
            retorno.Retorno = RetornoSAT.RetornaMensagem(0);
            try
            {
                // NCM must be non-empty, exactly 2 or 8 characters long, and not negative when
                // converted by ToInt64. A 4-digit NCM is rejected. If ToInt64 throws on
                // non-numeric text, the catch adds code 2.
                if ((string.IsNullOrEmpty(ncm) || ((ncm.Length != 2) && (ncm.Length != 8))) || (ncm.ToInt64() < 0))
                {
                    retorno.Erros.Add(RetornoSAT.RetornaMensagem(76, ncm));
                }
                else if ((string.IsNullOrEmpty(cfop) || (cfop.Length != 4)) || (cfop.Substring(0, 1) != "5"))
                {
                    // CFOP must be four characters starting with "5". For example "5102" passes,
                    // while "6102" or "510" is rejected and the rejected value is passed to the
                    // message.
                    retorno.Erros.Add(RetornoSAT.RetornaMensagem(46, cfop));
                }
                // Success is set only when the branch above added no error.
                if (retorno.Erros.Count == 0)
                {
                    retorno.Retorno = RetornoSAT.RetornaMensagem(1);
                }
            }
            catch
            {
                retorno.Erros.Add(RetornoSAT.RetornaMensagem(2));
            }
            return retorno;
        }

        /// <summary>
        /// Derives a tax situation code from CodTributacao and accepts only the codes listed in the
        /// switch. The codes 40, 41, 60 and 900 also need the ICMS rate to be below 100. The origin
        /// must be between 0 and 9, and it is checked before the code is looked up.
        /// </summary>
        private RetornoSAT ValidaIcms(Produto produto)
        {
            RetornoSAT retorno = new RetornoSAT();
            retorno.Retorno = RetornoSAT.RetornaMensagem(0);
            // ContTaman is the length at which the stored code carries one extra trailing
            // character to drop. That length is 4 when the company regime text contains "simples
            // nacional" (case-insensitive) and 3 otherwise.
            int ContTaman = 3;
            if (bsPdv.Empresa.RegimeTributacao.ToLower().Contains("simples nacional"))
            {
                ContTaman = 4;
            }
            // Worked examples. Under Simples Nacional, "1020" has length 4, so the first three
            // characters give "102". In other regimes, "000" has length 3 and gives "00". A code
            // of any other length is used unchanged, such as "00" as-is. An empty code gives null.
            string cst = produto.produto.Tributacao.CodTributacao.IsNotNullOrEmpty() ? produto.produto.Tributacao.CodTributacao.Length == ContTaman ? produto.produto.Tributacao.CodTributacao.Substring(0, ContTaman - 1) : produto.produto.Tributacao.CodTributacao : null;
            // A null or empty derived code is reported with code 63 and no argument. An unknown
            // code is reported in the default branch with code 63 plus the code itself.
            if (cst.IsNullOrEmpty())
            {
                retorno.Erros.Add(RetornoSAT.RetornaMensagem(63));
            }
            else if (produto.produto.Tributacao.CodOrigemIcms < 0 ||
                     produto.produto.Tributacao.CodOrigemIcms > 9)
            {
                // Origins outside 0 to 9 are rejected before the code is looked up, so a bad
                // origin hides any problem with the code.
                retorno.Erros.Add(RetornoSAT.RetornaMensagem(78));
            }
            else
            {
                // Retorno becomes code 1 only on an accepting path. Every rejecting path adds an
                // error and leaves the preset code 0.
                switch (cst)
                {
                    case "00":
                    case "20":
                    case "90":
                        retorno.Retorno = RetornoSAT.RetornaMensagem(1);
                        break;
                    case "40":
                    case "41":
                    case "60":
                        // For 40, 41 and 60, a rate of 100 or more is rejected with code 79, and
                        // anything below 100 passes.
                        if (produto.produto.Tributacao.PercAliquotaIcms < 100)
                        {
                            retorno.Retorno = RetornoSAT.RetornaMensagem(1);
                        }
                        else
                        {
                            retorno.Erros.Add(RetornoSAT.RetornaMensagem(79));
                        }
                        break;
                    // These three-digit codes pass without any rate check.
                    case "102":
                    case "300":
                    case "400":
                    case "500":
                        retorno.Retorno = RetornoSAT.RetornaMensagem(1);
                        break;
                    // Code 900 gets the same rate test as 40, 41 and 60.
                    case "900":
                        if (produto.produto.Tributacao.PercAliquotaIcms < 100)
                        {
                            retorno.Retorno = RetornoSAT.RetornaMensagem(1);
                        }
                        else
                        {
                            retorno.Erros.Add(RetornoSAT.RetornaMensagem(79));
                        }
                        break;
                    // Any code not listed lands here, for example "10" or "101". The code is
                    // included in the message.
                    default:
                        retorno.Erros.Add(RetornoSAT.RetornaMensagem(63, cst));
                        break;
                }
            }
            return retorno;
        }

        /// <summary>
        /// Recalculates PIS on the product, then formats its base, rate and value as strings with
        /// "." as the decimal separator. The CST decides which of those strings must meet a length
        /// rule.
        /// </summary>
        private RetornoSAT ValidaPis(Produto produto)
        {
            RetornoSAT retorno = new RetornoSAT();
            retorno.Retorno = RetornoSAT.RetornaMensagem(0);

            string msg = "";
            // CalculaPisCofins takes the product by ref and may change its tax fields, so the
            // values read below are the ones after recalculation.
            FNC.CalculaPisCofins(ref produto, EnmTributo.Pis, out msg);
            string CstPis = produto.produto.Tributacao.CodCstPis.Trim();
            string vBCPIS = produto.produto.Tributacao.VlrBaseCalcPis.ToString().Trim();
            // The length tests below measure these formatted strings, so they depend on how
            // ToDecimalFormat renders the number. Replacing "," with "." only swaps the separator
            // and keeps the length.
            vBCPIS = vBCPIS.ToDecimalFormat(2).Replace(",", ".");
            // The percentage is divided by 100 first, so a stored 1.65 becomes 0.0165. Written
            // with four decimals that is six characters, which is what the length-6 test below
            // expects.
            string pPIS = (produto.produto.Tributacao.PercAliquotaPis / 100).ToString().Trim();
            pPIS = pPIS.ToDecimalFormat(4).Replace(",", ".");
            string vPIS = produto.produto.Tributacao.VlrAliqPis.ToString().Trim();
            vPIS = vPIS.ToDecimalFormat(4).Replace(",", ".");

            // A blank CST is reported with code 64 and no argument. An unknown CST goes to the
            // default branch and is reported with code 64 plus the CST.
            if (CstPis.IsNullOrEmpty())
            {
                retorno.Erros.Add(RetornoSAT.RetornaMensagem(64));
            }
            else
            {
                switch (CstPis)
                {
                    case "01":
                    case "02":
                    case "05":
                        // For CST 01, 02 and 05, the base string must have 3 to 15 characters and
                        // the rate string exactly 6. A rate of 1 or more formatted with four
                        // decimals (such as 1.0000) has more than six characters and fails with
                        // code 80.
                        if ((vBCPIS.Length >= 3) && (vBCPIS.Length <= 15))
                        {
                            if (pPIS.Length == 6)
                            {
                                retorno.Retorno = RetornoSAT.RetornaMensagem(1);
                            }
                            else
                            {
                                retorno.Erros.Add(RetornoSAT.RetornaMensagem(80));
                            }
                        }
                        else
                        {
                            retorno.Erros.Add(RetornoSAT.RetornaMensagem(82));
                        }
                        break;
                    case "03":
                        // CST 03 looks only at the value string, which must have 5 to 15
                        // characters. The base and rate are ignored.
                        if ((vPIS.Length >= 5) && (vPIS.Length <= 15))
                        {
                            retorno.Retorno = RetornoSAT.RetornaMensagem(1);
                        }
                        else
                        {
                            retorno.Erros.Add(RetornoSAT.RetornaMensagem(81));
                        }
                        break;
                    // These CSTs pass without any value checks.
                    case "04":
                    case "06":
                    case "07":
                    case "08":
                    case "09":
                    case "49":
                    case "99":
                        retorno.Retorno = RetornoSAT.RetornaMensagem(1);
                        break;
                    default:
                        retorno.Erros.Add(RetornoSAT.RetornaMensagem(64, CstPis));
                        break;
                }
            }
            return retorno;
        }

        /// <summary>
        /// Mirrors ValidaPis for COFINS, using the COFINS fields and message codes 65, 83, 84 and
        /// 85. The same length rules apply to the formatted base, rate and value.
        /// </summary>
        private RetornoSAT ValidaCofins(Produto produto)
        {
            RetornoSAT retorno = new RetornoSAT();
            retorno.Retorno = RetornoSAT.RetornaMensagem(0);

            string msg = "";
            // The product may be changed by this recalculation before the COFINS fields are read.
            FNC.CalculaPisCofins(ref produto, EnmTributo.Cofins, out msg);
            string CstCofins = produto.produto.Tributacao.CodCstCofins.ToString().Trim();
            string vBCCOFINS = produto.produto.Tributacao.VlrBaseCalcCofins.ToString().Trim();
            vBCCOFINS = vBCCOFINS.ToDecimalFormat(2).Replace(",", ".");
            string pCOFINS = (produto.produto.Tributacao.PercAliquotaCofins / 100).ToString().Trim();
            pCOFINS = pCOFINS.ToDecimalFormat(4).Replace(",", ".");
            string vCOFINS = produto.produto.Tributacao.VlrAliqCofins.ToString().Trim();
            vCOFINS = vCOFINS.ToDecimalFormat(4).Replace(",", ".");

            // A blank CST gets code 65 alone. An unknown CST gets code 65 plus the value in the
            // default branch.
            if (CstCofins.IsNullOrEmpty())
            {
                retorno.Erros.Add(RetornoSAT.RetornaMensagem(65));
            }
            else
            {
                switch (CstCofins)
                {
                    case "01":
                    case "02":
                    case "05":
                        // Example: a base of 10.00 is five characters and passes the 3-to-15 test.
                        // A rate of 7.6 percent becomes 0.0760, six characters, and passes.
                        if ((vBCCOFINS.Length >= 3) && (vBCCOFINS.Length <= 15))
                        {
                            if (pCOFINS.Length == 6)
                            {
                                retorno.Retorno = RetornoSAT.RetornaMensagem(1);
                            }
                            else
                            {
                                retorno.Erros.Add(RetornoSAT.RetornaMensagem(83));
                            }
                        }
                        else
                        {
                            retorno.Erros.Add(RetornoSAT.RetornaMensagem(85));
                        }
                        break;
                    // For CST 03 only the value string is measured, which must have 5 to 15
                    // characters.
                    case "03":
                        if ((vCOFINS.Length >= 5) && (vCOFINS.Length <= 15))
                        {
                            retorno.Retorno = RetornoSAT.RetornaMensagem(1);
                        }
                        else
                        {
                            retorno.Erros.Add(RetornoSAT.RetornaMensagem(84));
                        }
                        break;
                    case "04":
                    case "06":
                    case "07":
                    case "08":
                    case "09":
                    case "49":
                    case "99":
                        retorno.Retorno = RetornoSAT.RetornaMensagem(1);
                        break;
                    default:
                        retorno.Erros.Add(RetornoSAT.RetornaMensagem(65, CstCofins));
                        break;
                }
            }
            return retorno;
        }

        /// <summary>
        /// Removes the characters that have special meaning in XML markup (&lt;, &gt;, &amp;, and
        /// both quote marks) before the text goes into the coupon. Other characters are kept as
        /// they are.
        /// </summary>
        private string trataCaracteresEspeciais(string texto)
        {
            try
            {
                char[] caracteresParaRemover = { '<', '>', '&', '\"', '\'' };
                string textoTratado = texto.RemoveAnyChars(caracteresParaRemover);
                return textoTratado;
            }
            catch
            {
                // If the removal throws, the text is returned unchanged.
                return texto;
            }
        }

        /// <summary>
        /// Builds one SAT item from a sale line. The item code sent to SAT is the product id, not
        /// the barcode; the barcode goes only to GTIN after the FNC check. PIS and COFINS are
        /// recalculated only while the server is reachable, so offline sales use the tax values
        /// already stored on the product.
        /// </summary>
        public ProdutoSAT ConverteProduto(Produto prod)
        {
            ProdutoSAT produto = new ProdutoSAT();
            produto.Cfop = prod.produto.Tributacao.CodCfop;
            produto.CodigoBarra = prod.produto.IdProduto.ToString();
            produto.Descricao = trataCaracteresEspeciais(prod.produto.DescricaoPDV);
            produto.GTIN = FNC.VerificaCodBarraGtin(prod.produto.CodBarra);
            // A tax code longer than two characters is sent as CSOSN and a shorter one as CST. For
            // example "102" fills IcmsCodCsosn and "00" fills IcmsCodCst. Unlike ValidaIcms, no
            // trailing character is dropped, so "1020" is sent whole as CSOSN.
            if (prod.produto.Tributacao.CodTributacao.Length > 2)
            {
                produto.IcmsCodCsosn = prod.produto.Tributacao.CodTributacao;
            }
            else
            {
                produto.IcmsCodCst = prod.produto.Tributacao.CodTributacao;
            }
            string msg = "";
            // COFINS is recalculated before PIS. Both calls update prod by ref before the PIS and
            // COFINS fields are copied further down.
            if (Status.ConectadoServidor)
            {
                FNC.CalculaPisCofins(ref prod, EnmTributo.Cofins, out msg);
                FNC.CalculaPisCofins(ref prod, EnmTributo.Pis, out msg);
            }
            produto.IcmsCodOrig = prod.produto.Tributacao.CodOrigemIcms.ToString();
            produto.IcmsPercAliq = prod.produto.Tributacao.PercAliquotaIcms;
            // The surcharge indicator is ADARE when the line's total surcharge is positive and
            // ADDES otherwise, which includes a zero surcharge.
            produto.indicadorAD = prod.VlrAcrescimoTotal > 0 ? IAD_SAT.ADARE : IAD_SAT.ADDES;
            // Only the system rule value ADTES maps to ATTES. Every other value of SYS_REGRA_IAT
            // maps to ATARR.
            if (bsPdv.SYS_REGRA_IAT == EnmIAT_SYS.ADTES)
            {
                produto.IndicadorAT = IAT_SAT.ATTES;
            }
            else
            {
                produto.IndicadorAT = IAT_SAT.ATARR;
            }

            produto.InfoAdic = prod.ObsItemVenda;
            produto.NCM = prod.produto.Tributacao.CodNcm;
            produto.CEST = prod.produto.Tributacao.CodCest;

            // CST strings are trimmed, so padded values stored with trailing spaces reach the
            // driver without them.
            produto.PisCodCst = prod.produto.Tributacao.CodCstPis.Trim();
            produto.PisPercAliq = prod.produto.Tributacao.PercAliquotaPis;
            produto.PisVlrAliq = prod.produto.Tributacao.VlrAliqPis;
            produto.PisVlrBaseCalc = prod.produto.Tributacao.VlrBaseCalcPis;

            produto.CofinsCodCst = prod.produto.Tributacao.CodCstCofins.Trim();
            produto.CofinsPercAliq = prod.produto.Tributacao.PercAliquotaCofins;
            produto.CofinsVlrAliq = prod.produto.Tributacao.VlrAliqCofins;
            produto.CofinsVlrBaseCalc = prod.produto.Tributacao.VlrBaseCalcCofins;


            // Price, quantity, discount and surcharge come from the line as stored. VendaSat may
            // overwrite VlrUnitario afterwards for fee items.
            produto.QtdeVenda = prod.produto.QtdeVenda;
            produto.Unidade = prod.produto.UndVenda;
            produto.VlrAcres = prod.VlrAcrescimo;
            produto.vlrDesc = prod.VlrDesconto;
            produto.VlrUnitario = prod.produto.VlrPrecoVenda;
            produto.vlrTributos = prod.VlrTotalTributos;
            return produto;
        }

        /// <summary>
        /// Produces one PagamentoSAT per input entry, in the same order and with the same amount.
        /// An empty list gives an empty result. A null list throws at the foreach.
        /// </summary>
        public List<PagamentoSAT> ConvertePagamentos(List<_FormaPGTO> pgtos)
        {
            List<PagamentoSAT> pagamentos = new List<PagamentoSAT>();
            foreach (var item in pgtos)
            {
                PagamentoSAT pagamento = new PagamentoSAT();
                // The tests run in order and the first match wins. A description holding both
                // "credito" and "debito" becomes credit, because credit is tested first.
                if (item.Descricao.ToLower().Contains("dinheiro"))
                {
                    pagamento.CodForma = FPGTO_SAT.DINHE;
                }
                else if (item.Descricao.ToLower().NormalizeAccentedCharacters().Contains("cartao")
                    && (item.Descricao.ToLower().NormalizeAccentedCharacters().Contains("credito")
                    || (!item.TransacaoTef.IsNull() && item.TransacaoTef.TipoPagamento.ToLower() == "credito")))
                {
                    // Credit needs "cartao" in the description together with "credito" in the
                    // description or a TEF transaction whose type equals "credito". The comparison
                    // uses words without accents, written after NormalizeAccentedCharacters has
                    // been applied to the lowercased description.
                    pagamento.CodForma = FPGTO_SAT.CREDI;
                }
                else if (item.Descricao.ToLower().NormalizeAccentedCharacters().Contains("cartao")
               && (item.Descricao.ToLower().NormalizeAccentedCharacters().Contains("debito")
               || (!item.TransacaoTef.IsNull() && item.TransacaoTef.TipoPagamento.ToLower() == "debito")))
                {
                    // Debit uses the same pattern as credit with "debito". A card description that
                    // mentions neither and has no matching TEF type falls through to the later
                    // branches.
                    pagamento.CodForma = FPGTO_SAT.DEBIT;
                }
                else if (item.Descricao.ToLower().NormalizeAccentedCharacters().Contains("cheque"))
                {
                    // Any description that matches none of the earlier tests and does not contain
                    // "cheque" falls to OUTRO below.
                    pagamento.CodForma = FPGTO_SAT.CHEQU;

                }
                else
                {
                    pagamento.CodForma = FPGTO_SAT.OUTRO;
                }

                // The amount is copied as paid, with no rounding and no change calculation here.
                pagamento.VlrPagamento = item.ValorPago;
                pagamentos.Add(pagamento);
            }
            return pagamentos;
        }

        /// <summary>
        /// Fills the issuer only when both CNPJ and IE are present. Otherwise the returned
        /// EmitenteSAT is empty, and it is never null.
        /// </summary>
        public EmitenteSAT ConverteEmitente(string cnpj, string ie, string im, string codRegimeTributarioISS, string indicadorRateioISS)
        {
            EmitenteSAT emitente = new EmitenteSAT();
            // IM and the ISS fields are copied as given, including null. VendaSat passes null for
            // both ISS parameters.
            if (cnpj.IsNotNullOrEmpty() && ie.IsNotNullOrEmpty())
            {
                emitente.CNPJ = cnpj;
                emitente.CodRegimeTribISS = codRegimeTributarioISS;
                emitente.IE = ie; 
                emitente.IM = im; 
                emitente.IndRatISS = indicadorRateioISS; 
            }
            return emitente;
        }

        /// <summary>
        /// Copies the sale-level surcharge, discount and tax estimate into a SAT total. The coupon
        /// total itself is not set here.
        /// </summary>
        public TotalSat ConverteTotal(decimal vlrAcres, decimal vlrDesc, decimal vlrTributos)
        {
            TotalSat Total = new TotalSat();
            Total.VlrAcresc = vlrAcres;
            Total.VlrDesc = vlrDesc;
            Total.VlrTributos = vlrTributos;
            return Total;
        }

        /// <summary>
        /// Builds every SAT structure for the sale and adds order numbers, tab numbers and customer
        /// data to the coupon note. It then sends the sale in a loop until it succeeds or the
        /// operator gives up. The returned RetornoSAT is the result of the last send attempt. Its
        /// side effects land in bsPdv.VendaPdv (note text, coo, emission time, return data), in the
        /// local database and in the backup XML file.
        /// </summary>
        public RetornoSAT VendaSat(BsVenda venda, CadEmpresa empresa, List<string> vendedores, bool geraSenhaPdv)
        {


            RetornoSAT retorno = new RetornoSAT();
            CFe CFeBase;

            // The issuer comes from the company record passed in, with no ISS regime or
            // apportionment indicator.
            EmitenteSAT emitente = ConverteEmitente( empresa.Cnpj, empresa.IE, empresa.IM, null, null);
            // The tax total is taken from venda, while the per-item tax values come from each line
            // through ConverteProduto.
            TotalSat total = ConverteTotal(venda.Valores.Acrescimo, venda.Valores.Desconto, venda.vlr_total_tributos);

            ConsumidorSAT consumidor = null;
            string CPFCNPJCons = null;

            // The registered customer of the current sale is used as a fallback only when the sale
            // itself carries no consumer document.
            if (bsPdv.VendaPdv.cadClienteVenda != null &&
                (venda.Consumidor.IsNull() ||
                 venda.Consumidor.CpfCnpj.IsNullOrEmpty()))
            {

                // The CNPJ is tried first and only when its trimmed text is longer than 14
                // characters. The CPF is tried only when that test fails and its text is longer
                // than 10. Either value is kept only if it passes the check-digit validation in
                // BsValidacao.
                if (bsPdv.VendaPdv.cadClienteVenda.Cnpj.Trim().Length > 14)
                {
                    if (BsValidacao.ValidaCNPJ(bsPdv.VendaPdv.cadClienteVenda.Cnpj))
                    {
                        CPFCNPJCons = bsPdv.VendaPdv.cadClienteVenda.Cnpj;
                    }
                }
                else if (bsPdv.VendaPdv.cadClienteVenda.Cpf.Trim().Length > 10)
                {
                    if (BsValidacao.ValidaCPF(bsPdv.VendaPdv.cadClienteVenda.Cpf))
                    {
                        CPFCNPJCons = bsPdv.VendaPdv.cadClienteVenda.Cpf;
                    }
                }
            }

            // A document typed on the sale takes precedence over the registered customer. Names
            // pass through trataCaracteresEspeciais in both cases.
            if (!venda.Consumidor.IsNull() && venda.Consumidor.CpfCnpj.IsNotNullOrEmpty())
            {
                consumidor = ConverteConsumidor(trataCaracteresEspeciais(venda.Consumidor.RazaoSocial), venda.Consumidor.CpfCnpj);
            }
            else if (CPFCNPJCons != null)
            {
                consumidor = ConverteConsumidor(trataCaracteresEspeciais(bsPdv.VendaPdv.cadClienteVenda.Nome), CPFCNPJCons);
            }

            // Payments are converted in full. Only the item list below filters out lines.
            List<PagamentoSAT> pagamentos = ConvertePagamentos(venda.FormasList);
            List<ProdutoSAT> produtos = new List<ProdutoSAT>();
            // Inactive lines are skipped. Fee lines are sent only when their fee value is above
            // zero, while ordinary lines are always sent.
            foreach (var item in venda.listaProd)
            {
                if (!item.Inativo)
                {
                    if ((item.prodTaxa && item.vlrProdTaxa > 0) || !item.prodTaxa)
                    {
                        ProdutoSAT prod = new ProdutoSAT();
                        prod = ConverteProduto(item);
                        // For a line with a positive fee value, that value replaces the unit
                        // price. For example, a fee line with a fee value of 5.00 is sent with a
                        // unit price of 5.00.
                        if (item.vlrProdTaxa > 0) prod.VlrUnitario = item.vlrProdTaxa;
                        produtos.Add(prod);
                    }
                }
            }

            bool cancelaCompra = true;
            // A new code is drawn only when requested. The field keeps its previous value
            // otherwise, as described at its declaration.
            if (geraSenhaPdv)
            {
                senhaPDV = FNC.SenhaPDV();
            }
            // The text is appended to ObservacaoCupom, which is stored on the sale rather than
            // rebuilt here. Calling this method again on the same sale appends the same pieces a
            // second time.
            if (senhaPDV.IsNotNullOrEmpty())
            {
                bsPdv.VendaPdv.ObservacaoCupom = bsPdv.VendaPdv.ObservacaoCupom + " senha: " + senhaPDV;
            }
            // Sellers go into ObservacaoCupomVendedores, a list separate from ObservacaoCupom. The
            // obs string sent to SAT is built only from ObservacaoCupom. Example: sellers X and Y
            // give the entries " Vendedor(es): " and "X, Y.".
            if (vendedores?.Count > 0)
            {
                bsPdv.VendaPdv.ObservacaoCupomVendedores = new List<string>() { " Vendedor(es): " };
                var records = "";
                // Every name except the last is followed by ", " and the last by ".".
                for (int i = 0; i < vendedores.Count; i++)
                {
                    if (i == vendedores.Count - 1)
                    {
                        records += vendedores[i] + ".";
                    }
                    else
                    {
                        records += vendedores[i] + ", ";
                    }
                }
                bsPdv.VendaPdv.ObservacaoCupomVendedores.Add(records);
            }
            // Order codes are joined with ", " and appended right after the existing note with no
            // separator. For example, orders 10 and 11 add "Pedido(s): 10, 11".
            if (bsPdv.VendaPdv.importouPedido)
            {
                var pedidos = "";
                for (int i = 0; i < bsPdv.VendaPdv.Pedidos.Count; i++)
                {
                    if (i == bsPdv.VendaPdv.Pedidos.Count - 1)
                    {
                        pedidos += bsPdv.VendaPdv.Pedidos[i].CodPedido.ToString();
                    }
                    else
                    {
                        pedidos += bsPdv.VendaPdv.Pedidos[i].CodPedido + ", ";
                    }
                }
                bsPdv.VendaPdv.ObservacaoCupom = bsPdv.VendaPdv.ObservacaoCupom + "Pedido(s): " + pedidos;
            }
            // Tab codes are joined the same way as order codes and appended after them.
            if (!bsPdv.VendaPdv.CodComanda.IsNullOrEmpty())
            {
                var comandas = "";
                for (int i = 0; i < bsPdv.VendaPdv.CodComanda.Count; i++)
                {
                    if (i == bsPdv.VendaPdv.CodComanda.Count - 1)
                    {
                        comandas += bsPdv.VendaPdv.CodComanda[i].ToString();
                    }
                    else
                    {
                        comandas += bsPdv.VendaPdv.CodComanda[i] + ", ";
                    }
                }
                bsPdv.VendaPdv.ObservacaoCupom = bsPdv.VendaPdv.ObservacaoCupom + "Comanda(s): " + comandas;
            }

            // Picks the customer line and address line printed in the note. The registered
            // customer's id, name and address are used when the cleaned CPFCNPJCons is non-empty.
            // Otherwise the name and address typed on the sale are used when that sale has a
            // document.
            var infoCliente = "";
            var infoEndereco = "";

            if (!venda.Consumidor.IsNull() && venda.Consumidor.CpfCnpj.IsNotNullOrEmpty())
            {
                // CPFCNPJCons is assigned only when the sale has no consumer document, so inside
                // this branch the outcome rests on what LimpaCPFCNPJ returns for the value it
                // holds.
                if (bsPdv.VendaPdv.LimpaCPFCNPJ(CPFCNPJCons).IsNotNullOrEmpty())
                {
                    infoCliente = bsPdv.VendaPdv.cadClienteVenda.IdCliente + " - " + bsPdv.VendaPdv.cadClienteVenda.Nome;
                    infoEndereco = bsPdv.VendaPdv.cadClienteVenda?.Logradouro;
                    if (bsPdv.VendaPdv.cadClienteVenda != null)
                    {
                        infoEndereco += bsPdv.VendaPdv.cadClienteVenda.NumeroEndereco.IsNullOrEmpty() ? null : $" {bsPdv.VendaPdv.cadClienteVenda.NumeroEndereco}";
                        infoEndereco += bsPdv.VendaPdv.cadClienteVenda.Bairro.IsNullOrEmpty() ? null : $" {bsPdv.VendaPdv.cadClienteVenda.Bairro}";
                    }
                }
                else
                {
                    // The name and address typed on the sale are used as they are, with no
                    // separate number or district.
                    infoCliente = venda.Consumidor.RazaoSocial;
                    infoEndereco = venda.Consumidor.Endereco;
                }
            }
            else if (bsPdv.VendaPdv.LimpaCPFCNPJ(CPFCNPJCons).IsNotNullOrEmpty())
            {
                infoCliente = bsPdv.VendaPdv.cadClienteVenda.IdCliente + " - " + bsPdv.VendaPdv.cadClienteVenda.Nome;
                infoEndereco = bsPdv.VendaPdv.cadClienteVenda?.Logradouro;
                if (bsPdv.VendaPdv.cadClienteVenda != null)
                {
                    infoEndereco += bsPdv.VendaPdv.cadClienteVenda.NumeroEndereco.IsNullOrEmpty() ? null : $" {bsPdv.VendaPdv.cadClienteVenda.NumeroEndereco}";
                    infoEndereco += bsPdv.VendaPdv.cadClienteVenda.Bairro.IsNullOrEmpty() ? null : $" {bsPdv.VendaPdv.cadClienteVenda.Bairro}";
                }
            }

            // Each part is added on its own line. The "\n" breaks are turned into "; " when the
            // note is sent.
            if (infoCliente.IsNotNullOrEmpty())
            {
                bsPdv.VendaPdv.ObservacaoCupom += $"\nCliente: {infoCliente}";
            }
            if (infoEndereco.IsNotNullOrEmpty())
            {
                bsPdv.VendaPdv.ObservacaoCupom += $"\nEndereço: {infoEndereco}";
            }

            // Each pass reads the recovery flag, sends the whole sale and handles the result. The
            // loop repeats while cancelaCompra is true. It is cleared in the success branch, or
            // when the operator answers yes after a failure.
            do
            {
                InfoRetornoCuponsSAT infoRetorno = new InfoRetornoCuponsSAT();
                // A value of 1 means the last send succeeded, because the success branch below
                // sets it. A value of 0 means an attempt was started and did not finish.
                bool emitiuCupomFiscal = bsPdv.dbLocal.GetDataSet("select first 1 venda_emitiu_cupom_fiscal from param_local").GetCell<bool>("venda_emitiu_cupom_fiscal");
                int coo = 0;
                string chave = "";
                // The flag is cleared before sending. If this attempt fails or the program stops,
                // the next pass (or the next sale) finds 0 and takes the recovery path.
                if (emitiuCupomFiscal)
                {
                    bsPdv.dbLocal.ExecuteNonQuery("update param_local set venda_emitiu_cupom_fiscal = 0");
                }
                else
                {
                    // Recovery path: reads the highest COO among model 59 rows in pdv_venda_cf
                    // with its access key, logs both and passes them to EnviaVenda. On a first
                    // pass after a success, coo stays 0 and chave stays empty.
                    var sql =
                        "	SELECT first 1 coo, CHAVE_ACESSO FROM pdv_venda_cf " +
                        "	WHERE modelo_doc = 59 order by coo desc ";

                    var dataSet = bsPdv.dbLocal.GetDataSet(sql);
                    coo = dataSet.GetCell<int>("coo");
                    chave = dataSet.GetCell<string>("CHAVE_ACESSO");
                    FNC.GravaLogInfo($"Houve um erro ao processar a última venda.\nCOO da última venda: \"{coo}\"\nChave da última venda: \"{chave}\"");
                }

                // The parameterised extra message comes first, then the sale note. Line breaks
                // become "; ", and the result is trimmed, stripped of markup characters and has
                // its accents normalised before it is sent.
                string obs = $"{bsPdv.Parametros.MsgAdicionalSAT} {bsPdv.VendaPdv.ObservacaoCupom}";
                obs = obs.Replace("\n", "; ").Trim();
                // The driver is taken from bsPdv.SATBLO, not from this instance's field. The same
                // items, consumer, payments and totals are sent again on every retry.
                // venda.Valores.Pagar goes in as the last argument.
                retorno = bsPdv.SATBLO.It_sat.EnviaVenda(produtos, consumidor, null, pagamentos
                    , emitente, total, StringHelper.NormalizeAccentedChars(trataCaracteresEspeciais(obs)), out infoRetorno,
                    coo, chave, venda.Valores.Pagar);
                // Code 1 is success, and only then are the device's return data stored, saved and
                // printed.
                if (retorno.Retorno.Codigo == 1)
                {
                    // Setting the flag back to 1 marks the sale as finished, so the next pass or
                    // the next sale skips the recovery lookup.
                    bsPdv.dbLocal.ExecuteNonQuery("update param_local set venda_emitiu_cupom_fiscal = 1");
                    // coo must be set before GravaChaveAcessoAssinaturaDHEmis, which writes this
                    // value into the row.
                    bsPdv.VendaPdv.coo = infoRetorno.NumeroCFe.ToInt32();
                    // A positive coo here means this send followed a failed one, so the new COO is
                    // logged next to the one recorded earlier.
                    if (coo > 0)
                    {
                        FNC.GravaLogInfo($"COO gerado após erro ao processar a última venda: \"{bsPdv.VendaPdv.coo}\"");
                    }
                    // Stores the access key, QR signature and emission time on the sale's
                    // pdv_venda_cf row.
                    GravaChaveAcessoAssinaturaDHEmis(infoRetorno.ChaveConsulta, infoRetorno.assinaturaQRCode, infoRetorno.DataHoraEmissao);
                    string caminhoArquivo = "";
                    // The schema file is picked from ItSAT compared without case to "emulador",
                    // independently of the code CarregarDriver received.
                    string caminhoXsd = bsPdv.Pdv.ItSAT.ToLower() == "emulador"
                        ? System.IO.Directory.GetCurrentDirectory() + "\\Drivers\\Sat\\\\CfeValidador_0006_emulador.xsd"
                        : System.IO.Directory.GetCurrentDirectory() + "\\Drivers\\Sat\\\\CfeValidador_0006.xsd";
                    // The XML returned by the device is saved as an "AD" backup, and its path
                    // comes back in caminhoArquivo. If saving fails, the path stays empty and the
                    // read below gets an empty path.
                    GravaArquivoBackup(infoRetorno.ArquivoRetornado, infoRetorno.ChaveConsulta, false, out caminhoArquivo);

                    bsPdv.VendaPdv.infoRetornoCuponsSat = infoRetorno;
                    // A failure here is shown and logged but does not stop the sale, which is
                    // already issued by this point.
                    if (!bsPdv.VendaPdv.GravaArquivoVenda())
                    {
                        bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "Erro ao gerar arquivo de venda!" });
                        FNC.GravaLogAviso($"VENDA_SAT não foi possivel gerar arquivo de venda.\nChave: \"{infoRetorno.ChaveConsulta}\"\nArquivo: \"{infoRetorno.ArquivoRetornado}\"");
                    }

                    // Reads the saved file back against the schema. Validation messages are
                    // collected in erroValidacao.
                    bsCfe bCFe = new bsCfe();
                    List<string> erroValidacao = new List<string>();
                    CFeBase = bCFe.getDadosFromFile(caminhoArquivo, caminhoXsd, ref erroValidacao).CFe;
                    // The items in the saved XML are updated only when the sale has a surcharge.
                    if (total.VlrAcresc > 0)
                        bsCfe.AtualizaValoresItensAoXMLCFe(caminhoArquivo);
                    // Printing happens only when the splash is not closing.
                    cancelaCompra = false;
                    if (!TelaSplashPdv.SendoFechadaComSucesso)
                    {
                        // In training mode the IBPT tax estimate message is recalculated into the
                        // sale before printing.
                        if (Status.ModoTreinamentoAtivo)
                        {
                            decimal valorImposto;
                            FNC.calculaImpostosIbpt(out bsPdv.VendaPdv.mensagemOlhoNoImposto, out valorImposto);
                        }

                        // When the parameter asks first, the receipt is printed only if the
                        // operator answers yes. Otherwise it is always printed. In both paths,
                        // type 'R' passes true to ImpressaoCFe, 'C' passes false, and any other
                        // type asks a second question where yes passes true.
                        if (bsPdv.Parametros.SolicitaImpressaoExtratoCFe)
                        {
                            if (bsPdv.Pdv.UsaTecladoReduzido)
                            {
                                bsPdv.TECBLO.LimpaDisplay();
                                bsPdv.TECBLO.MsgConfirmacao();
                            }
                            if (bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV, $"Deseja imprimir extrato da venda?", true))
                            {
                                // Inside the asking path, declining the first question prints
                                // nothing at all.
                                if (bsPdv.Parametros.TipoImpressaoExtratoCFe == 'R')
                                {
                                    FNC.ImpressaoCFe(infoRetorno,true);
                                }
                                else if (bsPdv.Parametros.TipoImpressaoExtratoCFe == 'C')
                                {
                                    FNC.ImpressaoCFe(infoRetorno, false);
                                }
                                else
                                {
                                    // This second question passes false as its third argument,
                                    // while the matching question in the non-asking path passes
                                    // true.
                                    if (bsPdv.Pdv.UsaTecladoReduzido)
                                    {
                                        bsPdv.TECBLO.LimpaDisplay();
                                        bsPdv.TECBLO.MsgConfirmacao();
                                    }
                                    if (bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV, "Deseja imprimir extrato resumido da venda?", false))
                                    {
                                        FNC.ImpressaoCFe(infoRetorno,true);
                                    }
                                    else
                                    {
                                        FNC.ImpressaoCFe(infoRetorno, false);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Without the initial question, a receipt is always printed. Only its
                            // form is chosen here.
                            if (bsPdv.Parametros.TipoImpressaoExtratoCFe == 'R')
                            {
                                FNC.ImpressaoCFe(infoRetorno, true);
                            }
                            else if (bsPdv.Parametros.TipoImpressaoExtratoCFe == 'C')
                            {
                                FNC.ImpressaoCFe(infoRetorno, false);

                            }
                            else
                            {
                                if (bsPdv.Pdv.UsaTecladoReduzido)
                                {
                                    bsPdv.TECBLO.LimpaDisplay();
                                    bsPdv.TECBLO.MsgConfirmacao();
                                }
                                if (bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV, "Deseja imprimir extrato resumido da venda?", true))
                                {
                                    FNC.ImpressaoCFe(infoRetorno, true);
                                }
                                else
                                {
                                    FNC.ImpressaoCFe(infoRetorno, false);
                                }
                            }
                        }

                    }
                    bsPdv.VendaPdv.infoRetornoCuponsSat = infoRetorno;
                }
                else
                {
                    // On failure, the errors are logged and shown, and the operator decides
                    // whether to give up. Answering no repeats the whole pass, including the
                    // recovery lookup, because the flag is now 0.
                    FNC.GravaLogInfo("Erro no método bsPdv.SATBLO.It_sat.EnviaVenda", retorno.Erros);
                    bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_SAT, retorno.Erros);
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        bsPdv.TECBLO.MsgConfirmacao();
                    }
                    // Answering yes ends the loop, and the method returns this failing result to
                    // the caller.
                    if (bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_SAT, $"Deseja cancelar toda a compra e liberar o caixa?"))
                    {
                        cancelaCompra = false;
                    }
                }
            } while (cancelaCompra);
            // After a success this holds the successful result. After the operator gives up it
            // holds the last failure.
            return retorno;
        }

        /// <summary>
        /// Updates the pdv_venda_cf row whose id is bsPdv.VendaPdv.IdPdvVendaCf with the coupon
        /// data returned by the device, the current coo and the PDV code. TREINAMENTO is always
        /// written as false. Errors are handled and logged and never reach the caller, so the sale
        /// continues even if this update fails.
        /// </summary>
        private void GravaChaveAcessoAssinaturaDHEmis(string chaveAcesso, string qrcode, string dhEmis)
        {
            try
            {
                // With no local database the method does nothing and raises no error.
                if (bsPdv.dbLocal != null)
                {
                    string nomeEntidade = "PDV_VENDA_CF";
                    string PK = "ID_PDV_VENDA_CF";
                    // The row id comes from the current sale, so that row must already exist
                    // before the coupon is sent.
                    int val = bsPdv.VendaPdv.IdPdvVendaCf;
                    var cmdUpdateChaveCupom = new DatabaseCommand(bsPdv.dbLocal);
                    cmdUpdateChaveCupom.CommandText =
                        "UPDATE " + nomeEntidade + " SET CHAVE_ACESSO = @CHAVE_ACESSO, ASS_QR_CODE = @ASS_QR_CODE, DATAHORA_EMISSAO = @DATAHORA_EMISSAO, COO = @COO, TREINAMENTO = @TREINAMENTO, COD_PDV = @COD_PDV " +
                        " WHERE " + PK + " = " + val;
                    var commandInsert = cmdUpdateChaveCupom;
                    commandInsert.Parameters["@CHAVE_ACESSO"] = chaveAcesso;
                    commandInsert.Parameters["@ASS_QR_CODE"] = qrcode;
                    commandInsert.Parameters["@DATAHORA_EMISSAO"] = dhEmis;
                    // Depends on VendaSat having set VendaPdv.coo from the device response just
                    // before this call.
                    commandInsert.Parameters["@COO"] = bsPdv.VendaPdv.coo;
                    commandInsert.Parameters["@TREINAMENTO"] = false;
                    commandInsert.Parameters["@COD_PDV"] = bsPdv.Pdv.CodPdv;
                    // The emission time is kept on the sale in memory before the update runs, so
                    // it is set even when the database update then fails.
                    bsPdv.VendaPdv.datahora_emissao_cupom = dhEmis.ToDateTime();
                    commandInsert.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                // Errors pass to FNC.TratarErro and are logged, so a failed update is not visible
                // to VendaSat.
                FNC.TratarErro(e);
                FNC.GravaLogInfo($"Falha ao executar o método GravaChaveAcessoAssinaturaDHEmis.");
            }
        }

        /// <summary>
        /// For each detail of a parsed CFe, finds the first sale line with the same product id and
        /// sets its totals to the line's own surcharge and discount plus the apportioned values
        /// from the CFe. Nothing happens without a CFe or an access key.
        /// </summary>
        private void AtualizaItensCFe(MdCfe mdCfe)
        {

            if (!mdCfe.IsNull() && mdCfe.chaveAcesso.IsNotNullOrEmpty())
            {
                for (int i = 0; i < mdCfe.infCfe.detalhe.Count; i++)
                {
                    for (int j = 0; j < bsPdv.VendaPdv.listaProd.Count; j++)
                    {
                        // The match compares product ids: cProd is converted with ToInt32 and
                        // compared with IdProduto, which ConverteProduto sent as the item code.
                        if (bsPdv.VendaPdv.listaProd[j].produto.IdProduto == mdCfe.infCfe.detalhe[i].prod.cProd.ToInt32())
                        {
                            // Example: a line surcharge of 1.00 and a vRatAcr of 0.50 give a total
                            // surcharge of 1.50. The total is recomputed from the line value, not
                            // added to any earlier total.
                            bsPdv.VendaPdv.listaProd[j].VlrAcrescimoTotal = bsPdv.VendaPdv.listaProd[j].VlrAcrescimo + Convert.ToDecimal(mdCfe.infCfe.detalhe[i].prod.vRatAcr);
                            bsPdv.VendaPdv.listaProd[j].VlrDescontoTotal = bsPdv.VendaPdv.listaProd[j].VlrDesconto + Convert.ToDecimal(mdCfe.infCfe.detalhe[i].prod.vRatDesc);
                            // Because of the break, each detail updates only the first sale line
                            // with that product id.
                            break;
                        }
                    }
                    
                }
            }
        }
        /// <summary>
        /// Pairs XML products with sale lines by position and sets each line's total discount to
        /// its own discount plus the XML vDesc. This runs only when both lists have the same
        /// length; otherwise no line is touched.
        /// </summary>
        private void AtualizaRateioDescontoCFe(List<Prod> listProdXML, string chaveAcesso)
        {
            
            if (!listProdXML.IsNull() && chaveAcesso.IsNotNullOrEmpty())
            {
                if (listProdXML.Count == bsPdv.VendaPdv.listaProd.Count)
                {

                    for (int i = 0; i < listProdXML.Count; i++)
                    {
                        bsPdv.VendaPdv.listaProd[i].VlrDescontoTotal = bsPdv.VendaPdv.listaProd[i].VlrDesconto + Convert.ToDecimal(listProdXML[i].vDesc);
                    }
                }
            }
        }   

        /// <summary>
        /// Cancels one coupon from today's movement for this company and PDV. When digitado is
        /// true, numCoo is a COO and only rows not yet cancelled match. Otherwise numCoo is a
        /// pdv_venda_cf id. Training coupons get a printed training cancellation only. Real ones
        /// are sent to the driver, retried while the operator asks, then printed and backed up.
        /// Returns true when the coupon counts as cancelled. The method itself does not mark the
        /// row in the table.
        /// </summary>
        public bool CancelamentoSAT(bool digitado, int numCoo, out InfoRetornoCuponsSAT infoRetornoAdicional)
        {
            bool retorno = false;
            RetornoSAT resultado = new RetornoSAT();
            infoRetornoAdicional = new InfoRetornoCuponsSAT();
            // The movement date comes from the open cash session, so a coupon from another
            // movement day is not found here.
            string DataMovto = DBValue.StrDbValue(bsPdv.dbLocal.Provider, System.Data.DbType.Date, bsPdv.AberturaCx.DataMovto, false);
            string sqlSelect = "";
            if (digitado)
            {
                sqlSelect = "select id_pdv_venda_cf, cancelado, doc_cliente, chave_acesso, ass_qr_code, datahora_emissao, treinamento, vlr_total from pdv_venda_cf where id_empresa = "
                                + bsPdv.Empresa.IdEmpresa + " and cod_pdv = " + bsPdv.Pdv.CodPdv.ToQuoted() + " and data_movto = " + DataMovto + " and coo = " + numCoo
                                + " and cancelado = 0";
            }
            else
            {
                // This query also selects coo, which the training branch needs when the coupon was
                // chosen by id.
                sqlSelect = "select id_pdv_venda_cf,coo, cancelado, doc_cliente, chave_acesso, ass_qr_code, datahora_emissao, treinamento, vlr_total from pdv_venda_cf where id_empresa = "
                                + bsPdv.Empresa.IdEmpresa + " and cod_pdv = " + bsPdv.Pdv.CodPdv.ToQuoted() + " and data_movto = " + DataMovto + " and id_pdv_venda_cf = " + numCoo;
            }
            var tbAuxCancela = bsPdv.dbLocal.GetDataSet(sqlSelect);
            int linha = 0;
            try
            {
                // No matching row means the coupon cannot be cancelled here. For a typed COO this
                // includes coupons already marked as cancelled.
                if (tbAuxCancela.Tables[0].Rows.Count > 0)
                {
                    // With exactly two rows the second one is used. With one row, or three or
                    // more, the first one is used.
                    if (tbAuxCancela.Tables[0].Rows.Count == 2)
                    {
                        linha = 1;
                    }
                    else
                    {
                        linha = 0;
                    }
                    // A row already marked cancelled is reported to the operator and false is
                    // returned.
                    if (tbAuxCancela.GetRowCell<int>(linha, "CANCELADO") == 0)
                    {
                        // Training coupons never reach the device. Their cancellation is printed
                        // with the COO (typed, or read from the row) and the stored total, and
                        // true is returned at once.
                        if (tbAuxCancela.GetRowCell<int>(linha, "treinamento") == 1)
                        {
                            decimal valorCupom = tbAuxCancela.GetRowCell<decimal>(linha, "vlr_total");
                            if (digitado)
                                FNC.ImprimeCancelamentoModoTreinamento(numCoo, valorCupom);
                            else
                                FNC.ImprimeCancelamentoModoTreinamento(tbAuxCancela.GetRowCell<int>(linha, "coo"), valorCupom);
                            return true;
                        }
                        // The document saved with the sale is sent to the driver, or null when it
                        // is empty.
                        string cpfConsumidorNaVenda = FNC.LimpaCPFCNPJ(tbAuxCancela.GetRowCell<string>(linha, "doc_cliente"));
                        bool repetirCancelamento = false;
                        // Each pass shows a wait message, resets the retry flag and the return
                        // data, and calls the driver again with the same key.
                        do
                        {
                            if (bsPdv.Pdv.UsaTecladoReduzido)
                            {
                                bsPdv.TECBLO.ExibirTexto("Cancelando venda", "Aguarde");
                            }
                            repetirCancelamento = false;
                            infoRetornoAdicional = new InfoRetornoCuponsSAT();
                            // The key is read from the selected row, so the driver receives the
                            // access key stored by GravaChaveAcessoAssinaturaDHEmis.
                            resultado = bsPdv.SATBLO.it_sat.CancelaVenda(tbAuxCancela.GetRowCell<string>(linha, "chave_acesso"), cpfConsumidorNaVenda.IsNotNullOrEmpty() ? cpfConsumidorNaVenda : null, out infoRetornoAdicional);
                            // A returned query key counts as success even when the code is not 1.
                            if (resultado.Retorno.Codigo == 1 || infoRetornoAdicional.ChaveConsulta.IsNotNullOrEmpty())
                            {
                                retorno = true;
                                // If the driver returned no customer document, the one saved with
                                // the sale is copied in so the printed cancellation still shows
                                // it.
                                if (infoRetornoAdicional.CpfCnpjConsumidor.IsNullOrEmpty() && cpfConsumidorNaVenda.IsNotNullOrEmpty())
                                {
                                    infoRetornoAdicional.CpfCnpjConsumidor = cpfConsumidorNaVenda;
                                }
                                // The printed cancellation combines the original coupon's key, QR
                                // signature and emission time from the table with the data the
                                // driver returned.
                                FNC.ImpressaoCancelamentoSAT(tbAuxCancela.GetRowCell<string>(linha, "chave_acesso")
                                                        , tbAuxCancela.GetRowCell<string>(0, "ass_qr_code")
                                                        , tbAuxCancela.GetRowCell<string>(linha,"datahora_emissao")
                                                        , infoRetornoAdicional);
                                string caminhoArquivo = "";
                                // The cancellation XML is saved with the "ADC" prefix. The boolean
                                // result is not checked.
                                GravaArquivoBackup(infoRetornoAdicional.ArquivoRetornado, infoRetornoAdicional.ChaveConsulta, true, out caminhoArquivo);
                            }
                            else
                            {
                                // Only the first error message is read. A message containing "já
                                // consta como cancelado" or "já cancelado" is treated as success,
                                // because the device reports the coupon as already cancelled.
                                if (resultado.Erros[0].Mensagem.ToString().Contains("já consta como cancelado") || resultado.Erros[0].Mensagem.ToString().Contains("já cancelado"))
                                {
                                    bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "Cupom já consta como cancelado na Sefaz, será cancelado no sistema." });
                                    FNC.GravaLogInfo($"Cupom já consta como cancelado na Sefaz, será cancelado no sistema. ", resultado.Erros);
                                    // This path returns true without printing or saving a backup,
                                    // since the driver returned no cancellation file.
                                    retorno = true;
                                }
                                else
                                {                                    
                                    bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_SAT, resultado.Erros);
                                    FNC.GravaLogInfo("Erro no método bsPdv.SATBLO.it_sat.CancelaVenda ", resultado.Erros);
                                    if (bsPdv.Pdv.UsaTecladoReduzido)
                                    {
                                        bsPdv.TECBLO.MsgConfirmacao();
                                    }
                                    // Yes repeats the device call. No shows a final message and
                                    // leaves retorno false.
                                    if (bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV, $"Erro ao cancelar venda{Environment.NewLine}Tentar novamente?", true))
                                    {
                                        repetirCancelamento = true;
                                    }
                                    else
                                    {
                                        if (bsPdv.Pdv.UsaTecladoReduzido)
                                        {
                                            bsPdv.TECBLO.MsgVerifiqueTela();
                                        }
                                        bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "A venda não foi cancelada" });
                                    }
                                }
                            }
                        } while (repetirCancelamento);
                    }
                    else
                    {
                        // Reached only in the id-based query, because the typed-COO query already
                        // excludes cancelled rows.
                        if (bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            bsPdv.TECBLO.MsgVerifiqueTela();
                        }
                        bsPdv.ExibirTelaMsg(new List<string>() { "Venda já cancelada" });
                    }

                }
                else
                {
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        bsPdv.TECBLO.MsgVerifiqueTela();
                    }
                    bsPdv.ExibirTelaMsg(new List<string>() { "A venda não pode ser cancelada." });
                }
            }
            catch
            {
                // Any exception in the block above lands here and shows the id of the selected
                // row. retorno keeps whatever value it had when the exception was raised.
                bsPdv.ExibirTelaMsg(new List<string>() { $"A venda {tbAuxCancela.GetRowCell<int>(linha, "id_pdv_venda_cf").ToString()} não pode ser cancelada." });
            }

            // True means the coupon was cancelled on the device, was already cancelled there, or
            // was a training coupon.
            return retorno;
        }

        /// <summary>
        /// Writes the XML returned by the device into a folder for the current year and month,
        /// named AD&lt;key&gt;.xml for a sale or ADC&lt;key&gt;.xml for a cancellation. Returns
        /// true only after the save succeeds; any exception is logged and gives false.
        /// </summary>
        private bool GravaArquivoBackup(string arquivoRetornado, string chaveConsulta, bool cancelamento, out string caminhoArquivo)
        {
            bool retorno = false;
            caminhoArquivo = "";
            try
            {
                XmlDocument xmldoc = new XmlDocument();



                // The text must be well-formed XML. Otherwise LoadXml throws, nothing is written
                // and the catch logs it.
                xmldoc.LoadXml(arquivoRetornado);
                // The month name uses the current culture, so the folder name follows the
                // machine's language settings.
                string mes_str = System.Globalization.DateTimeFormatInfo.CurrentInfo.GetMonthName(DateTime.Now.Month);
                // Example: with the month name "março" the folder part becomes "\\<year> - Março",
                // with only the first letter made upper case.
                string pastaArquivo = "\\" + DateTime.Now.Year.ToString() + " - " + (mes_str.Substring(0, 1)).ToUpper() + mes_str.Substring(1);
                // With no configured directory, files go under the working directory's CFe folder.
                // Otherwise the configured directory is joined directly with the month folder,
                // with no separator added between them.
                if (bsPdv.Parametros.DirArqCfeLocal.IsNullOrEmpty())
                {
                    if (!System.IO.Directory.Exists(System.IO.Directory.GetCurrentDirectory() + "\\CFe" + pastaArquivo))
                    {
                        System.IO.Directory.CreateDirectory(System.IO.Directory.GetCurrentDirectory() + "\\CFe" + pastaArquivo);
                    }
                    // The path is assigned only after Save returns, so a failed save leaves
                    // caminhoArquivo empty for the caller and in the log.
                    if (cancelamento)
                    {
                        xmldoc.Save(System.IO.Directory.GetCurrentDirectory() + "\\CFe" + pastaArquivo + "\\ADC" + chaveConsulta + ".xml");
                        caminhoArquivo = System.IO.Directory.GetCurrentDirectory() + "\\CFe" + pastaArquivo + "\\ADC" + chaveConsulta + ".xml";
                    }
                    else
                    {
                        xmldoc.Save(System.IO.Directory.GetCurrentDirectory() + "\\CFe" + pastaArquivo + "\\AD" + chaveConsulta + ".xml");
                        caminhoArquivo = System.IO.Directory.GetCurrentDirectory() + "\\CFe" + pastaArquivo + "\\AD" + chaveConsulta + ".xml";
                    }
                }
                else
                {
                    // The month folder is created when missing, so the first file of a new month
                    // creates its own folder.
                    if (!System.IO.Directory.Exists(bsPdv.Parametros.DirArqCfeLocal + pastaArquivo))
                    {
                        System.IO.Directory.CreateDirectory(bsPdv.Parametros.DirArqCfeLocal + pastaArquivo);
                    }
                    if (cancelamento)
                    {
                        xmldoc.Save(bsPdv.Parametros.DirArqCfeLocal + pastaArquivo + "\\ADC" + chaveConsulta + ".xml");
                        caminhoArquivo = bsPdv.Parametros.DirArqCfeLocal + pastaArquivo + "\\ADC" + chaveConsulta + ".xml";
                    }
                    else
                    {
                        xmldoc.Save(bsPdv.Parametros.DirArqCfeLocal + pastaArquivo + "\\AD" + chaveConsulta + ".xml");
                        caminhoArquivo = bsPdv.Parametros.DirArqCfeLocal + pastaArquivo + "\\AD" + chaveConsulta + ".xml";
                    } 
                }

                // Reached only when the load, the folder creation and the save all succeeded.
                retorno = true;
            }
            catch (Exception ex)
            {
                // The log includes the full text returned by the device, which helps when LoadXml
                // rejects it.
                FNC.GravaLogInfo($"Erro no método GravaArquivoBackup CFe: {ex.Message}\nCaminho: {caminhoArquivo}\nChave: {chaveConsulta}\nArquivo: '{arquivoRetornado}'");
            }

            return retorno;
        }
    }

}
