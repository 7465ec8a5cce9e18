/*
 * Adds a ConversionFileToolOptions to the attached project file options and forwards its changes
 * through NotifyChange; Reset clears the project fields first and the conversion files second,
 * inside one BeginUpdate/EndUpdate pair.
 */
namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
    public class AttachedProjectAndConversionFileToolOptions : AttachedProjectFileToolOptions, IConversionFileContainer
    {
        public ConversionFileToolOptions ConversionFiles { get; } = new ConversionFileToolOptions();

        public AttachedProjectAndConversionFileToolOptions()
        {
            ConversionFiles.Changed += (sender, e) => this.NotifyChange();
        }

        public override void Reset()
        {
            BeginUpdate();

            base.Reset();

            ConversionFiles?.Reset();

            EndUpdate();
        }

        ConversionFileToolOptions IConversionFileContainer.ConversionFileToolOptions => ConversionFiles;
    }
}
