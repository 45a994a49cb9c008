// Namespaces the files name whose types now stand in Draberix.Solus.MidiaIndoor and the referenced libraries.
namespace Draberix.Solus.MidiaIndoor.Class { }
namespace Draberix.Solus.MidiaIndoor.Functions { }
namespace Draberix.Solus.MidiaIndoor.Models { }
namespace Draberix.Solus.MidiaIndoor.Visual.Dialog { }
namespace Draberix.Model.Core.Applications { }
namespace Draberix.Framework.Core.Db { }
namespace Draberix.Controls.Custom { }
namespace Draberix.Controls.Models { }
namespace Draberix.Forms.Administrator.Software.Solus.Midia_Indoor.View.midia_indoor { }
namespace Draberix.LogEvents { }
namespace Draberix.ExtensionMethods { }
namespace Argotic.Core { }
namespace Argotic.Syndication.Specialized { }
namespace Microsoft.WindowsAPICodePack.Dialogs { }
namespace Draberix.Beldelin.MidiaIndoor.db { }
