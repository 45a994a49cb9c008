/*
 * Lists product note kinds: the COM, SEM, MUITO and POUCO markers, plus simple, all, required,
 * frequent and recent notes.
 */
namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public enum ProductNoteType
    {
        COM,
        SEM,
        MUITO,
        POUCO,
        SimpleProductNote,
        AllNotes,
        Required,
        Frequent,
        Recents
    }
}
