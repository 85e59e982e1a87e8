/*
 * Builds documentation models from database connections in two stages. BuildAsync loads each
 * connection's server description in parallel and merges the successful ones into one DocModel. It
 * also records the connection supports that DescribeAsync needs, so BuildAsync must run first.
 * DescribeAsync takes root models whose server carries the ConnectionName set by BuildAsync and
 * clones those not yet marked WasBuilt. It loads each clone's database through a describer shared
 * per connection, then builds models, resolves dependencies and copies the results back onto the
 * roots on a separate task. Failures caught per server or database are raised through
 * ErrorOccurred instead of thrown, while cancellation is thrown.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Devart.Shell;
using Devart.Shell.Common;
using Devart.SytaTor;
using Devart.SytaTor.Documenter;
using Devart.SytaTor.Documenter.SectionToInclude;
using Devart.SytaTor.Repository;
using Exception = System.Exception;

namespace Devart.SytaTor.Documenter
{
    internal sealed class DescriberController
    {
        private readonly IIocContainer container;

        /// <summary>
        /// Resolved once with the text cache; it merges the server models, builds each database
        /// model and hands out the per-type builders used for dependencies.
        /// </summary>
        private readonly DocModelDirector modelDirector;

        /// <summary>
        /// Filled by BuildAsync with one entry per describe item, in the same order;
        /// CreateDescriber searches it by connection id, and DescribeAsync refuses to run while it
        /// is null.
        /// </summary>
        private IDataConnectionSupport[] connectionSupports;

        public DescriberController(IIocContainer iocContainer, ITextCache textCache)
        {
            container = iocContainer;
            modelDirector = iocContainer.Resolve<DocModelDirector>(textCache);
        }

        /// <summary>
        /// Returns the merged model even when some servers failed to load; those failures go to
        /// ErrorOccurred, while a cancelled load throws OperationCanceledException after the model
        /// has already been built.
        /// </summary>
        public async Task<DocModel> BuildAsync(DescribeItem[] describeItems, IIncludedSection includedSection, ICategorizedErrorHandler errorHandler)
        {
            // Replaced on every call, so a later DescribeAsync can only reach connections passed
            // to the most recent BuildAsync.
            connectionSupports = new IDataConnectionSupport[describeItems.Length];
            ConnectionDescriber[] describers = new ConnectionDescriber[describeItems.Length];
            try
            {
                Task<IDbObjectModel>[] tasks = new Task<IDbObjectModel>[describers.Length];
                for (int i = 0; i < describeItems.Length; i++)
                {
                    DescribeItem describeItem = describeItems[i];
                    ConnectionDescriber describer = new ConnectionDescriber(container, describeItem.Connection.ConnectionSupport);
                    // Loads start here and run concurrently; nothing is awaited inside the loop.
                    tasks[i] = describer.LoadServerAsync(describeItem.Progress, errorHandler);
                    describers[i] = describer;
                    connectionSupports[i] = describeItem.Connection.ConnectionSupport;
                }
                // ContinueWhenAll fires once every load has ended, whether it succeeded, faulted
                // or was cancelled, so BuildDocModel must skip the tasks that did not run to
                // completion.
                DocModel result = await Task.Factory.ContinueWhenAll(tasks, (Task<IDbObjectModel>[] completed) => BuildDocModel(describeItems, includedSection, completed));
                foreach (Task<IDbObjectModel> task in tasks)
                {
                    if (task.IsFaulted && task.Exception != null)
                    {
                        Exception error = task.Exception;
                        // If the error report service treats the exception as a message, it is
                        // wrapped in a DocumenterException whose text carries the inner message;
                        // otherwise the task's AggregateException is reported unchanged.
                        if (ServiceManager.GetService<IErrorReportService>().IsMessageException(this, task.Exception))
                        {
                            error = new DocumenterException(string.Format(DocumenterSR.ErrorServerDescribe, task.Exception.InnerException.Message), task.Exception);
                        }
                        OnError(error);
                    }
                    else if (task.IsCanceled)
                    {
                        // Tasks are checked in array order, so a fault in a task after the first
                        // cancelled one is never reported.
                        throw new OperationCanceledException();
                    }
                }
                return result;
            }
            finally
            {
                // Slots stay null if creating a describer threw partway through the loop, hence
                // the null-conditional Dispose.
                for (int j = 0; j < describers.Length; j++)
                {
                    describers[j]?.Dispose();
                }
            }
        }

        /// <summary>
        /// Requires a prior BuildAsync. Collected build errors are raised only after all describers
        /// are disposed, and cancellation is then checked once more.
        /// </summary>
        public async Task DescribeAsync(IDocModel[] rootModels, IIncludedSection includedSection, IProgress progress, ICategorizedErrorHandler errorHandler)
        {
            if (connectionSupports is null)
            {
                throw new InvalidOperationException("No connections.");
            }
            Tracer.WriteInfoLine("DescriberController.DescribeAsync started");
            foreach (IDocModel docModel in rootModels)
            {
                // Roots that are already built still start and finish one progress step with an
                // empty message, so the progress passes through one step for each of them.
                if (WasBuilt(docModel))
                {
                    progress.StartProgress(string.Empty);
                    progress.FinishProgress();
                }
            }
            DescribeEntry[] entries = null;
            List<DocumenterException> errors = new List<DocumenterException>();
            try
            {
                entries = CreateDescribeEntries(rootModels);
                for (int i = 0; i < entries.Length; i++)
                {
                    DescribeEntry entry = entries[i];
                    // Databases are loaded one at a time, each awaited before the next starts.
                    entry.DbObjectModel = await entry.Describer.LoadDatabaseAsync(entry.Model, progress, errorHandler);
                    // DescribeEntry is a struct, so the modified copy must be stored back or
                    // DbObjectModel would stay null in the array.
                    entries[i] = entry;
                    progress.CancellationToken.ThrowIfCancellationRequested();
                }
                // The three synchronous build steps run on a separate task rather than on the
                // caller's thread.
                await Task.Factory.StartNew(RunBuildSteps);
                void RunBuildSteps()
                {
                    // Each step runs only if no earlier step added an error; for example, one
                    // database failing in BuildModels skips dependencies and copying, and leaves
                    // every root unchanged.
                    BuildModels(entries, progress, errors);
                    if (errors.Count == 0)
                    {
                        BuildDependencies(entries, progress, errors);
                    }
                    if (errors.Count == 0)
                    {
                        ApplyDescribedModels(entries, rootModels, includedSection, progress);
                    }
                }
            }
            finally
            {
                if (entries != null)
                {
                    foreach (DescribeEntry entry in entries)
                    {
                        // Disposes the describer of every created entry, including when loading or
                        // building threw.
                        entry.Describer?.Dispose();
                    }
                }
            }
            // Errors are raised only when nothing escaped the try block; an exception or
            // cancellation thrown earlier discards the collected ones.
            for (int j = 0; j < errors.Count; j++)
            {
                OnError(errors[j]);
            }
            progress.CancellationToken.ThrowIfCancellationRequested();
        }

        /// <summary>
        /// Runs as the ContinueWhenAll continuation; list keeps the results of completed tasks and
        /// list2 their original indices, so servers can be matched back to their describe items.
        /// </summary>
        private DocModel BuildDocModel(DescribeItem[] describeItems, IIncludedSection includedSection, Task<IDbObjectModel>[] tasks)
        {
            List<IDbObjectModel> list = new List<IDbObjectModel>(tasks.Length);
            List<int> list2 = new List<int>();
            for (int i = 0; i < tasks.Length; i++)
            {
                Task<IDbObjectModel> task = tasks[i];
                if (task.Status == TaskStatus.RanToCompletion)
                {
                    list.Add(task.Result);
                    list2.Add(i);
                    describeItems[i].Progress.StartProgress(DocumenterSR.Building);
                }
            }
            DocModel docModel = modelDirector.Build(list);
            foreach (DescribeItem describeItem in describeItems)
            {
                // Checked for every item, including those whose load failed.
                describeItem.Progress.CancellationToken.ThrowIfCancellationRequested();
            }
            IEnumerable<IDocModel> memberValue = docModel.GetMemberValue<IEnumerable<IDocModel>>("Servers");
            SectionToIncludeUtils.ApplyObjectsIncluded(docModel.GetPropertyValue<DocModel>("CoverPage"), includedSection);
            SectionToIncludeUtils.ApplyObjectsIncluded(docModel.GetMemberValue<DocModel>("Servers"), includedSection);
            int num = 0;
            foreach (IDocModel current in memberValue)
            {
                // Pairs servers with items by position through list2: if task 0 faulted and tasks
                // 1 and 2 completed, list2 is [1, 2], so the first server gets item 1's connection
                // and progress.
                DescribeItem describeItem2 = describeItems[list2[num]];
                describeItem2.Progress.CancellationToken.ThrowIfCancellationRequested();
                // The connection id stored here is what GroupByConnection later reads back as a
                // Guid to pick a describer.
                current.AddProperty(new Property("ConnectionName", describeItem2.Connection.Id, false));
                SectionToIncludeUtils.ApplyObjectsIncluded(current, includedSection);
                SectionToIncludeUtils.ApplyDatabaseObjectsIncluded(current, includedSection);
                SectionToIncludeUtils.ApplyPropertiesIncluded(current.Owner, current, includedSection);
                // Finishes the progress step that was started for this item before the merge.
                describeItem2.Progress.FinishProgress();
                num++;
            }
            return docModel;
        }

        /// <summary>
        /// Only roots not yet built get entries; each connection gets one describer shared by all
        /// its entries, and each entry describes a clone, so the root stays untouched until
        /// ApplyDescribedModels.
        /// </summary>
        private DescribeEntry[] CreateDescribeEntries(IDocModel[] models)
        {
            Dictionary<Guid, IList<IDocModel>> dictionary = GroupByConnection(models);
            if (dictionary.Count == 0)
            {
                return new DescribeEntry[0];
            }
            List<DescribeEntry> list = new List<DescribeEntry>(models.Length);
            foreach (KeyValuePair<Guid, IList<IDocModel>> item in dictionary)
            {
                // Throws ArgumentException when the connection was not part of the last BuildAsync
                // call.
                ConnectionDescriber describer = CreateDescriber(item.Key);
                foreach (IDocModel docModel in item.Value)
                {
                    list.Add(new DescribeEntry
                    {
                        Model = CloneModel(docModel),
                        Describer = describer,
                        Root = docModel
                    });
                }
            }
            return list.ToArray();
        }

        private static IDocModel CloneModel(IDocModel model)
        {
            // Assumes the model is a DocModel; any other IDocModel implementation makes the cast
            // throw.
            DocModel docModel = new DocModel(model.ObjectType);
            ((DocModel)model).CopyTo(docModel);
            return docModel;
        }

        private Dictionary<Guid, IList<IDocModel>> GroupByConnection(IDocModel[] models)
        {
            Dictionary<Guid, IList<IDocModel>> dictionary = new Dictionary<Guid, IList<IDocModel>>(models.Length);
            foreach (IDocModel docModel in models)
            {
                if (WasBuilt(docModel))
                {
                    continue;
                }
                // Groups by the ConnectionName Guid of the model's server, so roots of one server
                // land in one list in input order.
                Guid propertyValue = docModel.GetServer().GetPropertyValue<Guid>("ConnectionName");
                if (dictionary.TryGetValue(propertyValue, out var value))
                {
                    value.Add(docModel);
                }
                else
                {
                    dictionary.Add(propertyValue, new List<IDocModel>
                    {
                        docModel
                    });
                }
            }
            return dictionary;
        }

        /// <summary>
        /// Copies described clones back onto the root models, keeping each root's Included flag,
        /// which the copy would otherwise overwrite. Each entry carries the root model it was
        /// cloned from, so results go back to that root.
        /// </summary>
        private void ApplyDescribedModels(DescribeEntry[] entries, IDocModel[] rootModels, IIncludedSection includedSection, IProgress progress)
        {
            progress.StartProgress(DocumenterSR.Processing);
            try
            {
                for (int i = 0; i < entries.Length; i++)
                {
                    progress.CancellationToken.ThrowIfCancellationRequested();
                    // Only clones marked WasBuilt by BuildDependencies are copied back; roots of
                    // other entries keep their old content but still get included sections
                    // applied.
                    if (WasBuilt(entries[i].Model))
                    {
                        DocModel docModel = (DocModel)entries[i].Root;
                        bool included = docModel.Included;
                        ((DocModel)entries[i].Model).CopyTo(docModel);
                        docModel.Included = included;
                    }
                    IDocModel docModel2 = entries[i].Root;
                    SectionToIncludeUtils.ApplyObjectsIncluded(docModel2, includedSection);
                    IDocModel server = docModel2.GetServer();
                    // Property inclusion is applied to the clone, using the owner of the root's
                    // server.
                    SectionToIncludeUtils.ApplyPropertiesIncluded(server.Owner, entries[i].Model, includedSection);
                }
            }
            finally
            {
                progress.FinishProgress();
            }
        }

        /// <summary>
        /// Any exception other than cancellation becomes a DocumenterException naming the model,
        /// which is shown on the progress and added to errors, and the loop goes on with the next
        /// entry.
        /// </summary>
        private void BuildModels(DescribeEntry[] entries, IProgress progress, List<DocumenterException> errors)
        {
            progress.StartProgress(DocumenterSR.Building);
            try
            {
                for (int i = 0; i < entries.Length; i++)
                {
                    try
                    {
                        progress.CancellationToken.ThrowIfCancellationRequested();
                        if (!WasBuilt(entries[i].Model))
                        {
                            DescribeEntry entry = entries[i];
                            // entry is a copy of the array slot, but neither call reassigns its
                            // fields, so the changes they make through its references need no
                            // write-back.
                            DecryptSources(ref entry);
                            BuildModel(ref entry);
                        }
                    }
                    catch (OperationCanceledException)
                    {
                        throw;
                    }
                    catch (Exception ex)
                    {
                        DocumenterException ex2 = new DocumenterException(string.Format(CultureInfo.CurrentCulture, DocumenterSR.ErrorDescribeDatabaseModel, entries[i].Model.Name), ex, entries[i].Model.Name);
                        progress.SetMessage(ex2);
                        errors.Add(ex2);
                    }
                }
            }
            finally
            {
                progress.FinishProgress();
            }
        }

        /// <summary>
        /// Builds a fresh model from the loaded database object and copies it over the clone.
        /// </summary>
        private void BuildModel(ref DescribeEntry entry)
        {
            DocModel docModel = (DocModel)entry.Model;
            // The owner is saved before CopyTo and written back after it, so the clone keeps its
            // original Owner whatever the built model carried.
            IDocModel owner = docModel.Owner;
            ((DocModel)modelDirector.Build(entry.DbObjectModel, docModel.Owner, new BuilderContext(container, entry.Describer.GetConnectionSupport()))).CopyTo(docModel);
            docModel.GetProperty("Owner").Value = owner;
        }

        /// <summary>
        /// Runs in two passes. First, each unbuilt entry gets its dependencies built over an opened
        /// connection, is marked WasBuilt and is grouped by database object type. Then each type's
        /// builder links every model of its group against the whole grouping, so each model is
        /// linked against all built models and not only earlier ones.
        /// </summary>
        private void BuildDependencies(DescribeEntry[] entries, IProgress progress, List<DocumenterException> errors)
        {
            progress.StartProgress(DocumenterSR.Building);
            try
            {
                Dictionary<DbObjectType, IEnumerable<IDocModel>> dictionary = new Dictionary<DbObjectType, IEnumerable<IDocModel>>(entries.Length);
                for (int i = 0; i < entries.Length; i++)
                {
                    progress.CancellationToken.ThrowIfCancellationRequested();
                    if (WasBuilt(entries[i].Model))
                    {
                        continue;
                    }
                    // A new builder is resolved for each entry.
                    IDependenciesBuilder dependenciesBuilder = container.Resolve<IDependenciesBuilder>();
                    // Only DocumenterException is collected; any other exception leaves the method
                    // and skips the remaining entries.
                    try
                    {
                        IDataConnectionSupport dataConnectionSupport = entries[i].Describer.GetConnectionSupport();
                        dataConnectionSupport.Open();
                        dependenciesBuilder.Build(entries[i].DbObjectModel, entries[i].Model, entries[i].Model.Name, dataConnectionSupport);
                        // This marker is what WasBuilt tests, and it lets ApplyDescribedModels
                        // copy this clone back onto its root.
                        entries[i].Model.AddProperty(new Property("WasBuilt", true, false));
                        if (!dictionary.Keys.Contains(entries[i].DbObjectModel.Type))
                        {
                            dictionary[entries[i].DbObjectModel.Type] = new List<DocModel>();
                        }
                        ((List<DocModel>)dictionary[entries[i].DbObjectModel.Type]).Add((DocModel)entries[i].Model);
                    }
                    catch (DocumenterException ex)
                    {
                        DocumenterException ex2 = new DocumenterException(string.Format(CultureInfo.CurrentCulture, DocumenterSR.ErrorDescribeDependecies, entries[i].Model.Name), ex, entries[i].Model.Name);
                        progress.SetMessage(ex2);
                        errors.Add(ex2);
                    }
                }
                // Entries whose dependency build failed are absent here, so other models cannot
                // link to them.
                foreach (DbObjectType key in dictionary.Keys)
                {
                    IModelBuilder builder = modelDirector.GetBuilder(key);
                    IEnumerable<IDocModel> enumerable = dictionary[key];
                    foreach (DocModel item in enumerable)
                    {
                        builder.BuildDependencies(item, dictionary);
                    }
                }
            }
            finally
            {
                progress.FinishProgress();
            }
        }

        /// <summary>
        /// The container must also implement IIocContainerBuilder or the cast throws
        /// InvalidCastException; without a registered ISourceDecryptor the loaded sources stay as
        /// they are.
        /// </summary>
        private void DecryptSources(ref DescribeEntry entry)
        {
            if (((IIocContainerBuilder)container).IsRegistered<ISourceDecryptor>())
            {
                container.Resolve<ISourceDecryptor>().Decrypt(entry.Describer.GetConnectionSupport(), entry.DbObjectModel);
            }
        }

        /// <summary>
        /// Tests only that the property exists, not its value: a WasBuilt property holding false
        /// still counts as built.
        /// </summary>
        private bool WasBuilt(IDocModel model)
        {
            return model.GetProperty("WasBuilt") != null;
        }

        /// <summary>
        /// Linear search over the supports recorded by the last BuildAsync, matching on the
        /// connection model id.
        /// </summary>
        private ConnectionDescriber CreateDescriber(Guid connectionId)
        {
            for (int i = 0; i < connectionSupports.Length; i++)
            {
                if (connectionSupports[i].DataConnectionModel.Id.Equals(connectionId))
                {
                    return new ConnectionDescriber(container, connectionSupports[i]);
                }
            }
            throw new ArgumentException(string.Format("Cannot find connection with this {0} identifier.", connectionId));
        }

        /// <summary>
        /// With no handler attached, the error is dropped without notice.
        /// </summary>
        private void OnError(Exception error)
        {
            this.ErrorOccurred?.Invoke(this, new global::Devart.Shell.EventArgs<Exception>(error));
        }

        /// <summary>
        /// Model is the clone being described, Root the original it goes back to, and Describer the
        /// one shared by its connection; DbObjectModel stays null until LoadDatabaseAsync has
        /// returned for the entry.
        /// </summary>
        private struct DescribeEntry
        {
            public IDocModel Model;

            public ConnectionDescriber Describer;

            public IDbObjectModel DbObjectModel;

            public IDocModel Root;
        }

        /// <summary>
        /// A public delegate field rather than an event, so any holder of the controller can also
        /// replace or invoke it.
        /// </summary>
        public EventHandler<global::Devart.Shell.EventArgs<Exception>> ErrorOccurred;
    }
}
