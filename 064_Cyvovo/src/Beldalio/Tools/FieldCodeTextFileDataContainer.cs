/*
 * Combines a section handler for field-code text files with an applier that sets field codes from
 * them, passing both to the base container, and supplies a default info object.
 */
using Cyvovo.Core.Configuration;
using Cyvovo.Core.Templates;
using Cyvovo.Novapoint.Tools;

namespace Cyvovo.Beldalio.Tools {
  public class FieldCodeTextFileDataContainer : DataContainerBase
  {
    public FieldCodeTextFileDataContainer() : base(new FieldCodeTextFileSectionHandler(), new FieldCodeSetFromTextFileApplier()) {}
    protected override object CreateDefaultData() { return new FieldCodeTextFileInfo(null); }
  }
}
