// Namespaces the CFG's files name in using directives and that hold none of the types they use.
namespace it.Forms { }
namespace it.Serialization { }
namespace it.Solus { }
namespace it.Dialog { }
namespace Draberix.Db { }
namespace Draberix.LogEvents { }
namespace Draberix.Solus.EnviaCargaPdv { }
