using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using Cyvovo.Beldalio.Core.IO.ConversionFileUI;
using Cyvovo.Core.IO.Quadri.ConversionFileHandler;
using Cyvovo.Novapoint.Core.IO.ConversionFileDomain;
using Cyvovo.Novapoint.Core.IO.ConversionFileUI;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The conversion-file editor: testing a value expression against sample values.
    /// </summary>
    public class ConversionFileEditorTests
    {
        private static ListView Results(Control control)
        {
            return control.Controls.Cast<Control>()
                .Select(c => c as ListView ?? Results(c))
                .FirstOrDefault(l => l != null);
        }

        [Fact]
        public void AnExpressionMarksTheMatchingSampleValuesAndShowsWhatItExtracts()
        {
            using (RegularExpControl editor = new RegularExpControl())
            {
                editor.TestValues = new List<string> { "a-b-c-d", "a-b" };
                // The third field of a "-" delimited value, as the select sub element method writes it.
                editor.Value = new AttributeValue("/^(?:[^-]+[-]){2}([^-]+)/");
                editor.ShowTestResult();

                ListView results = Results(editor);
                Assert.Equal("True", results.Items[0].SubItems[1].Text);
                Assert.Equal("c", results.Items[0].SubItems[2].Text);
                Assert.Equal("False", results.Items[1].SubItems[1].Text);
                Assert.True(editor.Value.IsExpression);
                Assert.Null(editor.IsValid());
            }
        }

        [Fact]
        public void APlainValueIsComparedAsTextAndABrokenExpressionIsReported()
        {
            using (RegularExpControl editor = new RegularExpControl())
            {
                editor.TestValues = new List<string> { "a.c", "abc" };
                editor.Value = new AttributeValue("a.c");
                editor.ShowTestResult();

                ListView results = Results(editor);
                Assert.Equal("True", results.Items[0].SubItems[1].Text);
                Assert.Equal("False", results.Items[1].SubItems[1].Text);
                Assert.False(editor.Value.IsExpression);

                editor.Value = new AttributeValue("/AB(/i");
                Assert.NotNull(editor.IsValid());
            }
        }
        [Fact]
        public void AFeatureGuidIsWrittenIn32DigitsOfTheQuadriNamespaceKeepingPrefixAndSuffix()
        {
            using (GUIDFormatForm form = new GUIDFormatForm(DestinationValueType.attribute, DestinationValueType.featureGUID, "guid|uuid|A-|-B|dns|base64"))
            {
                form.Show();
                Application.DoEvents();
                ((Button)form.AcceptButton).PerformClick();

                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.Equal("guid|uuid|A-|-B|quadri|32digits", form.Format);
            }
        }
    }
}
