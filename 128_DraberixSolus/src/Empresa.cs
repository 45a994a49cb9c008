/*
 * Reads a store's company record from the EMPRESA table and answers tax-regime questions about it.
 * GetEmpresa loads every listed column for one CODLOJA into the static _EMPRESA field and reuses
 * it while later calls ask for the same store code. ApuraPisCofins and ApuraCredPisCofins call
 * GetEmpresa only when that cache holds another store or none, then read REGIME_TRIBUTACAO and
 * REGIME_INCIDENCIA from it. GetCodRegimeTributario queries the regime column directly on every
 * call, bypassing the cache, and UsaStSimplesNacional wraps it. GetCodRegimeIncidencia maps
 * incidence codes to numbers without touching the database.
 */
using System;
using Draberix.Solus.Structs;

namespace Draberix.Solus
{
    public class Empresa
    {
        public Empresa() { }

         /// <summary>
         /// Single shared cache for the most recently loaded store. Its CODLOJA holds the store
         /// code as a string, or null when nothing was found, so a lookup that matched no row runs
         /// the query again on the next call.
         /// </summary>
         private static ralmefenEmpresa _EMPRESA;

        /// <summary>
        /// Runs the query on each call, and any exception from the query or the conversion
        /// propagates to the caller.
        /// </summary>
        public static int GetCodRegimeTributario(int codigoLoja)
        {
            int regime = Global.Dados.db.SQL("SELECT REGIME_TRIBUTACAO FROM EMPRESA WHERE CODLOJA = " + codigoLoja.ToString()).ToInt();
            return regime;
		}

        /// <summary>
        /// Returns true only when GetCodRegimeTributario yields 1. Any exception during that lookup
        /// leaves the result false.
        /// </summary>
        public static bool UsaStSimplesNacional(int codLoja)
        {
            bool isLucroTabelado = false;

            try 
            {
                if(GetCodRegimeTributario(codLoja)==1){
                    isLucroTabelado = true;
                }
                
            }catch(Exception) 
            { 
              
            }

            return isLucroTabelado;
        }

        public static ralmefenEmpresa GetEmpresa(int codLoja)
        {
            try
            {
              
                // Example: after GetEmpresa(5) finds a row, CODLOJA is "5", so a second
                // GetEmpresa(5) skips the query and returns the cached values. GetEmpresa(7)
                // reloads the cache and replaces them.
                if (_EMPRESA.CODLOJA == null || !_EMPRESA.CODLOJA.Equals(codLoja.ToString()))
                {
                    // Resetting before the query means a store with no row leaves an empty cache
                    // rather than the previous store's data.
                    _EMPRESA = new ralmefenEmpresa();
                    System.Data.DataSet ds = Global.Dados.db.AsDataset("SELECT * FROM EMPRESA WHERE CODLOJA = " + Global.Dados.dbu.QuotedStr(codLoja.ToString()));
                   
                    // When no row matches, the empty default struct is returned instead.
                    if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {
                        _EMPRESA = new ralmefenEmpresa();
                        // CODLOJA is set only when a row exists, so it alone marks the cache as
                        // holding this store.
                        _EMPRESA.CODLOJA = codLoja.ToString();
                        _EMPRESA.NRREGISTRO = Draberix.Class.ConvertValue.ToString("NRREGISTRO", ds);
                        _EMPRESA.RAZAOSOCIAL = Draberix.Class.ConvertValue.ToString("RAZAOSOCIAL", ds);
                        _EMPRESA.FANTASIA = Draberix.Class.ConvertValue.ToString("FANTASIA", ds);
                        _EMPRESA.ENDERECO = Draberix.Class.ConvertValue.ToString("ENDERECO", ds);
                        _EMPRESA.BAIRRO = Draberix.Class.ConvertValue.ToString("BAIRRO", ds);
                        _EMPRESA.CEP = Draberix.Class.ConvertValue.ToString("CEP", ds);
                        _EMPRESA.CIDADE = Draberix.Class.ConvertValue.ToString("CIDADE", ds);
                        _EMPRESA.ESTADO = Draberix.Class.ConvertValue.ToString("ESTADO", ds);
                        _EMPRESA.EMAIL = Draberix.Class.ConvertValue.ToString("EMAIL", ds);
                        _EMPRESA.CNPJ = Draberix.Class.ConvertValue.ToString("CNPJ", ds);
                        _EMPRESA.IE = Draberix.Class.ConvertValue.ToString("IE", ds);
                        _EMPRESA.FONE = Draberix.Class.ConvertValue.ToString("FONE", ds);
                        _EMPRESA.FAX = Draberix.Class.ConvertValue.ToString("FAX", ds);
                        _EMPRESA.PTL = Draberix.Class.ConvertValue.ToInt("PTL", ds);
                        _EMPRESA.TIPOLOJADIA = Draberix.Class.ConvertValue.ToString("TIPOLOJADIA", ds);
                        _EMPRESA.KEY_SKV = Draberix.Class.ConvertValue.ToString("KEY_SKV", ds);
                        _EMPRESA.DT_SKV = Draberix.Class.ConvertValue.ToString("DT_SKV", ds);
                        _EMPRESA.NRCASA = Draberix.Class.ConvertValue.ToString("NRCASA", ds);
                        _EMPRESA.COMPLEMENTO = Draberix.Class.ConvertValue.ToString("COMPLEMENTO", ds);
                        _EMPRESA.NOME_CONTATO = Draberix.Class.ConvertValue.ToString("NOME_CONTATO", ds);
                        _EMPRESA.WEBSITE = Draberix.Class.ConvertValue.ToString("WEBSITE", ds);
                        _EMPRESA.REGIME_TRIBUTACAO = Draberix.Class.ConvertValue.ToInt("REGIME_TRIBUTACAO", ds);
                        _EMPRESA.CODIBGE_MUNICIPIO = Draberix.Class.ConvertValue.ToString("CODIBGE_MUNICIPIO", ds);
                        _EMPRESA.INSCRICAO_SUFRAMA = Draberix.Class.ConvertValue.ToString("INSCRICAO_SUFRAMA", ds);
                        _EMPRESA.PERCCOFINS = Draberix.Class.ConvertValue.ToDecimal("PERCCOFINS", ds);
                        _EMPRESA.PERCPIS = Draberix.Class.ConvertValue.ToDecimal("PERCPIS", ds);
                        _EMPRESA.PERCCOFINS_ENTRADA = Draberix.Class.ConvertValue.ToDecimal("PERCCOFINS_ENTRADA", ds);
                        _EMPRESA.PERCPIS_ENTRADA = Draberix.Class.ConvertValue.ToDecimal("PERCPIS_ENTRADA", ds);
                        _EMPRESA.REGIME_INCIDENCIA = Draberix.Class.ConvertValue.ToString("REGIME_INCIDENCIA", ds);
                        _EMPRESA.ATIVIDADE_COMERCIO = Draberix.Class.ConvertValue.ToBool("ATIVIDADE_COMERCIO", ds);
                        _EMPRESA.ATIVIDADE_INDUSTRIA = Draberix.Class.ConvertValue.ToBool("ATIVIDADE_INDUSTRIA", ds);
                        _EMPRESA.ATIVIDADE_SERVICO = Draberix.Class.ConvertValue.ToBool("ATIVIDADE_SERVICO", ds);
                        // Both IBPT fields come from columns whose names differ from the struct
                        // fields: IBPT_CHAVE and IBPT_OPCAO_LAYOUT.
                        _EMPRESA.CHAVE_IBPT = Draberix.Class.ConvertValue.ToString("IBPT_CHAVE", ds);
                        _EMPRESA.LAYOUT_IBPT = Draberix.Class.ConvertValue.ToInt("IBPT_OPCAO_LAYOUT", ds);
                    }
                }

            }
            catch(Exception)
            { _EMPRESA = new ralmefenEmpresa(); }

            
            // If anything during loading throws, the cache is reset to an empty struct. Callers
            // then get defaults, and the next call retries the query.
            return _EMPRESA;
        }


         public static bool ApuraPisCofins(int codLoja)
        {
            try
            {
                // The result is read from the cached struct. If loading fails or finds no row, the
                // returned value uses the default REGIME_TRIBUTACAO of 0, which gives false.
                if (_EMPRESA.CODLOJA == null || !_EMPRESA.CODLOJA.Equals(codLoja.ToString()))
                {
                    GetEmpresa(codLoja);
                }
            }
            catch
            {
            }

            return _EMPRESA.REGIME_TRIBUTACAO == 3; //REGIME DE APURAÇÃO PIS-COFINS = LUCRO REAL
        }


         /// <summary>
         /// True only for regime 3 with incidence code "LRNC". Because &amp;&amp; short-circuits,
         /// the incidence string is compared only when the regime check passes.
         /// </summary>
         public static bool ApuraCredPisCofins(int codLoja)
         {
             try
             {
                 if (_EMPRESA.CODLOJA == null || !_EMPRESA.CODLOJA.Equals(codLoja.ToString()))
                 {
                     GetEmpresa(codLoja);
                 }
             }
             catch
             {
             }


             return _EMPRESA.REGIME_TRIBUTACAO == 3 && _EMPRESA.REGIME_INCIDENCIA.Equals("LRNC");
         }

        /// <summary>
        /// Maps incidence codes case-sensitively: "LRNC" gives 1, and "LRC" and "LP" both give 2.
        /// Any other value, including null, matches no case and gives 0.
        /// </summary>
        public static int GetCodRegimeIncidencia(string regimeIncidencia)
        {
            int cod = 0;
            try
            {
                switch (regimeIncidencia)
                {
                    case "LRNC":
                        cod = 1;
                        break;

                    case "LRC":
                        cod = 2;
                        break;
                    case "LP":
                        cod = 2;
                        break;
                }
            }
            catch (Exception)
            {
                // Rethrows the caught exception unchanged, keeping its original stack trace.
                throw;
            }
            return cod;
        }

    }
}
