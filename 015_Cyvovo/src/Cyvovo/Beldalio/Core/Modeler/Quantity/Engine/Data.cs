/*
 * Holds quantity data: a feature type owns a list of attributes, and each attribute can point to a
 * sub-attribute, which forms a chain. Disposing an attribute also disposes its SubAttribute, so
 * disposing the first attribute goes through the whole chain, one level after another.
 */
using System;
using System.Collections.Generic;

namespace Cyvovo.Beldalio.Core.Modeler.Quantity.Engine
{
	public class QuantityAttribute : IDisposable
	{
		public int ID;

		public string Value;

		public List<string> OtherValues;

		public QuantityAttribute SubAttribute;

		public QuantityAttribute()
		{
			ID = 0;
			Value = "";
			SubAttribute = null;
			OtherValues = new List<string>();
		}

		private void ReleaseResources()
		{
			if (SubAttribute != null)
			{
				((IDisposable)SubAttribute).Dispose();
			}
			if (OtherValues != null)
			{
				IDisposable disposable = OtherValues as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				ReleaseResources();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
	public class QuantityFeatureType : IDisposable
	{
		public int ID;

		public List<QuantityAttribute> Attributes;

		private void ReleaseResources()
		{
			if (Attributes != null)
			{
				IDisposable disposable = Attributes as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
		}

		/// <summary>
		/// The constructor leaves Attributes null, so callers must assign it before they use it;
		/// ReleaseResources checks for null.
		/// </summary>
		public QuantityFeatureType()
		{
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				ReleaseResources();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
