using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS.SAF
{
    /// <summary>
    /// <para>Tabela de CST COFINS, metadata</para>
    /// <para></para>
    /// <para>01 – Operação Tributável (base de cálculo = valor da operação alíquota normal (cumulativo/não cumulativo));</para>
    /// <para>02 – Operação Tributável (base de cálculo = valor da operação (alíquota diferenciada))</para>
    /// <para>03 – Operação Tributável (base de cálculo = quantidade vendida  x alíquota por unidade de produto)</para>
    /// <para>04 – Operação Tributável (tributação monofásica (alíquota zero))</para>
    /// <para>05 – Operação Tributável (Substituição Tributária)</para>
    /// <para>06 – Operação Tributável (alíquota zero)</para>
    /// <para>07 – Operação Isenta da Contribuição</para>
    /// <para>08 – Operação Sem Incidência da Contribuição</para>
    /// <para>09 – Operação com Suspensão da Contribuição</para>
    /// <para>49 – Outras Operações de Saída</para>
    /// <para>50 – Operação com Direito a Crédito - Vinculada Exclusivamente a Receita Tributada no Mercado Interno</para>
    /// <para>51 – Operação com Direito a Crédito – Vinculada Exclusivamente a Receita Não Tributada no Mercado Interno</para>
    /// <para>52 – Operação com Direito a Crédito - Vinculada Exclusivamente a Receita de Exportação</para>
    /// <para>53 – Operação com Direito a Crédito - Vinculada a Receitas Tributadas e Não-Tributadas no Mercado Interno</para>
    /// <para>54 – Operação com Direito a Crédito - Vinculada a Receitas Tributadas no Mercado Interno e de Exportação</para>
    /// <para>55 – Operação com Direito a Crédito - Vinculada a Receitas Não-Tributadas no Mercado Interno e de Exportação</para>
    /// <para>56 – Operação com Direito a Crédito - Vinculada a Receitas Tributadas e Não-Tributadas no Mercado Interno, e de Exportação</para>
    /// <para>60 – Crédito Presumido - Operação de Aquisição Vinculada Exclusivamente a Receita Tributada no Mercado Interno</para>
    /// <para>61 – Crédito Presumido - Operação de Aquisição Vinculada Exclusivamente a Receita Não-Tributada no Mercado Interno</para>
    /// <para>62 – Crédito Presumido - Operação de Aquisição Vinculada Exclusivamente a Receita de Exportação</para>
    /// <para>63 – Crédito Presumido - Operação de Aquisição Vinculada a Receitas Tributadas e Não-Tributadas no Mercado Interno</para>
    /// <para>64 – Crédito Presumido - Operação de Aquisição Vinculada a Receitas Tributadas no Mercado Interno e de Exportação</para>
    /// <para>65 – Crédito Presumido - Operação de Aquisição Vinculada a Receitas Não-Tributadas no Mercado Interno e de Exportação</para>
    /// <para>66 – Crédito Presumido - Operação de Aquisição Vinculada a Receitas Tributadas e Não-Tributadas no Mercado Interno e de Exportação</para>
    /// <para>67 – Crédito Presumido - Outras Operações</para>
    /// <para>70 – Operação de Aquisição sem Direito a Crédito</para>
    /// <para>71 – Operação de Aquisição com Isenção</para>
    /// <para>72 – Operação de Aquisição com Suspensão</para>
    /// <para>73 – Operação de Aquisição a Alíquota Zero</para>
    /// <para>74 – Operação de Aquisição sem Incidência da Contribuição</para>
    /// <para>75 – Operação de Aquisição por Substituição Tributária</para>
    /// <para>98 – Outras Operações de Entrada</para>
    /// <para>99 – Outras Operações</para>
    /// </summary>
    public class fis_cst_cofins : ICloneable
    {
        /// <summary>
        /// Surrogate key, distinct from cod_cst_cofins; link on whichever of the two the other
        /// table holds.
        /// </summary>
        public int id_fis_cst_cofins { get; set; }
        /// <summary>
        /// Text keeps the two-digit form from the list above, such as "01", while
        /// CDPRODUTOS.CODCSTCOFINS and NFENTRADAITEM.CSTCOFINS are int?; format those as two
        /// digits, 1 becoming "01", before comparing.
        /// </summary>
        public string cod_cst_cofins { get; set; }
        public string descricao { get; set; }
        /// <summary>
        /// Same names as CDCFOP.TIPOES and TIPOOPERACAO, but in lower case; both are text with no
        /// values fixed here.
        /// </summary>
        public string tipoes { get; set; }
        /// <summary>
        /// Per the list above, 01 to 49 are output codes, 50 to 98 acquisition codes and 99 the
        /// remainder; nothing here enforces that split.
        /// </summary>
        public string tipooperacao { get; set; }

        #region ICloneable Members
        public object Clone()
        {
            // Only values and strings, so the copy is independent of the original.
            return this.MemberwiseClone();
        }
        #endregion
    }
}
