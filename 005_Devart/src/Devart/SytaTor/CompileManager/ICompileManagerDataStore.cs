/*
 * Declares a read-only view of a provider id, a data-connection support object, and lists of owner
 * names and object type names.
 */
using System;
using System.Collections.Generic;
using Devart.SytaTor;

namespace Devart.SytaTor.CompileManager
{
    interface ICompileManagerDataStore
    {
        Guid Provider { get; }

        IDataConnectionSupport DataConnection { get; }

        IList<string> Owners { get; }

        IList<string> Types { get; }
    }
}
