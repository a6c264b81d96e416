using UnityEngine;
using Xunit;

public class DeckTests
{
    [Fact]
    public void DecksLoadAfterTheTablesAndSwitch()
    {
        Scene.Start();
        yWaveSettingMenu wave = Scene.Wave;
        Assert.Equal(yWaveSettingMenu.WAVESETTINGSTATE.PlAY, wave.MyState);
        // Deck 0 holds two units, so eight of the ten owned units are in the inventory.
        Assert.Equal(8, wave.UnitInventoryGrid.transform.childCount);
        Assert.Equal("50000", wave.LabelGold.text);

        Host.Send("WaveMenu", "SetWaveDungeon");
        Assert.Equal(2, Scene.User.UserCurrentSettingWaveNum);
        Assert.Equal(10, wave.UnitInventoryGrid.transform.childCount);
        Assert.Equal("0 / 40", wave.CostViewer.text);
        Assert.Equal(2, PlayerPrefs.GetInt("LAST_SET_WAVE"));
    }
}
