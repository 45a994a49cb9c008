/*
 * Reads one fixed CF-e XML into a DataSet, which DataSet.ReadXml infers as related tables, and
 * hands it to MdInfCfe the way a PDV reconciles a SAT receipt. The assertions then check the
 * identification, issuer, both items with their ICMS and PIS groups, and the totals as typed
 * values.
 */
using System.Data;
using System.IO;
using Draberix.Solus.GT.SatCFe;
using Xunit;

namespace Enterprise.Tests.NFe
{
    /// <summary>141: a CF-e XML read into a DataSet and then into MdInfCfe, as the PDV reconciles a SAT receipt.</summary>
    public class SatCFeTests
    {
        /// <summary>
        /// The two items differ in their optional parts. Item 1 has a discount, vRatDesc, ICMS00
        /// and the Aliq groups; item 2 has none of these and uses ICMS40 and the NT groups. Totals:
        /// vProd 10.00 + 4.00 = 14.00, and vCFe = 14.00 − 1.00 = 13.00.
        /// </summary>
        const string Cfe = @"<?xml version=""1.0"" encoding=""UTF-8""?>
<CFe><infCFe Id=""CFe35261211222333000181590000123450001234567890"" versao=""0.08"" versaoDadosEnt=""0.08"" versaoSB=""010000"">
<ide><cUF>35</cUF><cNF>123456</cNF><mod>59</mod><nserieSAT>900012345</nserieSAT><nCFe>000123</nCFe><dEmi>20261213</dEmi><hEmi>101500</hEmi><cDV>0</cDV><tpAmb>2</tpAmb><CNPJ>16716114000172</CNPJ><signAC>SGR</signAC><assinaturaQRCODE>QR</assinaturaQRCODE><numeroCaixa>001</numeroCaixa></ide>
<emit><CNPJ>11222333000181</CNPJ><xNome>EMPRESA TESTE LTDA</xNome><xFant>EMPRESA TESTE</xFant><enderEmit><xLgr>RUA A</xLgr><nro>10</nro><xBairro>CENTRO</xBairro><xMun>SAO PAULO</xMun><CEP>01001000</CEP></enderEmit><IE>111111111111</IE><cRegTrib>3</cRegTrib><indRatISSQN>N</indRatISSQN></emit>
<dest />
<det nItem=""1""><prod><cProd>101</cProd><cEAN>7891234567895</cEAN><xProd>REFRIGERANTE</xProd><NCM>22021000</NCM><CFOP>5102</CFOP><uCom>UN</uCom><qCom>2.0000</qCom><vUnCom>5.00</vUnCom><vProd>10.00</vProd><indRegra>A</indRegra><vDesc>1.00</vDesc><vItem>9.00</vItem><vRatDesc>0.50</vRatDesc></prod>
<imposto><vItem12741>1.20</vItem12741><ICMS><ICMS00><Orig>0</Orig><CST>00</CST><pICMS>18.00</pICMS><vICMS>1.62</vICMS></ICMS00></ICMS><PIS><PISAliq><CST>01</CST><vBC>9.00</vBC><pPIS>0.0165</pPIS><vPIS>0.15</vPIS></PISAliq></PIS><COFINS><COFINSAliq><CST>01</CST><vBC>9.00</vBC><pCOFINS>0.0760</pCOFINS><vCOFINS>0.68</vCOFINS></COFINSAliq></COFINS></imposto></det>
<det nItem=""2""><prod><cProd>202</cProd><cEAN>7890000000002</cEAN><xProd>SALGADO</xProd><NCM>19059090</NCM><CFOP>5102</CFOP><uCom>UN</uCom><qCom>1.0000</qCom><vUnCom>4.00</vUnCom><vProd>4.00</vProd><indRegra>A</indRegra><vItem>4.00</vItem></prod>
<imposto><ICMS><ICMS40><Orig>0</Orig><CST>40</CST></ICMS40></ICMS><PIS><PISNT><CST>04</CST></PISNT></PIS><COFINS><COFINSNT><CST>04</CST></COFINSNT></COFINS></imposto></det>
<total><ICMSTot><vICMS>1.62</vICMS><vProd>14.00</vProd><vDesc>1.00</vDesc><vPIS>0.15</vPIS><vCOFINS>0.68</vCOFINS><vPISST>0.00</vPISST><vCOFINSST>0.00</vCOFINSST><vOutro>0.00</vOutro></ICMSTot><vCFe>13.00</vCFe><vCFeLei12741>1.20</vCFeLei12741></total>
<pgto><MP><cMP>01</cMP><vMP>13.00</vMP></MP><vTroco>0.00</vTroco></pgto></infCFe></CFe>";

        [Fact]
        public void ReadsIdeEmitItemsAndTotalsOfACFe()
        {
            var ds = new DataSet();
            ds.ReadXml(new StringReader(Cfe));
            var cfe = new MdInfCfe(ds);

            // The text "000123" is read as the number 123.
            Assert.Equal(123, cfe.ide.nCFe);
            Assert.Equal("900012345", cfe.ide.nserieSAT);
            Assert.Equal("11222333000181", cfe.emitente.CNPJ);
            Assert.Equal(2, cfe.detalhe.Count);
            Assert.Equal("101", cfe.detalhe[0].prod.cProd);
            Assert.Equal(0.50m, cfe.detalhe[0].prod.vRatDesc);
            // Item 2 has no vRatDesc element, so the value is null, not zero.
            Assert.Null(cfe.detalhe[1].prod.vRatDesc);
            Assert.Equal("00", cfe.detalhe[0].imposto.ICMS.CST);
            Assert.Equal(1.62m, cfe.detalhe[0].imposto.ICMS.vICMS);
            // CST is read from whichever ICMS group the item carries: ICMS00 for item 1, ICMS40
            // for item 2.
            Assert.Equal("40", cfe.detalhe[1].imposto.ICMS.CST);
            // The vPIS of the PISAliq group appears as PISCOFINSAliq.vPISCOFINS.
            Assert.Equal(0.15m, cfe.detalhe[0].imposto.PIS.PISCOFINSAliq.vPISCOFINS);
            Assert.Equal(13.00m, cfe.total.vCFe);
            Assert.Equal(14.00m, cfe.total.icmsTot.vProd);
        }
    }
}
