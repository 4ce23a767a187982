/*
 * Checks that the Summarizer's index for the largest entries wraps as it is stepped, and checks
 * its display text and button flags before and after Reset.
 */
using System;
using Xunit;
using Y_Product;

public class SummarizerTests
{
    /// <summary>
    /// As the main window's step button does after DataManager.Statistics has set the index to -1.
    /// </summary>
    [Fact]
    public void SteppingThroughTheLargestEntriesWrapsToTheFirst()
    {
        var summarizer = new Summarizer();
        summarizer.MaxTurnovers.Add(Turnover.CreateTurnover(1, DateTime.Today, 80, 1, 1));
        summarizer.MaxTurnovers.Add(Turnover.CreateTurnover(2, DateTime.Today, 80, 1, 1));
        summarizer.MaxIndex = -1;

        summarizer.MaxIndex++;
        summarizer.MaxIndex++;
        Assert.Equal(1, summarizer.MaxIndex);
        // The text shows the one-based position over the count, then the amount in currency
        // format: index 1 of two entries gives 2/2 before 80.
        Assert.Equal(string.Format("2/2        {0:C}", 80m), summarizer.MaxTurnover);
        Assert.True(summarizer.IsMaxButtonEnabled);

        // One step past the last index wraps back to 0 instead of running off the list.
        summarizer.MaxIndex++;
        Assert.Equal(0, summarizer.MaxIndex);
    }

    [Fact]
    public void NoEntriesGiveNoTextAndNoStepButton()
    {
        var summarizer = new Summarizer();
        summarizer.MinTurnovers.Add(Turnover.CreateTurnover(1, DateTime.Today, 5, 1, 1));
        summarizer.Sum = 5;
        Assert.NotEmpty(summarizer.MinTurnover);
        Assert.True(summarizer.IsMinButtonEnabled);

        // Reset zeroes the sum and empties the entry text, and the step button is disabled along
        // with it.
        summarizer.Reset();
        Assert.Equal(0, summarizer.Sum);
        Assert.Equal(string.Empty, summarizer.MinTurnover);
        Assert.False(summarizer.IsMinButtonEnabled);
    }
}
