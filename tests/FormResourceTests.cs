using System.IO;
using PPProLib_02;
using Xunit;

public class FormResourceTests
{
    /// <summary>
    /// The editor loads the library through COM, where no binding redirect applies: a form whose
    /// resources name System.Resources.Extensions' reader would not open there.
    /// </summary>
    [Fact]
    public void TheDialogsResourcesNeedNoBindingRedirect()
    {
        foreach (string form in new[] { "ExternalFileListForm", "SliderForm", "UserControl_AboutBox_Form" })
        {
            using (Stream stream = typeof(PPProMainClass).Assembly.GetManifestResourceStream("PPProLib_02." + form + ".resources"))
            using (StreamReader reader = new StreamReader(stream))
            {
                Assert.DoesNotContain("System.Resources.Extensions", reader.ReadToEnd());
            }
        }
    }
}
