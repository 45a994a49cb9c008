/*
 * Formats one product as fixed-width text records for scale export files. LinhaMgv builds a single
 * 320-character record. RecuperarLinhasFLZ appends a product line and a sector line to two lists
 * owned by the caller. Both take the product code from barcode characters two to seven, and both
 * use the promotional price in place of the sale price when it is nonzero.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Draberix.Automacao.Balanca
{
    [Serializable]
    public class ProdutoArquivoTxt
    {
        public string CodigoBarra { get; set; }
        public int CodigoSetor { get; set; }
        public string DescricaoBalanca { get; set; }
        public int Etiqueta { get; set; }
        public string InformacaoBalanca { get; set; }
        public decimal PrecoPromocional { get; set; }
        public decimal PrecoVenda { get; set; }
        public string Unidade { get; set; }
        public int ValidadeProdutoDia { get; set; }
        public string Setor { get; set; }
        public string LinhaMgv { get { return RecuperaLinhaMgv(); } }

        private string RecuperaLinhaMgv()
        {
            // 320 is the sum of the field widths 2+2+1+6+6+3+50+250. With the maximum capacity
            // set, any longer result throws ArgumentOutOfRangeException.
            var sb = new StringBuilder(320, 320);
            var codigoBarra = CodigoBarra.AsString();
            var desc = DescricaoBalanca.AsString();
            var info = InformacaoBalanca.AsString();
            var uni = Unidade.AsString();
           
            // Substring keeps only the first two characters, so sector 123 becomes "12".
            sb.Append(CodigoSetor.ToString("00").Substring(0, 2));
            sb.Append(Etiqueta.ToString("00").Substring(0, 2));
            // "1" is written only for unit "UN". Every other unit, including an empty one, gets
            // "0".
            sb.Append(uni == "UN" ? "1" : "0");

            // A barcode of seven or more characters drops its first character and keeps the next
            // six, so "2001234000005" gives "001234". Shorter codes are zero-padded on the right,
            // so "123" gives "123000".
            if (codigoBarra.Length >= 7)
                sb.Append(codigoBarra.Substring(1, 6).PadRight(6, ' '));
            else
                sb.Append(codigoBarra.PadRight(6, '0'));

            // A nonzero promotional price wins. 12.5 gives
            // "0012.50" and then "001250", and 12345.67 keeps only "123456".
            if (PrecoPromocional == 0)
                sb.Append(PrecoVenda.ToString("0000.00", CultureInfo.InvariantCulture).Replace(".", "").Substring(0, 6));
            else
                sb.Append(PrecoPromocional.ToString("0000.00", CultureInfo.InvariantCulture).Replace(".", "").Substring(0, 6));

            // Validity days are written as three digits: 30 gives "030", and 1000 is cut to "100".
            sb.Append(ValidadeProdutoDia.ToString("000").Substring(0, 3));

            // Descriptions are cut or space-padded to exactly 50 characters.
            if (desc.Length > 50)
                sb.Append(desc.Substring(0, 50));
            else
                sb.Append(desc.PadRight(50, ' '));

            if (info.Length > 250)
                sb.Append(info.Substring(0, 250));
            else
                sb.Append(info.PadRight(250, ' '));

            return sb.ToString();
        }

        /// <summary>
        /// Both lists must already exist, because the method calls Add on them. Each call adds one
        /// entry to each list.
        /// </summary>
        public void RecuperarLinhasFLZ(ref List<string> produtos, ref List<string> setores)
        {
            var codigoBarra = CodigoBarra.AsString();
            var uni = Unidade.AsString();
            var desc = DescricaoBalanca.AsString();
            var setor = Setor.AsString();
            StringBuilder produto = new StringBuilder();
            StringBuilder setorLinha = new StringBuilder();

            var PLU = "";
            // The six-character PLU is kept so the sector line can repeat the same code.
            if (codigoBarra.Length >= 7)
            {
                produto.Append(codigoBarra.Substring(1, 6));
                PLU = codigoBarra.Substring(1, 6);
            }
            else
            {
                produto.Append(codigoBarra.PadRight(6, '0'));
                PLU = codigoBarra.PadRight(6, '0');
            }
            // Here only "KG" gives "P". Unlike LinhaMgv, which tests for "UN", every other unit
            // gives "U".
            produto.Append(uni == "KG" ? "P" : "U");
            if (desc.Length > 22)
                produto.Append(desc.Substring(0, 22));
            else
                produto.Append(desc.PadRight(22, ' '));

            // 12.5 gives "00012.50" and then "0001250", seven digits.
            if (PrecoPromocional == decimal.Zero)
                produto.Append(PrecoVenda.ToString("00000.00", CultureInfo.InvariantCulture).Replace(".", "").Substring(0, 7));
            else
                produto.Append(PrecoPromocional.ToString("00000.00", CultureInfo.InvariantCulture).Replace(".", "").Substring(0, 7));

            produto.Append(ValidadeProdutoDia.ToString("000").Substring(0, 3));
            // The sector is cut or padded with '0' characters to 12, so "A" becomes
            // "A00000000000".
            if (setor.Length > 12)
                setorLinha.Append(setor.Substring(0, 12));
            else
                setorLinha.Append(setor.PadRight(12, '0'));
            setorLinha.Append(PLU);
            // Two fixed zero fields close the sector line, which is 25 characters in total.
            setorLinha.Append("0000");
            setorLinha.Append("000");
            // The product line is 39 characters: 6 code, 1 unit flag, 22 description, 7 price and
            // 3 validity.
            produtos.Add(produto.ToString());
            setores.Add(setorLinha.ToString());
        }
    }
}
