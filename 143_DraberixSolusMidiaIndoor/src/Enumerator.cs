namespace Draberix.Solus.MidiaIndoor
{
    enum VerticalAlign { Top, Center, Bottom }

    public enum MidiaType { Video, Imagem }

    public enum TabelaPrecoGridItemType { Cabecalho, ProdutoComum, ProdutoEmPromocao }

    public enum TipoMidia
    {
        Noticia,
        VideoImagem
    }

    /// <summary>
    /// Implementers must release their full-screen grid when CloseUcFullScreenGrade is called.
    /// </summary>
    public interface IfrmGrade
    {
        void CloseUcFullScreenGrade();
    }
}
