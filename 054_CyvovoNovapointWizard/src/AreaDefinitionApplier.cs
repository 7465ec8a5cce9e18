namespace Cyvovo.Novapoint.Wizard
{
    using Cyvovo.Core.Templates;

    /// <summary>
    /// Accepts any data and receiver and changes nothing, so an AreaDefinition section has no
    /// effect on the new model.
    /// </summary>
    public class AreaDefinitionApplier :
        DataApplier
    {
        /// <summary>
        /// Apply data to the receiver object
        /// </summary>
        /// <param name="data">Data to apply, i.e. the newly loaded configuration</param>
        /// <param name="receiver">Receiver of the data, normally some external component holding unit wizard configuration</param>
        public override void Apply(object data, object receiver)
        {        
        }
    }
}
