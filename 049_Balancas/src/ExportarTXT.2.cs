/*
 * Exports weighable products to text files for scales in two layouts: one writes TXITENS.TXT, the
 * other writes CADTXT.TXT and SETORTXT.TXT. The constructor sets the target folder. Each export
 * method deletes its old files, refills the shared DataSet D from the same product query, then
 * walks the rows. For each row it builds one fixed-position record and advances the given
 * ProgressBar. Both layouts use the promotional price when it is nonzero and the regular sale
 * price otherwise.
 */
using System;
using System.Data;
using Draberix.Database;
using Draberix.Class;
using Draberix.Functions;
using System.IO;
using System.Windows.Forms;

namespace Balancas
{
    public class ExportarTXT
    {
        private DatabaseConnection _Db;
        private dbUtils Dbu;
        String InicialPath;
        String PathArqBalanca;
        DataSet D = new DataSet();

        public ExportarTXT(DatabaseConnection Db, string PathArqDadosBalanca)
        {
            _Db = Db;
            Dbu = new dbUtils(Db);
            
            InicialPath = PathArqDadosBalanca;
            // Appends a backslash only when the path lacks one, so both "C:\Bal" and "C:\Bal\"
            // give "C:\Bal\". An empty path throws here because index -1 is read.
            PathArqBalanca = (InicialPath[InicialPath.Length - 1] == '\\' ? InicialPath : InicialPath + "\\");
        }
        
        /// <summary>
        /// Lists active, weighable products whose barcode starts with 2, joined to their scale
        /// sector and to any promotion item valid on the current server date. Every promotion
        /// condition sits in the ON clause of the left join, so products with no matching promotion
        /// still come back, with null promotion columns. When CARTAO_PROMOCAO is null or no
        /// promotion row exists, the subquery comparison with 'S' is not true in SQL, so that
        /// promotion item is not joined either.
        /// </summary>
        private DataSet BuscaProdutos()
        {
            // The date comes from the database server clock, not the local machine, and is
            // formatted for the database in use.
            string DataAtual = _Db.getDbDateValue(enmTypeDateField.Date, _Db.DateTimeServer());

            string Sql = " SELECT R.STATUS as STATUSPROMOCAO, P.CODSETOR,B.ETIQUETA,B.DESCRICAO AS SETOR,P.UNIDADE,P.CODBARRA, P.PRECOVEND,R.PRECOPROMO,P.VALBALANCA,P.DESCRBAL,P.INFOBAL"
                        + " FROM CDPRODUTOS P "
                        + " INNER JOIN CDSETORBALANCA B ON P.CODSETOR = B.CODSETOR "
                        + " LEFT OUTER JOIN CDPROMOCAOITEM R ON R.CODBARRA = P.CODBARRA AND " + Dbu.QuotedStr(DataAtual)
                        + "  >= R.DATADE and (" + Dbu.QuotedStr(DataAtual) + " <= R.DATAATE OR  (R.PROMO_SEM_VENC = 'S' AND R.DATAATE IS NULL)) AND STATUS<>'BT' "
						+ " AND (SELECT PR.CARTAO_PROMOCAO FROM CDPROMOCAO PR WHERE PR.CODPROMO = R.CODPROMO) <> 'S' "
                        + " WHERE P.PESAVEL = 'S' AND P.INATIVO = 'N'       AND P.CODBARRA LIKE '2%'";

            DataSet D = _Db.AsDataset(Sql, "CODBARRA");
            return D;
        }

        public void ExportarMGV(ProgressBar Pb)
        {
            // File.Delete does nothing when the file is absent. Deleting first keeps earlier
            // exports out, because the loop writes the file one record per call.
            File.Delete(PathArqBalanca + "TXITENS.TXT");
           
            D = BuscaProdutos();

            Pb.Value = 0;
            
            if (D.Tables[0].Rows.Count != 0)
            {
                // The maximum is Count - 1 so that it matches the highest row index assigned to
                // Value inside the loop.
                Pb.Maximum = D.Tables[0].Rows.Count - 1;
             
                for (int Item = 0; Item < D.Tables[0].Rows.Count; Item++)
                {
                    if (ConvertValue.ToString("STATUSPROMOCAO", Item, D) == "BT")
                         continue;

                    Pb.Value = Item;
                    Pb.Update();
					
                    String SETOR = ConvertValue.ToString(ConvertValue.ToInt("CODSETOR", Item, D).ToString("00"), 2);
                    String ETIQUETA = ConvertValue.ToString(ConvertValue.ToInt("ETIQUETA", Item, D).ToString("00"), 2);
                    // Only the unit UN maps to 1, and every other unit, KG included, gives 0.
                    String UNIDADE = (ConvertValue.ToString("UNIDADE", Item, D) == "UN") ? "1" : "0";
                    String CODIGO = ConvertValue.ToString("CODBARRA", Item, D);
                    // Barcodes of seven or more characters keep characters 1 to 6 and drop the
                    // leading 2, so "2012345..." gives "012345".
                    CODIGO = ConvertValue.ToString((CODIGO.Length >= 7) ? CODIGO.Substring(1, 6) : CODIGO, 6);
                    // Formats with two decimals and strips the separator, so 12.5 becomes
                    // "001250".
                    String PRECOVEND = ConvertValue.ToString((ConvertValue.ToDecimal("PRECOVEND", Item, D).ToString("0000.00", System.Globalization.CultureInfo.InvariantCulture)).Replace(".",""),6);
                    String PRECOPROMO = ConvertValue.ToString((ConvertValue.ToDecimal("PRECOPROMO", Item, D).ToString("0000.00", System.Globalization.CultureInfo.InvariantCulture)).Replace(".",""),6);
                    String VALIDADE = ConvertValue.ToString(ConvertValue.ToInt("VALBALANCA", Item, D).ToString("000"), 3);
                    String DESCR = ConvertValue.ToString(ConvertValue.ToString("DESCRBAL", Item, D), 50);
                    String INFO = ConvertValue.ToString(ConvertValue.ToString("INFOBAL", Item, D), 250);

                    // A promotional price that converts to zero, as in a row with no promotion,
                    // falls back to the sale price. With PRECOPROMO "000000" and PRECOVEND
                    // "001250", the record gets 001250.
                    String Registro = SETOR + ETIQUETA + UNIDADE + CODIGO + (ConvertValue.ToDecimal(PRECOPROMO) == 0 ? PRECOVEND : PRECOPROMO) + VALIDADE + DESCR + INFO;

                    Files.Write(PathArqBalanca + "TXITENS.TXT", Registro, true);
                }
            }
        }

        public void ExportarFilizola(ProgressBar Pb)
        {
            File.Delete(PathArqBalanca + "CADTXT.TXT");
            File.Delete(PathArqBalanca + "SETORTXT.TXT");

            D = BuscaProdutos();

            Pb.Value = 0;

            if (D.Tables[0].Rows.Count != 0)
            {
                Pb.Maximum = D.Tables[0].Rows.Count - 1;

                for (int Item = 0; Item < D.Tables[0].Rows.Count; Item++)
                {
                    if (ConvertValue.ToString("STATUSPROMOCAO", Item, D) == "BT")
                         continue;

                    Pb.Value = Item;
                    Pb.Update();

                    String SETOR = ConvertValue.ToString("SETOR", Item, D);
                    // The sector name is cut or right-padded to exactly 12 characters. The
                    // description is treated the same way at 22.
                    SETOR = (SETOR.Length>12?SETOR.Substring(0,12):SETOR.PadRight(12,' '));
                    String DESCR = ConvertValue.ToString("DESCRBAL", Item, D);
                    DESCR = (DESCR.Length>22?DESCR.Substring(0,22):DESCR.PadRight(22,' '));
                    String CODIGO = ConvertValue.ToString("CODBARRA", Item, D);
                    CODIGO = (CODIGO.Length >= 7) ? CODIGO.Substring(1, 6) : CODIGO;
                    String UNIDADE = ConvertValue.ToString("UNIDADE", Item, D) == "KG" ? "P" : "U";
                    
                    // The five-digit integer mask gives seven characters once the dot is removed,
                    // so 12.5 becomes "00012.50" and then "0001250".
                    String PRECOVEND = ConvertValue.ToDecimal("PRECOVEND", Item, D).ToString("00000.00", System.Globalization.CultureInfo.InvariantCulture).Replace(".", "");
                    String PRECOPROMO = ConvertValue.ToDecimal("PRECOPROMO", Item, D).ToString("00000.00", System.Globalization.CultureInfo.InvariantCulture).Replace(".", "");
                    
                    // Shelf life is written as three digits, so 15 becomes "015".
                    String VALIDADE = ConvertValue.ToDecimal("VALBALANCA", Item, D).ToString("000");
                    // The counter is the last four characters of a six-character code, so "012345"
                    // gives "2345". Shorter codes get "0000".
                    String CONTADOR = (CODIGO.Length >= 6 ? CODIGO.Substring(2, 4) : "0000");
                    String TARA = "000";

                    // The sector record built next repeats the same code, so the two files line up
                    // row for row.
                    String Registro = CODIGO + UNIDADE + DESCR + (ConvertValue.ToDecimal(PRECOPROMO) == 0 ? PRECOVEND : PRECOPROMO) + VALIDADE;
                    String RegistroSetor = SETOR + CODIGO + CONTADOR + TARA;

                    Files.Write(PathArqBalanca + "CADTXT.TXT", Registro, true);
                    Files.Write(PathArqBalanca + "SETORTXT.TXT", RegistroSetor, true);
                }
            }
        }

       
    }
}
