using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using Draberix.Framework.Data;
using Draberix.Serialization;
using Draberix.Class;
using Draberix.Framework.IO;
using Draberix.Framework.Net;


using enmTipoCampo = DRABERIX.NFe40.Classes.enmTipoCampo;

namespace DRABERIX.NFe31
{
    /// <summary>
    /// Holds one dsTabela per dataset table. Save and Open write and read this whole object through
    /// Srl, so the public properties make up the template file.
    /// </summary>
    public class TemplateNFE
    {
        /// <summary>
        /// Cria uma nova instância
        /// </summary>
        public TemplateNFE()
        {
            // Both start non-null so getTabela, LoadDataSet and Save work before any Open.
            FileName = "";
            Tabelas = new List<dsTabela>();
        }

        /// <summary>
        /// tabelas com as colunas a serem preenchidas
        /// </summary>
        public List<dsTabela> Tabelas { get; set; }

        private string _FileName;
        public string FileName
        {
            get { return _FileName; }
            set { _FileName = value; }
        }

        /// <summary>
        /// carrega in memory a responsabilidade de cada campo do dataset
        /// </summary>
        /// <param name="dst"></param>
        public void LoadDataSet(DataSet dst)
        {
            // A null dataset leaves the current Tabelas as they are.
            if (dst == null)
                return;
            // Clearing first makes a reload replace the tables instead of appending them. Entries
            // follow the order of dst.Tables.
            Tabelas.Clear();
            for (int i = 0; i < dst.Tables.Count; i++)
            {
                dsTabela tbl = new dsTabela();
                tbl.LoadDataTable(dst.Tables[i]);
                Tabelas.Add(tbl);
            }
        }

        /// <summary>
        /// carrega uma definição de tabela a partir de um nome
        /// </summary>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public dsTabela getTabela(String TableName)
        {
            // Names are compared with ==, which is ordinal and case-sensitive. If two tables share
            // a name, the first one wins.
            for (int i = 0; i < Tabelas.Count; i++)
                if (TableName == Tabelas[i].Nome)
                    return Tabelas[i];
            // An unknown name gives an empty table, never null. AddRow then loops over zero
            // columns.
            return new dsTabela();
        }

        /// <summary>
        /// abre um template arquivo
        /// </summary>
        /// <param name="aFileName"></param>
        public void Open(String aFileName)
        {
            try
            {
                // The name is stored before reading, so FileName keeps the new path even when the
                // open fails.
                _FileName = aFileName;
                TemplateNFE Template = (TemplateNFE)Srl.Deserialize(FileName, typeof(TemplateNFE));
                Tabelas = Template.Tabelas;
            }
            catch (Exception)
            {
                // Any failure, including a malformed file, empties Tabelas and is reported as file
                // not found. The inner exception is not kept.
                Tabelas = new List<dsTabela>();
                throw new Exception("Arquivo " + aFileName + " não encontrado");
            }
        }


        /// <summary>
        /// Salva um arquivo de template
        /// </summary>
        public void Save()
        {
            Srl.Serialize(FileName, this);
        }
    }


    /// <summary>
    /// responsável por carregar um objeto
    /// </summary>
    public class EditObject
    {
        /// <summary>
        /// Fields and Properties stay null until LoadObject gets a non-null object. setValue and
        /// getValue read them directly, so that call must come first.
        /// </summary>
        private Object obj { get; set; }
        private FieldInfo[] Fields { get; set; }
        private PropertyInfo[] Properties { get; set; }

        /// <summary>
        /// carrega os campos de um objeto para acesso na tabela
        /// </summary>
        /// <param name="Obj"></param>
        public void LoadObject(Object Obj)
        {
            // A null Obj keeps the member arrays of the previous object. getFields still returns
            // an empty array because it tests obj.
            obj = Obj;
            if (obj != null)
            {
                // Without binding flags, only public members are returned, both instance and
                // static.
                Fields = obj.GetType().GetFields();
                Properties = obj.GetType().GetProperties();
            }
        }

        /// <summary>
        /// retornas uma lista de strings contendo os campos disponiveis no objeto
        /// </summary>
        /// <returns></returns>
        public String[] getFields()
        {
            if (obj != null)
            {
                // Fields come first, then properties. With 2 fields and 3 properties the array has
                // 5 names, and the properties sit at indexes 2 to 4.
                String[] ar = new string[Fields.Length + Properties.Length];
                for (int i = 0; i < Fields.Length; i++)
                    ar[i] = Fields[i].Name;
                for (int i = 0; i < Properties.Length; i++)
                    ar[i + Fields.Length] = Properties[i].Name;
                return ar;
            }
            else
                return new string[0];
        }

        /// <summary>
        /// retorna os campos do objeto e se o objeto tiver algum subobjeto irá
        /// trazer os campos deste também.
        /// </summary>
        /// <returns></returns>
        public String[] getAllFields()
        {
            List<String> Campos = new List<string>();
            if (obj != null)
            {
                Object carregado = obj;
                FieldInfo[] camposObjeto = Fields;
                PropertyInfo[] propriedadesObjeto = Properties;
                String[] ar = new string[camposObjeto.Length + propriedadesObjeto.Length];
                
                for (int i = 0; i < camposObjeto.Length; i++)
                {
                    ar[i] = camposObjeto[i].Name;
                    this.LoadObject(camposObjeto[i].GetValue(carregado));
                    Campos.AddRange(getFields());
                }
                for (int i = 0; i < propriedadesObjeto.Length; i++)
                {
                    ar[i + camposObjeto.Length] = propriedadesObjeto[i].Name;
                    this.LoadObject(propriedadesObjeto[i].GetValue(carregado, null));
                    Campos.AddRange(getFields());
                }
                obj = carregado;
                Fields = camposObjeto;
                Properties = propriedadesObjeto;
                return Campos.ToArray();
            }
            else
                return new string[0];
        }

        /// <summary>
        /// altera o valor do dado indicado pelo nome
        /// </summary>
        /// <param name="VarName"></param>
        /// <param name="Value"></param>
        public void setValue(String VarName, Object Value)
        {
            // There is no early exit, so every member with the matching name is written.
            for (int i = 0; i < Fields.Length; i++)
                if (VarName == Fields[i].Name)
                    Fields[i].SetValue(obj, Value);
            for (int i = 0; i < Properties.Length; i++)
                if (VarName == Properties[i].Name)
                    Properties[i].SetValue(obj, Value, null);
        }

        /// <summary>
        /// retorna o valor contido em um campo de um objeto
        /// </summary>
        /// <param name="VarName"></param>
        /// <returns></returns>
        public Object getValue(String VarName)
        {
            // Fields are searched before properties. An unknown name returns null, which looks the
            // same as a member that holds null.
            for (int i = 0; i < Fields.Length; i++)
                if (VarName == Fields[i].Name)
                    return Fields[i].GetValue(obj);
            for (int i = 0; i < Properties.Length; i++)
                if (VarName == Properties[i].Name)
                    return Properties[i].GetValue(obj, null);
            return null;
        }


    }

    /// <summary>
    /// Definição de tabela para o template
    /// </summary>
    public class dsTabela
    {
        /// <summary>
        /// Cria uma nova instância
        /// </summary>
        public dsTabela()
        {
            // Defaults keep Nome and Campos non-null, so getTabela and AddRow can read them
            // without checks.
            Nome = "";
            Campos = new List<dsCampo>();
        }
        public List<dsCampo> Campos { get; set; }
        public String Nome { get; set; }

        /// <summary>
        /// Builds one dsCampo per column, in column order. CampoObj and Validacao are left empty
        /// here.
        /// </summary>
        public void LoadDataTable(DataTable tbl)
        {
            if (tbl == null)
                return;
            Nome = tbl.TableName;
            // Clearing first makes a reload replace the columns rather than add to them.
            Campos.Clear();
            for (int i = 0; i < tbl.Columns.Count; i++)
            {
                dsCampo cmp = new dsCampo();
                cmp.CampoDst = tbl.Columns[i].ColumnName;
                cmp.TipoCampo = getTipoCampo(tbl.Columns[i].DataType);

                Campos.Add(cmp);

            }
        }

        /// <summary>
        /// Only an exact type match counts. Any other column type, such as long or double, falls
        /// back to String.
        /// </summary>
        private enmTipoCampo getTipoCampo(Type tp)
        {
            if (tp == typeof(string)) return enmTipoCampo.String;
            else if (tp == typeof(int)) return enmTipoCampo.Int;
            else if (tp == typeof(decimal)) return enmTipoCampo.Decimal;
            else if (tp == typeof(bool)) return enmTipoCampo.Bool;
            else if (tp == typeof(DateTime)) return enmTipoCampo.DateTime;
            else return enmTipoCampo.String;

        }
    }

    /// <summary>
    /// Responsável por conter os dados referente a um campo de um dataset
    /// </summary>
    public class dsCampo
    {
        /// <summary>
        /// An empty Validacao means AddRow skips the pattern check for this column.
        /// </summary>
        public dsCampo()
        {
            CampoDst = "";
            CampoObj = "";
            TipoCampo = enmTipoCampo.String;
            Validacao = "";
        }
        public String CampoDst { get; set; }
        public String CampoObj { get; set; }
        public enmTipoCampo TipoCampo { get; set; }
        public String Validacao { get; set; }


    }




}
