// Namespaces the comanda files name in their using lines; no type of them is used.
namespace Draberix.Database.Attributes { }
namespace Draberix.Database.BaseObjects { }
namespace Draberix.Database.Exceptions { }
namespace Draberix.Solus.Entity.Enums { }
namespace Draberix.Solus.Entity.Extensions { }
namespace Draberix.Solus.Param.Exceptions { }
