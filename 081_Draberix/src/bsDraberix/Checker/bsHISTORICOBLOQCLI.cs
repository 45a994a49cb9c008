/*
 * Keeps a client's block and unblock history in memory. Open appends the stored rows to
 * ListaHistorico. bloquearDesbloquear either closes the last entry with an unblock time or appends
 * a new block entry. Save does not write the list. It passes only Tab and CodCli to
 * dtHISTORICOBLOQCLI, so both must be set before saving.
 */
using System;
using System.Data;

using Draberix.Sql_Assistant;
using Draberix.Class;

using mdDraberix.Checker.Portaria;
using dtDraberix.Checker;
using System.Collections.Generic;

namespace bsDraberix.Checker
{
    public class bsHISTORICOBLOQCLI : mdlCrud
    {
        //****Variáveis***********************************************
        private mdHISTORICOBLOQCLI _Tab;
        private dtHISTORICOBLOQCLI _objDtHistorico;
        private enmCrud _tipoCrud;
        private List<mdHISTORICOBLOQCLI> listaHistorico = new List<mdHISTORICOBLOQCLI>();
        private bool movimentacaoBloqueio = false;
        /// <summary>
        /// Index of the last row read by Open whose unblock date is empty; it stays -1 when every
        /// row is closed or nothing was read.
        /// </summary>
        private int idxParaBloquear = -1;
        private int codCli = 0;
        //*****Propriedades**********************************************
        public int CodCli
        {
            get { return codCli; }
            set { codCli = value; }
        }
        public bool MovimentacaoBloqueio
        {
            get { return movimentacaoBloqueio; }
            set { movimentacaoBloqueio = value; }
        }
        public mdHISTORICOBLOQCLI Tab
        {
            get { return _Tab; }
            set { _Tab = value; }
        }
        public enmCrud TipoCrud
        {
            get { return _tipoCrud; }
            set { _tipoCrud = value; }
        }

        public List<mdHISTORICOBLOQCLI> ListaHistorico
        {
            get { return listaHistorico; }
            set { listaHistorico = value; }
        }
        //**********************************************************
        public bsHISTORICOBLOQCLI()
        {
            _objDtHistorico = new dtHISTORICOBLOQCLI();
        }

        /// <summary>
        /// Rows are appended without clearing listaHistorico first, so a second Open adds its rows
        /// after the existing entries. Errors are swallowed, leaving any rows already appended in
        /// place.
        /// </summary>
        public override void Open(int id)
        {
            try
            {
                DataSet dset = new dtHISTORICOBLOQCLI().openHistorico(id);
                if (dset.Tables.Count > 0 && dset.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < dset.Tables[0].Rows.Count; i++)
                    {
                        //verificação de tabela por datetime vazio
                        string strDTB = ConvertValue.ToString("DTBLOQUEIO", i, dset);
                        string strDTD = ConvertValue.ToString("DTDESBLOQUEIO", i, dset);

                        mdHISTORICOBLOQCLI hist = new mdHISTORICOBLOQCLI();

                        hist.IDHISTORICOBLOQCLI = ConvertValue.ToInt("IDHISTORICOBLOQCLI", i, dset);
                        hist.CODCLI = ConvertValue.ToInt("CODCLI", i, dset);
                        // An empty text value leaves the date field at its default instead of
                        // converting it.
                        if (strDTB != "")
                        {
                            hist.DTBLOQUEIO = ConvertValue.ToDateTime("DTBLOQUEIO", i, dset);
                        }
                        if (strDTD != "")
                        {
                            hist.DTDESBLOQUEIO = ConvertValue.ToDateTime("DTDESBLOQUEIO", i, dset);
                        }
                        else
                        {
                            // Each open row overwrites the index, so after the loop it points at
                            // the last open row.
                            idxParaBloquear = i;
                        }
                        hist.MOTIVOBLOQUEIO = ConvertValue.ToString("MOTIVOBLOQUEIO", i, dset);
                        hist.TIPOBLOQUEIO = ConvertValue.ToInt("TIPOBLOQUEIO", i, dset);

                        listaHistorico.Add(hist);
                    }
                }
            }
            catch
            {
            }
        }
        //--------------------------------

        public bool bloquearDesbloquear(bool clienteBloqueado, string motivo)
        {
            try
            {
                bool ret = false;

                // Unblocking stamps DTDESBLOQUEIO on the last list entry, on the assumption that
                // it is the open block. On an empty list the index -1 throws, and the catch
                // returns false.
                if (clienteBloqueado)
                {
                    listaHistorico[listaHistorico.Count - 1].DTDESBLOQUEIO = DateTime.Now;
                    ret = true;
                }
                else
                {
                    mdHISTORICOBLOQCLI mdhist = new mdHISTORICOBLOQCLI();
                    // The new entry's block date is today's date as day/month/four-digit-year
                    // text, with no time part. No CODCLI is set on the entry here.
                    mdhist.DTBLOQUEIO = DateTime.Now.ToString("dd/MM/yyyy");
                    mdhist.MOTIVOBLOQUEIO = motivo;
                    listaHistorico.Add(mdhist);
                    ret = true;
                }
                return ret;
            }
            catch
            {
                return false;
            }
        }

        public override bool Save(enmCrud tp)
        {
            _objDtHistorico.ObjmdHistoricoBLoqCli = Tab;
            return _objDtHistorico.saveHistorico(tp, codCli);
        }
    }
}
