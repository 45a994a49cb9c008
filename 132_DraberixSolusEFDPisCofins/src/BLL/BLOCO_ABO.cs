/*
 * Assembles the text of register block A, whose records form a tree linked by FK and PK values.
 * Gerar always retrieves RA001 and RA990, and retrieves the records between them only when some
 * RA001 record has IND_MOV equal to 0. ListBloco writes RA001, then each RA010 followed by its own
 * RA100 records and their children, and RA990 last, setting contador. ArquivoDigitalBloco joins
 * the lines into one newline-terminated string.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Draberix.Solus.EFD.PisCofins.BLL
{
    internal class BLOCO_ABO : IBlocoBO, IDisposable
    {
        public static int contador = 0;

        private BLOCO_A.RA001DAO _RA001DAO = new BLOCO_A.RA001DAO();
        private BLOCO_A.RA010DAO _RA010DAO = new BLOCO_A.RA010DAO();
        private BLOCO_A.RA100DAO _RA100DAO = new BLOCO_A.RA100DAO();
        private BLOCO_A.RA110DAO _RA110DAO = new BLOCO_A.RA110DAO();
        private BLOCO_A.RA111DAO _RA111DAO = new BLOCO_A.RA111DAO();
        private BLOCO_A.RA120DAO _RA120DAO = new BLOCO_A.RA120DAO();
        private BLOCO_A.RA170DAO _RA170DAO = new BLOCO_A.RA170DAO();
        private BLOCO_A.RA990DAO _RA990DAO = new BLOCO_A.RA990DAO();
                
        public BLOCO_ABO()
        {
            Dispose();
        }

        public static List<String> ListBloco
        {
            get
            {
                List<string> _ListRegistro = new List<string>();

                BLOCO_A._RA001.ForEach(ra001 => { 
                   _ListRegistro.Add(ra001.LINHA);
                   });

                BLOCO_A._RA010.ForEach(ra010 => { 
                   _ListRegistro.Add(ra010.LINHA);
                   BLOCO_A._RA100.ForEach(ra100 => { 
                        if (ra100.FK == ra010.PK) 
                        { 
                           _ListRegistro.Add(ra100.LINHA);
                           BLOCO_A._RA110.ForEach(ra110 => { 
                                if (ra110.FK == ra100.PK) 
                                {  
                                    _ListRegistro.Add(ra110.LINHA);
                                    }
                               });
                           BLOCO_A._RA111.ForEach(ra111 => { 
                                if (ra111.FK == ra100.PK) 
                                {  
                                    _ListRegistro.Add(ra111.LINHA);
                                    }
                               });
                           BLOCO_A._RA120.ForEach(ra120 => { 
                                if (ra120.FK == ra100.PK) 
                                {  
                                    _ListRegistro.Add(ra120.LINHA);
                                    }
                               });
                           BLOCO_A._RA170.ForEach(ra170 => { 
                                if (ra170.FK == ra100.PK) 
                                {  
                                    _ListRegistro.Add(ra170.LINHA);
                                    }
                               });
                            }
                       });
                   });

                BLOCO_A._RA990.ForEach(ra990 => { _ListRegistro.Add(ra990.LINHA); });

                contador = _ListRegistro.Count;

                return _ListRegistro;
            }
        }

        public string ArquivoDigitalBloco
        {
            get
            {
                string _ArquivoDigitalBloco = string.Empty;

                try {
                    GC.Collect();
                    _ArquivoDigitalBloco = ListBloco.Join(Environment.NewLine);
                    
                    if (_ArquivoDigitalBloco.Length > 0) _ArquivoDigitalBloco += Environment.NewLine;
                    
                    GC.Collect();
                }
                catch (Exception e)
                {
                    throw e;
                }

                return _ArquivoDigitalBloco;
            }
        }

        public void Gerar()
        {
            try
            {
                _RA001DAO.Retrieve();
                // RA001 must be retrieved first because this test reads its list; Exists is false
                // on an empty list. With no record at IND_MOV 0, none of the six detail DAOs are
                // called.
                if (BLOCO_A._RA001.Count > 0 && BLOCO_A._RA001.Exists(a => a.IND_MOV == 0))
                {
                     _RA010DAO.Retrieve();
                     _RA100DAO.Retrieve();
                     _RA110DAO.Retrieve();
                     _RA111DAO.Retrieve();
                     _RA120DAO.Retrieve();
                     _RA170DAO.Retrieve();

                    //Esvaziando Listas para resolver problema de Uso Exiscente de Memória
                    BLOCO_A.NFENTRADA = null; 
                    // These references are set to null only after all six detail DAOs have run,
                    // and Dispose clears them again.
                    BLOCO_A.NFENTRADAITEM = null;
                }
                // Runs whether or not detail records were retrieved, so RA990 is retrieved in
                // every run that reaches this point.
                _RA990DAO.Retrieve();
            }
            catch (Exception e)
            {
                Globals.gravaLog(e);
                throw e;
            }
        }

        /// <summary>
        /// Recreates the DAOs and nulls EMPRESA, NFENTRADA and NFENTRADAITEM; the constructor runs
        /// this too, so each new instance starts without those shared references.
        /// </summary>
        public void Dispose()
        {
            _RA001DAO = new BLOCO_A.RA001DAO();
            _RA010DAO = new BLOCO_A.RA010DAO();
            _RA100DAO = new BLOCO_A.RA100DAO();
            _RA110DAO = new BLOCO_A.RA110DAO();
            _RA111DAO = new BLOCO_A.RA111DAO();
            _RA120DAO = new BLOCO_A.RA120DAO();
            _RA170DAO = new BLOCO_A.RA170DAO();
            _RA990DAO = new BLOCO_A.RA990DAO();
            BLOCO_A.EMPRESA = null;
            BLOCO_A.NFENTRADA = null;
            BLOCO_A.NFENTRADAITEM = null;
        }
    }
}
