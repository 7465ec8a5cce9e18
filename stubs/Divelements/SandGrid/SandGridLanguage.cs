// Stands in for Divelements SandGrid: the texts grids show that the program sets in its language.
namespace Divelements.SandGrid
{
    /// <summary>Texts the grids show, set by the program in its language.</summary>
    public static class SandGridLanguage
    {
        /// <summary>
        /// The names of the date groups a date column groups its rows into, in this order: in the
        /// future, today, yesterday, last week, two weeks ago, earlier, tomorrow.
        /// </summary>
        public static string[] FriendlyDates { get; set; } = { "Future", "Today", "Yesterday", "Last Week", "Two Weeks Ago", "Older", "Tomorrow" };
    }
}
