/*
 * Runs a documentation job from the command line. ReadOption stores each documenter option in a
 * private field and passes unknown options to the base class. BeforeDoWork checks that a project
 * file or a connection was given and checks the logo file. DoWorkInternal builds the model through
 * DocModelBuilder, from the project file, the command-line connection or both. It then selects the
 * target databases, copies the stored option fields onto the generation settings and runs
 * generation. The fields hold values only after ReadOption has run. Errors raised by the
 * repository service are traced and printed as error lines.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Devart.SytaTor.Documenter.Model;
using Devart.SytaTor.Repository;
using Devart.SytaTor.Utils.ConsoleMode;
using Devart.Shell;
using Devart.Shell.Common;
using Devart.Shell.Core.CommandLine;

namespace Devart.SytaTor.Documenter.ConsoleMode
{
    public abstract class CommandLineProvider : ConnectableCommandLineProvider
    {
        #region ' Fields '

        private string projFile;
        /// <summary>
        /// Raw value of the database option: a comma-separated list of names, or the word
        /// ALLDATABASES. DoWorkInternal may fill it from the connection's own database.
        /// </summary>
        private string databases;
        /// <summary>
        /// Null means no documentformat option was given, so InitializeOptions leaves the
        /// generation file format unchanged.
        /// </summary>
        private FileFormat? fileFormat;
        private string author;
        private string copyright;
        private string created;
        private string docLogo;
        private string docTitle;
        private string docDescription;
        private string path;
        private string output;
        /// <summary>
        /// Null means the breadcrumbs option was absent, which keeps the model's own setting rather
        /// than forcing false.
        /// </summary>
        private bool? breadcrumbs;

        /// <summary>
        /// ReadOption skips any option this validator recognizes. ValidateCommamdLine runs it
        /// before the base validation.
        /// </summary>
        private readonly CommandLineDevopsValidator devopsValidator = new CommandLineDevopsValidator("DevopsSupport");

        #endregion

        #region ' Init '

        public CommandLineProvider(Guid provider)
            : base(provider, false)
        {
            // Later passed to DocModelBuilder.SetTargetDatabases. There Stop selects the Break
            // error-handling mode, and every other value except Ignore and Skip is rejected.
            errorAction = ErrorAction.Stop;
        }
        #endregion

        #region ' Properties '

        /// <summary>
        /// Help text for the database option, read by GetOptionsDescription. It is virtual so a
        /// derived provider can describe the option differently.
        /// </summary>
        public virtual string DatabaseDescription
        {
            get
            {
                return DocumenterSR.DatabaseCommandLineParameterDescription;
            }
        }

        #endregion

        #region ' IEnvironmentProvider impl '

        /// <summary>
        /// Reports the single positional argument, "document", with its help text.
        /// </summary>
        public override IDictionary<string, string> GetArgumentsDescription()
        {
            return new Dictionary<string, string>
            {
                { "document", DocumenterSR.DocumenterArgumentCommandLineParameterDescription }
            };
        }
        #endregion

        /// <summary>
        /// DevOps-specific options are checked first, then the base class validates the rest of the
        /// command line.
        /// </summary>
        public override void ValidateCommamdLine(ICommandLine commandLine)
        {
            devopsValidator.Validate(commandLine);
            base.ValidateCommamdLine(commandLine);
        }

        /// <summary>
        /// Lists every exit code the documenter can return, paired with its description, for help
        /// output.
        /// </summary>
        public override List<ExitCodeInfo> GetExitCodes()
        {
            return new List<ExitCodeInfo>
                {
                    new ExitCodeInfo(ErrorCodes.Success, ShellSR.ErrorCodesSuccess),
                    new ExitCodeInfo(ErrorCodes.CtrlBreak, ShellSR.ErrorCodesCtrlBreak),
                    new ExitCodeInfo(ErrorCodes.UsageError, ShellSR.ErrorCodesUsageError),
                    new ExitCodeInfo(ErrorCodes.IllegalArgumentDuplication, ShellSR.ErrorCodesIllegalArgumentDuplication),
                    new ExitCodeInfo(ErrorCodes.UnsatisfiedAgrumentDependency, ShellSR.ErrorCodesUnsatisfiedAgrumentDependency),
                    new ExitCodeInfo(ErrorCodes.InvalidArgumentValue, ShellSR.ErrorCodesInvalidArgumentValue),
                    new ExitCodeInfo(ErrorCodes.TrialExpired, ShellSR.ErrorCodesTrialExpired),
                    new ExitCodeInfo(ErrorCodes.ProjectFileCorrupted, ConsoleSR.ErrorCodesProjectFileCorrupted),
                    new ExitCodeInfo(ErrorCodes.ServerConnectionFail, ConsoleSR.ErrorCodesServerConnectionFail),
                    new ExitCodeInfo(ErrorCodes.ResourceUnavailable, ConsoleSR.ErrorCodesResourceUnavailable),
                    new ExitCodeInfo(ErrorCodes.NoObjectToPerformOperation, ConsoleSR.ErrorCodesNoObjectToPerformOperation)
                };
        }

        /// <summary>
        /// Adds the documenter's own option names to the base set. IDictionary.Add rejects a key
        /// that is already present, so these names must differ from the base option names.
        /// </summary>
        public override IDictionary<string, string> GetOptionsDescription(string argument, CommandLineOutputFormatType formatType)
        {
            IDictionary<string, string> options = base.GetOptionsDescription(argument, formatType);
            options.Add("projfile", DocumenterSR.ProjfileCommandLineParameterDescription);
            options.Add("database", DatabaseDescription);
            options.Add("documentformat", DocumenterSR.DocumentFormatCommandLineParameterDescription);
            options.Add("author", DocumenterSR.AuthorCommandLineParameterDescription);
            options.Add("copyright", DocumenterSR.CopyrightCommandLineParameterDescription);
            options.Add("created", DocumenterSR.CreatedCommandLineParameterDescription);
            options.Add("doclogo", DocumenterSR.DocLogoCommandLineParameterDescription);
            options.Add("doctitle", DocumenterSR.DocTitleCommandLineParameterDescription);
            options.Add("docdescription", DocumenterSR.DocDescriptionCommandLineParameterDescription);

            options.Add("breadcrumbs", DocumenterSR.BreadcrumbsCommandLineParameterDescription);
            options.Add("path", DocumenterSR.PathCommandLineParameterDescription);
            options.Add("output", DocumenterSR.OutputCommandLineParameterDescription);

            return options;
        }

        /// <summary>
        /// Matches the option on its lowercased invariant name, so "DocTitle" and "doctitle" both
        /// reach the same case. Names not handled here fall through to the base class.
        /// </summary>
        public override void ReadOption(string argument, ICommandLineOption option)
        {
            string argumentNameLower = option.Name.ToLowerInvariant();

            if (devopsValidator.IsDevopsOption(option))
                return;

            ValidateOption(argument, argumentNameLower);

            switch (argumentNameLower)
            {
                case "path":
                    path = option.Value;
                    break;
                case "output":
                    output = option.Value;
                    break;
                case "projfile":
                    projFile = option.Value;
                    break;
                case "database":
                    databases = option.Value;
                    break;
                case "documentformat":
                    // Compares the lowercased value with the lowercased enum names. For example
                    // "HTML" gives FileFormat.Html and "markdown" gives FileFormat.Markdown. Any
                    // other value, such as "docx", throws InvalidArgumentValue.
                    fileFormat = string.Compare(option.Value.ToLower(), FileFormat.Pdf.ToString().ToLower()) == 0 ?
                        FileFormat.Pdf : string.Compare(option.Value.ToLower(), FileFormat.Html.ToString().ToLower()) == 0 ?
                        FileFormat.Html : string.Compare(option.Value.ToLower(), FileFormat.Markdown.ToString().ToLower()) == 0 ?
                        FileFormat.Markdown : throw new CommandLineException(ErrorCodes.InvalidArgumentValue, string.Format(CultureInfo.CurrentCulture,
                        ErrorsRes.CmdLineInvalidSwitchValue, option.Name, option.Value));
                    break;
                case "author":
                    author = option.Value;
                    break;
                case "copyright":
                    copyright = option.Value;
                    break;
                case "created":
                    created = option.Value;
                    break;
                case "doclogo":
                    docLogo = option.Value;
                    break;
                case "doctitle":
                    docTitle = option.Value;
                    break;
                case "docdescription":
                    docDescription = option.Value;
                    break;
                case "breadcrumbs":
                    // ConvertToBool returns null for a value it cannot read as a boolean, and that
                    // value is reported as InvalidArgumentValue.
                    bool? hasBreadcrumbs = ConvertToBool(option.Value);
                    if (hasBreadcrumbs == null)
                        throw new CommandLineException(ErrorCodes.InvalidArgumentValue, string.Format(CultureInfo.CurrentCulture, ErrorsRes.CmdLineInvalidSwitchValue, option.Name, option.Value));

                    breadcrumbs = hasBreadcrumbs.Value;
                    break;
                default:
                    base.ReadOption(argument, option);
                    break;
            }
        }

        /// <summary>
        /// Sends the full exception to the tracer but shows only its message on the console. It is
        /// also used as the repository service's error callback.
        /// </summary>
        internal void WriteErrorMessage(Exception exception)
        {
            Tracer.WriteException(exception);
            base.WriteCategoryLine(ErrorCategory.Error, exception.Message);
        }

        /// <summary>
        /// With no connection string the base preparation is skipped entirely, so ConnectionSupport
        /// can stay unset. The project-file path in DoWorkInternal reads it with the
        /// null-conditional operator for that reason.
        /// </summary>
        protected override void PrepareConnections()
        {
            // We have connections from project file otherwise use connections from command line parameters like
            // assistant
            if (!string.IsNullOrEmpty(ConnectionString))
                base.PrepareConnections();
        }

        /// <summary>
        /// Fails with UnsatisfiedAgrumentDependency when neither a project file nor a connection is
        /// given. A missing logo file fails with ResourceUnavailable only when warnings abort the
        /// run. Otherwise the run continues with a warning, and InitializeOptions still passes the
        /// missing path to the model.
        /// </summary>
        protected override void BeforeDoWork(ICommandLine commandLine)
        {
            base.BeforeDoWork(commandLine);

            if (string.IsNullOrEmpty(projFile) && string.IsNullOrEmpty(ConnectionString))
            {
                throw new CommandLineException(ErrorCodes.UnsatisfiedAgrumentDependency,
                string.Format(DocumenterSR.CommandLineCheckOptionsErrorMessageTemplate, "connection", "projfile"));
            }

            if (!string.IsNullOrEmpty(docLogo) && !File.Exists(docLogo))
            {
                string message = string.Format(Devart.Shell.ErrorsRes.FileNotExists, docLogo);

                if (AbortOnWarnings())
                {
                    throw new CommandLineException(ErrorCodes.ResourceUnavailable, message);
                }

                WriteCategoryLine(ErrorCategory.Warning, message);
            }
        }

        /// <summary>
        /// Returns an exit code rather than throwing for the failures it expects. Those are errors
        /// from opening the project file and a cancelled generation; other exceptions propagate to
        /// the caller.
        /// </summary>
        protected override int DoWorkInternal(ICommandLine commandLine)
        {
            DocModelBuilder docModelBuilder = new DocModelBuilder(Container, Output, CreateRepositoryService());

            if (!string.IsNullOrEmpty(projFile))
            {
                // A missing project file is thrown as ResourceUnavailable, not returned. Errors
                // inside BuildFromProjectFile (ProjectFileCorrupted, ServerConnectionFail) are
                // instead printed and their exit code returned.
                if (!File.Exists(projFile))
                {
                    throw new CommandLineException(ErrorCodes.ResourceUnavailable, string.Format(ErrorsRes.FileNotExists, projFile));
                }

                try
                {
                    docModelBuilder.BuildFromProjectFile(projFile, ConnectionSupport?.DataConnection);
                }
                catch (CommandLineException ex)
                {
                    WriteCategoryLine(ErrorCategory.Error, ex.Message);
                    return ex.ExitCode;
                }
            }

            if (!string.IsNullOrEmpty(ConnectionString))
            {
                // When only a connection string is given, that single connection becomes the
                // builder's connection set. When a project file is also given, the connection was
                // already handed to BuildFromProjectFile.
                if (string.IsNullOrEmpty(projFile))
                {
                    docModelBuilder.SetConnection(ConnectionSupport.DataConnection);
                }

                // Example: a connection with no database option and no project file documents just
                // the database named in the connection.
                if (string.IsNullOrEmpty(projFile) && string.IsNullOrEmpty(databases))
                {
                    databases = ConnectionSupport.Database;
                }
            }

            // This call loads DocModel. It must come before CheckDocModel and InitializeOptions,
            // because the builder's GenerationModel property reads from DocModel.
            IEnumerable<IDocModel> targetServers = docModelBuilder.SetTargetDatabases(databases, errorAction);

            CheckDocModel(docModelBuilder.DocModel);

            InitializeOptions(docModelBuilder.GenerationOptions, docModelBuilder.GenerationModel, targetServers);

            // A generation stopped by a DocumenterException arrives wrapped in an
            // AggregateException, because Generate waits on a task. It is reported with the
            // CtrlBreak exit code.
            try
            {
                docModelBuilder.Generate();
            }
            catch (AggregateException ex) when (ex.InnerException is DocumenterException)
            {
                return ErrorCodes.CtrlBreak;
            }

            return ErrorCodes.Success;
        }

        /// <summary>
        /// A null result means the requirement is met. "connection" names the missing option when
        /// no connection string, project connection string or project file is present.
        /// </summary>
        protected override string CheckForRequiredOptions(string argument)
        {
            if (string.IsNullOrEmpty(ConnectionString) && string.IsNullOrEmpty(ProjectConnectionString) && string.IsNullOrEmpty(projFile))
            {
                return "connection";
            }

            return null;
        }

        /// <summary>
        /// Overrides a generation setting only when the matching option was given, so absent
        /// options keep whatever the project file or the defaults set. It is virtual so derived
        /// providers can apply extra options.
        /// </summary>
        protected virtual void InitializeOptions(GenerationOptions generationOptions, GenerationModel generationModel, IEnumerable<IDocModel> targetDatabases)
        {
            if (!string.IsNullOrEmpty(path))
            {
                generationOptions.Path = path;
            }

            if (!string.IsNullOrEmpty(output))
            {
                generationOptions.Output = output;
                // An explicit output name turns off the timestamp, so the document is written
                // under exactly the given name.
                generationOptions.AppendTimestamp = false;
            }

            if (fileFormat.HasValue)
            {
                generationOptions.FileFormat = fileFormat.Value;
            }

            if (!string.IsNullOrEmpty(author))
            {
                generationModel.Author = author;
            }

            if (!string.IsNullOrEmpty(docTitle))
            {
                generationModel.Title = docTitle;
            }

            if (!string.IsNullOrEmpty(docDescription))
            {
                generationModel.Description = docDescription;
            }

            if (!string.IsNullOrEmpty(copyright))
            {
                generationModel.Copyright = copyright;
            }

            if (!string.IsNullOrEmpty(created))
            {
                generationModel.CreatedDateFormat = created;
            }

            if (!string.IsNullOrEmpty(docLogo))
            {
                generationModel.TitleImage = docLogo;
            }

            if (breadcrumbs.HasValue)
            {
                generationModel.EnableBreadcrumbs = breadcrumbs.Value;
            }
        }

        /// <summary>
        /// Sets Included on the member named memberName at this node, if that member exists; the
        /// member must implement IIncludable or the cast throws. It then repeats the step for every
        /// item of a collection and for every member whose value is itself a DocModel, so the whole
        /// subtree is changed.
        /// </summary>
        protected void SetIncludableRecurcive(DocModel docModel, string memberName, bool include)
        {
            IProperty property = docModel.GetMember(memberName);

            if (property != null)
            {
                ((IIncludable)property).Included = include;
            }

            DocModelCollection collection = docModel as DocModelCollection;

            if (collection != null)
            {
                foreach (DocModel item in collection)
                {
                    SetIncludableRecurcive(item, memberName, include);
                }
            }

            foreach (IProperty property2 in docModel.Members)
            {
                DocModel memberDocModel = property2.Value as DocModel;

                if (memberDocModel != null)
                {
                    SetIncludableRecurcive(memberDocModel, memberName, include);
                }
            }
        }

        /// <summary>
        /// Stops the run with NoObjectToPerformOperation when the model has no "Servers" member or
        /// when no server in it is included. An empty Servers collection also fails, because All
        /// returns true for an empty sequence.
        /// </summary>
        private void CheckDocModel(DocModel docModel)
        {
            DocModelCollection databases = docModel.GetMemberValue<DocModelCollection>("Servers");

            if (databases == null || databases.All(s => { return !((DocModel)s).Included; }))
            {
                throw new CommandLineException(ErrorCodes.NoObjectToPerformOperation, ConsoleSR.ErrorCodesNoObjectToPerformOperation);
            }
        }

        /// <summary>
        /// Each run gets its own repository service backed by a new text cache. Its OnError event
        /// is wired to WriteErrorMessage so load errors reach the console.
        /// </summary>
        private RepositoryLogicService CreateRepositoryService()
        {
            RepositoryLogicService repositoryLogicService = new RepositoryLogicService(Container, new TextCache(ServiceManager.Shell.ProductInfo));
            repositoryLogicService.OnError += RepositoryLogicService_OnError;
            return repositoryLogicService;
        }

        private void RepositoryLogicService_OnError(object sender, EventArgs<Exception> e)
        {
            WriteErrorMessage(e.Value);
        }
    }
}
