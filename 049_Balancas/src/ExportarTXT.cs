/*
 * Exports every active, weighable product whose barcode starts with '2' to fixed-width text files
 * that scale software loads. BuscaProdutos runs one query that joins each product to its scale
 * sector and to any promotion valid on the server's current date. ExportarMGV and ExportarFilizola
 * each delete their output files, rerun that query into the shared DataSet D, and then write one
 * line per row. Each row's values are cut or padded to fixed widths, and a nonzero promotional
 * price replaces the regular price. A ProgressBar passed in by the caller is moved forward row by
 * row.
 */
using System.IO;
using System.Windows.Forms;
using Draberix.Functions;
using System;
using Draberix.Class;
using Draberix.Database;
using System.Data;

namespace Balancas
{
    public class ExportarTXT
    {
        DatabaseConnection _Db;
        dbUtils              Dbu;
        string  InicialPath;
        string PathArqBalanca;
        /// <summary>
        /// Holds the last query result and is replaced on each export call.
        /// </summary>
        DataSet D = new DataSet();


        /// <summary>
        /// Expects a non-empty folder path, because an empty one throws when its last character is
        /// read.
        /// </summary>
        public ExportarTXT(DatabaseConnection Db, string PathArqDadosBalanca) 
        {
            _Db = Db;
            Dbu = new dbUtils(_Db);
            InicialPath = PathArqDadosBalanca;
            // Makes sure file names can be appended directly: "C:\bal" becomes "C:\bal\", while
            // "C:\bal\" is left as it is.
            PathArqBalanca = InicialPath[InicialPath.Length - 1] == '\\' ? InicialPath : InicialPath + "\\";
        }
        
        /// <summary>
        /// Promotion rules sit in the LEFT JOIN's ON clause, so a product with no valid promotion
        /// still comes back, just with null promotion columns. A promotion matches when today falls
        /// between DATADE and DATAATE, or when it is marked PROMO_SEM_VENC = 'S' and has a null
        /// DATAATE. Its STATUS must also differ from 'BT'.
        /// </summary>
        private DataSet BuscaProdutos()
        {
            string Hoje    = _Db.getDbDateValue(enmTypeDateField.ftDate, _Db.DateTimeServer()); 

            string SQL    = " SELECT R.STATUS as STATUSPROMOCAO, P.CODSETOR,B.ETIQUETA,B.DESCRICAO AS SETOR,P.UNIDADE,P.CODBARRA, P.PRECOVEND,"+        
                            "R.PRECOPROMO,P.VALBALANCA,P.DESCRBAL,P.INFOBAL FROM CDPRODUTOS P INNER JOIN CDSETORBALANCA B ON P.CODSETOR = B.CODSETOR" +
                            " LEFT OUTER JOIN CDPROMOCAOITEM R ON R.CODBARRA = P.CODBARRA AND " +
                                Dbu.QuotedStr(Hoje)  + "  >= R.DATADE and (" + Dbu.QuotedStr(Hoje) + " <= R.DATAATE OR "+
                            " (R.PROMO_SEM_VENC = 'S' AND R.DATAATE IS NULL)) AND STATUS<>'BT' WHERE P.PESAVEL = 'S' AND P.INATIVO = 'N' "+
                            "      AND P.CODBARRA LIKE '2%'";

            DataSet  Local = _Db.AsDataset(SQL, "CODBARRA");

            return Local;
        }

        public void ExportarMGV(ProgressBar Pb)
        {
            // Clears out the previous export so the per-row writes below only hold rows from this
            // run.
            File.Delete(PathArqBalanca + "TXITENS.TXT");
            D = BuscaProdutos();
            Pb.Value = 0;
            if (D.Tables[0].Rows.Count != 0)
            {
                Pb.Maximum = D.Tables[0].Rows.Count - 1;
                for (int I = 0; I < D.Tables[0].Rows.Count; I++)
                {
                    if (ConvertValue.ToString("STATUSPROMOCAO", I, D) != "BT")
                    {
                    Pb.Value = I;
                    Pb.Update();
                    // Sector and label numbers become two digits, so sector 3 is written as "03".
                    string SetorBalanca      = ConvertValue.ToString(ConvertValue.ToInt("CODSETOR", I, D).ToString("00"), 2);
                    string EtiquetaBalanca   = ConvertValue.ToString(ConvertValue.ToInt("ETIQUETA", I, D).ToString("00"), 2);
                    // A unit of exactly "UN" writes "1", and any other unit, KG included, writes
                    // "0".
                    string UnidadeMedida     = ConvertValue.ToString("UNIDADE", I, D) == "UN" ? "1" : "0";
                    string PLU               = ConvertValue.ToString("CODBARRA", I, D);
                    // The PLU is the six characters after the barcode's first digit, so
                    // "2001234000005" gives "001234". Codes shorter than 7 characters are used as
                    // they are.
                    PLU                      = ConvertValue.ToString(PLU.Length >= 7 ? PLU.Substring(1, 6) : PLU, 6);
                    // Prices carry two implied decimals: 12.50 becomes "0012.50", then "001250".
                    string PrecoVenda        = ConvertValue.ToString(ConvertValue.ToDecimal("PRECOVEND", I, D).ToString("0000.00", System.Globalization.CultureInfo.InvariantCulture).Replace(".", ""), 6);
                    string PrecoPromocao     = ConvertValue.ToString(ConvertValue.ToDecimal("PRECOPROMO", I, D).ToString("0000.00", System.Globalization.CultureInfo.InvariantCulture).Replace(".", ""), 6);
                    string ValidadeBalanca   = ConvertValue.ToString(ConvertValue.ToInt("VALBALANCA", I, D).ToString("000"), 3);
                    string Descricao         = ConvertValue.ToString(ConvertValue.ToString("DESCRBAL", I, D), 50);
                    string Ingredientes      = ConvertValue.ToString(ConvertValue.ToString("INFOBAL", I, D), 250);
                    // Field order is sector, label, unit flag, PLU, price, shelf life in days,
                    // description (50), then ingredients text (250).
                    string linha             = SetorBalanca + EtiquetaBalanca + UnidadeMedida + PLU + (ConvertValue.ToDecimal((object)PrecoPromocao) == 0 ? PrecoVenda : PrecoPromocao) + ValidadeBalanca + Descricao + Ingredientes;
                    Files.Write(PathArqBalanca + "TXITENS.TXT", linha, true);
                    }
                }
            }
        }
        
        /// <summary>
        /// Writes two files in step: CADTXT.TXT gets one item line per product and SETORTXT.TXT
        /// gets the matching sector line, both from the same row.
        /// </summary>
        public void ExportarFilizola(ProgressBar Pb)
        {
            File.Delete(PathArqBalanca + "CADTXT.TXT");
            File.Delete(PathArqBalanca + "SETORTXT.TXT");            
            D = BuscaProdutos();
            Pb.Value = 0;
            if (D.Tables[0].Rows.Count != 0)
            {
                Pb.Maximum = D.Tables[0].Rows.Count - 1;
                for (int I = 0; I < D.Tables[0].Rows.Count; I++)
                {
                    if (ConvertValue.ToString("STATUSPROMOCAO", I, D) != "BT")
                    {
                        Pb.Value = I;
                        Pb.Update();

                        string SetorFilizola            = ConvertValue.ToString("SETOR", I, D);
                        // Sector names are cut or space-padded to 12 characters. The description
                        // gets the same treatment at 22 characters on the next lines.
                        SetorFilizola = SetorFilizola.Length > 12 ? SetorFilizola.Substring(0, 12) : SetorFilizola.PadRight(12, ' ');
                        string DescricaoFilizola        = ConvertValue.ToString("DESCRBAL", I, D);
                        DescricaoFilizola = DescricaoFilizola.Length > 22 ? DescricaoFilizola.Substring(0, 22) : DescricaoFilizola.PadRight(22, ' ');
                        string Codigo = ConvertValue.ToString("CODBARRA", I, D);
                        string CodigoFilizola = (Codigo).Length >= 7  ? Codigo.Substring(1, 6) : Codigo;
                        // This is the reverse of the MGV rule: only "KG" is marked "P" (weighed),
                        // and every other unit is marked "U".
                        string TipoDaTaraFilizola       = ConvertValue.ToString("UNIDADE", I, D) == "KG" ? "P" : "U";
                        // Five integer digits here give seven-digit prices, for example 12.50 →
                        // "00012.50" → "0001250".
                        string PrecoDoProdutoFilizola   = ConvertValue.ToDecimal("PRECOVEND", I, D).ToString("00000.00", System.Globalization.CultureInfo.InvariantCulture).Replace(".", "");
                        string PrecoDoProdutoPromo      = ConvertValue.ToDecimal("PRECOPROMO", I, D).ToString("00000.00", System.Globalization.CultureInfo.InvariantCulture).Replace(".", "");
                        string ValidadeFilizola         = ConvertValue.ToDecimal("VALBALANCA", I, D).ToString("000");

                        // Takes the last four digits of the six-character code, so "001234" gives
                        // "1234". A shorter code falls back to "0000".
                        string Codigo1 = (CodigoFilizola).Length >= 6  ? CodigoFilizola.Substring(2, 4)  : "0000";
                        string ZERO = "000";
                        //QUANDO TIVER PROMOÇÃO
                        string linhaItensFilizola = CodigoFilizola + TipoDaTaraFilizola + DescricaoFilizola + (ConvertValue.ToDecimal((object)PrecoDoProdutoPromo) == 0 ? PrecoDoProdutoFilizola : PrecoDoProdutoPromo) + ValidadeFilizola;
                        // Each sector line holds the padded sector name, the product code, its
                        // last four digits and a fixed "000".
                        string linhaSetoresFilizola = SetorFilizola + CodigoFilizola + Codigo1 + ZERO;

                        Files.Write(PathArqBalanca + "CADTXT.TXT", linhaItensFilizola, true);
                        Files.Write(PathArqBalanca + "SETORTXT.TXT", linhaSetoresFilizola, true);
                    }

                }
            }
        }


    }

}
