// Namespaces the entity files name in their using lines; no type of them is used.
namespace Draberix.ExtensionMethods { }
namespace Draberix.Solus.Entity.Entries { }
namespace Draberix.Solus.Entity.Interfaces { }
namespace Draberix.Solus.Entity.Properties { }
