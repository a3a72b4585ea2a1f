using UnityEngine;
using UnityEngine.UI;
using SolviraDevelopment.Parameters;
using SolviraDevelopment.TrackerManager;
using Valve.VR;
using static SceneKit;

/// <summary>The "Menu" scene as the editor holds it: the practitioner's settings menu over a table preview.</summary>
public static class MenuScene
{
    public static void Build()
    {
        Objects.Clear();
        Prefabs prefabs = Prefabs.Build();
        GameObject canvas = Make("MenuCanvas");
        Transform ui = canvas.transform;
        MenuGUIBehaviour menu = Add<MenuGUIBehaviour>(canvas);
        TableBehaviour table = TableRig.Build(prefabs, null);
        table.SpawnerNumberRespectChanged.AddListener(menu.OnSpawnerNumberRespectChanged);

        GameObject potNumbers = Make("PotNumbers", ui);
        Add<UIEnabler>(potNumbers);
        GameObject buttons = Make("DifficultyButtons", ui);
        ToggleButton[] difficultyButtons = new ToggleButton[5];
        UnityEngine.Events.UnityAction[] onClicked = { menu.OnPeacefulClicked, menu.OnLightClicked, menu.OnActiveClicked, menu.OnVeryActiveClicked, menu.OnSportyClicked };
        for (int i = 0; i < 5; i++)
        {
            difficultyButtons[i] = Add<ToggleButton>(Make(((Difficulty)i).ToString(), buttons.transform));
            difficultyButtons[i].OnPressed.AddListener(onClicked[i]);
            difficultyButtons[i].OnReleased.AddListener(menu.OnDifficultyDisabled);
        }
        Dropdown dropdown = Add<Dropdown>(Make("DifficultyDropdown", ui));
        dropdown.onValueChanged.AddListener(menu.OnGPDifficultyDropdownChanged);

        SteamVR_Behaviour_Pose[] trackers = { Add<SteamVR_Behaviour_Pose>(Make("Tracker1")), Add<SteamVR_Behaviour_Pose>(Make("Tracker2")) };
        TrackersManager trackersManager = Add<TrackersManager>(Make("TrackersManager"), ("_trackers", new System.Collections.Generic.List<SteamVR_Behaviour_Pose>(trackers)));

        Slider("MalletStickLength", ui, 50, 100, 100, menu.OnMalletStickLengthValueChanged, true);
        Slider("MalletTilt", ui, -90, 90, 0, menu.OnMalletTiltValueChanged, true);
        Slider("MalletRotation", ui, 0, 360, 0, menu.OnMalletRotationValueChanged, true);

        GameObject loader = Make("SceneLoader");
        Add<SceneAndURLLoader>(loader);
        Add<PauseMenu>(Make("PauseMenu", loader.transform));
        Button("Play", ui, () => loader.GetComponent<SceneAndURLLoader>().SceneLoad("Game"));

        Add<MenuGUIBehaviour>(canvas,
            ("_timeLimitToggle", Toggle("TimeLimit", ui, false, menu.OnTimeLimitValueChanged)),
            ("_gameDurationSlider", Locked(Slider("GameDuration", ui, 10, 1200, 300, menu.OnGameDurationValueChanged, true))),
            ("_radiusMinSlider", Slider("RadiusMin", ui, 0.2f, 0.8f, 0.4f, menu.OnRadiusMinValueChanged)),
            ("_depthSlider", Slider("Depth", ui, 0.2f, 0.8f, 0.4f, menu.OnDepthValueChanged)),
            ("_heightSlider", Slider("Height", ui, 0.5f, 1.5f, 1f, menu.OnHeightValueChanged)),
            ("_advancedSettings", Toggle("AdvancedSettings", ui, false, menu.ToggleAdvancedSettings)),
            ("_disappearTimeSlider", Locked(Slider("DisappearTime", ui, 1, 10, 5, menu.OnDisappearTimeValueChanged))),
            ("_trapChanceSlider", Locked(Slider("TrapChance", ui, 0, 100, 20, menu.OnTrapChanceValueChanged, true))),
            ("_tableAngleSlider", Locked(Slider("TableAngle", ui, 30, 360, 180, menu.OnTableAngleValueChanged, true))),
            ("_leftHandOffsetSlider", Locked(Slider("LeftHandOffset", ui, 0, 100, 50, menu.OnLeftHandOffsetValueChanged, true))),
            ("_rightHandOffsetSlider", Locked(Slider("RightHandOffset", ui, 0, 100, 50, menu.OnRightHandOffsetValueChanged, true))),
            ("_separatedHandsToggle", Locked(Toggle("SeparatedHands", ui, false, menu.OnSeparatedHandsValueChanged))),
            ("_vibrationsToggle", Toggle("Vibrations", ui, true, menu.OnVibrationsValueChanged)),
            ("_lineNumberSlider", Locked(Slider("LineNumber", ui, 1, 3, 2, menu.OnLineNumberValueChanged, true))),
            ("_potNumbers", potNumbers),
            ("_potNumber1", Field("PotNumber1", potNumbers.transform, "5", menu.OnPotNumber1ValueChanged)),
            ("_potNumber2", Field("PotNumber2", potNumbers.transform, "5", menu.OnPotNumber2ValueChanged)),
            ("_potNumber3", Field("PotNumber3", potNumbers.transform, "5", menu.OnPotNumber3ValueChanged)),
            ("_difficultyDropdown", dropdown),
            ("_veryEasyButton", difficultyButtons[0]), ("_easyButton", difficultyButtons[1]), ("_mediumButton", difficultyButtons[2]),
            ("_hardButton", difficultyButtons[3]), ("_expertButton", difficultyButtons[4]),
            ("_separatedHandsLegend", Make("SeparatedHandsLegend", ui)),
            ("_notEnoughSpaceWarning", Hidden(Make("NotEnoughSpaceWarning", ui))),
            ("_table", table),
            ("_trackersManager", trackersManager),
            ("_trackersSettings", Hidden(Make("TrackersSettings", ui))));
        Locked(potNumbers);
    }

    /// <summary>A control that the scene holds locked until advanced settings (or the time limit) unlock it.</summary>
    public static T Locked<T>(T control) where T : Component
    {
        Locked(control.gameObject);
        return control;
    }

    public static void Locked(GameObject control)
    {
        control.GetComponent<UIEnabler>().Interactable = false;
    }

    public static GameObject Hidden(GameObject gameObject)
    {
        gameObject.SetActive(false);
        return gameObject;
    }
}
