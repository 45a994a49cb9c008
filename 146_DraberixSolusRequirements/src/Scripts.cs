/*
 * Supplies SQL Server DDL as static string properties for three linked tables: a country table, a
 * state table whose IDPAIS references it, and a municipality table whose IDESTADO references the
 * state table. Because of these foreign keys, the creates must run in country, state, municipality
 * order, and the drops must run in the reverse order.
 */
using System;

namespace Draberix.Solus.Requirements
{
    sealed partial class Scripts
    {
        #region Scripts Drop
        public static String DDL_Drop_CDPAISES
        {
            get
            {
                // The sys.tables check makes the drop do nothing when the table is absent, so the
                // script can run on a fresh or already-cleaned database.
                return " IF EXISTS(SELECT * FROM sys.tables WHERE Name = N'CDPAISES')  BEGIN  DROP TABLE CDPAISES  END ";
            }
        }

        public static String DDL_Drop_CDESTADOS
        {
            get
            {
                return " IF EXISTS(SELECT * FROM sys.tables WHERE Name = N'CDESTADOS')  BEGIN  DROP TABLE CDESTADOS  END ";
            }
        }

        public static String DDL_Drop_CDMUNICIPIOS
        {
            get
            {
                // This table references CDESTADOS, so it must be dropped before that table is.
                return " IF EXISTS(SELECT * FROM sys.tables WHERE Name = N'CDMUNICIPIOS')  BEGIN  DROP TABLE CDMUNICIPIOS  END ";
            }
        }
        #endregion

        #region Scripts Create
        public static String DDL_Create_CDPAISES
        {
            get
            {
                // Create this before CDESTADOS, whose IDPAIS column references IDPAISES here.
                return " CREATE TABLE CDPAISES ( " + 
                       " IDPAISES INTEGER PRIMARY KEY, " +
                       " NOME VARCHAR(60), " +
                       " DTALTER DATE, " +
                       " HRALTER TIME, " +
                       " IDSERVER INTEGER, " +
                       " ENVIADO CHAR(1), " +
                       " CODBACEN VARCHAR(5)); ";
            }
        }

        public static String DDL_Create_CDESTADOS
        {
            get
            {
                return " CREATE TABLE CDESTADOS  " +
                       " (  IDESTADO INTEGER PRIMARY KEY,  " +
                       " SIGLA CHAR(2),  " +
                       " ESTADO VARCHAR(60), " +
                       " CODIBGE VARCHAR(20), " +
                       " IDPAIS INTEGER REFERENCES CDPAISES(IDPAISES)); ";
            }
        }

        public static String DDL_Create_CDMUNICIPIOS
        {
            get
            {
                return " CREATE TABLE CDMUNICIPIOS( " +
                       " IDMUNICIPIO INTEGER PRIMARY KEY, " +
                       " MUNICIPIO VARCHAR(60), " +
                       " IDESTADO INTEGER REFERENCES CDESTADOS(IDESTADO), " +
                       " CODIBGE VARCHAR(20));";
            }
        }

        #endregion
    }
}
