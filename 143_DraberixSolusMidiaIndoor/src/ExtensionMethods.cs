/*
 * Declares plain data holders for an indoor media display setup, plus a helper that reads items
 * from an RSS feed. The classes carry no logic. They link to one another through integer id fields
 * and through nested objects and lists, and cad_grade sits at the top, holding its model, price
 * table, media, news and department lists. Display times are strings in most classes but TimeSpan
 * values in cfg_modulo, and nothing here converts between them. RssManager.ReadFeed is the only
 * method: it takes a URL string, loads the feed through the Argotic library and returns its items,
 * or an empty list on any error.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Draberix.Solus.MidiaIndoor
{
    /// <summary>
    /// Has the same three media fields as cad_grupo_midia but is keyed by id_cad_genero instead of
    /// a group id; cad_grade reaches these through its genero_midias list.
    /// </summary>
    public class cad_genero_midia
    {
        public int id_cad_genero { get; set; }
        public string tipo_preenchimento_midia { get; set; }
        public string nome_midia { get; set; }
        /// <summary>
        /// Stored as text; this file never parses it, while cfg_modulo holds comparable settings as
        /// TimeSpan.
        /// </summary>
        public string tempo_exibicao { get; set; }
    }
    /// <summary>
    /// The scalar fields configure one grade and the last twelve properties attach related records.
    /// Every list property here is an auto-property without an initializer, so each is null until
    /// something assigns it, unlike the pre-filled lists in db_tabela_preco.
    /// </summary>
    public class cad_grade
    {
        public int id_cad_grade { get; set; }
        /// <summary>
        /// Refers to the same record as the cad_tabela_preco object below, but the two are
        /// independent auto-properties, so setting one does not update the other.
        /// </summary>
        public int id_cad_tabela_preco { get; set; }
        public string tempo_exibicao { get; set; }
        /// <summary>
        /// Kept beside the cad_grade_modelo object below with no syncing between them, as with
        /// id_cad_tabela_preco.
        /// </summary>
        public int id_cad_grade_modelo { get; set; }
        /// <summary>
        /// Non-nullable DateTime fields default to DateTime.MinValue when never assigned.
        /// </summary>
        public DateTime dh_alteracao { get; set; }
        public DateTime dh_cadastro { get; set; }
        /// <summary>
        /// Paired by name with dh_termino, which as a non-nullable DateTime always holds some value
        /// even when no end date was set; possui_data_inicio and dh_inicio follow the same shape.
        /// </summary>
        public Boolean possui_data_termino { get; set; }
        public DateTime dh_termino { get; set; }
        public Boolean possui_data_inicio { get; set; }
        public DateTime dh_inicio { get; set; }
        /// <summary>
        /// Text values, each with its own boolean switch declared further down
        /// (ativo_exibir_midia_tabela_cada and ativo_tempo_exibicao_midia_tabela).
        /// </summary>
        public string exibir_midia_tabela_cada { get; set; }
        public string tempo_exibicao_midia_tabela { get; set; }
        public Boolean possui_tempo_exibicao { get; set; }
        public Boolean ativo_exibir_midia_tabela_cada { get; set; }
        public Boolean inativo { get; set; }
        public Boolean ativo_tempo_exibicao_midia_tabela { get; set; }
        /// <summary>
        /// These header style fields repeat the cabecalho_* fields of cad_tabela_preco without its
        /// separator colors and separator flag, and add cabecalho_layout_usar_efeito_vidro.
        /// </summary>
        public string cabecalho_texto_top_color { get; set; }
        public string cabecalho_texto_bottom_color { get; set; }
        public string cabecalho_bg_top_color { get; set; }
        public string cabecalho_bg_bottom_color { get; set; }
        public string cabecalho_texto_fonte_familia { get; set; }
        public int cabecalho_texto_fonte_tamanho { get; set; }
        public Boolean cabecalho_texto_fonte_negrito { get; set; }
        public Boolean cabecalho_texto_fonte_italico { get; set; }
        public Boolean cabecalho_texto_fonte_sublinhado { get; set; }
        public string cabecalho_layout_alinhamento_horizontal { get; set; }
        public string cabecalho_layout_alinhamento_vertical { get; set; }
        public Boolean cabecalho_layout_usar_efeito_vidro { get; set; }
        public String nome { get; set; }
        public int numero_ordem_exibicao { get; set; }
        /// <summary>
        /// One flag per zone, numbered like zona1 to zona4 in cad_grade_modelo.
        /// </summary>
        public Boolean zona1_prioridade_exibicao_midia { get; set; }
        public Boolean zona2_prioridade_exibicao_midia { get; set; }
        public Boolean zona3_prioridade_exibicao_midia { get; set; }
        public Boolean zona4_prioridade_exibicao_midia { get; set; }
        public cad_grade_modelo cad_grade_modelo { get; set; }
        public cad_tabela_preco cad_tabela_preco { get; set; }
        /// <summary>
        /// cad_grade_noticia rows point to cad_noticia records by id_cad_noticia; both lists sit on
        /// the grade and nothing here matches them up.
        /// </summary>
        public List<cad_grade_midia> cad_grade_midia { get; set; }
        public List<cad_grade_noticia> cad_grade_noticia { get; set; }
        public List<cad_noticia> cad_noticia { get; set; }
        public List<tabela_cad_produto> tabela_cad_produtos { get; set; }
        public List<tabela_cad_genero> generos { get; set; }
        public List<tabela_cad_grupo> grupos { get; set; }
        public List<tabela_cad_subgrupo> subgrupos { get; set; }
        public List<cad_genero_midia> genero_midias { get; set; }
        public List<cad_grupo_midia> grupo_midias { get; set; }
        public List<cad_tabela_preco_departamento> cad_tabela_preco_departamento { get; set; }
    }
    /// <summary>
    /// Holds every field of cad_grade_midia plus id_cad_noticia and TipoMidia, which also covers
    /// every field of cad_grade_noticia, so one type can describe an entry of either kind.
    /// </summary>
    public class midia
    {
        public TipoMidia TipoMidia { get; set; }
        /// <summary>
        /// Defaults to 0 when unassigned.
        /// </summary>
        public int id_cad_noticia { get; set; }
        public int id_cad_grade { get; set; }
        public string tipo_preenchimento_midia { get; set; }
        public string nome_midia { get; set; }
        public string tempo_exibicao { get; set; }
        public int cod_zona { get; set; }
        public string exibir_cada { get; set; }
    }
    public class cad_grade_midia
    {
        public int id_cad_grade { get; set; }
        public string tipo_preenchimento_midia { get; set; }
        public string nome_midia { get; set; }
        public string tempo_exibicao { get; set; }
        /// <summary>
        /// Integer zone code, while cad_grade_modelo names its zones as four separate string
        /// properties; no code here maps one to the other.
        /// </summary>
        public int cod_zona { get; set; }
        public string exibir_cada { get; set; }
    }
    /// <summary>
    /// Has one string per zone for exactly four zones, so adding a zone means a new property here
    /// and a matching zona*_prioridade flag in cad_grade.
    /// </summary>
    public class cad_grade_modelo
    {
        public int id_cad_grade_modelo { get; set; }
        public string nome { get; set; }
        public string zona1 { get; set; }
        public string zona2 { get; set; }
        public string zona3 { get; set; }
        public string zona4 { get; set; }
    }
    public class cad_grupo_midia
    {
        public int id_cad_grupo { get; set; }
        public string tipo_preenchimento_midia { get; set; }
        public string nome_midia { get; set; }
        public string tempo_exibicao { get; set; }
    }
    /// <summary>
    /// Layout and styling for one price table, with separate top and bottom colors for text,
    /// background and separator, and text colors split between produto_comum and produto_promo.
    /// </summary>
    public class cad_tabela_preco
    {
        public int id_cad_tabela_preco { get; set; }
        public string nome { get; set; }

        /// <summary>
        /// Rows and columns per page are plain ints with no range check here, so zero or negative
        /// values pass through unchanged.
        /// </summary>
        public int produto_layout_qtde_linha { get; set; }
        public int produto_layout_qtde_coluna { get; set; }
        /// <summary>
        /// Text like the other display times, although cfg_modulo keeps
        /// tabela_preco_tempo_paginacao as a TimeSpan; tempo_paginacao_ativado is the boolean
        /// beside it.
        /// </summary>
        public string tempo_paginacao { get; set; }
        public Boolean inativo { get; set; }
        public Boolean tempo_paginacao_ativado { get; set; }
        public string produto_comum_texto_top_color { get; set; }
        public string produto_promo_texto_top_color { get; set; }
        public string produto_comum_texto_bottom_color { get; set; }
        public string produto_promo_texto_bottom_color { get; set; }
        public string produto_bg_top_color { get; set; }
        public string produto_bg_bottom_color { get; set; }
        public string produto_separador_top_color { get; set; }
        public string produto_separador_bottom_color { get; set; }
        public string cabecalho_texto_top_color { get; set; }
        public string cabecalho_texto_bottom_color { get; set; }
        public string cabecalho_bg_top_color { get; set; }
        public string cabecalho_bg_bottom_color { get; set; }
        public string cabecalho_separador_top_color { get; set; }
        public string cabecalho_separador_bottom_color { get; set; }
        public string produto_texto_fonte_familia { get; set; }
        public int produto_texto_fonte_tamanho { get; set; }
        public Boolean produto_texto_fonte_negrito { get; set; }
        public Boolean produto_texto_fonte_italico { get; set; }
        public Boolean produto_texto_fonte_sublinhado { get; set; }
        public string cabecalho_texto_fonte_familia { get; set; }
        public int cabecalho_texto_fonte_tamanho { get; set; }
        public Boolean cabecalho_texto_fonte_negrito { get; set; }
        public Boolean cabecalho_texto_fonte_italico { get; set; }
        public Boolean cabecalho_texto_fonte_sublinhado { get; set; }
        public string produto_layout_alinhamento_horizontal { get; set; }
        public string produto_layout_alinhamento_vertical { get; set; }
        public string cabecalho_layout_alinhamento_horizontal { get; set; }
        public string cabecalho_layout_alinhamento_vertical { get; set; }
        public Boolean cabecalho_mostrar_separador_coluna { get; set; }
        public Boolean produto_mostrar_separador_coluna { get; set; }
        /// <summary>
        /// Both lists are null until assigned; cad_grade also carries its own
        /// cad_tabela_preco_departamento list, separate from this one.
        /// </summary>
        public List<cad_tabela_preco_coluna> cad_tabela_preco_coluna { get; set; }
        public List<cad_tabela_preco_departamento> cad_tabela_preco_departamento { get; set; }
    }
    public class cad_tabela_preco_coluna
    {
        public int id_cad_tabela_preco { get; set; }
        /// <summary>
        /// The only string identifier among these classes; every other id is an int.
        /// </summary>
        public string id_coluna { get; set; }
        public string coluna_nome { get; set; }
        public string coluna_ordenacao { get; set; }
        /// <summary>
        /// Both position and length are unconstrained ints, and nothing here ties the order of list
        /// entries to coluna_posicao.
        /// </summary>
        public int coluna_posicao { get; set; }
        public int coluna_comprimento { get; set; }
        public Boolean coluna_ordena { get; set; }
        public Boolean coluna_exibe { get; set; }
    }
    public class cad_tabela_preco_departamento
    {
        public int id_cad_tabela_preco { get; set; }
        /// <summary>
        /// The three codes are independent ints with no validation here, and each defaults to 0
        /// when unset.
        /// </summary>
        public int cod_genero { get; set; }
        public int cod_grupo { get; set; }
        public int cod_subgrupo { get; set; }
        public string tempo_exibicao { get; set; }
        public Boolean inativo { get; set; }
        public Boolean tempo_exibicao_fixo { get; set; }
    }
    public class cad_grade_noticia
    {
        public int id_cad_grade { get; set; }
        public int id_cad_noticia { get; set; }
        public int cod_zona { get; set; }
        public string exibir_cada { get; set; }
        public string tempo_exibicao { get; set; }
    }
    /// <summary>
    /// url_rss is the kind of string RssManager.ReadFeed takes, though nothing in this file passes
    /// one to it.
    /// </summary>
    public class cad_noticia
    {
        public int id_cad_noticia { get; set; }
        public string descricao { get; set; }
        public bool usa_rss { get; set; }
        public string url_rss { get; set; }
        public DateTime dh_cadastro { get; set; }
        public DateTime dh_alteracao { get; set; }
        public bool inativo { get; set; }
        public string texto_top_color { get; set; }
        public string texto_bottom_color { get; set; }
        public string bg_top_color { get; set; }
        public string bg_bottom_color { get; set; }
        public string texto_fonte_familia { get; set; }
        public int texto_fonte_tamanho { get; set; }
        public Boolean texto_fonte_negrito { get; set; }
        public Boolean texto_fonte_italico { get; set; }
        public Boolean texto_fonte_sublinhado { get; set; }
        public string layout_alinhamento_horizontal { get; set; }
        public string layout_alinhamento_vertical { get; set; }
    }
    /// <summary>
    /// Module-wide settings: a background image, package import scheduling and TimeSpan durations
    /// for price table paging and for genero, grupo and subgrupo display.
    /// </summary>
    public class cfg_modulo
    {
        public string caminho_imagem_background { get; set; }
        public string imagem_background_tipo_preenchimento { get; set; }
        public string caminho_importacao_pacote { get; set; }
        /// <summary>
        /// DateTime.MinValue if never set.
        /// </summary>
        public DateTime dt_ultima_importacao_pacote { get; set; }
        public Boolean importacao_pacote_automatica { get; set; }
        /// <summary>
        /// Seven separate flags, importa_pacote_auto_segunda through importa_pacote_auto_domingo,
        /// with no collection or System.DayOfWeek mapping in this file.
        /// </summary>
        public Boolean importa_pacote_auto_segunda { get; set; }
        public Boolean importa_pacote_auto_terca { get; set; }
        public Boolean importa_pacote_auto_quarta { get; set; }
        public Boolean importa_pacote_auto_quinta { get; set; }
        public Boolean importa_pacote_auto_sexta { get; set; }
        public Boolean importa_pacote_auto_sabado { get; set; }
        public Boolean importa_pacote_auto_domingo { get; set; }
        public Boolean importacao_apaga_registro_antigo { get; set; }
        /// <summary>
        /// TimeSpan fields default to TimeSpan.Zero when unassigned.
        /// </summary>
        public TimeSpan tabela_preco_tempo_paginacao { get; set; }
        public TimeSpan tabela_preco_tempo_exibicao_genero { get; set; }
        public TimeSpan tabela_preco_tempo_exibicao_grupo { get; set; }
        public TimeSpan tabela_preco_tempo_exibicao_subgrupo { get; set; }
        /// <summary>
        /// Null until assigned; each entry holds one TimeSpan, and nothing here sorts the entries
        /// or removes duplicates.
        /// </summary>
        public List<cfg_importacao_horario> cfg_importacao_horario { get; set; }
    }
    public class cfg_importacao_horario
    {
        public TimeSpan horario { get; set; }
    }
    /// <summary>
    /// Unlike the auto-properties elsewhere, these are public fields created with empty lists, so a
    /// new instance never has null lists. They are not readonly, so callers can still replace them.
    /// </summary>
    public class db_tabela_preco
    {
        public List<tabela_cad_produto> tb_cad_produto = new List<tabela_cad_produto>();
        public List<tabela_cad_genero> tb_cad_genero = new List<tabela_cad_genero>();
        public List<tabela_cad_grupo> tb_cad_grupo = new List<tabela_cad_grupo>();
        public List<tabela_cad_subgrupo> tb_cad_subgrupo = new List<tabela_cad_subgrupo>();
    }
    /// <summary>
    /// This object represents a RSS item that has been retrieved from an RSS feed channel.
    /// </summary>
    public class RssFeedItem
    {
        /// <summary>
        /// Gets or sets the Title associated with the RSS item.
        /// </summary>
        public String Title { get; set; }

        /// <summary>
        /// Gets or sets the Description associated with the RSS item.
        /// </summary>
        public String Description { get; set; }

        /// <summary>
        /// Gets or sets the Link associated with the RSS item.
        /// </summary>
        public String Link { get; set; }

        /// <summary>
        /// Gets or sets the identifier of the RSS item.
        /// </summary>
        public Int32 ItemId { get; set; }

        /// <summary>
        /// Gets or sets the date and time that the RSS item was published.
        /// </summary>
        public DateTime PublishDate { get; set; }

        /// <summary>
        /// Gets or sets the RssFeedChannel identifier associated with the RSS item.
        /// </summary>
        /// <remarks>A RSS item generically come from a specific channel that it's described in an RSS feed.</remarks>
        public Int32 ChannelId { get; set; }
    }
    /// <summary>
    /// Static and without fields, so ReadFeed calls share no state within this class.
    /// </summary>
    public static class RssManager
    {
        /// <summary>
        /// Attempts to read the specified RSS feed URL and returns the items found.
        /// </summary>
        /// <param name="url">The URL of the RSS feed to read.</param>
        /// <returns>The items of the feed, or an empty list if the feed could not be read.</returns>
        /// <remarks>The <see cref="Argotic.Syndication.RssFeed"/> class defines a RSS document.</remarks>
        public static List<Argotic.Syndication.RssItem> ReadFeed(string url)
        {
            // Created before the try so the method returns a non-null list even when an exception
            // is thrown before the assignment below.
            List<Argotic.Syndication.RssItem> listaNoticias = new List<Argotic.Syndication.RssItem>();
            // Every exception inside is swallowed, including UriFormatException from a malformed
            // url, ArgumentNullException from a null one and any failure while loading. Callers
            // therefore cannot tell a failed read from a feed with no items.
            try
            {
                // Load the feed ... all we need to do is give the url as a string.
                Argotic.Common.SyndicationResourceLoadSettings settings = new Argotic.Common.SyndicationResourceLoadSettings();
                // The limit of 10 only takes effect because this settings object is passed to
                // Create below.
                settings.RetrievalLimit = 10;
                // Relative or malformed strings throw here; for example "feed.xml" has no scheme,
                // cannot be parsed as an absolute URI and ends in the catch.
                Uri rssFeedLocation1 = new Uri(url);
                var rssFeed1 = Argotic.Syndication.RssFeed.Create(rssFeedLocation1, settings);
                // ToList copies the channel items into a new list that replaces the empty one. If
                // Channel or Items were null, the resulting exception would leave the empty list
                // in place.
                listaNoticias = rssFeed1.Channel.Items.ToList();
            }
            catch (Exception)
            {
                // A feed that cannot be read yields an empty list.
            }

            // Return our readed feed.
            return listaNoticias;
        }
    }
}
