/*
 * Applies a ref link type to a receiver. Apply only checks that data is a RefLinkTypeInfo, throws
 * ArgumentException otherwise, and leaves the receiver unchanged.
 */
using System;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.Templates;

namespace Cyvovo.Novapoint.Core.Network
{
	public class RefLinkTypeApplier : DataApplier
	{
		public RefLinkTypeApplier()
		{
		}

		public override void Apply(object data, object receiver)
		{
			RefLinkTypeInfo ri = data as RefLinkTypeInfo;
			if (null == ri)
				throw new ArgumentException("Is not a valid RefLinkTypeInfo object", "data");
		}
	}
}
