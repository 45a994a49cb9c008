namespace Draberix.Models
{
    /// <summary>
    /// State of an edit form. The forms name the same three states in several ways; each name below is
    /// one of None, Insert, Update or Searching.
    /// </summary>
    public enum enmStatusForm
    {
        None = 0,
        Insert = 1,
        Update = 2,
        Searching = 3,

        INSERT = Insert, Incluir = Insert, Include = Insert, New = Insert, Novo = Insert, fsInsert = Insert,
        fsNew = Insert, frmNew = Insert, InsertMode = Insert, dbInsert = Insert,

        UPDATE = Update, Edit = Update, Edicao = Update, Alter = Update, Alterar = Update, Modify = Update,
        CadEdit = Update, fsEdit = Update, frmEdit = Update,

        CONSULT = Searching, Consulta = Searching, Consultar = Searching, e_Consultar = Searching,
        Query = Searching, View = Searching, ViewMode = Searching
    }
}
