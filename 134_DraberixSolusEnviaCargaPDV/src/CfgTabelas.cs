/*
 * Keeps a list of table configuration items, each with a title, table, alias, SQL text, key
 * columns and three flags, and stores the whole list as one binary-serialized object at a file
 * path. The constructors set the path and show an error dialog if the file is absent. Open then
 * replaces Tabelas with the list read from that file, and Save writes the current object back.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Draberix.Serialization;
using System.IO;
using Draberix.Dialog;

namespace Draberix.Solus.EnviaCargaPDV
{
    [Serializable()]
    public class CfgTabelas
    {
        public CfgTabelas()
        {
            // The default path is the application's startup folder joined with a fixed file name.
            Initialize(Application.StartupPath + @"\CfgSql_1.27.bin");
        }
        public CfgTabelas(string aFileName)
        {
            Initialize(aFileName);
        }
        private void Initialize(string aFileName)
        {
            Tabelas = new List<ItemCfgTabela>();
            FileName = aFileName;
            // A missing file only raises a message; the object is still built with an empty list.
            if (!File.Exists(FileName))
            {
                Msg.Error("Arquivo de configuração não encontrado:\n" + FileName);
            }
        }
        public List<ItemCfgTabela> Tabelas
        {
            get;
            set;
        }

        public string FileName
        {
            get;
            set;
        }

        public void Open()
        {
            // Any failure while reading is swallowed, so Tabelas keeps whatever it held before.
            try
            {
                // A whole CfgTabelas is read, but only its list is kept; this instance's FileName
                // stays as it was.
                CfgTabelas c = (CfgTabelas)Srl.Deserialize(FileName,
                   typeof(CfgTabelas), SerializeFormats.Binary);
                Tabelas = c.Tabelas;
            }
            catch
            {
            }
        }
        public void Save()
        {
            Srl.Serialize(FileName, this, SerializeFormats.Binary);
        }

    }
    [Serializable()]
    public class ItemCfgTabela
    {
        public ItemCfgTabela()
        {
            Titulo = "";
            Tabela = "";
            Alias = "";
            SQL = "";
            // Starts as an empty array, so callers can enumerate the keys without a null check.
            Chaves = new string[0];
        }
        public string Titulo
        {
            get;
            set;
        }
        public string Tabela
        {
            get;
            set;
        }
        public string Alias
        {
            get;
            set;
        }
        public string SQL
        {
            get;
            set;            
        }

        public string[] Chaves
        {
            get;
            set;
        }

        public bool ValidaData
        {
            get;
            set;
        }

        public bool VerificaInativos
        {
            get;
            set;
        }

        public bool GeraAbertura
        {
            get;
            set;
        }

        public void Assign(ItemCfgTabela itm)
        {
            this.Titulo = itm.Titulo;
            this.Tabela = itm.Tabela;
            this.Alias = itm.Alias;
            this.SQL = itm.SQL;
            // A null Chaves in the source leaves the current keys in place. Otherwise the same
            // array reference is shared rather than copied.
            if (itm.Chaves != null)
                this.Chaves = itm.Chaves;
            this.ValidaData = itm.ValidaData;
            this.VerificaInativos = itm.VerificaInativos;
            this.GeraAbertura = itm.GeraAbertura;
        }
    }

}
