/*
 * Declares shared form types: a three-state execution status, insert and update callback delegates
 * that pass back an int code, the actions for a filled control, and the comparison rules for
 * searches.
 */
using System.Windows.Forms;
using Draberix.Database;
using Draberix.Params;
using Draberix.Models;
using Draberix.Log_Events;
using Draberix.Resources;

namespace Draberix.Forms
{
    public enum ItemExecution
    {
        NotExecuted,
        IsExecuting,
        IsExecuted
    }

    /// <summary>
    /// Code is an out parameter, so every handler must assign it before returning.
    /// </summary>
    public delegate void InsertEventHandler(out int Code);
    
    /// <summary>
    /// Code is passed by ref, so the caller supplies a starting value that the handler may read or
    /// replace.
    /// </summary>
    public delegate void UpdateConsultEventHandler(ref int Code);

    public enum enmFilledControlAction
    {
        ShowMessage,
        ShowMessageAndFocus,
        Focus,
        NoAction
    }

    public enum enmRegraPesquisa
    {
        IGUAL,
        DIFERENTE,
        ENTRE,
        MAIOR_QUE,
        MENOR_QUE,
        MAIOR_IGUAL_QUE,
        MENOR_IGUAL_QUE,
        INCIA_COM,
        TERMINA_COM,
        CONTEM,
        NAO_CONTEM,
        NAO_INCIA_COM,
        NAO_TERMINA_COM,
        IS_NULL,
        IS_NOT_NULL
    }
}
