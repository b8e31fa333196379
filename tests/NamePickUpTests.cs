/*
 * Tests the name pick-up against the shipped base settings. NameWorkClass is created without
 * running its constructor and given the rule members by hand. pickUpNameClass is then asked for
 * the name ending just before the sign １０. A second test calls PickUpPartNamesFromDocClass's
 * private line scan through reflection.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using PPProLib_02;
using Xunit;

public class PickUpNameClassTests
{
    /// <summary>
    /// GetUninitializedObject skips every constructor and field initializer, so only the members
    /// set below hold values.
    /// </summary>
    readonly NameWorkClass nameWork = (NameWorkClass)FormatterServices.GetUninitializedObject(typeof(NameWorkClass));

    /// <summary>
    /// NameWorkClass's constructor needs the WPF window; this copies the rule members as it does.
    /// </summary>
    public PickUpNameClassTests()
    {
        PPProDataClass baseData = Shipped.BaseDataFrom(Shipped.SettingFile("PPProSettingBaseData.xml"));
        nameWork.markCharacters = baseData.markCharacters;
        nameWork.markLinkCharacters = baseData.markLinkCharacters;
        nameWork.addCharacters = baseData.addCharacters;
        nameWork.forcedPickUpStrings = baseData.forcedPickUpStrings;
        nameWork.kansushiStrings = baseData.kansushiStrings;
        nameWork.headRemovalStrings = baseData.headRemovalStrings;
        nameWork.removalMatchStrings = baseData.removalMatchStrings;
        nameWork.removalAllSameStrings = baseData.removalAllSameStrings;
        nameWork.removalCharacters = baseData.removalCharacters;
        nameWork.betweenNameAndMarkPairStrings = baseData.betweenNameAndMarkPairStrings;
    }

    object PickUp(string text)
    {
        // The start index is the character just before １０. In ナットとボルト１０を締める, IndexOf gives 7, so
        // the start is 6, the ト of ボルト, and the name begins at index 4.
        using (pickUpNameClass pickUp = new pickUpNameClass(text, text.IndexOf("１０") - 1, nameWork))
        {
            return (pickUp.name, pickUp.NameIndexOfText, pickUp.information);
        }
    }

    /// <summary>
    /// 前記 is a head removal string, so it is cut off and ボルト starts at index 2. 第 is a kansushi
    /// string, so 第１ stays part of the name. The （） pair turns （六角） into information, leaving ボルト
    /// at index 0.
    /// </summary>
    [Theory]
    [InlineData("ナットとボルト１０を締める", "ボルト", 4, "")]
    [InlineData("前記ボルト１０", "ボルト", 2, "")]
    [InlineData("第１ボルト１０", "第１ボルト", 0, "")]
    [InlineData("ボルト（六角）１０", "ボルト", 0, "（六角）")]
    public void TheNameBeforeTheMarkIsPickedUp(string text, string name, int index, string information)
    {
        Assert.Equal((name, index, information), PickUp(text));
    }

    /// <summary>
    /// 図 is a removal match string and 請求項 a removal all-same string, so both give no name and
    /// index -1, while a bracket before the sign is still returned as information.
    /// </summary>
    [Theory]
    [InlineData("断面図１０", "")]
    [InlineData("請求項１０", "")]
    [InlineData("断面図（注）１０", "（注）")]
    [InlineData("請求項（注）１０", "（注）")]
    public void RemovedNamesGiveNoName(string text, string information)
    {
        Assert.Equal(("", -1, information), PickUp(text));
    }

    [Fact]
    public void AHeadRemovalStringLongerThanTheNameIsNotReadPastIt()
    {
        // With the one-character text ボ, the two-character head removal strings 上記 and 前記 cannot
        // match, and the name stays ボ.
        using (pickUpNameClass pickUp = new pickUpNameClass("ボ", 0, nameWork))
        {
            Assert.Equal("ボ", pickUp.name);
        }
    }
}

public class PickUpPartNamesFromDocClassTests
{
    [Fact]
    public void EachMarkInALineAddsTheKatakanaAndKanjiRunBeforeIt()
    {
        // Only the mark １０ is given; the other arguments are null and false.
        PickUpPartNamesFromDocClass pickUp = new PickUpPartNamesFromDocClass("１０", null, null, false);
        object[] args = { "１０", "六角ボルト１０と、ボルト１０を。１０", new List<string>() };

        object count = typeof(PickUpPartNamesFromDocClass)
            .GetMethod("getNameListFromLineStr", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(pickUp, args);

        // The line holds １０ three times. The first two follow 六角ボルト and ボルト, but the last follows
        // 。, which starts no katakana or kanji run, so only two names are added and the count is
        // 2.
        Assert.Equal(new[] { "六角ボルト", "ボルト" }, (List<string>)args[2]);
        Assert.Equal(2, count);
    }
}
