/*
 * Autofac module that scans its own assembly for every non-interface type whose full name begins
 * with the application namespace. It registers each one under all the interfaces it implements, so
 * classes here resolve by their contracts.
 */
using Autofac;
using Draberix.Delivery.Ifood.Application.Contracts;
using Draberix.Delivery.Ifood.Application.Services;
using System;
using System.Linq;
using System.Reflection;

namespace Draberix.Delivery.Ifood.Application
{
    public class ApplicationModule : Autofac.Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            ConfigurarTipos(builder);

            base.Load(builder);
        }

        private static void ConfigurarTipos(ContainerBuilder builder)
        {
            var assembly = Assembly.GetAssembly(typeof(ApplicationModule));
            // Sorting by full name fixes the registration order, so when two types implement the
            // same interface, Autofac's default is the one whose name sorts last.
            var tipos = assembly.GetTypes().Where(n => n.FullName != null && n.FullName.StartsWith("Draberix.Delivery.Ifood.Application") && !n.IsInterface).OrderBy(n => n.FullName).Distinct().ToList();
            tipos.ForEach(n => builder.RegisterType(n).AsImplementedInterfaces());
        }
    }
}
