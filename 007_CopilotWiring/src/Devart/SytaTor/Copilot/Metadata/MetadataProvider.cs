using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Devart.Shell;
using Devart.Shell.Common;
using Devart.SytaTor.Copilot.Data;

namespace Devart.SytaTor.Copilot.Metadata
{
	/// <summary>
	/// The providers registered by kind of declaration; a kind compares by its bits, so a key
	/// must equal the tool's exactly.
	/// </summary>
	public abstract class MetadataProvider : ICopilotMetadataProvider
	{
		private readonly Dictionary<BitSet, IDbObjectMetadataProvider> providers = new Dictionary<BitSet, IDbObjectMetadataProvider>();

		protected MetadataProvider(IIocContainer container)
		{
		}

		protected void RegisterProvider(BitSet declarationType, IDbObjectMetadataProvider provider)
		{
			providers[declarationType] = provider;
		}

		public Task<ObjectMetadataResult> GetMetadataAsync(BitSet declarationType, CopilotContext context, ParametersMap parameters, CancellationToken cancellationToken)
		{
			if (!providers.TryGetValue(declarationType, out IDbObjectMetadataProvider provider))
			{
				throw new NotSupportedException(string.Format(CopilotSR.NoMetadataProvider, declarationType));
			}
			return provider.GetMetadataAsync(context, parameters, cancellationToken);
		}
	}
}
