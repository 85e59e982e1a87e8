using Devart.Shell;
using Devart.SytaTor.SqlComplete.Core.Features.Common;
using Devart.SytaTor.SqlComplete.Core.Features.MemberList;

namespace Devart.SytaTor.SqlComplete.Core.ContextDetection
{
	/// <summary>
	/// Makes the context helpers; every feature detects its context as the member list does.
	/// </summary>
	public class ContextHelperFactory : IContextHelperFactory
	{
		protected readonly IIocContainer container;

		public ContextHelperFactory(IIocContainer container)
		{
			this.container = container;
		}

		public virtual IContextHelper CreateHelper(SqlCompleteFeature feature, ContextHelperCreationSettings settings)
		{
			return new MemberListContextHelper(container, settings != null && settings.IsSelectionExists);
		}
	}
}
