/*
 * Checks the week bounds that Y_Tools.GetWeekDate returns for either first weekday, and the
 * this-week test that gates the weekly total.
 */
using System;
using Xunit;
using Y_Product;

public class WeekTests
{
    [Theory]
    [InlineData(DayOfWeek.Sunday, "2016-03-06", "2016-03-06")]
    [InlineData(DayOfWeek.Sunday, "2016-03-09", "2016-03-06")]
    [InlineData(DayOfWeek.Monday, "2016-03-06", "2016-02-29")]
    [InlineData(DayOfWeek.Monday, "2016-03-09", "2016-03-07")]
    public void TheWeekRunsSevenDaysFromItsFirstDay(DayOfWeek firstDay, string day, string weekStart)
    {
        // The week starts on the last firstDay on or before the day. With Sunday first, a
        // Wednesday goes back three days; with Monday first, it goes back two. A Sunday goes back
        // six days to the Monday before it.
        DateTime day1, day7;
        Y_Tools.GetWeekDate(DateTime.Parse(day), firstDay, out day1, out day7);

        Assert.Equal(DateTime.Parse(weekStart), day1);
        Assert.Equal(DateTime.Parse(weekStart).AddDays(6), day7);
    }

    /// <summary>
    /// The main window counts a spending entry into the weekly total only for this week.
    /// </summary>
    [Fact]
    public void OnlyADayOfThisWeekIsThisWeek()
    {
        Assert.True(DateTime.Today.IsTheDayThisWeek());
        Assert.False(DateTime.Today.AddDays(-7).IsTheDayThisWeek());
        Assert.False(DateTime.Today.AddDays(7).IsTheDayThisWeek());
    }
}
