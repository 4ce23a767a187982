/*
 * Drives the shared AppSettings singleton through its weekly consumption properties and checks how
 * each setter adjusts its partner, so that the two flags and the two lines each keep a rule
 * between them.
 */
using Xunit;
using Y_Product;

/// <summary>
/// The weekly consumption settings, which the settings page binds two-way.
/// </summary>
public class AppSettingsTests
{
    private readonly AppSettings m_settings = AppSettings.GetSingleton();

    /// <summary>
    /// The singleton outlives each test, so the constructor clears the alert flag and both lines to
    /// give every test the same starting state.
    /// </summary>
    public AppSettingsTests()
    {
        m_settings.IsConsumptionAlert = false;
        m_settings.ConsumptionAlertLine = null;
        m_settings.ConsumptionRemindLine = null;
    }

    [Fact]
    public void RemindingTurnsAlertingOnAndNoAlertingTurnsRemindingOff()
    {
        m_settings.IsConsumptionRemind = true;
        Assert.True(m_settings.IsConsumptionAlert);

        m_settings.IsConsumptionAlert = false;
        Assert.False(m_settings.IsConsumptionRemind);
    }

    [Fact]
    public void TheRemindLineStaysAtOrBelowTheAlertLine()
    {
        m_settings.ConsumptionRemindLine = 600;
        Assert.Null(m_settings.ConsumptionAlertLine);

        m_settings.ConsumptionAlertLine = 500;
        Assert.Equal(500, m_settings.ConsumptionRemindLine);

        m_settings.ConsumptionRemindLine = 700;
        Assert.Equal(700, m_settings.ConsumptionAlertLine);
    }
}
