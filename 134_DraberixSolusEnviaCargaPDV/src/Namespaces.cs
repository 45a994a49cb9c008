// Namespaces the load files name in their using lines; no type of them is used.
namespace Draberix.Models.Administration { }
namespace Draberix.Models.Administration.Models { }
namespace Draberix.Models.Class { }
namespace Draberix.Dialog.Shell { }
namespace Draberix.Dialog.Questions { }
namespace Draberix.Controls.LogMonitorEvent { }
namespace Draberix.Controls.Enums { }
namespace Draberix.Installer { }
namespace Draberix.Class.ImpCadergato { }
namespace Draberix.Class.ImpCadOperadorCaixa { }
namespace Draberix.Sql_Assistant.Database { }
namespace Draberix.Sql_Assistant.Core { }
namespace Draberix.DataManager.Estrutura { }
namespace Draberix.CertificadoDigital { }
