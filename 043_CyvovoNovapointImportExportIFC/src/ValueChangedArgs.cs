using System;

namespace Cyvovo.Novapoint.ImportExport.IFC
{
	/// <summary>
	/// The value a setting had and the one it has now, as a page reports its change.
	/// </summary>
	public class ValueChangedArgs<T> : EventArgs
	{
		public ValueChangedArgs(T oldValue, T newValue)
		{
			OldValue = oldValue;
			NewValue = newValue;
		}

		public T OldValue { get; private set; }

		public T NewValue { get; private set; }
	}
}
