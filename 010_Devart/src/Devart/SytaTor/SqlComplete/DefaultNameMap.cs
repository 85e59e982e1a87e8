using System.Collections.Generic;
using Devart.SytaTor.DeclarationRepository;

namespace Devart.SytaTor
{
	internal class DefaultNameMap : IDefaultNameMap
	{
		private readonly Dictionary<DeclarationType, string> owners = new Dictionary<DeclarationType, string>();

		public void SetCurrentOwner(DeclarationType type, string owner)
		{
			owners[type] = owner;
		}
	}
}
