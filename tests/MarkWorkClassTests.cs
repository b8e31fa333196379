/*
 * Checks how MarkWorkClass takes a reference sign from around a point. The sign is made of the
 * mark characters at the end of the text before the point and at the start of the text after it,
 * and the joined whole and its length are also kept on the object.
 */
using PPProLib_02;
using Xunit;

public class MarkWorkClassTests
{
    /// <summary>
    /// The mark characters are the full-width digits; the second argument is empty in every test.
    /// </summary>
    readonly MarkWorkClass markWork = new MarkWorkClass("０１２３４５６７８９", "");

    [Fact]
    public void MarksAreTakenFromTheEndOfTheFrontTextAndTheStartOfTheRearText()
    {
        // From ボルト１ only the trailing １ is a mark, and from ０を締める only the leading ０. So front and
        // rear each have length 1, and the whole １０ has length 2.
        int whole = markWork.bothSideMarkPickUp("ボルト１", "０を締める", out string front, out int frontLen, out string rear, out int rearLen);

        Assert.Equal(("１", 1, "０", 1), (front, frontLen, rear, rearLen));
        Assert.Equal(2, whole);
        Assert.Equal("１０", markWork.wholeOfMark);
        Assert.Equal(2, markWork.wholeLenOfMark);
    }

    [Fact]
    public void TextsThatAreAllMarksAreTakenWhole()
    {
        int whole = markWork.bothSideMarkPickUp("１２", "３", out string front, out int frontLen, out string rear, out int rearLen);

        Assert.Equal(("１２", 2, "３", 1, 3), (front, frontLen, rear, rearLen, whole));
    }

    [Fact]
    public void EmptyTextsGiveNothingAndClearTheLastWhole()
    {
        markWork.bothSideMarkPickUp("部材５", "", out _, out _, out _, out _);

        // A null rear text gives the same result as an empty one, and the whole ５ kept from the
        // previous call is replaced by an empty one.
        int whole = markWork.bothSideMarkPickUp("", null, out string front, out int frontLen, out string rear, out int rearLen);

        Assert.Equal(("", 0, "", 0, 0), (front, frontLen, rear, rearLen, whole));
        Assert.Equal(("", 0), (markWork.wholeOfMark, markWork.wholeLenOfMark));
    }
}
