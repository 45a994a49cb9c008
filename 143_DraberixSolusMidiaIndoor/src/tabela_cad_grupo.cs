/*
 * Property bag shaped like the genero record, plus a cod_genero value alongside its own cod_grupo.
 */
namespace Draberix.Solus.MidiaIndoor
{
    public class tabela_cad_grupo
    {
        public int id_cad_grupo { get; set; }
        public int cod_grupo { get; set; }
        /// <summary>
        /// Plain int, so an unset value reads as 0.
        /// </summary>
        public int cod_genero { get; set; }
        public string descricao { get; set; }
        public bool inativo { get; set; }
        public string tempo_exibicao { get; set; }
        public bool tempo_exibicao_fixo { get; set; }
    }
}
