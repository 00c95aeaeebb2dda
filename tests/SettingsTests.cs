/*
 * Seeds stored preferences, loads the Game scene and checks that the settings panel shows them,
 * then clicks each setting and checks both the panel and the value written back.
 */
using UnityEngine;
using Xunit;

public class SettingsTests : SceneTest
{
    [Fact]
    public void S1_InGameSettingsShowAndStoreTheChoices()
    {
        PlayerPrefs.SetInt("Quality", 3);
        PlayerPrefs.SetInt("Sound", 0);
        PlayerPrefs.SetInt("Control", 2);
        PlayerPrefs.SetInt("AutoGas", 1);
        Load("Game");
        var s = Find<SettingsManager>("SettingsManager").settingsPanel;
        // Quality 3 displays as High, Sound 0 leaves its toggle off and Control 2 selects the
        // second toggle; Music was never seeded, yet its toggle reads on.
        Assert.Equal(("High", false, true, false, true, true), (s.qualityText.text, s.soundToggle.isOn, s.musicToggle.isOn, s.control1.isOn, s.control2.isOn, s.autoGas.isOn));
        Click("SettingsManager", "NextQualityText");
        // One step up from 3 displays Fantastic and stores 4.
        Assert.Equal(("Fantastic", 4), (s.qualityText.text, Pref("Quality")));
        Click("SettingsManager", "Sound", "true");
        Click("SettingsManager", "Music", "false");
        Assert.Equal((1, 0), (Pref("Sound"), Pref("Music")));
        Click("SettingsManager", "SelectControl1");
        Assert.Equal((true, false, 1), (s.control1.isOn, s.control2.isOn, Pref("Control")));
        Click("SettingsManager", "NextControl");
        Assert.Equal(("TILT", 1), (s.controlText.text, Pref("Control")));
        Click("SettingsManager", "AutoGas", "false");
        Assert.Equal(0, Pref("AutoGas"));
    }
}
