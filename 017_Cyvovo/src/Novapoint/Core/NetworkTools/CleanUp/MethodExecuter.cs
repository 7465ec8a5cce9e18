/*
 * Abstract base for a cleanup method: subclasses supply a name, parameters, an optional editor and
 * XML save and restore. ToString returns Name, so lists display the name.
 */
using System.Xml;


namespace Cyvovo.Novapoint.Core.NetworkTools.CleanUp
{
    public abstract class MethodExecuter
    {
      protected MethodExecuter()
      {
      }

      public abstract ICleanupParameters Options { get; }

      public abstract string Name { get; }

      public abstract void RestoreOptions(XmlElement cleanUpMethodNode);

      public abstract void SaveOptions(XmlWriter theWriter);

      public virtual ICleanupParameterEditor DetaultParameterEditor => null;

      public override string ToString()
      {
        return Name;
      }
    }
}
