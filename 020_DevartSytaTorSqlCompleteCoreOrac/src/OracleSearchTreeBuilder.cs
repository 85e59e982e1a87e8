/*
 * Adjusts generic search-tree building for Oracle name resolution in two ways. AppendNamePart
 * flags name parts that carry call arguments as functions and keeps the function-call operator as
 * a plain part. BuildDefaultOwnerSearchSubTree also searches under a PUBLIC owner whenever the
 * types node is a Database node.
 */
using System;
using System.Collections.Generic;
using Devart.SytaTor;
using Devart.SytaTor.DeclarationRepository;
using Devart.SytaTor.SqlComplete;
using Devart.SytaTor.SqlComplete.Core;
using Devart.SytaTor.SqlComplete.Core.Search;
using Devart.SytaTor.SqlComplete.Core.SyntaxContexts;
using Devart.Shell;
using Devart.Shell.Common;

namespace Devart.SytaTor.SqlComplete.Core.Oracle
{
    internal class OracleSearchTreeBuilder : SearchTreeBuilder
    {
        public OracleSearchTreeBuilder(IIocContainer container) : base(container)
        {
        }

        /// <summary>
        /// The checks run in order and stop at the first match. Only criteria with no arguments and
        /// text other than the call operator reach the base implementation.
        /// </summary>
        protected override void AppendNamePart(List<NamePart> nameParts, CriteriaInfo criteria, DbObjectType allowedTypes)
        {
            // Any non-null Arguments collection, even an empty one, marks the part as a function.
            if (criteria.Arguments != null)
            {
                nameParts.Add(new NamePart
                {
                    Text = criteria.Text,
                    IsFunction = true,
                    AllowedTypes = allowedTypes,
                    MemberModifier = criteria.Access
                });
                return;
            }
            // The operator text is added without IsFunction, so it is not treated as a function
            // name itself.
            if (FunctionCallOperatorToken.OperatorText == criteria.Text)
            {
                nameParts.Add(new NamePart
                {
                    Text = criteria.Text,
                    AllowedTypes = allowedTypes,
                    MemberModifier = criteria.Access
                });
                return;
            }
            base.AppendNamePart(nameParts, criteria, allowedTypes);
        }

        /// <summary>
        /// Returns true if either the base search or the extra PUBLIC search reports success.
        /// </summary>
        protected override bool BuildDefaultOwnerSearchSubTree(string name, BuilderContext context, SearchTreeNode parentNode, TypesTreeNode typesNode, int level)
        {
            var result = base.BuildDefaultOwnerSearchSubTree(name, context, parentNode, typesNode, level);
            if (typesNode.Type == DbObjectType.Database)
            {
                // Masks the node's possible child types down to those the caller allows.
                var dbObjectType = typesNode.ChildrenMask & context.AllowedResultTypes;
                // Example: with no input name typed and at least one allowed child type, the
                // PUBLIC node matches empty input.
                var matchesEmptyInput = context.InputName.Count == 0 && dbObjectType != DbObjectType.Unknown;
                var searchTreeNode = new SearchTreeNode("PUBLIC", typesNode.Type, false, false, matchesEmptyInput, false, dbObjectType, false);
                // The non-short-circuit | ensures the PUBLIC subtree is still built when the base
                // call already returned true.
                result = result | base.BuildSearchSubTree(context, parentNode, searchTreeNode, typesNode, level);
            }
            return result;
        }
    }
}
