/*
 * Exposes named settings as static properties over a single Param store loaded from Register.xml.
 * Getters read a key and convert it, and setters write it back with EditKey. Save and the two
 * iniciaParam methods write the store to disk with par.Save. The iniciaParam methods store a
 * default only when the key is not yet present.
 */
using System;
using System.IO;

using Draberix.Params;
using Draberix.Class;

namespace Draberix.Cmt
{
    public static class ParamCmt
    {
        /// <summary>
        /// Built once, on first use of the class. It reads Register.xml from whatever the working
        /// directory is at that moment, joined with a backslash.
        /// </summary>
        static Param par = new Param(Directory.GetCurrentDirectory() + @"\Register.xml");
        public static string PathImpRemota
        {
            get
            {
                // Reading this path also creates the folder when the value is non-empty and the
                // folder does not exist. Creation errors are swallowed and the configured string
                // is returned anyway, so callers may get a path to a folder that is not there.
                string dir = par.Key("PathImpRemota").ToString();
                try
                {
                    if ((dir != null)&&(dir != "")&&(!Directory.Exists(dir)))
                        Directory.CreateDirectory(dir);
                }
                catch
                { }
                
                return dir;
            }
            set { par.EditKey("PathImpRemota", value); }
        }
        
        public static int DelayApp
        {
            get { return par.Key("DelayApp").ToInt(); }
            set { par.EditKey("DelayApp", value); }
        }

        public static int DelayWilbor
        { 
            get { return par.Key("DelayWilbor").ToInt(); }
            set { par.EditKey("DelayWilbor", value); }
        }

        public static int DelayColleter
        {
            get { return par.Key("DelayColleter").ToInt(); }
            set { par.EditKey("DelayColleter", value); }
        }

        public static int DelayJaia
        {
            get { return par.Key("DelayJaia").ToInt(); }
            set { par.EditKey("DelayJaia", value); }
        }
        public static int DelayGertec
        {
            get { return par.Key("DelayGertec").ToInt(); }
            set { par.EditKey("DelayGertec", value); }
        }

        public static string NextItem
        {
            get { return par.Key("NextItem").ToString(); }
            set { par.EditKey("NextItem", value); }
        }
        public static string PriorItem
        {
            get { return par.Key("PriorItem").ToString(); }
            set { par.EditKey("PriorItem", value); }
        }
        public static bool ImpSinalSonoro
        {
            get { return par.Key("ImpSinalSonoro").ToBool(); }
            set { par.EditKey("ImpSinalSonoro", value); }
        }

        public static int MargemImpressao
        {
            get { return par.Key("MargemImpressao").ToInt(); }
            set { par.EditKey("MargemImpressao", value); }
        }

        /// <summary>
        /// The stored key is VerificaValorLimite, not the property's name, so the XML entry must be
        /// spelled that way.
        /// </summary>
        public static bool VerificaValorLimiteComanda
        {
            get { return par.Key("VerificaValorLimite").ToBool(); }
            set { par.EditKey("VerificaValorLimite", value); }
        }
        
        public static int EstiloImpressaoItem
        {
            get { return par.Key("EstiloImpressaoItem").ToInt(); }
            set { par.EditKey("EstiloImpressaoItem", value); }
        }

        public static bool GravaLogImpRemota
        {
            get { return par.Key("GravaLogImpRemota").ToBool(); }
            set { par.EditKey("GravaLogImpRemota", value); }
        }

        public static bool AgrupaItensImpRemota
        {
            get { return par.Key("AgrupaItensImpRemota").ToBool(); }
            set { par.EditKey("AgrupaItensImpRemota", value); }
        }
        
        public static string EstiloImpressaoListaMobcom
        {
            get { return par.Key("EstiloImpressaoListaMobcom").ToString(); }
            set { par.EditKey("EstiloImpressaoListaMobcom", value); }
        }

        public static string OrdemItensImpRemota
        {
            get { return par.Key("OrdemItensImpRemota").ToString(); }
            set { par.EditKey("OrdemItensImpRemota", value); }
        }


        public static void Save()
        {
            par.Save();
        }

        /// <summary>
        /// Only a missing key gets the default true, so an explicitly stored false is kept. The
        /// save runs even when nothing changed.
        /// </summary>
        public static void iniciaParamAgrupamento()
        {
            if (!par.Params.Exists(p => p.Key.Equals("AgrupaItensImpRemota")))
                AgrupaItensImpRemota = true;
            
            par.Save();
        }

        /// <summary>
        /// Only a missing key gets the default "Consolidada", so an existing value is kept. The
        /// save runs either way.
        /// </summary>
        public static void iniciaParamTipoImpListaMobcom()
        {
            if (!par.Params.Exists(p => p.Key.Equals("EstiloImpressaoListaMobcom")))
                EstiloImpressaoListaMobcom = "Consolidada";

            par.Save();
        }
    }
}
