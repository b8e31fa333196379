/*
 * Tests the setting files shipped beside the library. Shipped finds them under the output folder
 * and fills PPProDataClass from a given file without running its constructor. PPProDataClassTests
 * checks the rule members read from the base settings and that groups or items flagged off are not
 * read. HatchStyleDataClassTests points the style-data paths at a temporary copy of the shipped
 * file and checks full saves, a first save with no file, and height-only saves.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Linq;
using PPProLib_02;
using Xunit;

/// <summary>
/// The files that the build copies next to the library.
/// </summary>
static class Shipped
{
    public static string PathOf(string name) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);

    /// <summary>
    /// The setting files sit in a PPProLib subfolder of the output folder.
    /// </summary>
    public static string SettingFile(string name) => PathOf(Path.Combine("PPProLib", name));

    /// <summary>
    /// PPProDataClass as it stands before its constructor reads the file in Documents.
    /// </summary>
    public static PPProDataClass BaseDataFrom(string settingFile)
    {
        // Because the constructor is skipped, only readDataFromXML fills the object, from the file
        // passed here.
        PPProDataClass baseData = (PPProDataClass)FormatterServices.GetUninitializedObject(typeof(PPProDataClass));
        baseData.readDataFromXML(settingFile);
        return baseData;
    }
}

public class PPProDataClassTests
{
    [Fact]
    public void TheShippedSettingsFillTheRuleMembers()
    {
        PPProDataClass baseData = Shipped.BaseDataFrom(Shipped.SettingFile("PPProSettingBaseData.xml"));

        Assert.Equal("０１２３４５６７８９", baseData.markCharacters);
        Assert.Equal(new[] { "第" }, baseData.kansushiStrings);
        Assert.Equal(new[] { "上記", "前記" }, baseData.headRemovalStrings.OrderBy(s => s));
        Assert.Equal(new[] { "図" }, baseData.removalMatchStrings);
        Assert.Equal(new[] { "請求項" }, baseData.removalAllSameStrings);
        Assert.Equal(new[] { "（）" }, baseData.betweenNameAndMarkPairStrings);
        // A group with nothing read stays null rather than becoming an empty array, as the
        // flagged-off test also shows.
        Assert.Null(baseData.forcedPickUpStrings);
    }

    [Fact]
    public void GroupsAndItemsFlaggedOffAreNotRead()
    {
        XDocument xdoc = XDocument.Load(Shipped.SettingFile("PPProSettingBaseData.xml"));
        // uidOfImage set to flagOff02 on a group drops the whole group, and on one Item drops only
        // that item. The pair group's only item is flagged here, so that group also reads as null.
        xdoc.Descendants("先頭切離文字列").Single().SetAttributeValue("uidOfImage", "flagOff02");
        xdoc.Descendants("名称符号間ペア文字列").Single().Element("Item").SetAttributeValue("uidOfImage", "flagOff02");
        string settingFile = Path.GetTempFileName();
        xdoc.Save(settingFile);

        PPProDataClass baseData = Shipped.BaseDataFrom(settingFile);
        File.Delete(settingFile);

        Assert.Null(baseData.headRemovalStrings);
        Assert.Null(baseData.betweenNameAndMarkPairStrings);
        // A group that was not changed still reads as before.
        Assert.Equal(new[] { "第" }, baseData.kansushiStrings);
    }
}

public class HatchStyleDataClassTests : IDisposable
{
    readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

    public HatchStyleDataClassTests()
    {
        Directory.CreateDirectory(folder);
        // allPath and fileAllPath are static, so each test points them at its own random temp
        // folder before anything is read or written.
        HatchStyleDataClass.allPath = folder;
        HatchStyleDataClass.fileAllPath = Path.Combine(folder, HatchStyleDataClass.xmlFileName);
        File.Copy(Shipped.SettingFile(HatchStyleDataClass.xmlFileName), HatchStyleDataClass.fileAllPath);
    }

    public void Dispose() => Directory.Delete(folder, true);

    static object AllValues()
    {
        HatchStyleDataClass.getAllValueFromXMLStyleData(out int height, out System.Drawing.Point point,
            out bool internalCheck, out bool externalCheck, out bool internalPriority, out bool externalPriority, out bool textDispCheck);
        return (height, point.X, point.Y, internalCheck, externalCheck, internalPriority, externalPriority, textDispCheck);
    }

    [Fact]
    public void TheWholeStateIsWrittenAndReadBackWithThePreviousFileKeptAsBak()
    {
        string previous = File.ReadAllText(HatchStyleDataClass.fileAllPath);

        // The arguments are location, internal and external switch, internal and external
        // priority, then the text display switch. The height is not passed and keeps the shipped
        // 100.
        HatchStyleDataClass.HatchStyleDataToXML(new System.Drawing.Point(30, 40), false, true, false, true, true);

        Assert.Equal((100, 30, 40, false, true, false, true, true), AllValues());
        // Before writing, the previous file is kept next to it with .Bak appended.
        Assert.Equal(previous, File.ReadAllText(HatchStyleDataClass.fileAllPath + ".Bak"));
    }

    [Fact]
    public void AFirstSaveWithNoFileCanBeReadBack()
    {
        // With no file present, the save still succeeds and the height reads back as 20.
        File.Delete(HatchStyleDataClass.fileAllPath);

        HatchStyleDataClass.HatchStyleDataToXML(new System.Drawing.Point(30, 40), true, false, true, false, false);

        Assert.Equal((20, 30, 40, true, false, true, false, false), AllValues());
    }

    [Fact]
    public void WritingTheHeightKeepsTheRest()
    {
        // The height-only overload leaves the shipped location 20,20 and the shipped switches and
        // priorities as they were.
        HatchStyleDataClass.HatchStyleDataToXML(77);

        Assert.Equal((77, 20, 20, true, true, true, false, false), AllValues());
    }
}
