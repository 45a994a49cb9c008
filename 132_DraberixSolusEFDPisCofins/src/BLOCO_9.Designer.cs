using Draberix.Solus.EFD.PisCofins;
using Draberix.Solus.EFD.PisCofins.BLL;
using System;
using Draberix.Models;
using System.Collections.Generic;
using System.Linq;

namespace Draberix.Solus.EFD.PisCofins
{
    sealed class BLOCO_9
    {
        // Registros do Bloco 9
        public static List<R9001> _R9001 = new List<R9001>();
        public static List<R9900> _R9900 = new List<R9900>();
        public static List<R9990> _R9990 = new List<R9990>();
        public static List<R9999> _R9999 = new List<R9999>();

        public BLOCO_9()
        {

        }

        public class R9001DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                    BLOCO_9._R9001.Clear();

                    R9001 _registro;

                    _registro = new R9001();

                    _registro.IND_MOV = 0;
                    _registro.PK = 1;

                    BLOCO_9._R9001.Add(_registro);
                }
                catch (Exception ex)
                {
                    // Gravar o erro no log
                    Globals.gravaLog(ex);
                    throw ex;
                }
            }
        }

        public class R9900DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                    BLOCO_9._R9900.Clear();

                    R9900 _registro;

                    _registro = new R9900();

                    if (BLOCO_0._R0000.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_0._R0000.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_0._R0000.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_0._R0001.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_0._R0001.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_0._R0001.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_0._R0100.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_0._R0100.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_0._R0100.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_0._R0110.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_0._R0110.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_0._R0110.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_0._R0111.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_0._R0111.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_0._R0111.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_0._R0120.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_0._R0120.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_0._R0120.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_0._R0140.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_0._R0140.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_0._R0140.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_0._R0150.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_0._R0150.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_0._R0150.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_0._R0190.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_0._R0190.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_0._R0190.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_0._R0200.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_0._R0200.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_0._R0200.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_0._R0205.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_0._R0205.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_0._R0205.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_0._R0206.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_0._R0206.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_0._R0206.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_0._R0208.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_0._R0208.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_0._R0208.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_0._R0400.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_0._R0400.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_0._R0400.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_0._R0450.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_0._R0450.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_0._R0450.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_0._R0500.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_0._R0500.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_0._R0500.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_0._R0600.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_0._R0600.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_0._R0600.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_0._R0990.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_0._R0990.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_0._R0990.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_A._RA001.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_A._RA001.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_A._RA001.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_A._RA010.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_A._RA010.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_A._RA010.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_A._RA100.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_A._RA100.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_A._RA100.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_A._RA110.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_A._RA110.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_A._RA110.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_A._RA111.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_A._RA111.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_A._RA111.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_A._RA120.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_A._RA120.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_A._RA120.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_A._RA170.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_A._RA170.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_A._RA170.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_A._RA990.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_A._RA990.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_A._RA990.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_C._RC001.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_C._RC001.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_C._RC001.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_C._RC010.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_C._RC010.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_C._RC010.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_C._RC100.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_C._RC100.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_C._RC100.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_C._RC110.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_C._RC110.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_C._RC110.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_C._RC111.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_C._RC111.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_C._RC111.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_C._RC120.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_C._RC120.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_C._RC120.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_C._RC170.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_C._RC170.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_C._RC170.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_C._RC180.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_C._RC180.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_C._RC180.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_C._RC181.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_C._RC181.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_C._RC181.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_C._RC185.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_C._RC185.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_C._RC185.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_C._RC188.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_C._RC188.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_C._RC188.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_C._RC190.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_C._RC190.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_C._RC190.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_C._RC191.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_C._RC191.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_C._RC191.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_C._RC195.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_C._RC195.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_C._RC195.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_C._RC198.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_C._RC198.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_C._RC198.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_C._RC199.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_C._RC199.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_C._RC199.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_C._RC380.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_C._RC380.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_C._RC380.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_C._RC381.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_C._RC381.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_C._RC381.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_C._RC385.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_C._RC385.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_C._RC385.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_C._RC395.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_C._RC395.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_C._RC395.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_C._RC396.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_C._RC396.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_C._RC396.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_C._RC400.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_C._RC400.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_C._RC400.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_C._RC405.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_C._RC405.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_C._RC405.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_C._RC481.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_C._RC481.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_C._RC481.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_C._RC485.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_C._RC485.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_C._RC485.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_C._RC489.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_C._RC489.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_C._RC489.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_C._RC490.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_C._RC490.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_C._RC490.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_C._RC491.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_C._RC491.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_C._RC491.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_C._RC495.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_C._RC495.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_C._RC495.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_C._RC499.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_C._RC499.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_C._RC499.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_C._RC500.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_C._RC500.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_C._RC500.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_C._RC501.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_C._RC501.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_C._RC501.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_C._RC505.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_C._RC505.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_C._RC505.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_C._RC509.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_C._RC509.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_C._RC509.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_C._RC600.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_C._RC600.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_C._RC600.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_C._RC601.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_C._RC601.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_C._RC601.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_C._RC605.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_C._RC605.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_C._RC605.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_C._RC609.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_C._RC609.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_C._RC609.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_C._RC800.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_C._RC800.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_C._RC800.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_C._RC810.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_C._RC810.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_C._RC810.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_C._RC820.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_C._RC820.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_C._RC820.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_C._RC830.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_C._RC830.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_C._RC830.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_C._RC860.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_C._RC860.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_C._RC860.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_C._RC870.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_C._RC870.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_C._RC870.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_C._RC880.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_C._RC880.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_C._RC880.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_C._RC890.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_C._RC890.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_C._RC890.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_C._RC990.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_C._RC990.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_C._RC990.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_D._RD001.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_D._RD001.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_D._RD001.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_D._RD010.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_D._RD010.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_D._RD010.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_D._RD100.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_D._RD100.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_D._RD100.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_D._RD101.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_D._RD101.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_D._RD101.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_D._RD105.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_D._RD105.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_D._RD105.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_D._RD111.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_D._RD111.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_D._RD111.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_D._RD200.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_D._RD200.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_D._RD200.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_D._RD201.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_D._RD201.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_D._RD201.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_D._RD205.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_D._RD205.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_D._RD205.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_D._RD209.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_D._RD209.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_D._RD209.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_D._RD300.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_D._RD300.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_D._RD300.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_D._RD309.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_D._RD309.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_D._RD309.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_D._RD350.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_D._RD350.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_D._RD350.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_D._RD359.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_D._RD359.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_D._RD359.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_D._RD500.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_D._RD500.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_D._RD500.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_D._RD501.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_D._RD501.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_D._RD501.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_D._RD505.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_D._RD505.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_D._RD505.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_D._RD509.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_D._RD509.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_D._RD509.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_D._RD600.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_D._RD600.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_D._RD600.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_D._RD601.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_D._RD601.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_D._RD601.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_D._RD605.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_D._RD605.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_D._RD605.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_D._RD609.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_D._RD609.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_D._RD609.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_D._RD990.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_D._RD990.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_D._RD990.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_F._RF001.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_F._RF001.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_F._RF001.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_F._RF010.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_F._RF010.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_F._RF010.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_F._RF100.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_F._RF100.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_F._RF100.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_F._RF111.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_F._RF111.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_F._RF111.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_F._RF120.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_F._RF120.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_F._RF120.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_F._RF129.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_F._RF129.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_F._RF129.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_F._RF130.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_F._RF130.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_F._RF130.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_F._RF139.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_F._RF139.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_F._RF139.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_F._RF150.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_F._RF150.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_F._RF150.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_F._RF200.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_F._RF200.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_F._RF200.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_F._RF205.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_F._RF205.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_F._RF205.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_F._RF210.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_F._RF210.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_F._RF210.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_F._RF211.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_F._RF211.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_F._RF211.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_F._RF500.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_F._RF500.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_F._RF500.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_F._RF509.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_F._RF509.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_F._RF509.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_F._RF510.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_F._RF510.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_F._RF510.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_F._RF519.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_F._RF519.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_F._RF519.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_F._RF525.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_F._RF525.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_F._RF525.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_F._RF550.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_F._RF550.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_F._RF550.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_F._RF559.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_F._RF559.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_F._RF559.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_F._RF560.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_F._RF560.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_F._RF560.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_F._RF569.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_F._RF569.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_F._RF569.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_F._RF600.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_F._RF600.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_F._RF600.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_F._RF700.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_F._RF700.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_F._RF700.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_F._RF800.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_F._RF800.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_F._RF800.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_F._RF990.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_F._RF990.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_F._RF990.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_M._RM001.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_M._RM001.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_M._RM001.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_M._RM100.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_M._RM100.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_M._RM100.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_M._RM105.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_M._RM105.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_M._RM105.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_M._RM110.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_M._RM110.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_M._RM110.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_M._RM200.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_M._RM200.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_M._RM200.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_M._RM210.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_M._RM210.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_M._RM210.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_M._RM211.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_M._RM211.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_M._RM211.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_M._RM220.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_M._RM220.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_M._RM220.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_M._RM230.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_M._RM230.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_M._RM230.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_M._RM300.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_M._RM300.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_M._RM300.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_M._RM350.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_M._RM350.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_M._RM350.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_M._RM400.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_M._RM400.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_M._RM400.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_M._RM410.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_M._RM410.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_M._RM410.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_M._RM500.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_M._RM500.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_M._RM500.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_M._RM505.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_M._RM505.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_M._RM505.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_M._RM510.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_M._RM510.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_M._RM510.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_M._RM600.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_M._RM600.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_M._RM600.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_M._RM610.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_M._RM610.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_M._RM610.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_M._RM611.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_M._RM611.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_M._RM611.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_M._RM620.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_M._RM620.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_M._RM620.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_M._RM630.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_M._RM630.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_M._RM630.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_M._RM700.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_M._RM700.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_M._RM700.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_M._RM800.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_M._RM800.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_M._RM800.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_M._RM810.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_M._RM810.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_M._RM810.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_M._RM990.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_M._RM990.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_M._RM990.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_1._R1001.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_1._R1001.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_1._R1001.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_1._R1010.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_1._R1010.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_1._R1010.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_1._R1020.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_1._R1020.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_1._R1020.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_1._R1100.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_1._R1100.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_1._R1100.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_1._R1101.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_1._R1101.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_1._R1101.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_1._R1102.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_1._R1102.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_1._R1102.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_1._R1200.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_1._R1200.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_1._R1200.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_1._R1210.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_1._R1210.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_1._R1210.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_1._R1220.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_1._R1220.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_1._R1220.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_1._R1300.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_1._R1300.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_1._R1300.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_1._R1500.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_1._R1500.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_1._R1500.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_1._R1501.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_1._R1501.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_1._R1501.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_1._R1502.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_1._R1502.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_1._R1502.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_1._R1600.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_1._R1600.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_1._R1600.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_1._R1610.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_1._R1610.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_1._R1610.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_1._R1620.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_1._R1620.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_1._R1620.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_1._R1700.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_1._R1700.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_1._R1700.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_1._R1800.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_1._R1800.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_1._R1800.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_1._R1809.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_1._R1809.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_1._R1809.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_1._R1900.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_1._R1900.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_1._R1900.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_1._R1990.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_1._R1990.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_1._R1990.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_9._R9001.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_9._R9001.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_9._R9001.Count;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    if (BLOCO_9._R9900.Count > 0)
                    {
                        _registro = new R9900();

                        _registro.REG_BLC = BLOCO_9._R9900.FirstOrDefault().REG;
                        _registro.QTD_REG_BLC = BLOCO_9._R9900.Count + 3;

                        BLOCO_9._R9900.Add(_registro);
                    }

                    _registro = new R9900();

                    _registro.REG_BLC = "9990";
                    _registro.QTD_REG_BLC = 1;

                    BLOCO_9._R9900.Add(_registro);

                    _registro = new R9900();

                    _registro.REG_BLC = "9999";
                    _registro.QTD_REG_BLC = 1;

                    BLOCO_9._R9900.Add( _registro);
                }
                catch (Exception ex)
                {
                    // Gravar o erro no log
                    Globals.gravaLog(ex);
                    throw ex;
                }
            }
        }

        public class R9990DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                    BLOCO_9._R9990.Clear();

                    R9990 _registro;

                    _registro = new R9990();

                    _registro.QTD_LIN_9 = BLOCO_9._R9001.Count + BLOCO_9._R9900.Count + 2; // 2 linhas 9990 e 9999

                    BLOCO_9._R9990.Add(_registro);
                }
                catch (Exception ex)
                {
                    // Gravar o erro no log
                    Globals.gravaLog(ex);
                    throw ex;
                }
            }
        }

        public class R9999DAO : IRegistroDAO
        {
            public void Retrieve()
            {
                try
                {
                    BLOCO_9._R9999.Clear();

                    R9999 _registro;

                    _registro = new R9999();

                    _registro.QTD_LIN = BLOCO_0BO.contador +
                       BLOCO_ABO.contador +
                       BLOCO_CBO.contador +
                       BLOCO_DBO.contador +
                       BLOCO_FBO.contador +
                       BLOCO_MBO.contador +
                       BLOCO_1BO.contador +
                       BLOCO_9BO.contador +
                       1;

                    BLOCO_9._R9999.Add(_registro);
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }

        #region Registros do Bloco 9

        /// <summary>
        /// Encerramento do arquivo digital e Totalização da Escrituração
        /// </summary>
        public struct R9001
        {
            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public string REG
            {
                get { return "9001"; }
            }

            private Int32 _FK;

            /// <summary>
            /// Campo de chave estrangeira para identificar a qual registro é pertencente este registro
            /// </summary>
            public Int32 FK
            {
                get { return _FK; }
                set { _FK = value; }
            }

            private Int32 _PK;

            /// <summary>
            /// Campo de chave primária do registro
            /// </summary>
            public Int32 PK
            {
                get { return _PK; }
                set { _PK = value; }
            }

            private Int32 _IND_MOV;

            /// <summary>
            /// Indicador de existência de dados no bloco
            /// </summary>
            [RAttribute(FieldType.Numeric, 1, true)]
            public Int32 IND_MOV
            {
                get { return _IND_MOV; }
                set { _IND_MOV = value; }
            }

            /// <summary>
            /// Representa todos os campos que compõem o registro, concatenado com o separador de campo.
            /// </summary>
            public string LINHA
            {
                get
                {
                    ArquivoDigital _retorno = new ArquivoDigital(this);

                    _retorno.Add("REG");
                    _retorno.Add("IND_MOV");


                    return _retorno.ToString();
                }
            }
        }

        /// <summary>
        /// Totalização de Registros do Arquivo Digital
        /// </summary>
        public struct R9900
        {
            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public string REG
            {
                get { return "9900"; }
            }

            private Int32 _FK;

            /// <summary>
            /// Campo de chave estrangeira para identificar a qual registro é pertencente este registro
            /// </summary>
            public Int32 FK
            {
                get { return _FK; }
                set { _FK = value; }
            }

            private Int32 _PK;

            /// <summary>
            /// Campo de chave primária do registro
            /// </summary>
            public Int32 PK
            {
                get { return _PK; }
                set { _PK = value; }
            }

            private String _REG_BLC;

            /// <summary>
            /// Registro que será totalizado no próximo campo
            /// </summary>
            [RAttribute(FieldType.Alphanumeric, 04, false)]
            public String REG_BLC
            {
                get { return _REG_BLC; }
                set { _REG_BLC = value; }
            }

            private Int32 _QTD_REG_BLC;

            /// <summary>
            /// Quantidade total de registros do registro indicado no campo anterior
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false)]
            public Int32 QTD_REG_BLC
            {
                get { return _QTD_REG_BLC; }
                set { _QTD_REG_BLC = value; }
            }

            /// <summary>
            /// Representa todos os campos que compõem o registro, concatenado com o separador de campo.
            /// </summary>
            public string LINHA
            {
                get
                {
                    ArquivoDigital _retorno = new ArquivoDigital(this);

                    _retorno.Add("REG");
                    _retorno.Add("REG_BLC");
                    _retorno.Add("QTD_REG_BLC");

                    return _retorno.ToString();
                }
            }
        }

        /// <summary>
        /// Encerramento da Escrituração e Totalização de Registros do Bloco 9
        /// </summary>
        public struct R9990
        {
            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public string REG
            {
                get { return "9990"; }
            }

            private Int32 _FK;

            /// <summary>
            /// Campo de chave estrangeira para identificar a qual registro é pertencente este registro
            /// </summary>
            public Int32 FK
            {
                get { return _FK; }
                set { _FK = value; }
            }

            private Int32 _PK;

            /// <summary>
            /// Campo de chave primária do registro
            /// </summary>
            public Int32 PK
            {
                get { return _PK; }
                set { _PK = value; }
            }

            private Int32 _QTD_LIN_9;

            /// <summary>
            /// Quantidade total de linhas no Bloco 9
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false)]
            public Int32 QTD_LIN_9
            {
                get { return _QTD_LIN_9; }
                set { _QTD_LIN_9 = value; }
            }

            /// <summary>
            /// Representa todos os campos que compõem o registro, concatenado com o separador de campo.
            /// </summary>
            public string LINHA
            {
                get
                {
                    ArquivoDigital _retorno = new ArquivoDigital(this);

                    _retorno.Add("REG");
                    _retorno.Add("QTD_LIN_9");

                    return _retorno.ToString();
                }
            }
        }

        /// <summary>
        /// Encerramento da Escrituração Digital
        /// </summary>
        public struct R9999
        {
            [RAttribute(FieldType.Alphanumeric, 4, true)]
            public string REG
            {
                get { return "9999"; }
            }

            private Int32 _FK;

            /// <summary>
            /// Campo de chave estrangeira para identificar a qual registro é pertencente este registro
            /// </summary>
            public Int32 FK
            {
                get { return _FK; }
                set { _FK = value; }
            }

            private Int32 _PK;

            /// <summary>
            /// Campo de chave primária do registro
            /// </summary>
            public Int32 PK
            {
                get { return _PK; }
                set { _PK = value; }
            }

            private Int32 _QTD_LIN;

            /// <summary>
            /// Quantidade total de linhas do arquivo digital
            /// </summary>
            [RAttribute(FieldType.Numeric, -1, false)]
            public Int32 QTD_LIN
            {
                get { return _QTD_LIN; }
                set { _QTD_LIN = value; }
            }

            /// <summary>
            /// Representa todos os campos que compõem o registro, concatenado com o separador de campo.
            /// </summary>
            public string LINHA
            {
                get
                {
                    ArquivoDigital _retorno = new ArquivoDigital(this);

                    _retorno.Add("REG");
                    _retorno.Add("QTD_LIN");

                    return _retorno.ToString();
                }
            }
        }
        #endregion
    }
}
