using Draberix.Framework.Core.Reflection;
using Draberix.Framework.Data;
using Draberix.Framework.Log;
using System.Configuration.Install;
using System.ServiceProcess;
using Draberix.Framework.Handling;
using System.Windows;
using System.Windows.Controls;
using PDV.BL;

namespace Draberix.Solus.SRV.Host
{
}
