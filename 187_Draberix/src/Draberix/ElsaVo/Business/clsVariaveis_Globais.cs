/*
 * Loads recarga settings from stored parameters into public fields when an instance is
 * constructed. The constructor asks clsData for the parameter list and picks each setting by its
 * exact name. On failure it does not throw; it sets msg to an error text, so an empty msg means
 * success.
 */
using System;
using System.Linq;
using Draberix.Framework.Data;
using Draberix.ElsaVo.Data;

namespace Draberix.ElsaVo.Business
{
    public class clsVariaveis_Globais
    {
        #region Propriedades

        public string url;
        public string loja_primaria;
        public string nome_primario;
        public string senha_primaria;
        public string versao;
        public string uf;

        #endregion

        public clsVariaveis_Globais(DatabaseConnection db, out string msg)
        {
            msg = "";

            try
            {
                clsData data = new clsData(db);

                var parms = data.BuscaParametros();

                // Lookups use case-sensitive Equals, and the first match wins if a name repeats.
                // If any step throws, fields set before it keep their values and the rest stay
                // null.
                url = parms.FirstOrDefault(l => l.Nome.Equals("url")).Valor;
                loja_primaria = parms.FirstOrDefault(l => l.Nome.Equals("loja_primaria")).Valor;
                nome_primario = parms.FirstOrDefault(l => l.Nome.Equals("nome_primario")).Valor;
                senha_primaria = parms.FirstOrDefault(l => l.Nome.Equals("senha_primaria")).Valor;
                versao = parms.FirstOrDefault(l => l.Nome.Equals("versao")).Valor;
                uf = parms.FirstOrDefault(l => l.Nome.Equals("uf")).Valor;
            }
            catch (Exception)
            {
                msg = "Erro na leitura de parâmetros da recarga";
            }
        }


    }
}
