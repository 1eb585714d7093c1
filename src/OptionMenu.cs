using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Options screen for language, video and audio; settings take effect as soon as they change.
/// </summary>
public class OptionMenu : MenuOneShot {

    //= Resolution =//
    [System.Serializable]
    public struct ResolutionChoice
    {
        public int width, height;
        public ResolutionChoice(int _width, int _height)
        {
            width = _width;
            height = _height;
        }
        /// <summary>
        /// Equality compares only width and height.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is ResolutionChoice))
                return false; 
            ResolutionChoice r = (ResolutionChoice)obj;
            return r.width == width && r.height == height;
        }
        public override int GetHashCode()
        {
            // Falls back to the base hash, which is not built from width and height.
            return base.GetHashCode();
        }
    }
    public List<ResolutionChoice> resolutionChoices = new List<ResolutionChoice>();

    //= Variables =//
    [Header("Options: General")]
    public TMP_Dropdown language;
    [Header("Options: Video")]
    public Toggle fullscreen;
    public TMP_Dropdown resolutions;
    public TMP_Dropdown quality;

    [Header("Options: Audio")]
    public Slider musicVolumeSlider;
    public Slider crowdVolumeSlider;
    public Slider sfxVolumeSlider;
    public Toggle tennisMode;
    public AudioMixer mixer;

    protected override void InitButtons() {
        // - General - //
        language.value = (int)GlobalOptions.language;       //.. set the dropdown to the selected language in the options
        language.onValueChanged.AddListener((int a) => {
            //Set the options langauge
            GlobalOptions.language = language.options[language.value].text.FromString();
            GlobalOptions.OnLanguageChange.Raise();
        });

        // - Video - //
        fullscreen.isOn = Screen.fullScreen;
        fullscreen.onValueChanged.AddListener((bool a) => {
            Screen.fullScreen = fullscreen.isOn;
        });
        // We display the possible resolutions
        CreateResolutionChoices();
        // Picking a resolution always drops to windowed mode and unticks the fullscreen toggle to
        // match.
        resolutions.onValueChanged.AddListener((int a) => {
            fullscreen.isOn = false;
            Screen.fullScreen = false;
            ResolutionChoice newRes = resolutionChoices[resolutions.value];
            Screen.SetResolution(newRes.width, newRes.height, FullScreenMode.Windowed, Screen.currentResolution.refreshRate);
        });
        // The dropdown index is used directly as the quality level, so its entries must follow the
        // project's quality list order.
        quality.value = QualitySettings.GetQualityLevel();
        quality.onValueChanged.AddListener((int a) => {
            QualitySettings.SetQualityLevel(quality.value);
        });

        // - Audio - //
        GlobalOptions.LoadAllAudioOptions();
        PairSliderWithMixerVolume(mixer, musicVolumeSlider, "C_Music_Vol");
        PairSliderWithMixerVolume(mixer, crowdVolumeSlider, "C_Crowd_Vol");
        PairSliderWithMixerVolume(mixer, sfxVolumeSlider, "C_SFX_Vol");

        DisplayTennisMode();

    }

    //= Methods =//
    // Because we modify the volume on the mixer, we need to write these conversions to make sure the range is proper
    public void PairSliderWithMixerVolume(AudioMixer _mixer, Slider sl, string propName) {
        float decibels = 0;
        _mixer.GetFloat(propName, out decibels);
        sl.value = DecibelToRange(decibels);
        sl.onValueChanged.AddListener((float a) => {
            _mixer.SetFloat(propName, RangeToDecibel(sl.value));
            PlayerPrefs.SetFloat(propName, sl.value);

        });
    }

    /// <summary>
    /// The tennis mode toggle is always hidden and the mode forced off.
    /// </summary>
    private void DisplayTennisMode() {
        tennisMode.gameObject.SetActive(false);
        GlobalOptions.tennisMode = false;
    }


    // Converts 0-1 values to decibel values
    public static float RangeToDecibel(float range) {
        if (range == 0)
            return -80;
        return Mathf.Log(range, 5) * 20;        // Log5 because it feels nice
    }

    // Converts decibel to a 0-1 range
    public static float DecibelToRange(float db) {
        if (db == -80)
            return 0;
        return Mathf.Pow(5, db / 20);
    }

    // Creates a cool shortlist of possible resolutions to chose from
    private void CreateResolutionChoices() {
        // Runs before the labels are built because it may append the current screen size to the
        // list.
        int selectedIndex = FindBestResolutionFromScreen();
        resolutions.ClearOptions();
        // I'm using a string builder just because using a string with + would be really inefficient here
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        List<string> names = new List<string>();
        for(int j = 0; j < resolutionChoices.Count; j++) {
            // Resetting the length reuses one builder for every label, such as 1920x1080.
            sb.Length = 0;
            sb.Append(resolutionChoices[j].width).Append("x").Append(resolutionChoices[j].height);
            names.Add(sb.ToString());
        }
        resolutions.AddOptions(names);
        resolutions.value = selectedIndex;
    }

    private int FindBestResolutionFromScreen() {
        ResolutionChoice cur = new ResolutionChoice(Screen.width, Screen.height);
        for(int j = 0; j < resolutionChoices.Count; j++) {
            if(cur.Equals(resolutionChoices[j])) {
                return j;
            }
        }
        // The resolution is not the default one, so we add it to the list
        resolutionChoices.Add(cur);
        return resolutionChoices.Count - 1;
    }



    //= Button Functions =//
    public override void Confirm() {
        base.Confirm();
        SaveOptions();
    }

    public override void Cancel() {
        // Cancel inside an open dropdown only closes the dropdown and leaves the menu open.
        if (inputModule.InsideDropdown)
        {
            inputModule.ExitCurrentDropdown();
        }
        else
        {
            base.Cancel();
            SaveOptions();
        }
    }

    public void SaveOptions() {
        PlayerPrefs.SetInt("C_Language", (int)GlobalOptions.language);
        PlayerPrefs.Save();
    }
}
