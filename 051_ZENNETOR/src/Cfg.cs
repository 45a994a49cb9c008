using System;

namespace ZENNETOR
{
    //Classe publica de Configurações 
    static public class Cfg
    {
        /// <summary>
        /// Decimal places used for unit price and quantity values, with defaults of 2 and 3.
        /// </summary>
        static public int NrCasasVlrUnit = 2;		   //Número de Casas do VlrUnit
        static public int NrCasasQtde = 3;             //Número de Casas do Qtde

        //Faz o Contravale para todos os Duais ou apenas compativeis mesmo.
        static public bool ImpContraValeApenasDual = false;		

        //Caminho/Nome do Arquivo .ocx de coleta do Nfp
        static public string ArqvCfgNfp = System.IO.Directory.GetCurrentDirectory () + "\\Nfp.ocx";

        //Caminho/Nome do Arq(ATOCOTEP.txt) do Nfp gerado.
        static public string ArqNfpLocal = System.IO.Directory.GetCurrentDirectory () + "\\" + "ATOCOTEP.txt";

        /// <summary>
        /// Retorna o ArqNfp conforme padrão ATOCOTEP 2001. Onde 5 ultimos dígitos do NumFabricação + IdEcf + Data em Hexa.
        /// Data(3 posições) apartir do ano de 2001, Meses e Dias cada um com 2 posições. Sendo dos valores
        /// menores que 10, números de 0 a 9 respectivamente, e apartir do valor 10 até 31 utilizar caracteres A a V.
        /// </summary>
        /// <param name="DtMovto">Data de Emissão do Documento Fiscal</param>
        /// <param name="NrFabric">Número de Fabricação do ECF que emitiu o DF</param>
        /// <param name="IdEcfNfp">Id Início do ECF que emitiu o DF no Nfp</param>
        /// <param name="ModEcfNfp">Modelo de Id Início do ECF que emitiu o DF no Nfp</param>
        /// <returns>Nome do Arquivo Convertido</returns>
        static public string RetNomeArqAtoCotep(DateTime DtMovto, string NrFabric, string IdEcfNfp, int ModEcfNfp)
        {
            try
            {
                // Only the last five digits are kept, e.g. "1234567" becomes "34567"; shorter
                // numbers stay as they are.
                string ArqNfp = NrFabric.ToString();

                //Caso Exceda o limite apenas os 5 ultimos
                if (ArqNfp.Length > 5)
                {
                    ArqNfp = ArqNfp.Substring(ArqNfp.Length - 5, 5);
                }

                int iAno = Draberix.Class.ConvertValue.ToInt(DtMovto.ToString("yy"));
                // Each part becomes one character: 1-9 stay digits and 10 onward map to 'A',
                // 'B'... so day 31 gives 'V', month 12 gives 'C' and year 2015 (yy 15) gives 'F';
                // 10 for day, month or year gives 'A', and day 31 of month 12 in 2015 gives "VCF".
                string strData = (DtMovto.Day < 10 ? DtMovto.Day.ToString() : ((char)(('A' - 1) + (DtMovto.Day - 9))).ToString()) +
                                 (DtMovto.Month < 10 ? DtMovto.Month.ToString() : ((char)(('A' - 1) + (DtMovto.Month - 9))).ToString()) +
                                 (iAno < 10 ? iAno.ToString() : ((char)(('A' - 1) + (iAno - 9))).ToString());

                // Name is IdEcfNfp + model + the last five serial digits, a dot, then the
                // day/month/year code.
                return IdEcfNfp + ModEcfNfp.ToString() + ArqNfp + "." + strData;
            }
            catch
            {
                // Any failure above, such as a null NrFabric, falls back to a dated name, e.g.
                // "Nfp.05_03_2015", so the caller always receives a name.
                return "Nfp." + DtMovto.ToString("dd_MM_yyyy");
            }
        }
    }
}
