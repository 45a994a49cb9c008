/*
 * Moves an invoice (clsNFFAT) and its financial entries (clsLANC_FIN) between stores by
 * serializing this whole object to an XML file. Export opens both records by invoice id, stamps
 * the local CNPJ and writes the file. Import and preview read a file back into a new instance,
 * copy its data into this one, merge apportionments in montaRateios and rewrite title numbers in
 * mudaNrTitulo. Import rejects files carrying the local CNPJ. GravaNota then saves the loaded
 * records through the static connection.
 */
using Draberix.Database;
using Draberix.Dialog;
using Draberix.Solus;
using System;


using Draberix.Serialization;
using System.Data.SqlClient;

namespace Draberix.Solus.Data
{
    [Serializable]
    public class clsImpExpNf
    {
        private clsNFFAT _Nf;
        private clsLANC_FIN _Lanc;
        /// <summary>
        /// Static, so it is shared by every instance: each call to the connection constructor
        /// replaces it for all of them, and export, save and encontraCnpj use whichever was set
        /// last.
        /// </summary>
        public static DatabaseConnection db;

        public clsNFFAT Nf
        {
            get { return _Nf; }
            set { _Nf = value; }
        }

        public clsLANC_FIN Lanc
        {
            get { return _Lanc; }
            set { _Lanc = value; }
        }

        /// <summary>
        /// Filled on export from the EMPRESA query and compared on import against the local value.
        /// </summary>
        private string cnpj = "";
        public string Cnpj
        {
            get { return cnpj; }
            set { cnpj = value; }
        }

        public clsImpExpNf() { }

        public clsImpExpNf(DatabaseConnection _db)
        {
            db = _db;
            inicializaClasses();
        }

        public void ImportarNota(string pathFile)
        {
            try
            {
                if (pathFile != "")
                {
                    inicializaClasses();
                    // The file becomes a separate instance; only its data is copied into this one
                    // below.
                    clsImpExpNf arq = (clsImpExpNf)Srl.Deserialize(pathFile, typeof(clsImpExpNf));

                    // Equal CNPJs mean the file came from this same store, so nothing is loaded
                    // and only a message is shown; this instance keeps the empty objects from
                    // inicializaClasses.
                    if (arq.cnpj != encontraCnpj())
                    {
                        _Lanc = new clsLANC_FIN();
                        _Nf = new clsNFFAT();

                        // Entries and apportionments must be in _Lanc before montaRateios, which
                        // reads them from there.
                        _Lanc.Lanc = arq.Lanc.Lanc;
                        _Lanc.Rateios = arq.Lanc.Rateios;

                        montaRateios();

                        _Lanc.Cheques = arq.Lanc.Cheques;
                        _Nf = arq.Nf;

                        mudaNrTitulo();
                    }
                    else
                    {
                        arq = null;
                        Msg.Information("Só é permitido importar notas entre lojas diferentes!");
                    }
                }
            }
            catch { throw; }
        }

        public bool ExportarNota(int idNota, string pathFile)
        {
            bool returno = false;
            try
            {
                inicializaClasses();
                _Nf.Open(idNota, db);
                _Lanc.Open(_Nf.IDNFFAT, db);
                cnpj = encontraCnpj();
                
                Srl.Serialize(pathFile, typeof(clsImpExpNf), this, SerializeFormats.Xml);

                // Success is judged by the file existing afterwards; any exception is swallowed
                // and gives false.
                returno = System.IO.File.Exists(pathFile);
            }
            catch { }
            return returno;
        }

        /// <summary>
        /// Same loading steps as ImportarNota but without the CNPJ check.
        /// </summary>
        public void VisualizarNota(string pathFile)
        {
            try
            {
                if (pathFile != "")
                {
                    inicializaClasses();
                    clsImpExpNf arq = (clsImpExpNf)Srl.Deserialize(pathFile, typeof(clsImpExpNf));

                    _Lanc = new clsLANC_FIN();
                    _Nf = new clsNFFAT();

                    _Lanc.Lanc = arq.Lanc.Lanc;
                    _Lanc.Rateios = arq.Lanc.Rateios;

                    montaRateios();

                    _Lanc.Cheques = arq.Lanc.Cheques;
                    _Nf = arq.Nf;

                    mudaNrTitulo();
                }
            }
            catch { throw; }
        }

        public bool GravaNota()
        {
            // The && means entries are saved only if the invoice save succeeds, and they are
            // linked by the invoice's IDNFFAT.
            return _Nf.Save(db) && _Lanc.Save(_Nf.IDNFFAT, db);
        }

        /// <summary>
        /// For entry i, the j-th apportionment takes the entry's title value and every other
        /// apportionment with its IDLANCFIN is dropped. Example: IDs [5,5,7], entry values 100 and
        /// 40: i=0 sets the first 5 to 100 and removes the second; i=1 sets 7 to 40, leaving
        /// [5:100, 7:40].
        /// </summary>
        public void montaRateios()
        {
            try
            {
                int j = 0;

                if (_Lanc != null && _Lanc.Lanc != null && _Lanc.Lanc.Count > 0)
                {
                    for (int i = 0; i < _Lanc.Lanc.Count; i++)
                    {
                        if (_Lanc.Rateios != null && _Lanc.Rateios.Count > 0)
                        {
                            int idvincula = _Lanc.Rateios[j].IDLANCFIN;

                            for (int k = 0; k < _Lanc.Rateios.Count; k++)
                            {
                                if (k == j)
                                {
                                    _Lanc.Rateios[j].VLRRATEIO = _Lanc.Lanc[i]._VLRTITULO;
                                }
                                else
                                {
                                    if (_Lanc.Rateios[k].IDLANCFIN == idvincula)
                                    {
                                        _Lanc.Rateios.RemoveAt(k);
                                        // RemoveAt shifts later items down, so k is stepped back
                                        // to check the item now at k.
                                        k--;
                                    }
                                }
                            }
                            j++;
                        }
                    }
                }
            }
            catch { }
        }

        void mudaNrTitulo()
        {
            try
            {
                if (_Lanc.Lanc.Count > 0)
                {
                    for (int i = 0; i < _Lanc.Lanc.Count; i++)
                    {
                        // Every "F" in the title number becomes "E".
                        _Lanc.Lanc[i]._NRTITULO = _Lanc.Lanc[i]._NRTITULO.Replace("F", "E");
                    }
                }
            }
            catch { }
        }

        void inicializaClasses()
        {
            try
            {
                // Fresh objects discard anything loaded before.
                _Nf = new clsNFFAT();
                _Lanc = new clsLANC_FIN();
            }
            catch { }
        }

        string encontraCnpj()
        {
            return db.SQL("SELECT CNPJ FROM EMPRESA").ToString();
        }
    }
}
