/*
 * Plain property bag for a genero record: id, code, description, inactive flag, and a text display
 * time with a fixed flag.
 */
namespace Draberix.Solus.MidiaIndoor
{
    public class tabela_cad_genero
    {
        public int id_cad_genero { get; set; }
        public int cod_genero { get; set; }
        public string descricao { get; set; }
        public bool inativo { get; set; }
        public string tempo_exibicao { get; set; }
        public bool tempo_exibicao_fixo { get; set; }
    }
}
