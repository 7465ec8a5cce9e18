/*
 * Name and value holders whose ToString returns Name, so list controls show the name while the ID
 * or object rides along.
 */
using Cyvovo.Core.Model;

namespace Cyvovo.Beldalio.Extensions.Design.Tools
{
	public class FeatureTypeItem
	{
		public int ID;
		public string Name;

		public FeatureTypeItem(int nID, string sName)
		{
			ID = nID;
			Name = sName;
		}

		public override string ToString()
		{
			return Name;
		}
	}

	public class GeneralObjectItem
	{
		public string Name;
		public object Obj;

		public GeneralObjectItem(string name, object obj)
		{
			Name = name;
			Obj = obj;
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
