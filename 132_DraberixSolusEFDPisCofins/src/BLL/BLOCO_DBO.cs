/*
 * Builds block D of the digital file. Gerar asks each register DAO to Retrieve its data. ListBloco
 * then reads the static register lists on BLOCO_D and puts their LINHA text into parent-child
 * order, and ArquivoDigitalBloco joins that list into one newline-terminated string. The DAOs
 * belong to each instance, but the register lists, the line count and the EMPRESA and NFENTRADA
 * values are static members, so every instance shares them. The text properties use only what the
 * static lists hold at the moment they are read.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Draberix.Solus.EFD.PisCofins.BLL
{
    ///<summary>
    ///Classe responsável pelo Objeto de Negocio do sped 
    ///</summary>
    internal class BLOCO_DBO
        : IBlocoBO, System.IDisposable
    {
        /// <summary>
        /// Line count from the most recent read of ListBloco. It is static, so all instances share
        /// it, and each read overwrites it, including the read inside ArquivoDigitalBloco.
        /// </summary>
        public static int contador = 0;

        #region Classes

        /// <summary>
        /// One DAO per register type. Gerar calls Retrieve on each of them, and Dispose replaces
        /// each one with a new instance.
        /// </summary>
        private BLOCO_D.RD001DAO _RD001DAO = new BLOCO_D.RD001DAO();
        private BLOCO_D.RD010DAO _RD010DAO = new BLOCO_D.RD010DAO();
        private BLOCO_D.RD100DAO _RD100DAO = new BLOCO_D.RD100DAO();
        private BLOCO_D.RD101DAO _RD101DAO = new BLOCO_D.RD101DAO();
        private BLOCO_D.RD105DAO _RD105DAO = new BLOCO_D.RD105DAO();
        private BLOCO_D.RD111DAO _RD111DAO = new BLOCO_D.RD111DAO();
        private BLOCO_D.RD200DAO _RD200DAO = new BLOCO_D.RD200DAO();
        private BLOCO_D.RD201DAO _RD201DAO = new BLOCO_D.RD201DAO();
        private BLOCO_D.RD205DAO _RD205DAO = new BLOCO_D.RD205DAO();
        private BLOCO_D.RD209DAO _RD209DAO = new BLOCO_D.RD209DAO();
        private BLOCO_D.RD300DAO _RD300DAO = new BLOCO_D.RD300DAO();
        private BLOCO_D.RD309DAO _RD309DAO = new BLOCO_D.RD309DAO();
        private BLOCO_D.RD350DAO _RD350DAO = new BLOCO_D.RD350DAO();
        private BLOCO_D.RD359DAO _RD359DAO = new BLOCO_D.RD359DAO();
        private BLOCO_D.RD500DAO _RD500DAO = new BLOCO_D.RD500DAO();
        private BLOCO_D.RD501DAO _RD501DAO = new BLOCO_D.RD501DAO();
        private BLOCO_D.RD505DAO _RD505DAO = new BLOCO_D.RD505DAO();
        private BLOCO_D.RD509DAO _RD509DAO = new BLOCO_D.RD509DAO();
        private BLOCO_D.RD600DAO _RD600DAO = new BLOCO_D.RD600DAO();
        private BLOCO_D.RD601DAO _RD601DAO = new BLOCO_D.RD601DAO();
        private BLOCO_D.RD605DAO _RD605DAO = new BLOCO_D.RD605DAO();
        private BLOCO_D.RD609DAO _RD609DAO = new BLOCO_D.RD609DAO();
        private BLOCO_D.RD990DAO _RD990DAO = new BLOCO_D.RD990DAO();

        #endregion

        /// <summary>
        /// Calls Dispose immediately, so the DAOs built by the field initializers are replaced at
        /// once and the shared BLOCO_D.EMPRESA and BLOCO_D.NFENTRADA are cleared on every
        /// construction.
        /// </summary>
        public BLOCO_DBO()
        {
            Dispose();
        }

        /// <summary>
        /// Rebuilds the list on every read. D001 lines come first and D990 lines last. In between,
        /// each D010 is followed by its groups in the fixed order D100, D200, D300, D350, D500,
        /// D600, and each of those records is followed at once by its own children. A child is
        /// matched when its FK equals the parent's PK, so it is written once per matching parent
        /// and never when no parent matches. Example: D001, one D010 with two D100, each D100 with
        /// one D101, and D990 give D001, D010, D100, D101, D100, D101, D990, which is 7 lines.
        /// </summary>
        public static List<string> ListBloco
        {
            get
            {
                List<string> _ListRegistro = new List<string>();
                BLOCO_D._RD001.ForEach((rd001) => _ListRegistro.Add(rd001.LINHA));

                BLOCO_D._RD010.ForEach((rd010) =>
                {
                    _ListRegistro.Add(rd010.LINHA);

                    // Each parent scans the whole child list. Records therefore keep the order
                    // they have in the source lists, and the work grows with parents times
                    // children.
                    BLOCO_D._RD100.ForEach((rd100) => { if (rd100.FK == rd010.PK) { _ListRegistro.Add(rd100.LINHA); 
                         
                            BLOCO_D._RD101.ForEach((rd101) => { if (rd101.FK == rd100.PK) { _ListRegistro.Add(rd101.LINHA); } });
                            BLOCO_D._RD105.ForEach((rd105) => { if (rd105.FK == rd100.PK) { _ListRegistro.Add(rd105.LINHA); } });
                            BLOCO_D._RD111.ForEach((rd111) => { if (rd111.FK == rd100.PK) { _ListRegistro.Add(rd111.LINHA); } });

                        } });
                    BLOCO_D._RD200.ForEach((rd200) => { if (rd200.FK == rd010.PK) { _ListRegistro.Add(rd200.LINHA);

                            BLOCO_D._RD201.ForEach((rd201) => { if (rd201.FK == rd200.PK) { _ListRegistro.Add(rd201.LINHA); } });
                            BLOCO_D._RD205.ForEach((rd205) => { if (rd205.FK == rd200.PK) { _ListRegistro.Add(rd205.LINHA); } });
                            BLOCO_D._RD209.ForEach((rd209) => { if (rd209.FK == rd200.PK) { _ListRegistro.Add(rd209.LINHA); } });

                        } });
                    BLOCO_D._RD300.ForEach((rd300) => { if (rd300.FK == rd010.PK) { _ListRegistro.Add(rd300.LINHA);

                            BLOCO_D._RD309.ForEach((rd309) => { if (rd309.FK == rd300.PK) { _ListRegistro.Add(rd309.LINHA); } });

                        } });
                    BLOCO_D._RD350.ForEach((rd350) => { if (rd350.FK == rd010.PK) { _ListRegistro.Add(rd350.LINHA);

                            BLOCO_D._RD359.ForEach((rd359) => { if (rd359.FK == rd350.PK) { _ListRegistro.Add(rd359.LINHA); } });

                        } });
                    BLOCO_D._RD500.ForEach((rd500) => { if (rd500.FK == rd010.PK) { _ListRegistro.Add(rd500.LINHA);

                            BLOCO_D._RD501.ForEach((rd501) => { if (rd501.FK == rd500.PK) { _ListRegistro.Add(rd501.LINHA); } });
                            BLOCO_D._RD505.ForEach((rd505) => { if (rd505.FK == rd500.PK) { _ListRegistro.Add(rd505.LINHA); } });
                            BLOCO_D._RD509.ForEach((rd509) => { if (rd509.FK == rd500.PK) { _ListRegistro.Add(rd509.LINHA); } });

                        } });
                    BLOCO_D._RD600.ForEach((rd600) => { if (rd600.FK == rd010.PK) { _ListRegistro.Add(rd600.LINHA);

                            BLOCO_D._RD601.ForEach((rd601) => { if (rd601.FK == rd600.PK) { _ListRegistro.Add(rd601.LINHA); } });
                            BLOCO_D._RD605.ForEach((rd605) => { if (rd605.FK == rd600.PK) { _ListRegistro.Add(rd605.LINHA); } });
                            BLOCO_D._RD609.ForEach((rd609) => { if (rd609.FK == rd600.PK) { _ListRegistro.Add(rd609.LINHA); } });

                        } });

                });

                BLOCO_D._RD990.ForEach((item) => _ListRegistro.Add(item.LINHA));
                
                contador = _ListRegistro.Count;
                return _ListRegistro;
                }
        }

        /// <summary>
        /// Joins ListBloco with Environment.NewLine and adds one more line break only when the
        /// result is non-empty, so a block with no text gives an empty string. Reading this
        /// property also refreshes contador.
        /// </summary>
        public string ArquivoDigitalBloco
        {
            get
            {
                string doc = string.Empty;
                try
                {
                    // Forces a full garbage collection before and after the join, which costs time
                    // on every read.
                    System.GC.Collect();
                    doc = ListBloco.Join(System.Environment.NewLine);
                    if (doc.Length > 0)
                    {
                        doc += System.Environment.NewLine;
                    }
                    System.GC.Collect();
                }
                catch (System.Exception ex)
                {
                    throw ex;
                }
                return doc;
            }
        }

        /// <summary>
        /// Calls Retrieve in register order, with D990 last after all the others. An exception is
        /// logged through Globals.gravaLog and then rethrown, so no retrieve after the failing one
        /// runs.
        /// </summary>
        public void Gerar()
        {
            try
            {

                _RD001DAO.Retrieve();
                _RD010DAO.Retrieve();
                _RD100DAO.Retrieve();
                _RD101DAO.Retrieve();
                _RD105DAO.Retrieve();
                _RD111DAO.Retrieve();
                _RD200DAO.Retrieve();
                _RD201DAO.Retrieve();
                _RD205DAO.Retrieve();
                _RD209DAO.Retrieve();
                _RD300DAO.Retrieve();
                _RD309DAO.Retrieve();
                _RD350DAO.Retrieve();
                _RD359DAO.Retrieve();
                _RD500DAO.Retrieve();
                _RD501DAO.Retrieve();
                _RD505DAO.Retrieve();

                // Between D505 and D509, clears the shared NFENTRADA value and both queries cached
                // on Globals.DBSOLUSQueries. D509 and every later retrieve start without the
                // values the earlier ones left, and moving these lines changes which retrieves see
                // those values.
                BLOCO_D.NFENTRADA = null;
                Globals.DBSOLUSQueries.NFENTRADAQuery = null;
                Globals.DBSOLUSQueries.NFENTRADAITEMQuery = null;

                _RD509DAO.Retrieve();
                _RD600DAO.Retrieve();
                _RD601DAO.Retrieve();
                _RD605DAO.Retrieve();
                _RD609DAO.Retrieve();
                _RD990DAO.Retrieve();
            }
            catch (System.Exception ex)
            {
                Globals.gravaLog(ex);
                throw ex;
            }
        }

        ///<summary>
        ///Método responsável por realizar o DISPOSE do sped e finalizar as classes utilizadas.
        ///</summary>
        public void Dispose()
        {
            # region Classes
            _RD001DAO = new BLOCO_D.RD001DAO();
            _RD010DAO = new BLOCO_D.RD010DAO();
            _RD100DAO = new BLOCO_D.RD100DAO();
            _RD101DAO = new BLOCO_D.RD101DAO();
            _RD105DAO = new BLOCO_D.RD105DAO();
            _RD111DAO = new BLOCO_D.RD111DAO();
            _RD200DAO = new BLOCO_D.RD200DAO();
            _RD201DAO = new BLOCO_D.RD201DAO();
            _RD205DAO = new BLOCO_D.RD205DAO();
            _RD209DAO = new BLOCO_D.RD209DAO();
            _RD300DAO = new BLOCO_D.RD300DAO();
            _RD309DAO = new BLOCO_D.RD309DAO();
            _RD350DAO = new BLOCO_D.RD350DAO();
            _RD359DAO = new BLOCO_D.RD359DAO();
            _RD500DAO = new BLOCO_D.RD500DAO();
            _RD501DAO = new BLOCO_D.RD501DAO();
            _RD505DAO = new BLOCO_D.RD505DAO();
            _RD509DAO = new BLOCO_D.RD509DAO();
            _RD600DAO = new BLOCO_D.RD600DAO();
            _RD601DAO = new BLOCO_D.RD601DAO();
            _RD605DAO = new BLOCO_D.RD605DAO();
            _RD609DAO = new BLOCO_D.RD609DAO();
            _RD990DAO = new BLOCO_D.RD990DAO();
            # endregion
            // After the DAOs, clears the two static BLOCO_D values. The object stays usable after
            // Dispose because every field is reassigned, not released.
            BLOCO_D.EMPRESA = null;
            BLOCO_D.NFENTRADA = null;
        }
    }
}
