/*
 * Loads and saves label-printer settings in a Param store backed by "Register.xml", fills form
 * controls from them, picks an ETIQ.Etiquetas printer type by index, lists label script files, and
 * pushes product data and a per-unit price message toward a label config. Reg and Etiq are static,
 * so every instance shares them. A CfgEtiq must be constructed before the load and save methods
 * touch Reg. CarregaImpressora must run before CarregaScripts, which reads Etiq.Extencao.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draberix.Params;
using Draberix.Controls;
using System.Windows.Forms;
using Draberix.Class;
using System.IO;
using System.Data;
using ETIQ;

namespace Draberix.Solus
{
    public class CfgEtiq
    {
        public CfgEtiq()
        {
            // Each new instance replaces the shared static Reg, so all instances read and write
            // through the most recently created one.
            Reg = new Draberix.Params.Param("Register.xml");
        }

        private static Draberix.Params.Param Reg { get; set; }

        public static ETIQ.Etiquetas Etiq { get; set; }

        /// <summary>
        /// Each key is read in its own try, so a key that fails to read or convert resets only its
        /// own control: index -1 (no selection), port "&lt; none &gt;", speed empty.
        /// </summary>
        public void CarregaConfiguracoes(ref talsatorCombobox cmbImp, ref talsatorCombobox cmbTemperatura, ref talsatorCombobox cmbPorta, ref talsatorTextBox txtVelocidade, ref talsatorCombobox cmbScripts)
        {
            try {
                cmbImp.SelectedIndex = Reg.Key("Impressora").ToInt();
            } catch {
                cmbImp.SelectedIndex = -1;
            }

            try {
                cmbTemperatura.SelectedIndex = Reg.Key("Temperatura").ToInt();
            } catch {
                cmbTemperatura.SelectedIndex = -1;
            }

            try {
                cmbPorta.Text = Reg.Key("Porta").ToString();
            } catch {
                cmbPorta.Text = "< none >";
            }

            try {
                txtVelocidade.Text = Reg.Key("Velocidade").ToString();
            } catch {
                txtVelocidade.Text = "";
            }

            try {
                cmbScripts.SelectedIndex = Reg.Key("Script_Personalizado").ToInt();
            } catch {
                cmbScripts.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Writes back under the same key names CarregaConfiguracoes reads, with indices stored as
        /// numbers and port and speed as text; nothing reaches the file until Save runs.
        /// </summary>
        public void GravaConfiguracoes(ref talsatorCombobox cmbImp, ref talsatorCombobox cmbTemperatura, ref talsatorCombobox cmbPorta, ref talsatorTextBox txtVelocidade, ref talsatorCombobox cmbScripts)
        {
            Reg.EditKey("Impressora", cmbImp.SelectedIndex);
            Reg.EditKey("Temperatura", cmbTemperatura.SelectedIndex);
            Reg.EditKey("Porta", cmbPorta.Text);
            Reg.EditKey("Velocidade", txtVelocidade.Text);
            Reg.EditKey("Script_Personalizado", cmbScripts.SelectedIndex);

            Reg.Save();
        }

        public void CarregaImpressora(int Index)
        {
            // tp starts at 0, so an index outside 0 to 4 builds Etiquetas with the zero value of
            // _TipoEtiqueta; for example, Index 2 gives DataMax.
            ETIQ.Etiquetas._TipoEtiqueta tp = 0;
            switch (Index)
            {
                case 0:
                    tp = ETIQ.Etiquetas._TipoEtiqueta.Eltron;
                    break;
                case 1:
                    tp = ETIQ.Etiquetas._TipoEtiqueta.Zebra;
                    break;
                case 2:
                    tp = ETIQ.Etiquetas._TipoEtiqueta.DataMax;
                    break;
                case 3:
                    tp = ETIQ.Etiquetas._TipoEtiqueta.Eltron2;
                    break;
                case 4:
                    tp = ETIQ.Etiquetas._TipoEtiqueta.TSC;
                    break;
                default:
                    break;
            }

            // Replaces the static Etiq shared by every instance, which CarregaScripts then uses
            // for the file extension.
            Etiq = new ETIQ.Etiquetas(tp);
        }

        public void CarregaScripts(ref talsatorCombobox cmbScripts)
        {
            try {
              cmbScripts.Items.Clear();
              // The folder is the working directory plus "\Etiquetas\"; if Etiq is null or the
              // folder is missing, the exception lands in the catch and the list is left empty.
              string path = Directory.GetCurrentDirectory() + @"\Etiquetas\";
              string ext = "*." + Etiq.Extencao;
              string[] files = Directory.GetFiles(path, ext);

                // Full paths are added first, then each item is rewritten to its bare name, so
                // "...\Etiquetas\padrao.xyz" shows as "padrao"; item positions follow the order
                // GetFiles returned, which is what the stored Script_Personalizado index refers
                // to.
                cmbScripts.Items.AddRange(files);
                for (int i = 0; i < cmbScripts.Items.Count; i++)
                {
                    cmbScripts.Items[i] = Path.GetFileNameWithoutExtension(cmbScripts.Items[i].ToString());
                }
            } catch {
                cmbScripts.Items.Clear();
            }
        }

        public void PreencheInfoProd(ETIQ.ETIQ_MOD.CfgEtiqueta C, string CodBarra)
        {
            try {
                // A blank or whitespace-only barcode does nothing, and any exception, including a
                // null barcode, is swallowed, so the label keeps whatever values it already had.
                if (CodBarra.Trim() != "") {
                    DataSet ds = new DataSet();
                    ds = Global.Dados.db.AsDataset("SELECT * FROM CDPRODUTOS WHERE CODBARRA = " + Global.Dados.dbu.QuotedStr(CodBarra), "SQL");
                    if (ds.Tables.Count != 0) {
                        // Every column of the product query is pushed into C under its column
                        // name, as a decimal when the column type is Decimal and as a string
                        // otherwise; the ConvertValue overloads used here take no row index.
                        for (int i = 0; i < ds.Tables[0].Columns.Count; i++) {
                            if (ds.Tables[0].Columns[i].DataType.Name == "Decimal") {
                                C.SetValor(ds.Tables[0].Columns[i].ColumnName, ConvertValue.ToDecimal(ds.Tables[0].Columns[i].ColumnName, ds));
                            } else {
                                C.SetValor(ds.Tables[0].Columns[i].ColumnName, ConvertValue.ToString(ds.Tables[0].Columns[i].ColumnName, ds));
                            }
                        }
                    }
                }
            } catch  {
            }
        }

        /// <summary>
        /// Reads row 0 of the product's quantity per unit of measure and unit, divides the given
        /// price by that quantity, and formats the result through the string overload below.
        /// </summary>
        public string GetMensagemPrecoPorUnidadeMedida(decimal preco, string codbarra)
        {
            string sql = "select QTD_POR_UNIDADE_MEDIDA, UNIDADE from CDPRODUTOS where CODBARRA = " + Global.Dados.dbu.QuotedStr(codbarra);
            DataSet ds = Global.Dados.db.AsDataset(sql);
            string unidade = ConvertValue.ToString("UNIDADE", 0, ds);
            int qtd = ConvertValue.ToInt("QTD_POR_UNIDADE_MEDIDA", 0, ds);
            decimal precoPorUnidadeMedida = CalculaPrecoPorUnidadeMedida(qtd, preco);

            return GetMensagemPrecoPorUnidadeMedida(unidade, precoPorUnidadeMedida);
        }

        public string GetMensagemPrecoPorUnidadeMedida(string unidade, decimal precoPorUnidadeMedida)
        {
            // N3 gives three decimals with culture-dependent separators; for example, 12.5 and
            // "KG" format as the price 12.500 (or 12,500) per KG.
            string result = String.Format("Preço equivalente a R$ {0:N3} por {1}", precoPorUnidadeMedida, unidade);
            return result;
        }

        public decimal CalculaPrecoPorUnidadeMedida(int qtdPorUnidadeMedida, decimal preco)
        {
            // A zero quantity becomes 1 so the division cannot fail: qtd 0 and preco 9.90 give
            // 9.90, while qtd 4 and preco 10 give 2.5.
            qtdPorUnidadeMedida = qtdPorUnidadeMedida + (qtdPorUnidadeMedida == 0 ? 1 : 0);
            decimal result = preco / qtdPorUnidadeMedida;

            return result;
        }

        /// <summary>
        /// The members take the implicit values 0 to 11 in the order declared, from CODBARRA = 0 to
        /// PRECOPORUNIDADEMEDIDA = 11.
        /// </summary>
        public enum Fld : int
        { CODBARRA, CODFABRIC, REFERENCIA, DESCRICAO, PRECO, COR, TAMANHO, EMPRESA, CABECALHO, RODAPE, OBS, PRECOPORUNIDADEMEDIDA }
    }
}
