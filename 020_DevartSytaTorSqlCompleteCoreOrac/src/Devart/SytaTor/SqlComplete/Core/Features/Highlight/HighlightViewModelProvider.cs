using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Devart.Shell;
using Devart.Shell.Core.Collections;
using Devart.SytaTor.LanguageService;
using Devart.SytaTor.LanguageService.Lexer;
using Devart.SytaTor.SqlComplete.Core.Features.Common.Interfaces;

namespace Devart.SytaTor.SqlComplete.Core.Features.Highlight
{
	/// <summary>
	/// The keywords of the block (BEGIN … END, CASE … END CASE, IF … END IF) whose keyword is at
	/// the caret: the places of its tokens, for showing them together.
	/// </summary>
	public class HighlightViewModelProvider : ISqlCompleteViewModelProvider
	{
		private readonly IIocContainer container;
		private readonly ISqlCompleteEnvironmentDescriptor environment;
		private readonly IStringListEx lines;

		public HighlightViewModelProvider(IIocContainer container, ISqlCompleteEnvironmentDescriptor environment, IStringListEx lines)
		{
			this.container = container;
			this.environment = environment;
			this.lines = lines;
			Blocks = new List<Point>();
		}

		/// <summary>
		/// The starts of the block's keyword tokens, in text order; empty when the caret is on none.
		/// </summary>
		public IList<Point> Blocks { get; private set; }

		public void Initialize(EntireContext context)
		{
			Blocks = new List<Point>();
			List<HighlightItem> items = GetItems();
			if (context == null || items.Count == 0)
			{
				return;
			}
			List<IToken> tokens = GetTokens();
			var open = new List<Block>();
			for (int i = 0; i < tokens.Count; i++)
			{
				int used;
				Block top = open.LastOrDefault();
				if (top != null && (used = MatchEnd(items, top.GroupId, tokens, i)) > 0)
				{
					top.Tokens.AddRange(tokens.Skip(i).Take(used));
					open.RemoveAt(open.Count - 1);
					if (SetBlocks(top, context.Position))
					{
						return;
					}
					i += used - 1;
					continue;
				}
				HighlightItem begin = items.FirstOrDefault(item => item.Location == ItemLocation.BlockBegin && item.Tokens[0] == tokens[i].Type);
				if (begin != null)
				{
					var block = new Block(begin.GroupId);
					block.Tokens.Add(tokens[i]);
					open.Add(block);
					continue;
				}
				if (top != null && items.Any(item => item.GroupId == top.GroupId && item.Location == ItemLocation.BlockMiddle && item.Tokens[0] == tokens[i].Type))
				{
					top.Tokens.Add(tokens[i]);
				}
			}
		}

		/// <summary>
		/// The number of tokens from index that close a block of the group; 0 when they do not.
		/// </summary>
		private static int MatchEnd(List<HighlightItem> items, int groupId, List<IToken> tokens, int index)
		{
			foreach (HighlightItem item in items.Where(item => item.GroupId == groupId && item.Location == ItemLocation.BlockEnd))
			{
				int matched = 0;
				while (matched < item.Tokens.Length && index + matched < tokens.Count && tokens[index + matched].Type == item.Tokens[matched])
				{
					matched++;
				}
				int required = item.RequiredTokensCount > 0 ? item.RequiredTokensCount : item.Tokens.Length;
				if (matched >= required)
				{
					return matched;
				}
			}
			return 0;
		}

		private bool SetBlocks(Block block, Point caret)
		{
			if (!block.Tokens.Any(t => t.Start.Y == caret.Y && t.Start.X <= caret.X && caret.X <= t.Start.X + t.Text.Length))
			{
				return false;
			}
			Blocks = block.Tokens.Select(t => t.Start).ToList();
			return true;
		}

		/// <summary>
		/// The items of groups 1, 2, … up to the first group that has none.
		/// </summary>
		private List<HighlightItem> GetItems()
		{
			var blocksContainer = container.Resolve<IHighlightBlocksContainer>();
			var items = new List<HighlightItem>();
			for (int groupId = 1; ; groupId++)
			{
				List<HighlightItem> group = blocksContainer.GetHighlightBlocks(groupId).ToList();
				if (group.Count == 0 || group.Any(item => item.GroupId != groupId))
				{
					return items;
				}
				items.AddRange(group);
			}
		}

		private List<IToken> GetTokens()
		{
			var text = lines as StringListEx;
			if (text == null)
			{
				text = new StringListEx();
				for (int i = 0; i < lines.Count; i++)
				{
					text.Add(lines[i]);
				}
			}
			return container[environment.FactoryId].Resolve<ITokenSourceProvider>().GetTokens(text, true).ToList();
		}

		private class Block
		{
			public Block(int groupId)
			{
				GroupId = groupId;
				Tokens = new List<IToken>();
			}

			public int GroupId { get; }

			public List<IToken> Tokens { get; }
		}
	}
}
