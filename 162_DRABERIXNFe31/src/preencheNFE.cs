using System;
using System.Data;
using System.Text.RegularExpressions;
using Draberix.Class;

using enmTipoCampo = DRABERIX.NFe40.Classes.enmTipoCampo;

namespace DRABERIX.NFe31
{
    /// <summary>
    /// preenche as tabelas de um dataset a partir de objetos usando um template
    /// </summary>
    public class preencheNFE
    {
        /// <summary>
        /// Cria uma nova instância abrindo o template indicado
        /// </summary>
        /// <param name="TemplateFile"></param>
        public preencheNFE(String TemplateFile)
        {
            // Open rethrows on failure, so a template that cannot be read makes the constructor
            // throw.
            Template = new TemplateNFE();
            Template.Open(TemplateFile);
        }

        public TemplateNFE Template { get; set; }
        private Regex RegEx { get; set; }

        /// <summary>
        /// valida um valor a partir de uma expressão regular
        /// </summary>
        /// <param name="Expression"></param>
        /// <param name="Value"></param>
        /// <returns></returns>
        private bool Validar(String Expression, String Value)
        {
            // IsMatch is true if any part of the value matches. A pattern must use ^ and $ to
            // check the whole value. A new Regex is built on every call.
            RegEx = new Regex(Expression);
            return RegEx.IsMatch(Value);
        }

        /// <summary>
        /// adiciona uma linha na tabela indicada com os valores do objeto
        /// </summary>
        /// <param name="Dst"></param>
        /// <param name="Table"></param>
        /// <param name="obj"></param>
        public void AddRow(DataSet Dst, String Table, Object obj)
        {
            EditObject edit = new EditObject();
            edit.LoadObject(obj);
            // Constraints are switched off for the whole dataset and are not switched back on
            // here.
            Dst.EnforceConstraints = false;
            dsTabela tabela = Template.getTabela(Table);
            DataRow row = null;
            // A table missing from the dataset adds nothing and raises no error.
            if (Dst.Tables[Table] != null)
                row = Dst.Tables[Table].NewRow();
            else
                return;
            for (int i = 0; i < tabela.Campos.Count; i++)
            {
                dsCampo campo = tabela.Campos[i];
                // Each column is tried on its own. An ArgumentException, such as an unknown column
                // name, is skipped by the catch below and the column keeps its default. A failed
                // pattern, a null value with a pattern set or a bad conversion propagates and the
                // row is not added.
                try
                {
                    Object valor = edit.getValue(campo.CampoObj);
                    if (campo.Validacao != "")
                    {
                        if (!Validar(campo.Validacao, valor.ToString()))
                            throw new Exception("Valor fora do esperado.\nCampo : " + campo.CampoObj +
                                "\nValor : " + valor + "\nExpressão : " + campo.Validacao);
                    }
                    // A null value in a String column is written as null and skips conversion.
                    if (campo.TipoCampo == enmTipoCampo.String && valor == null)
                    {
                        row[campo.CampoDst] = null;
                        continue;
                    }
                    switch (campo.TipoCampo)
                    {
                        case enmTipoCampo.String:
                            row[campo.CampoDst] = ConvertValue.ToString(valor);
                            break;
                        case enmTipoCampo.Int:
                            // Int is the only other type with a null check. Decimal, Bool and
                            // DateTime pass null to ConvertValue.
                            if (valor == null)
                                row[campo.CampoDst] = null;
                            else
                                row[campo.CampoDst] = ConvertValue.ToInt(valor);
                            break;
                        case enmTipoCampo.Decimal:
                            row[campo.CampoDst] = ConvertValue.ToDecimal(valor);
                            break;
                        case enmTipoCampo.Bool:
                            row[campo.CampoDst] = ConvertValue.ToBool(valor);
                            break;
                        case enmTipoCampo.DateTime:
                            row[campo.CampoDst] = ConvertValue.ToDateTime(valor);
                            break;
                        default:
                            row[campo.CampoDst] = ConvertValue.ToString(valor);
                            break;
                    }
                }
                catch (ArgumentException)
                {
                }
            }
            // The row is added even if every column was skipped inside the loop.
            Dst.Tables[Table].Rows.Add(row);
        }
    }
}
