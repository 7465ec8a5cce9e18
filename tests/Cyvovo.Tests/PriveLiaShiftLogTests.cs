/*
 * Tests the shift log. A diary's day is split into shifts, and a ShiftComment page on one shift is
 * hosted in a shown form. The page's name text box and comment editor are typed into, and the
 * shift is checked only after the form has closed. The second test puts a round on a day of a
 * diary tied to a line. It checks that the round's chainages must lie on the line, that its number
 * counts as taken, and that RoundReport finds it with its day's date.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using PriveLia.RockSupport;
using PriveLiaClassLibrary.Controls;
using structure;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The shift log (diary): a day's shifts kept with the diary, and a shift's page writing what is
    /// typed in it (name, comment) straight into the shift.
    /// </summary>
    public class PriveLiaShiftLogTests
    {
        [Fact]
        public void AShiftPageShowsItsShiftAndWritesWhatIsTypedIntoIt()
        {
            Diary diary = new Diary();
            DiaryItem day = new DiaryItem(diary);
            day.SetDateTime(new DateTime(2026, 12, 1));
            // Two shifts per day, as the count at 376 confirms.
            day.SetShiftCount(2);
            diary.SetDiaryItems(new ArrayList { day });

            ArrayList days = new ArrayList();
            diary.GetDiaryItems(days);
            ArrayList shifts = new ArrayList();
            ((DiaryItem)Assert.Single(days.ToArray())).GetShifts(shifts);
            Assert.Equal(2, shifts.Count);
            Shift shift = (Shift)shifts[1];
            shift.SetName("Night");
            shift.SetFromDateTime(new DateTime(2026, 12, 1, 22, 0, 0));

            using (Form form = new Form())
            {
                ShiftComment page = new ShiftComment(2, shift);
                form.Controls.Add(page);
                // The form is shown so the page's controls exist and the name box is filled from
                // the shift.
                form.Show();
                // Find searches nested controls by name; Single needs exactly one match.
                TextBox name = (TextBox)page.Controls.Find("m_NameTextBox", true).Single();
                Assert.Equal("Night", name.Text);

                name.Text = "Night shift";
                ((TextEditor)page.Controls.Find("m_CommentTextEditor", true).Single()).Text = "Blasted round 112, 5.2 m.";
                form.Close();
            }
            Assert.Equal("Night shift", shift.GetName());
            // The comment is stored as RTF, so it is checked by prefix and content rather than by
            // equality.
            Assert.StartsWith(@"{\rtf", shift.GetComment());
            Assert.Contains("Blasted round 112", shift.GetComment());
            // The page leaves the shift's start time as it was.
            Assert.Equal(new DateTime(2026, 12, 1, 22, 0, 0), shift.GetFromDateTime());
        }

        [Fact]
        public void ARoundAddedToADayKeepsItsNumberUniqueAndItsChainagesOnTheLine()
        {
            var line = new RefLine(1);
            line.SetFromChainage(1000);
            line.SetToChainage(1250);
            Diary diary = new Diary();
            // The diary's line runs 1000–1250, which bounds the round's chainages.
            diary.SetRefLine(line);
            DiaryItem day = new DiaryItem(diary);
            day.SetDateTime(new DateTime(2026, 12, 1));
            diary.SetDiaryItems(new ArrayList { day });

            var round = new Round(line, day);
            round.SetRoundNumber("12");
            Assert.True(round.SetFromChainage(1010));
            // 1300 lies past the line's end 1250, so it is refused and the to-chainage stays 0.
            Assert.False(round.SetToChainage(1300));
            Assert.Equal(0.0, round.GetToChainage());
            day.AddRound(round);

            // Number "12" is taken and "13" is free; with the last argument false, "12" is
            // reported unique.
            Assert.False(ShiftRound.RoundNumberUnique(diary, "12", true));
            Assert.True(ShiftRound.RoundNumberUnique(diary, "13", true));
            Assert.True(ShiftRound.RoundNumberUnique(diary, "12", false));
            // The report finds the one round, dated by its day.
            Assert.Equal(new DateTime(2026, 12, 1), ((Round)RoundReport.GetRounds(diary).Single().Round).GetDate());
        }
    }
}
