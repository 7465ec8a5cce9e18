using System;
using System.Collections.Generic;

namespace Cyvovo.Core.Model
{
	/// <summary>
	/// Runtime ids of object items: one number for the item's model and one for its class, both given out in the order
	/// they are first asked for, put together with the item's own id and version. An id stays the same for the whole run.
	/// </summary>
	public static class ObjectItemUtils
	{
		private static readonly object s_Lock = new object();
		private static readonly Dictionary<Guid, ushort> s_ModelNumbers = new Dictionary<Guid, ushort>();
		private static readonly Dictionary<Type, ushort> s_TypeNumbers = new Dictionary<Type, ushort>();

		/// <summary>
		/// The runtime number of the model <paramref name="modelId"/> (8 bits are kept).
		/// </summary>
		public static ushort GetRuntimeModelNumber(Guid modelId)
		{
			lock (s_Lock)
			{
				ushort number;
				if (!s_ModelNumbers.TryGetValue(modelId, out number))
				{
					number = (ushort)(s_ModelNumbers.Count + 1);
					s_ModelNumbers.Add(modelId, number);
				}
				return number;
			}
		}

		/// <summary>
		/// The runtime number of the item class <paramref name="type"/> (8 bits are kept).
		/// </summary>
		public static ushort GetRuntimeObjectItemTypeNumber(Type type)
		{
			lock (s_Lock)
			{
				ushort number;
				if (!s_TypeNumbers.TryGetValue(type, out number))
				{
					number = (ushort)(s_TypeNumbers.Count + 1);
					s_TypeNumbers.Add(type, number);
				}
				return number;
			}
		}

		/// <summary>
		/// Puts a runtime id together: model number, class number, version and id, from the highest bits down.
		/// </summary>
		public static ulong MakeRuntimeId(ushort modelNumber, ushort typeNumber, int id, ushort version)
		{
			return ((ulong)(byte)modelNumber << 56) | ((ulong)(byte)typeNumber << 48) | ((ulong)version << 32) | (uint)id;
		}

		/// <summary>
		/// The runtime id of <paramref name="item"/>, which has <paramref name="id"/> in its model.
		/// </summary>
		public static ulong MakeRuntimeId(IObjectItem item, int id, ushort version = 0)
		{
			IModel model = item.Model;
			ushort modelNumber = null == model ? (ushort)0 : GetRuntimeModelNumber(model.ModelId);
			return MakeRuntimeId(modelNumber, GetRuntimeObjectItemTypeNumber(item.GetType()), id, version);
		}
	}
}
