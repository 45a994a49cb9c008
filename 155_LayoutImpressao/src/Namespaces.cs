// Namespaces GeraImpressao names in its using lines; no type of them is used.
namespace Draberix.Nfce { }
namespace FindProd.EAN { }
namespace Draberix.Solus.ControleMontagem { }
