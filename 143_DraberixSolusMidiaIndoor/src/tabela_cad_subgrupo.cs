/*
 * Property bag for a subgrupo record, holding its own code plus cod_grupo and cod_genero, with
 * description, inactive flag and text display time.
 */
namespace Draberix.Solus.MidiaIndoor
{
    public class tabela_cad_subgrupo
    {
        public int id_cad_subgrupo { get; set; }
        public int cod_subgrupo { get; set; }
        public int cod_grupo { get; set; }
        public int cod_genero { get; set; }
        public string descricao { get; set; }
        public bool inativo { get; set; }
        /// <summary>
        /// Stored as text, so no time format is enforced here.
        /// </summary>
        public string tempo_exibicao { get; set; }
        public bool tempo_exibicao_fixo { get; set; }
    }
}
