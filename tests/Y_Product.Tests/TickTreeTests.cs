/*
 * Checks the three-state ticks of type directories and their turnover types. A tick set on a type
 * climbs up to its directories, a tick set on a directory goes down to everything below it, and a
 * ticked directory hands every type below it to the Sifter. xUnit makes a new instance for each
 * test, so each test gets a freshly built tree.
 */
using System.Linq;
using Xunit;
using Y_Product;

/// <summary>
/// The tick tree of the sift dialog, over directories that were never expanded:
/// root holds types 11 and 12 and the subdirectory sub, which holds type 13.
/// </summary>
public class TickTreeTests
{
    private readonly TypeDirectory m_root = TypeDirectory.CreateTypeDirectory(1, "root");
    private readonly TypeDirectory m_sub = TypeDirectory.CreateTypeDirectory(2, "sub");
    private readonly TurnoverType m_type11 = TurnoverType.CreateTurnoverType(11, "a", 1, 1);
    private readonly TurnoverType m_type12 = TurnoverType.CreateTurnoverType(12, "b", 1, 1);
    private readonly TurnoverType m_type13 = TurnoverType.CreateTurnoverType(13, "c", 1, 2);

    public TickTreeTests()
    {
        m_root.Children.Add(m_sub);
        m_root.TurnoverTypes.Add(m_type11);
        m_root.TurnoverTypes.Add(m_type12);
        m_sub.TurnoverTypes.Add(m_type13);
    }

    [Fact]
    public void TickingADirectoryInTheSiftDialogSiftsEveryTypeBelowIt()
    {
        var sifter = new Sifter(null);

        TickInTheSiftDialog(sifter, true);
        // The IDs of all three types reach the sifter, with 13 reached through the subdirectory,
        // and the tick also reaches sub and its type.
        Assert.Equal(new[] { 11, 12, 13 }, sifter.TurnoverTypeIDs.OrderBy(id => id));
        Assert.True(m_sub.IsChecked == true && m_type13.IsChecked == true);

        TickInTheSiftDialog(sifter, false);
        Assert.Empty(sifter.TurnoverTypeIDs);
        Assert.True(m_sub.IsChecked == false && m_type11.IsChecked == false && m_type13.IsChecked == false);
    }

    /// <summary>
    /// As DlgSift does: the check box sets the root's IsChecked, then its handler ticks the model
    /// below and hands the directory to the Sifter.
    /// </summary>
    private void TickInTheSiftDialog(Sifter sifter, bool isChecked)
    {
        m_root.IsChecked = isChecked;
        m_root.CheckTypeDirectory(isChecked);
        sifter.CheckTypeDirectory(isChecked, m_root);
    }

    [Fact]
    public void ADirectoryIsMixedUntilAllBelowItAgree()
    {
        m_type11.IsChecked = true;
        // With one of root's two types ticked, root is mixed (null). Sub, whose only type is
        // unticked, stays false.
        Assert.Null(m_root.IsChecked);
        Assert.False(m_sub.IsChecked);

        m_type12.IsChecked = true;
        m_type13.IsChecked = true;
        Assert.True(m_sub.IsChecked);
        Assert.True(m_root.IsChecked);

        // Unticking type 13 turns sub false and root back to mixed, because 11 and 12 are still
        // ticked.
        m_type13.IsChecked = false;
        Assert.False(m_sub.IsChecked);
        Assert.Null(m_root.IsChecked);

        m_type11.IsChecked = false;
        m_type12.IsChecked = false;
        Assert.False(m_root.IsChecked);
    }

    [Fact]
    public void TickingASubdirectoryTicksItsTypesAndLeavesItsParentMixed()
    {
        // Here the subdirectory's setter alone pushes the tick down to type 13. The parent becomes
        // mixed because 11 and 12 stay unticked.
        m_sub.IsChecked = true;
        Assert.True(m_type13.IsChecked);
        Assert.Null(m_root.IsChecked);
        Assert.False(m_type11.IsChecked);
    }

    [Fact]
    public void ATypeInNoDirectoryIsTickedAlone()
    {
        // A type outside the tree keeps its tick on its own.
        TurnoverType loose = TurnoverType.CreateTurnoverType(14, "d", 1, 0);
        loose.IsChecked = true;
        Assert.True(loose.IsChecked);
    }
}
