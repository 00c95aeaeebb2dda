/*
 * Drives a settings screen backed by PlayerPrefs. On Start, the panel's toggles and quality label
 * are set from the stored values, and each UI handler writes its choice straight back. The quality
 * label's text also serves as the current state, and Next/PrevQualityText read it to pick the next
 * step. Each step keeps PlayerPrefs level n paired with QualitySettings index n-1. PracticeManager
 * reads Sound, Music and Control from the same keys.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reads and writes the PlayerPrefs keys Sound, Music, Quality, Control and AutoGas. When a key is
/// unset, each read here defaults to 1, AutoGas to 0.
/// </summary>
public class SettingsManager : MonoBehaviour 
{

    /// <summary>
    /// Groups the panel's UI references into one inspector block; SettingWarmUp dereferences the
    /// toggles and the quality label, so those must be assigned.
    /// </summary>
    [System.Serializable]
    public class SettingsPanel
    {
        public GameObject settingPanelPrefab;
        public Toggle soundToggle;
        public Toggle musicToggle;
        public Text qualityText;
        public Text controlText;
        public Toggle control1;
        public Toggle control2;
        public Toggle autoGas;
    }

    public SettingsPanel settingsPanel;

    void Start()
    {
        // Setting Toggle.isOn invokes onValueChanged when the value changes, so any handler wired
        // to a toggle also runs during this warm-up.
        SettingWarmUp();
    }

    private void SettingWarmUp()
    {

        // Only an explicit 0 turns a toggle off; any other stored value shows it as on.
        if (PlayerPrefs.GetInt("Sound", 1) == 0)
            settingsPanel.soundToggle.isOn = false;
        else
            settingsPanel.soundToggle.isOn = true;

        if (PlayerPrefs.GetInt("Music", 1) == 0)
            settingsPanel.musicToggle.isOn = false;
        else
            settingsPanel.musicToggle.isOn = true;




        // Stored quality runs from 1 to 4. Any other value leaves the label as it is, and
        // Next/PrevQualityText then do nothing until the label holds one of the four names.
        if (PlayerPrefs.GetInt("Quality", 1) == 1)
            settingsPanel.qualityText.text = "Easy";
        else if (PlayerPrefs.GetInt("Quality", 1) == 2)
            settingsPanel.qualityText.text = "Medium";
        else if (PlayerPrefs.GetInt("Quality", 1) == 3)
            settingsPanel.qualityText.text = "High";
        else if (PlayerPrefs.GetInt("Quality", 1) == 4)
            settingsPanel.qualityText.text = "Fantastic";


        // Control 1 checks control1, and any other value checks control2, the same split
        // PracticeManager uses for accelerometer steering.
        if (PlayerPrefs.GetInt("Control", 1) == 1)
        {
            settingsPanel.control1.isOn = true;
            settingsPanel.control2.isOn = false;
        }
        else
        {
            settingsPanel.control1.isOn = false;
            settingsPanel.control2.isOn = true;
        }

        if (PlayerPrefs.GetInt("AutoGas", 0) == 0)
            settingsPanel.autoGas.isOn = false;
        else
            settingsPanel.autoGas.isOn = true;


    }




    /// <summary>
    /// Only stores 1 or 0. PracticeManager.Resume reads this key to set AudioListener.volume.
    /// </summary>
    public void Sound(bool toggle)
    {

        if (toggle)
        {
            PlayerPrefs.SetInt("Sound",1);
            Debug.Log("Sound : On");
        }
        else
        {
         
            PlayerPrefs.SetInt("Sound", 0);
            Debug.Log("Sound : Off");
        }

 
    }

    /// <summary>
    /// Only stores 1 or 0. PracticeManager.Resume reads this key to mute the main camera's
    /// AudioSource.
    /// </summary>
    public void Music(bool toggle)
    {

        if (toggle)
        {
            PlayerPrefs.SetInt("Music", 1);
            Debug.Log("Music : On");
        }
      
        else
        {
            PlayerPrefs.SetInt("Music", 0);
            Debug.Log("Music : Off");
        }
    }

    public void NextQualityText()
    {
        // Steps Easy to Medium to High to Fantastic and stops at Fantastic. For example, going
        // from Medium to High stores 3 and sets quality index 2.
        if (settingsPanel.qualityText.text == "Easy")
        {
            settingsPanel.qualityText.text = "Medium";
            PlayerPrefs.SetInt("Quality", 2);
            QualitySettings.SetQualityLevel(1);
            Debug.Log("Quality : 2");
        }

        else if (settingsPanel.qualityText.text == "Medium")
        {
            settingsPanel.qualityText.text = "High";
            PlayerPrefs.SetInt("Quality", 3);
            QualitySettings.SetQualityLevel(2);
            Debug.Log("Quality : 3");
        }

        else if (settingsPanel.qualityText.text == "High")
        {
            settingsPanel.qualityText.text = "Fantastic";
            QualitySettings.SetQualityLevel(3);
            PlayerPrefs.SetInt("Quality", 4);
            Debug.Log("Quality : 4");
        }




    }

    public void PrevQualityText()
    {

        // Mirrors NextQualityText and stops at Easy; going from Medium to Easy stores 1 and sets
        // quality index 0.
        if (settingsPanel.qualityText.text == "Medium")
        {
            settingsPanel.qualityText.text = "Easy";
            PlayerPrefs.SetInt("Quality", 1);
            QualitySettings.SetQualityLevel(0);
            Debug.Log("Quality : 1");
        }
        else if (settingsPanel.qualityText.text == "High")
        {
            settingsPanel.qualityText.text = "Medium";
            PlayerPrefs.SetInt("Quality", 2);
            QualitySettings.SetQualityLevel(1);
            Debug.Log("Quality : 2");
        }
        else if (settingsPanel.qualityText.text == "Fantastic")
        {
            settingsPanel.qualityText.text = "High";
            PlayerPrefs.SetInt("Quality", 3);
            QualitySettings.SetQualityLevel(2);
            Debug.Log("Quality : 3");
        }

        

    }

    /// <summary>
    /// Sets both toggles explicitly, so control1 ends on and control2 off whatever their previous
    /// state.
    /// </summary>
    public void SelectControl1()
    {
        settingsPanel.control1.isOn = true;
        settingsPanel.control2.isOn = false;
        PlayerPrefs.SetInt("Control", 1);
        Debug.Log("Control : 1");
    }

    public void SelectControl2()
    {
        settingsPanel.control1.isOn = false;
        settingsPanel.control2.isOn = true;
        PlayerPrefs.SetInt("Control", 2);
        Debug.Log("Control : 2");
    }

    /// <summary>
    /// Only flips the label between ARROW and TILT and saves nothing; in this class, Control is
    /// written only by SelectControl1 and SelectControl2.
    /// </summary>
    public void NextControl()
    {

        if (settingsPanel.controlText.text == "ARROW")
        {
            settingsPanel.controlText.text = "TILT";
        }
        else
        {
            settingsPanel.controlText.text = "ARROW";
        }

    }

    public void AutoGas(bool toggle)
    {

        if (toggle)
        {
            PlayerPrefs.SetInt("AutoGas", 1);
            Debug.Log("AutoGas : On");
        }
        else
        {
            PlayerPrefs.SetInt("AutoGas", 0);
            Debug.Log("AutoGas : Off");
        }
    }
}
