/*
 * Holds a solicitation's id, name and type name as plain data.
 */
using System;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class ProductSolicitationModel
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string SolicitationTypeName { get; set; }
    }
}
