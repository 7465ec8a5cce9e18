namespace Cyvovo.Novapoint.Core.IO.Properties {
    
    
    /// <summary>
    ///   Texts of the task serializers; those that the Beldalio IO texts hold are read from there.
    /// </summary>
    public partial class Resources : Cyvovo.Beldalio.Core.IO.Properties.Resources {
    }
}
