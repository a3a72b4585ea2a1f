using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using SolviraDevelopment.TrackerManager;
using Valve.VR;
using static SceneKit;

/// <summary>
/// The "Game" scene as the editor holds it: the table, the session, the practitioner's panel and scores, the
/// keyboard shortcuts, the VR rig with its controllers, trackers and mallets, and the desktop camera.
/// </summary>
public static class GameScene
{
    public static void Build()
    {
        Objects.Clear();
        Prefabs prefabs = Prefabs.Build();

        GameObject manager = Make("GameManager");
        Timer timer = Add<Timer>(manager);
        GameBehaviour game = Add<GameBehaviour>(manager, ("_sessionTimer", timer));
        TableBehaviour table = TableRig.Build(prefabs, game);

        GameObject canvas = Make("GameCanvas");
        Transform ui = canvas.transform;
        GUIBehaviour gui = Add<GUIBehaviour>(canvas);
        table.SpawnerNumberRespectChanged.AddListener(gui.OnSpawnerNumberRespectChanged);

        GameObject startButton = Make("StartButton", ui);
        GameObject pauseButton = MenuScene.Hidden(Make("PauseButton", ui));
        Add<Button>(startButton).onClick.AddListener(() => { game.StartGame(); startButton.SetActive(false); pauseButton.SetActive(true); });
        Add<Button>(pauseButton).onClick.AddListener(() => { game.PauseGame(); pauseButton.SetActive(false); startButton.SetActive(true); });
        timer.OnTimeUp.AddListener(() => Click(pauseButton));

        VariablesUpdater variablesUpdater = Add<VariablesUpdater>(Make("VariablesUpdater", null, "VariablesUpdater"));
        PractitionerScore score = Add<PractitionerScore>(Make("PractitionerScore", ui));
        foreach (string field in new[] { "_scoreLeft", "_scoreRight", "_scoreAll", "_reactionTime", "_hitMushroomsLeft", "_hitMushroomsRight",
            "_hitMushroomsAll", "_missedMushroomsLeft", "_missedMushroomsRight", "_missedMushroomsAll", "_errorsLeft", "_errorsRight",
            "_errorsAll", "_GPScoreLeft", "_GPScoreRight", "_GPScoreAll", "_GPReactionTime" })
        {
            Set(score, field, Label(field.TrimStart('_'), score.transform, field.Contains("core") ? "-" : "0"));
        }
        variablesUpdater.ReactionTimeChanged.AddListener(score.SetReactionTime);

        GameObject rig = Make("[CameraRig]");
        GameObject eye = Make("Camera (eye)", rig.transform, "MainCamera");
        eye.transform.localPosition = new Vector3(0.1f, 1.2f, 0.05f);
        eye.transform.localRotation = Quaternion.Euler(0, 20, 0);
        Add<Camera>(eye);
        Add<ResetView>(Make("ResetView"), ("steamCamera", eye.transform), ("cameraRig", rig.transform));
        GameObject desktopCamera = Make("DesktopCamera");
        desktopCamera.transform.rotation = Quaternion.Euler(60, 0, 0);
        Add<Camera>(desktopCamera);
        Add<CameraFit>(desktopCamera, ("_meshToFit", Get<MeshRenderer>("TableFloors")));

        var otherMallets = new List<Transform>();
        ControllerActivator left = Controller("LeftController", rig.transform, SteamVR_Input_Sources.LeftHand, true, otherMallets);
        ControllerActivator right = Controller("RightController", rig.transform, SteamVR_Input_Sources.RightHand, false, otherMallets);
        SteamVR_Behaviour_Pose trackerLeft = Add<SteamVR_Behaviour_Pose>(Make("TrackerLeft", rig.transform));
        SteamVR_Behaviour_Pose trackerRight = Add<SteamVR_Behaviour_Pose>(Make("TrackerRight", rig.transform));
        Transform trackerLeftMallet = MalletOn(Make("TrackerLeftPivot", trackerLeft.transform).transform, "TrackerLeftMallet", "SeparatedMallet", true);
        Transform trackerRightMallet = MalletOn(Make("TrackerRightPivot", trackerRight.transform).transform, "TrackerRightMallet", "SeparatedMallet", false);
        TrackersManager trackersManager = Add<TrackersManager>(Make("TrackersManager"),
            ("_trackers", new List<SteamVR_Behaviour_Pose> { trackerLeft, trackerRight }));
        MalletActivator malletActivator = Add<MalletActivator>(Make("MalletActivator"),
            ("_controllerActivators", new List<ControllerActivator> { left, right }), ("_trackersManager", trackersManager));

        foreach (HitMethod hitMethod in new[] { HitMethod.LeftHand, HitMethod.RightHand, HitMethod.AnyHand })
        {
            GameObject sign = Make("Score" + hitMethod, null, "Score");
            GameObject face = Make("Score" + hitMethod + "Sign", sign.transform);
            Add<Billboard>(face);
            Add<ScoreSignBehaviour>(sign, ("_hitMethod", hitMethod), ("_sign", face));
        }

        GameObject potNumbers = Make("PotNumbers", ui);
        Add<SolviraDevelopment.Parameters.UIEnabler>(potNumbers);
        Dropdown difficulty = Add<Dropdown>(Make("DifficultyDropdown", ui));
        difficulty.onValueChanged.AddListener(gui.OnDifficultyChange);
        Toggle("InvertMalletsTrackers", ui, false, gui.InvertMalletsTrackers);
        Toggle("InvertMalletsControllers", ui, false, gui.InvertMalletsControllers);

        Add<GUIBehaviour>(canvas,
            ("_table", table), ("_gameBehaviour", game),
            ("_angleSlider", MenuScene.Locked(Slider("TableAngle", ui, 30, 360, 180, gui.OnAngleValueChanged, true))),
            ("_leftHandOffsetSlider", MenuScene.Locked(Slider("LeftHandOffset", ui, 0, 100, 50, gui.OnLeftHandOffsetValueChanged, true))),
            ("_rightHandOffsetSlider", MenuScene.Locked(Slider("RightHandOffset", ui, 0, 100, 50, gui.OnRightHandOffsetValueChanged, true))),
            ("_separatedHandsToggle", MenuScene.Locked(Toggle("SeparatedHands", ui, false, gui.OnSeparatedHandsValueChanged))),
            ("_heightSlider", Slider("Height", ui, 0.5f, 1.5f, 1f, gui.OnHeightValueChanged)),
            ("_radiusMinSlider", Slider("RadiusMin", ui, 0.2f, 0.8f, 0.4f, gui.OnRadiusMinValueChanged)),
            ("_depthSlider", Slider("Depth", ui, 0.2f, 0.8f, 0.4f, gui.OnDepthValueChanged)),
            ("_disappearTimeSlider", MenuScene.Locked(Slider("DisappearTime", ui, 1, 10, 5, gui.OnDisappearTimeValueChanged))),
            ("_trapChanceSlider", MenuScene.Locked(Slider("TrapChance", ui, 0, 100, 20, gui.OnTrapChanceValueChanged, true))),
            ("_vibrationsToggle", Toggle("Vibrations", ui, true, gui.OnVibrationsValueChanged)),
            ("_advancedSettings", Toggle("AdvancedSettings", ui, false, gui.ToggleAdvancedSettings)),
            ("_difficulty", difficulty), ("_malletActivator", malletActivator),
            ("_lineNumberSlider", MenuScene.Locked(Slider("LineNumber", ui, 1, 3, 2, gui.OnLineNumberValueChanged, true))),
            ("_potNumbers", potNumbers),
            ("_potNumber1", Field("PotNumber1", potNumbers.transform, "", gui.OnPotNumber1ValueChanged)),
            ("_potNumber2", Field("PotNumber2", potNumbers.transform, "", gui.OnPotNumber2ValueChanged)),
            ("_potNumber3", Field("PotNumber3", potNumbers.transform, "", gui.OnPotNumber3ValueChanged)),
            ("_notEnoughSpaceWarning", MenuScene.Hidden(Make("NotEnoughSpaceWarning", ui))),
            ("_trackersManager", trackersManager), ("_trackersSettings", MenuScene.Hidden(Make("TrackersSettings", ui))),
            ("_trackerLeftMallet", trackerLeftMallet), ("_trackerRightMallet", trackerRightMallet),
            ("_controllerLeftMallet", Objects["LeftControllerSeparatedMallet"].transform),
            ("_controllerRightMallet", Objects["RightControllerSeparatedMallet"].transform),
            ("_otherMallets", otherMallets),
            ("_malletStickLengthSlider", Slider("MalletStickLength", ui, 50, 100, 100, gui.OnMalletStickLengthValueChanged, true)),
            ("_malletTiltSlider", Slider("MalletTilt", ui, -90, 90, 0, gui.OnMalletTiltValueChanged, true)),
            ("_malletRotationSlider", Slider("MalletRotation", ui, 0, 360, 0, gui.OnMalletRotationValueChanged, true)),
            ("_malletInvertColors", Toggle("MalletInvertColors", ui, false, on => { })));
        MenuScene.Locked(potNumbers);

        var input = Add<InputCallbacks>(Make("InputCallbacks"),
            ("_startButton", startButton), ("_pauseButton", pauseButton), ("_gameBehaviour", game), ("_difficultyDropdown", difficulty),
            ("_radiusMinSlider", Get<SolviraDevelopment.Parameters.SliderBlock>("RadiusMin")),
            ("_depthSlider", Get<SolviraDevelopment.Parameters.SliderBlock>("Depth")),
            ("_heightSlider", Get<SolviraDevelopment.Parameters.SliderBlock>("Height")),
            ("_angleSlider", Get<SolviraDevelopment.Parameters.SliderBlock>("TableAngle")),
            ("_leftHandOffsetSlider", Get<SolviraDevelopment.Parameters.SliderBlock>("LeftHandOffset")),
            ("_rightHandOffsetSlider", Get<SolviraDevelopment.Parameters.SliderBlock>("RightHandOffset")),
            ("_separatedHandsMode", Get<Toggle>("SeparatedHands")), ("_vibrations", Get<Toggle>("Vibrations")));
        var keys = new List<KeyboardListener.KeyMapping>();
        void Map(KeyCode key, UnityAction action)
        {
            var mapping = new KeyboardListener.KeyMapping { key = key, Event = new UnityEvent() };
            mapping.Event.AddListener(action);
            keys.Add(mapping);
        }
        Map(KeyCode.Space, input.TogglePause);
        Map(KeyCode.PageUp, input.IncreaseDifficulty);
        Map(KeyCode.PageDown, input.DecreaseDifficulty);
        Map(KeyCode.E, input.IncreaseRadiusMin);
        Map(KeyCode.D, input.DecreaseRadiusMin);
        Map(KeyCode.W, input.IncreaseDepth);
        Map(KeyCode.S, input.DecreaseDepth);
        Map(KeyCode.UpArrow, input.IncreaseHeight);
        Map(KeyCode.DownArrow, input.DecreaseHeight);
        Map(KeyCode.RightArrow, input.IncreaseAngle);
        Map(KeyCode.LeftArrow, input.DecreaseAngle);
        Map(KeyCode.Q, input.IncreaseLeftHandOffset);
        Map(KeyCode.A, input.DecreaseLeftHandOffset);
        Map(KeyCode.P, input.IncreaseRightHandOffset);
        Map(KeyCode.L, input.DecreaseRightHandOffset);
        Map(KeyCode.H, input.ToggleSeparatedHandsMode);
        Map(KeyCode.V, input.ToggleVibrations);
        Add<KeyboardListener>(input.gameObject).KeyMappings = keys;
    }

    /// <summary>A hand controller: its pose, a pivot that the activator shows when it connects, and its two mallets.</summary>
    static ControllerActivator Controller(string name, Transform rig, SteamVR_Input_Sources source, bool isLeft, List<Transform> mallets)
    {
        SteamVR_Behaviour_Pose pose = Add<SteamVR_Behaviour_Pose>(Make(name, rig));
        pose.inputSource = source;
        pose.transform.localPosition = new Vector3(isLeft ? -0.3f : 0.3f, 1.3f, 0f);
        Transform pivot = Make(name + "Pivot", pose.transform).transform;
        mallets.Add(MalletOn(pivot, name + "Mallet", "Mallet", isLeft));
        mallets.Add(MalletOn(pivot, name + "SeparatedMallet", "SeparatedMallet", isLeft));
        ControllerActivator activator = Add<ControllerActivator>(pose.gameObject, ("_gameObjects", new List<GameObject> { pivot.gameObject }));
        pose.onConnectedChanged.AddListener(activator.OnConnectedChanged);
        return activator;
    }

    /// <summary>A mallet: a stick and a head that hits, with the StickScaler that sets its length.</summary>
    static Transform MalletOn(Transform pivot, string name, string tag, bool isLeft)
    {
        GameObject mallet = Make(name, pivot, tag);
        GameObject stick = Visual(name + "Stick", mallet.transform, new Vector3(0, 0.15f, 0), 1f);
        stick.transform.localScale = new Vector3(0.02f, 0.3f, 0.02f);
        GameObject head = Visual(name + "Head", mallet.transform, new Vector3(0, 0.3f, 0), 0.06f, "MalletEnd");
        Add<MeshCollider>(head).sharedMesh = Cube();
        Add<Mallet>(head, ("_isLeftHand", isLeft));
        Add<StickScaler>(mallet, ("Tip", head.transform), ("_stick", stick.transform));
        return mallet.transform;
    }
}
