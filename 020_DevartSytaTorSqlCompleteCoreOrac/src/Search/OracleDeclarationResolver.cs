/*
 * Resolves Oracle declarations by building on the shared resolver. It widens the declaration types
 * searched as sources and owners, and it makes an enclosing package the local owner of a member;
 * that package can be found directly or through a resolved synonym. After base resolution
 * succeeds, it reworks some typed declarations. Collection types and sequences get members copied
 * from the built-in "Collection" or "Sequence" data type. Collections and functions get an
 * internal call-operator member. A declaration typed by a table source gets a record built from
 * that source's columns.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete.Core.SyntaxContexts;
using Devart.Shell;
using Devart.Shell.Common;
using Devart.Shell.Drawing;
using Devart.SytaTor.SqlComplete.Core.Search;
using Devart.SytaTor.LanguageService;

namespace Devart.SytaTor.SqlComplete.Core.Oracle.Search
{
    public class OracleDeclarationResolver : DeclarationResolver
    {
        public OracleDeclarationResolver(IIocContainer container, ISqlCompleteEnvironmentDescriptor environment)
            : base(container, environment)
        {
        }

        /// <summary>
        /// Any schema-level type in the request adds Database as a source, and any package-level
        /// type adds Package and Synonym. The base expansion then runs again over the widened set,
        /// so the added types bring in their own sources. The requested types are always part of
        /// the result.
        /// </summary>
        protected override BitSet GetSourceTypes(BitSet type)
        {
            BitSet sourceTypeSet = base.GetSourceTypes(type);

            if (IntersectionMasks(DeclarationType.SchemaLevelObjects, type))
            {
                sourceTypeSet |= DeclarationType.Database;
            }

            if (IntersectionMasks(DeclarationType.PackageLevelObjects, type))
            {
                sourceTypeSet |= DeclarationType.Package | DeclarationType.Synonym;
            }

            sourceTypeSet |= base.GetSourceTypes(sourceTypeSet);
            return type | sourceTypeSet;
        }

        /// <summary>
        /// A package-level member can be owned locally by either a package specification or a
        /// package body.
        /// </summary>
        protected override BitSet GetLocalOwnersTypes(BitSet type)
        {
            BitSet ownerTypeSet = base.GetLocalOwnersTypes(type);

            if (IntersectionMasks(DeclarationType.PackageLevelObjects, type))
            {
                ownerTypeSet |= DeclarationType.Package | DeclarationType.PackageBody;
            }
            return ownerTypeSet;
        }

        /// <summary>
        /// Walks up from the member itself through its parents and returns the first package it
        /// meets. For a synonym, it returns the package that synonym resolves to. A synonym that is
        /// unresolved or points to something else is passed over, and the walk goes on to its
        /// parent. Returns null when the chain ends without a package.
        /// </summary>
        private IDeclaration GetOwnerPackage(IDeclaration member)
        {
            for (; member != null; member = member.Parent)
            {
                if (member.Type == DeclarationType.Package)
                {
                    return member;
                }

                if (member.Type == DeclarationType.Synonym)
                {
                    IDeclarationReference reference = member as IDeclarationReference;
                    if (reference != null && reference.State == ReferenceState.Resolved &&
                        reference.ReferencedDeclaration.Type == DeclarationType.Package)
                    {
                        return reference.ReferencedDeclaration;
                    }
                }
            }

            return null;
        }

        protected override IDeclaration GetLocalOwner(IDeclaration declaration)
        {
            // The base owner is used only when no package encloses the declaration.
            return GetOwnerPackage(declaration) ?? base.GetLocalOwner(declaration);
        }

        protected override bool ResolveTypedDeclaration(ITypedDeclaration typedDeclaration, IDefaultNameMap defaultOwners, IIncompletesStorage loader)
        {
            bool success = base.ResolveTypedDeclaration(typedDeclaration, defaultOwners, loader);

            // Oracle-specific handling runs only after base resolution succeeded; a failed base
            // result is returned unchanged.
            if (success)
            {
                if (typedDeclaration.Type == DeclarationType.CollectionType)
                {
                    // A collection gets both the Collection members and the call-operator member,
                    // and it fails if the Collection type can't be found.
                    return ResolveObjectWithParentheses(typedDeclaration, defaultOwners, loader);
                }
                if (typedDeclaration.Type == DeclarationType.Function)
                {
                    // A function always succeeds here and only gains the call-operator member.
                    PrepareTypedDeclarationToResolve(typedDeclaration);
                    return true;
                }

                if (typedDeclaration.Type == DeclarationType.Sequence)
                {
                    // A sequence fails if no "Sequence" data type is found, even though base
                    // resolution succeeded.
                    return ResolveSuperType(typedDeclaration, typedDeclaration.Type, defaultOwners, loader);
                }

                // Only declarations of other types reach this point, and only those whose resolved
                // type is a table source get a synthetic record.
                if (typedDeclaration.IsResolved && TypesTree.IsTableSource(typedDeclaration.TypeDeclaration))
                {
                    CreateRecordFromTableSource(typedDeclaration.TypeDeclaration as CompositeDeclaration, typedDeclaration as TypedDeclaration, loader);
                }
            }
            return success;
        }

        private bool ResolveObjectWithParentheses(ITypedDeclaration typedDeclaration, IDefaultNameMap defaultOwners, IIncompletesStorage loader)
        {
            if (ResolveSuperType(typedDeclaration, typedDeclaration.Type, defaultOwners, loader))
            {
                PrepareTypedDeclarationToResolve(typedDeclaration);
                return true;
            }
            return false;
        }

        /// <summary>
        /// The cast requires the typed declaration to also be composite, and it throws
        /// InvalidCastException otherwise. The added member is named with the function-call
        /// operator text and returns the declaration's data type, so the declaration can be called
        /// with parentheses.
        /// </summary>
        private void PrepareTypedDeclarationToResolve(ITypedDeclaration typedDeclaration)
        {
            ICompositeDeclaration parent = (ICompositeDeclaration)typedDeclaration;
            FunctionDeclaration result = new FunctionDeclaration(FunctionCallOperatorToken.OperatorText,
                                                       DeclarationType.InternalMember, null, parent.Location)
            { DataTypeInfo = typedDeclaration.DataTypeInfo };

            // The TextSpan property is copied only when the source declaration supports it.
            if (typedDeclaration.Properties != null && typedDeclaration.Properties.IsPropertySupported("TextSpan"))
            {
                result.Properties.SetProperty("TextSpan", typedDeclaration.Properties.GetProperty<TextSpan>("TextSpan"));
            }

            parent.Members.Add(result);
        }

        private bool ResolveSuperType(ITypedDeclaration typedDeclaration, BitSet type, IDefaultNameMap defaultOwners, IIncompletesStorage loader)
        {
            Point position = GetPosition(typedDeclaration);
            // Any type other than CollectionType searches for "Sequence"; for example, a call with
            // Sequence searches "Sequence".
            string searchName = type == DeclarationType.CollectionType ? "Collection" : "Sequence";

            IList<IDeclaration> collections = FindDeclarations(new[] { searchName }, position,
                                                                Environment.LegalScopes, defaultOwners,
                                                                DeclarationType.AllDataTypes, loader, null);
            if (!collections.IsNullOrEmpty())
            {
                // Only the first match is used when several data types share the name.
                DeclarationExtensions.CopyMembers(typedDeclaration, collections[0]);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Replaces the target's table-source type with a record whose variable members mirror the
        /// columns. A source with no columns clears the target's type instead.
        /// </summary>
        private void CreateRecordFromTableSource(ICompositeDeclaration tableSource, TypedDeclaration target, IIncompletesStorage loader)
        {
            // Columns are loaded before they are read, so the members list is filled even if it
            // was loaded lazily.
            tableSource.LoadMembers(DeclarationType.Column, loader);
            IList<IDeclaration> columns = tableSource.Members.GetMembersOfType(DeclarationType.Column);
            if (columns.Count == 0)
            {
                target.TypeDeclaration = null;
                return;
            }

            IDeclarationRenderer renderer = Container.Resolve<IDeclarationRenderer>();
            // The record is named after the target's data type string and marked as a declaring
            // member.
            CompositeDeclaration record = new CompositeDeclaration(
                target.DataTypeInfo.GetTypeString(null),
                DeclarationType.Record,
                new ImageDescriptor(renderer.GetImageIndex(DeclarationType.Record)),
                tableSource.Location)
            { Options = CompletionTextOptions.IsDeclaringMember };

            ImageDescriptor columnIconDescriptor = new ImageDescriptor(renderer.GetImageIndex(DeclarationType.Variable));

            foreach (IDeclaration column in columns)
            {
                Declaration recordMember = null;
                ITypedDeclaration columnTyped = column as ITypedDeclaration;
                // A column that is a reference to an untyped declaration becomes a plain variable.
                // Otherwise the member is a typed variable that carries the column's data type.
                if (columnTyped == null)
                {
                    IDeclarationReference reference = column as IDeclarationReference;
                    if (reference != null)
                    {
                        columnTyped = reference.ReferencedDeclaration as ITypedDeclaration;
                        if (columnTyped == null)
                        {
                            recordMember = new Declaration(column.Name, DeclarationType.Variable,
                                                           columnIconDescriptor, column.Location);
                        }
                    }
                }

                if (recordMember == null)
                {
                    recordMember = new TypedDeclaration(column.Name, DeclarationType.Variable,
                                                        columnTyped.DataTypeInfo, columnIconDescriptor, column.Location);
                }

                // IsQuoted is copied only together with ScriptMoniker, never on its own.
                if (column.Properties.IsPropertySupported("ScriptMoniker"))
                {
                    recordMember.Properties.SetProperty("ScriptMoniker", column.Properties.GetProperty<string>("ScriptMoniker"));
                    if (column.Properties.IsPropertySupported("IsQuoted"))
                    {
                        recordMember.Properties.SetProperty("IsQuoted", column.Properties.GetProperty<bool>("IsQuoted"));
                    }
                }

                record.Members.Add(recordMember);
            }

            target.TypeDeclaration = record;
        }
    }
}
