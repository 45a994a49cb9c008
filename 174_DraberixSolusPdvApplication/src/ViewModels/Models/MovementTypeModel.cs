/*
 * A movement type with a nullable Id, a code and a name.
 */
using System;

namespace Draberix.Solus.Pdv.Application.ViewModels.Models
{
    public class MovementTypeModel
    {
        public Guid? Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
    }
}
