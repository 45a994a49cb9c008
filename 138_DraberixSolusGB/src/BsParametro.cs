/*
 * Builds a Parametros object for one company id by reading four of its sections through Param_DAO.
 * Failures go to the ExceptionHandler the caller passes in, and the caller gets null instead of an
 * exception.
 */
using System;
using Draberix.Framework.Core;
using Draberix.Framework.Data;
using Draberix.Solus.GB;
using Kf = Draberix.Framework.Core;
using Draberix.Framework.Handling;

namespace Draberix.Solus.GB
{
    /// <summary>
    /// Classe que concentra as regras de negócio referentes aos parâmetros do sistema
    /// </summary>
    public sealed class BsParametro
    {
        /// <summary>
        /// Holds the handler from the latest CarregaParametros call, for use by its catch block.
        /// </summary>
        private ExceptionHandler _trataErro = null;
        public const byte DEFAULT_SYS_NUM_DEC_QTDE = 3;
        public const byte DEFAULT_SYS_NUM_DEC_VLR = 2;
        public const EnmIAT_SYS DEFAULT_SYS_REGRA_IAT = EnmIAT_SYS.Arredonda;

        /// <summary>
        /// Método responsável por carregar os parâmetros do sistema
        /// </summary>
        public Parametros CarregaParametros(Draberix.Framework.Data.DatabaseConnection dbcon, ExceptionHandler trataErro, int idEmpresa)
        {
            Parametros param = null;
            try
            {
                // Stored first so the catch block can report errors raised by the constructor or
                // any loader below.
                _trataErro = trataErro;

                Param_DAO objParam = new Param_DAO(dbcon);

                // The Parametros constructor fills every section with an empty instance, so the
                // seven sections not loaded here stay blank objects rather than null.
                param = new Parametros();

                // A single-row loader returns null when no row matches, and that null replaces the
                // blank default. ParamPdv gets the list from CarregaParamPdv instead.
                param.ParamIntegrador = objParam.CarregaParamIntegrador(idEmpresa);
                param.ParamPdv = objParam.CarregaParamPdv(idEmpresa);
                param.ParamSrv = objParam.CarregaParamSRV(idEmpresa);
                param.ParamSynoza = objParam.CarregaParamSYNOZA(idEmpresa);

                return param;
            }
            catch (Exception E)
            {
                // The message is the fixed text with E.Message appended, tagged "base". The caller
                // then receives null, not a partly filled object.
                _trataErro.Handle(E, 
                    "base",
                    "Erro ao carregar os parâmetros do sistema." + 
                    E.Message);
                return null;
            }
        }
    }
}
