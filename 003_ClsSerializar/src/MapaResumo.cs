/*
 * Holds one summary record made of integer counters, a date, two grand-total amounts and a nested
 * struct of decimal totals. Every field is public and serializable, so _Serializar.MAP can write
 * it and _DeSerializar.MAP can read it back. A new instance starts at zero. PreencheMapaResumo
 * then sets every field except PDV in one call. The copy constructor clones an existing record
 * field by field through reflection.
 */
using System;

namespace ClsSerializar
{
    [Serializable()]
    public class MapaResumo
    {
        /// <summary>
        /// _Total is a value type, so copying a MapaResumo or its Total copies every decimal. The
        /// five fields after TP are filled from optional parameters that default to 0.
        /// </summary>
        [Serializable()]
        public struct _Total
        {
            public  Decimal Bruto                             ;
            public  Decimal Liquido                           ;
            public  Decimal Cancelamento                      ;
            public  Decimal Desconto                          ;
            public  Decimal Isento                            ;
            public  Decimal NaoTributado                      ;
            public  Decimal SubsTributaria                    ;
            public  Decimal TA                                ;
            public  Decimal TB                                ;
            public  Decimal TC                                ;
            public  Decimal TD                                ;
            public  Decimal TE                                ;
            public  Decimal TF                                ;
            public  Decimal TG                                ;
            public  Decimal TH                                ;
            public  Decimal TI                                ;
            public  Decimal TJ                                ;
            public  Decimal TK                                ;
            public  Decimal TL                                ;
            public  Decimal TM                                ;
            public  Decimal TN                                ;
            public  Decimal TO                                ;
            public  Decimal TP                                ;
            public Decimal Acrescimo;
            public Decimal TotalOperNF;
            public Decimal AcrescimoNF;
            public Decimal DescontoNF;
            public Decimal CancelamentoNF;
        }

        public   Int32 NrECF                     = 0;                                        
        /// <summary>
        /// PDV is the only field that PreencheMapaResumo does not set, so it must be assigned
        /// separately. _Serializar.MAP puts it in the backup file name.
        /// </summary>
        public   Int32 PDV                       = 0;
        public   Int32 NrReducoes                = 0;
        public   Int32 CoReinicio                = 0;                                        
        public   Int32 CoFinal                   = 0;                                        
        public   Int32 CoInicial                 = 0;                                        
        public   Int32 CoCancelFiscal            = 0;                                        
        /// <summary>
        /// Data has no initializer, so it stays DateTime.MinValue until PreencheMapaResumo sets it.
        /// _Serializar.MAP formats it as yyMMdd for the backup name.
        /// </summary>
        public DateTime Data;
        public   Decimal GTInicial               = 0;                                        
        public   Decimal GTTotal                 = 0;

        /// <summary>
        /// Total is a public struct field. Writing mapa.Total.X changes this instance in place, but
        /// reading Total into a local gives a detached copy.
        /// </summary>
        public _Total Total;
        
        /// <summary>
        /// Sets the base totals and TA..TP to zero. The NF and Acrescimo fields are already zero by
        /// struct default.
        /// </summary>
        /// <summary>
        /// Copies every field of mapa (ReducaoZ builds on it).
        /// </summary>
        public MapaResumo(MapaResumo mapa)
        {
            // GetFields returns the public fields, and here every one is a value type (Int32,
            // Decimal, DateTime and the _Total struct), so the new instance shares no state with
            // mapa. A null mapa makes GetValue throw.
            foreach (var campo in typeof(MapaResumo).GetFields()) campo.SetValue(this, campo.GetValue(mapa));
        }

        public MapaResumo()
        {
            Total.Bruto             = 0;
            Total.Cancelamento      = 0;
            Total.Desconto          = 0;
            Total.Isento            = 0;
            Total.Liquido           = 0;
            Total.NaoTributado      = 0;
            Total.SubsTributaria    = 0;
            Total.TA                = 0;
            Total.TB                = 0;
            Total.TC                = 0;
            Total.TD                = 0;
            Total.TE                = 0;
            Total.TF                = 0;
            Total.TG                = 0;
            Total.TH                = 0;
            Total.TI                = 0;
            Total.TJ                = 0;
            Total.TK                = 0;
            Total.TL                = 0;
            Total.TM                = 0;
            Total.TN                = 0;
            Total.TO                = 0;
            Total.TP                = 0;
        }

        /// <summary>
        /// Copies each argument into its field and returns true. Some names differ: Final goes to
        /// CoFinal, Inicial to CoInicial, GTF to GTTotal, TotI to Isento, TotN to NaoTributado and
        /// TotF to SubsTributaria. A caller that stops at TP resets the last five totals to 0, even
        /// if they held earlier values.
        /// </summary>
        public  Boolean PreencheMapaResumo(DateTime DTEmissao, Int32 ECF,
                                           Int32 QtdeRed     , Int32 Reinicio, Int32 Inicial, Int32 Final,
                                           Int32 CancFisc    , Decimal GTI, Decimal GTF, Decimal TotBruto,
                                           Decimal TotCancel , Decimal TotDesc, Decimal TotLiq, Decimal TotI,
                                           Decimal TotN      , Decimal TotF, Decimal TA , Decimal TB,
                                           Decimal TC        , Decimal TD  , Decimal TE , Decimal TF,
                                           Decimal TG        , Decimal TH  , Decimal TI , Decimal TJ,
                                           Decimal TK        , Decimal TL  , Decimal TM , Decimal TN,
                                           Decimal TO        , Decimal TP,
                                           decimal Acrescimo  = 0,decimal TotalOperNF = 0,
                                           decimal AcrescimoNF = 0, decimal DescontoNF = 0,
                                           decimal CancelamentoNF = 0)
        {
            // Only plain field assignments run inside this try, so false comes back only if one of
            // them throws; fields set before that point keep their new values.
            try
            {
                Data                 = DTEmissao;
                NrECF                = ECF;
                NrReducoes           = QtdeRed;
                CoReinicio           = Reinicio;
                CoFinal              = Final;
                CoInicial            = Inicial;
                CoCancelFiscal       = CancFisc;
                GTInicial            = GTI;
                GTTotal              = GTF;

                Total.Bruto          = TotBruto;
                Total.Cancelamento   = TotCancel;
                Total.Desconto       = TotDesc;
                Total.Liquido        = TotLiq;
                Total.Isento         = TotI;
                Total.NaoTributado   = TotN;
                // TotF fills SubsTributaria, not TF; TF arrives as its own parameter.
                Total.SubsTributaria = TotF;
                Total.TA             = TA;
                Total.TB             = TB;
                Total.TC             = TC;
                Total.TD             = TD;
                Total.TE             = TE;
                Total.TF             = TF;
                Total.TG             = TG;
                Total.TH             = TH;
                Total.TI             = TI;
                Total.TJ             = TJ;
                Total.TK             = TK;
                Total.TL             = TL;
                Total.TM             = TM;
                Total.TN             = TN;
                Total.TO             = TO;
                Total.TP             = TP;
                Total.Acrescimo      = Acrescimo;
                Total.TotalOperNF = TotalOperNF;
                Total.AcrescimoNF = AcrescimoNF;
                Total.DescontoNF  = DescontoNF;
                Total.CancelamentoNF = CancelamentoNF;
                return true;
            }
            catch { return false; }
        }
    }
}
