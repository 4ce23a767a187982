/*
 * Checks the Sifter's starting state, how its IsAll and IsMoney flags follow edits, and which
 * fields Reset keeps.
 */
using System;
using Xunit;
using Y_Product;

public class SifterTests
{
    [Fact]
    public void ANewSifterTakesEverythingFromItsStartDateToToday()
    {
        // With no start date the sifter falls back to a fixed default date, and it runs to today.
        var sifter = new Sifter(null);

        Assert.True(sifter.IsAll);
        Assert.False(sifter.IsMoney);
        Assert.Equal(new DateTime(2015, 1, 1), sifter.DateFrom);
        Assert.Equal(DateTime.Today, sifter.DateTo);
        Assert.Equal(new DateTime(2016, 3, 1), new Sifter(new DateTime(2016, 3, 1)).DateFrom);
    }

    [Fact]
    public void AnyChangeMakesTheSiftSpecificAndABoundMakesItAMoneySift()
    {
        var sifter = new Sifter(null);

        // Any criterion clears IsAll, but only a money bound sets IsMoney.
        sifter.Remark = "饭";
        Assert.False(sifter.IsAll);
        Assert.False(sifter.IsMoney);

        sifter.MoneyHigh = 500;
        Assert.True(sifter.IsMoney);
    }

    [Fact]
    public void ResetKeepsTheDatesOnlyWhenAskedTo()
    {
        var sifter = new Sifter(new DateTime(2016, 3, 1));
        sifter.DateFrom = new DateTime(2017, 1, 1);
        sifter.DateTo = new DateTime(2017, 2, 1);
        sifter.MoneyLow = 10;
        sifter.IsInput = false;
        sifter.TypeSelection = (byte)Sifter.TypeSelect.SomeType;
        sifter.TurnoverTypeIDs.Add(3);

        // Reset(false) clears the money bounds, the direction, the type selection and the ticked
        // types, but leaves both dates as they were set. Reset(true) also restores the
        // constructor's start date and today.
        sifter.Reset(false);
        Assert.Equal(new DateTime(2017, 1, 1), sifter.DateFrom);
        Assert.Equal(new DateTime(2017, 2, 1), sifter.DateTo);
        Assert.False(sifter.IsMoney);
        Assert.True(sifter.IsInput);
        Assert.Equal((byte)Sifter.TypeSelect.NoType, sifter.TypeSelection);
        Assert.Empty(sifter.TurnoverTypeIDs);
        Assert.True(sifter.IsAll);

        sifter.Reset(true);
        Assert.Equal(new DateTime(2016, 3, 1), sifter.DateFrom);
        Assert.Equal(DateTime.Today, sifter.DateTo);
    }
}
