/*
 * Declares RC111DAO as an IRegistroDAO inside BLOCO_C, with a Retrieve that uses the same
 * log-and-rethrow error handling as the C110 loader.
 */
using System;
using Draberix.Solus.Entity.Entities.DBSOLUS;

namespace Draberix.Solus.EFD.PisCofins
{
    partial class BLOCO_C
    {
        public class RC111DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                }
                catch (System.Exception ex)
                {
                    Globals.gravaLog(ex);
                    throw ex;
                }
            }
        }
    }
}
