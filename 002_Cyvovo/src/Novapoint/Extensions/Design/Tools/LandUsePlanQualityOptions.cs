namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
    /// <summary>
    /// The quality data of a land use plan: when it was first digitised and last updated, how it
    /// was measured and how accurate it is.
    /// </summary>
    public class LandUsePlanQualityOptions
    {
        public string FirstDigitalizationDate { get; set; } = "";

        public string UpdateDate { get; set; } = "";

        public string MeasuremenMethod { get; set; } = "";

        public string Accuracy { get; set; } = "";
    }
}
