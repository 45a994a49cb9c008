/*
 * Copies member values from any object into a new DataRow of a DataSet, following a template of
 * table mappings. TemplateNFE loads its list of table mappings from a serialized file or builds it
 * from a DataSet schema, and finds a table by name. preencheNFE opens a template in its
 * constructor. In AddRow it reads each mapped member through EditObject, checks the value against
 * the mapping's regex, converts it by TipoCampo and writes it to the destination column.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Data;

namespace DRABERIX.NFe40.Classes
{
    public class preencheNFE
    {
        public preencheNFE(string TemplateFile)
        {
            Template = new TemplateNFE();
            // Open throws when the file cannot be deserialized, so a bad template stops
            // construction.
            Template.Open(TemplateFile);
        }

        public TemplateNFE Template { get; set; }

        private Regex RegEx { get; set; }

        private bool Validar(string Expression, string Value)
        {
            // A new Regex is built on each call; IsMatch succeeds on a match anywhere in the value
            // unless the expression is anchored, so "\d" accepts "a1b".
            RegEx = new Regex(Expression);
            return RegEx.IsMatch(Value);
        }

        public void AddRow(DataSet Dst, string Table, object obj)
        {
            EditObject EObj = new EditObject();
            EObj.LoadObject(obj);

            // Constraint checking is switched off for the whole DataSet and stays off after the
            // method returns.
            Dst.EnforceConstraints = false;

            // An unknown table name yields an empty mapping, so the row is still added but no
            // columns are set.
            dsTabela dsTbl = Template.getTabela(Table);

            DataRow row = null;
            if (Dst.Tables[Table] != null)
            {
                row = Dst.Tables[Table].NewRow();
            }
            else
            {
                // If the DataSet lacks the table, nothing is added and no error is raised.
                return;
            }
            
            for (int i = 0; i < dsTbl.Campos.Count; i++)
            {                
                // Any exception in one field is swallowed: a failed validation, a null value under
                // a non-empty Validacao, a missing column or a failed conversion. That column
                // keeps its default and the loop goes on to the next field.
                try
                {

                    object val = EObj.getValue(dsTbl.Campos[i].CampoObj);
                    if (dsTbl.Campos[i].Validacao != "")
                    {
                        if (!Validar(dsTbl.Campos[i].Validacao, val.ToString()))
                        {
                            throw new Exception("Valor fora do esperado." +
                                "\nCampo : " + dsTbl.Campos[i].CampoObj +
                                "\nValor : " + val.ToString() +
                                "\nExpressão : " + dsTbl.Campos[i].Validacao);
                        }
                    }
                    // A null String value is written directly; every other value goes through the
                    // switch.
                    if (dsTbl.Campos[i].TipoCampo == enmTipoCampo.String && val == null)
                    {
                        row[dsTbl.Campos[i].CampoDst] = null;
                    }
                    else
                    {
                        switch (dsTbl.Campos[i].TipoCampo)
                        {
                            case enmTipoCampo.String:
                                string VarName = dsTbl.Campos[i].CampoObj;
                                object val2 = EObj.getValue(VarName);
                                row[dsTbl.Campos[i].CampoDst] = Draberix.Class.ConvertValue.ToString(val2);
                                break;
                            case enmTipoCampo.Int:
                                // Int checks for null itself before ToInt; Decimal, Bool and
                                // DateTime hand the value to ConvertValue whether or not it is
                                // null.
                                if (EObj.getValue(dsTbl.Campos[i].CampoObj) == null)
                                {
                                    row[dsTbl.Campos[i].CampoDst] = null;
                                }
                                else
                                {
                                    row[dsTbl.Campos[i].CampoDst] = Draberix.Class.ConvertValue.ToInt(EObj.getValue(dsTbl.Campos[i].CampoObj));
                                }
                                break;
                            case enmTipoCampo.Decimal:
                                row[dsTbl.Campos[i].CampoDst] = Draberix.Class.ConvertValue.ToDecimal(EObj.getValue(dsTbl.Campos[i].CampoObj));
                                break;
                            case enmTipoCampo.Bool:
                                row[dsTbl.Campos[i].CampoDst] = Draberix.Class.ConvertValue.ToBool(EObj.getValue(dsTbl.Campos[i].CampoObj));
                                break;
                            case enmTipoCampo.DateTime:
                                row[dsTbl.Campos[i].CampoDst] = Draberix.Class.ConvertValue.ToDateTime(EObj.getValue(dsTbl.Campos[i].CampoObj));
                                break;
                            default:
                                row[dsTbl.Campos[i].CampoDst] = Draberix.Class.ConvertValue.ToString(EObj.getValue(dsTbl.Campos[i].CampoObj));
                                break;
                        }
                    }
                    
                }
                catch
                {
                    
                }
            }

            // The row is added even when some or all of its fields were skipped.
            Dst.Tables[Table].Rows.Add(row);
        }

    }

    /// <summary>
    /// Template of table mappings, saved to and loaded from a file through Draberix.Serialization.
    /// </summary>
    public class TemplateNFE
    {
        public TemplateNFE()
        {
            FileName = "";
            Tabelas = new List<dsTabela>();
        }

        public List<dsTabela> Tabelas { get; set; }

        public string FileName { get; set; }

        public void LoadDataSet(DataSet dst)
        {
            // A null DataSet leaves Tabelas unchanged.
            if (dst == null)
            {
                return;
            }
            Tabelas.Clear();

            // Each DataTable becomes one dsTabela, in the DataSet's table order.
            for (int i = 0; i < dst.Tables.Count; i++)
            {
                dsTabela t = new dsTabela();
                t.LoadDataTable(dst.Tables[i]);
                Tabelas.Add(t);

            }
        }

        /// <summary>
        /// Returns the first exact, case-sensitive match on Nome; the result is never null.
        /// </summary>
        public dsTabela getTabela(string TableName)
        {
            for (int i = 0; i < Tabelas.Count; i++)
            {
                if (TableName == Tabelas[i].Nome)
                {
                    return Tabelas[i];
                }
            }
            return new dsTabela();
        }

        public void Open(string aFileName)
        {
            try
            {
                // FileName is set before deserializing, so Save targets this file even after a
                // failed Open. Only Tabelas is taken from the deserialized object.
                FileName = aFileName;
                TemplateNFE t = (TemplateNFE)Draberix.Serialization.Srl.Deserialize(FileName,typeof(TemplateNFE));
                Tabelas = t.Tabelas;
            }
            catch (Exception)
            {
                // On any failure the table list is emptied and the message reports the file as not
                // found, whatever the actual cause.
                Tabelas = new List<dsTabela>();
                throw new Exception("Arquivo " + aFileName + " não encontrado");
                
            }
        }

        public void Save()
        {
            // Writes this object to FileName, which is empty unless Open was called or it was set
            // directly.
            Draberix.Serialization.Srl.Serialize(FileName,this);
        }
    }
}
