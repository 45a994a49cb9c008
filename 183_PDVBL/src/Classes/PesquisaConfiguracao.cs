using System;
using System.Collections.Generic;

using PDV.BL.Enumerados;
using Draberix.Framework.Windows;

namespace PDV.BL.Classes
{
    public class PesquisaCampos
    {
        /// <summary>
        /// Define as regras de formatação condicional, para determinar se será usado a cor da linha ou célula
        /// </summary>
        public PesquisaFormataCondicional[] formataCondicional;

        /// <summary>
        /// Nome retornado na consulta sql
        /// </summary>
        public string Nome ="";

        /// <summary>
        /// Nome para mostrar no Grid.
        /// </summary>
        public string FNome ="";

        /// <summary>
        /// Origem do Objeto exemplo typeof(decimal) ou "decimal"
        /// </summary>
        public Type Tipo=typeof(string);


        /// <summary>
        /// Converts a text value to the field's Tipo; an unlisted type or a failed conversion
        /// returns the text unchanged.
        /// </summary>
        private object GetConteudo(string Conteudo)
        {
            try
            {
                if (Tipo == typeof(string))
                    return Conteudo;
                if (Tipo == typeof(int))
                    return Conteudo.ToInt32();
                if (Tipo == typeof(decimal))
                    return Conteudo.ToDecimal();
                if (Tipo == typeof(bool))
                    return Conteudo.ToBool();
                if (Tipo == typeof(DateTime))
                    return Conteudo.ToDateTime();
                else
                    return Conteudo;

            }
            catch
            {
                return Conteudo;
            }

        }
    }

    /// <summary>
    /// One conditional-format rule: a comparison kind and the value it compares against.
    /// </summary>
    public class PesquisaFormataCondicional
    {
        public TipoComparacao TipoCMP;

        public object CMP;

        /// <summary>
        /// With no arguments the rule compares nothing (Nenhum) and CMP is null.
        /// </summary>
        public PesquisaFormataCondicional()
        {
            TipoCMP = TipoComparacao.Nenhum;
        }

        public PesquisaFormataCondicional(TipoComparacao Tipo , object Comparacao)
        {
            TipoCMP = Tipo;
            CMP = Comparacao;
        }
    }

    /// <summary>
    /// Search grid setup: title, columns, base query and a filter applied every time.
    /// </summary>
    public class PesquisaConfiguracao
    {
        public string Titulo;
        /// <summary>
        /// Created empty, so columns can be added at once; SQL and FiltroAdicional start null.
        /// </summary>
        public List<PesquisaCampos> Campos = new List<PesquisaCampos>();
        //Select padrão que sempre será usado
        public string SQL;

        //Filtro que sempre será usado como Where , caso use Where é obrigatório (Where .... ExemploComparacaoLike)
        public string FiltroAdicional;
    }
}
