/*
 * Declares an internal attribute named PreserveAttribute with two public boolean fields, which can
 * be applied to classes, constructors, delegates, enums, events, fields, interfaces, methods,
 * properties and structs. Xamarin linkers match an attribute by this name and keep the elements it
 * marks when trimming.
 */
using System;
using System.Net.Http;
using System.Diagnostics.CodeAnalysis;
using Draberix.Solus.Pdv.Application.RefitInternalGenerated; // Required to preserve generated internal types

#pragma warning disable
namespace Draberix.Solus.Pdv.Application.RefitInternalGenerated
{
    using global::Draberix.Solus.Pdv.Application.Services;
    using global::Draberix.Solus.Pdv.Application.ViewModels.Models;
    using global::Draberix.Solus.Pdv.Application;
    using global::System.Collections.Generic;
    using global::System.Net.Http;
    using global::System.Threading.Tasks;
    using global::Refit;
    using global::System.Net;
    using global::System;

    /// <summary>
    /// Kept out of code coverage figures because it carries no logic.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [global::System.AttributeUsage (global::System.AttributeTargets.Class | global::System.AttributeTargets.Constructor | global::System.AttributeTargets.Delegate | global::System.AttributeTargets.Enum | global::System.AttributeTargets.Event | global::System.AttributeTargets.Field | global::System.AttributeTargets.Interface | global::System.AttributeTargets.Method | global::System.AttributeTargets.Property | global::System.AttributeTargets.Struct )]
    internal sealed class PreserveAttribute : global::System.Attribute
    {

        //
        // Summary:
        //     Whether to preserve the annotated element.
        public bool AllMembers;
        //
        // Summary:
        //     Whether to preserve conditionally.
        public bool Conditional;
    }
}
