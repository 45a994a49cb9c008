/*
 * Names four filling alignments: left, right, center and ToRL.
 */
using Draberix.Framework.Core.Helpers;

namespace Draberix.Framework.Core
{
    public enum FillingAlignment { ToLeft, ToRight, ToCenter, ToRL }
}
