using System.Windows.Forms;

namespace Draberix.Controls
{ 
/// <summary>
/// Representa o método que irá tratar os eventos Invalid do controle TalsatorMaskedEdit.
/// </summary>
/// <remarks>
/// Representa o método que irá tratar os eventos Invalid do controle TalsatorMaskedEdit.
/// </remarks>
public delegate void InvalidDateEventHandler();
/// <summary>
/// Representa o método que tratará os eventos de mudança de propriedade.
/// </summary>
/// <remarks>
/// Representa o método que tratará os eventos de mudança de propriedade.
/// </remarks>
public delegate void PropertyChangedEventHandler();

/// <summary>
    /// Representa o método que fará o tratalmento de fincaralidades 
    /// na inserção de um registro no controle TalsatorListView
    /// </summary>
public delegate void AddItemEventHandler(ref ListViewItem newItem);
}
