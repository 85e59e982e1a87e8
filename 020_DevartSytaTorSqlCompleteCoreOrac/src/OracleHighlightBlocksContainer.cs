/*
 * Defines the Oracle keyword pairs that highlighting treats as matching blocks. The constructor
 * resolves token ids from SyntaxSchemaWrapper and fills one list with 12 items. These form three
 * groups: BEGIN/END, CASE/WHEN/THEN/ELSE/END CASE, and IF/THEN/ELSIF/ELSE/END IF.
 * GetHighlightBlocks filters that list by group.
 */
using System.Collections.Generic;
using System.Linq;
using Devart.SytaTor.SqlComplete.Core;
using Devart.SytaTor.SqlComplete.Core.Features.Highlight;
using Devart.Shell;
using Devart.Shell.Common;

namespace Devart.SytaTor.SqlComplete.Core.Oracle
{
    internal class OracleHighlightBlocksContainer : HighlightBlocksContainer
    {
        /// <summary>
        /// Filled once in the constructor and never modified afterwards, so the lazy Where query in
        /// GetHighlightBlocks always sees the same items.
        /// </summary>
        private readonly List<HighlightItem> items;

        public OracleHighlightBlocksContainer(IIocContainer container)
        {
            var syntaxSchemaWrapper = container.Resolve<SyntaxSchemaWrapper>(new object[0]);
            var highlightItems = new List<HighlightItem>();
            // Group 1 has only a begin and an end item. EndToken is reused as part of the end
            // items of groups 2 and 3.
            highlightItems.Add(new HighlightItem(1, ItemLocation.BlockBegin, new int[] { syntaxSchemaWrapper.BeginToken }));
            highlightItems.Add(new HighlightItem(1, ItemLocation.BlockEnd, new int[] { syntaxSchemaWrapper.EndToken }));
            highlightItems.Add(new HighlightItem(2, ItemLocation.BlockBegin, new int[] { syntaxSchemaWrapper.CaseToken }));
            // WHEN and THEN are marked Cascaded in the CASE group, while ELSE is not.
            highlightItems.Add(new HighlightItem(2, ItemLocation.BlockMiddle, new int[] { syntaxSchemaWrapper.WhenToken })
            {
                Cascaded = true
            });
            highlightItems.Add(new HighlightItem(2, ItemLocation.BlockMiddle, new int[] { syntaxSchemaWrapper.ThenToken })
            {
                Cascaded = true
            });
            highlightItems.Add(new HighlightItem(2, ItemLocation.BlockMiddle, new int[] { syntaxSchemaWrapper.ElseToken }));
            // The end item lists two tokens, END and CASE. It sets RequiredTokensCount to 1,
            // whereas the END IF item in group 3 leaves that property at its default.
            highlightItems.Add(new HighlightItem(2, ItemLocation.BlockEnd, new int[] { syntaxSchemaWrapper.EndToken, syntaxSchemaWrapper.CaseToken })
            {
                RequiredTokensCount = 1
            });
            // The IF group reuses ThenToken and ElseToken, so those tokens appear in both group 2
            // and group 3.
            highlightItems.Add(new HighlightItem(3, ItemLocation.BlockBegin, new int[] { syntaxSchemaWrapper.IfToken }));
            highlightItems.Add(new HighlightItem(3, ItemLocation.BlockMiddle, new int[] { syntaxSchemaWrapper.ThenToken })
            {
                Cascaded = true
            });
            highlightItems.Add(new HighlightItem(3, ItemLocation.BlockMiddle, new int[] { syntaxSchemaWrapper.ElsIfToken })
            {
                Cascaded = true
            });
            highlightItems.Add(new HighlightItem(3, ItemLocation.BlockMiddle, new int[] { syntaxSchemaWrapper.ElseToken }));
            highlightItems.Add(new HighlightItem(3, ItemLocation.BlockEnd, new int[] { syntaxSchemaWrapper.EndToken, syntaxSchemaWrapper.IfToken }));
            this.items = highlightItems;
        }

        /// <summary>
        /// A groupId from 1 to 3 returns that group's items. Any other value, for example 0 or 4,
        /// returns all 12 items.
        /// </summary>
        public override IEnumerable<HighlightItem> GetHighlightBlocks(int groupId)
        {
            bool flag;
            if (groupId < 1 || groupId > 3)
            {
                flag = true;
            }
            else
            {
                flag = false;
            }
            if (!flag)
            {
                return this.items.Where<HighlightItem>((HighlightItem item) => item.GroupId == groupId);
            }
            // This returns the list itself rather than a copy.
            return this.items;
        }
    }
}
