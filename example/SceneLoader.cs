using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The engine's part of loading a scene: builds the play scene in code and fills each field as the
/// inspector would. Everything is built under an inactive root that is activated last, so every
/// Awake sees its fields filled.
/// </summary>
public static class SceneLoader
{
    static readonly string[] CityNames = { "Harbour", "Hills", "Desert", "Lakeside" };
    static readonly string[] Cargo = { "Fruit", "Furniture", "Fuel", "Mail", "Steel", "Timber" };

    public static void Load(string sceneName = "PlayOne")
    {
        SceneManager.LoadScene(sceneName);
        GameObject root = new GameObject("Scene");
        root.SetActive(false);
        Transform scene = root.transform;

        Make("EventSystem", scene).AddComponent<EventSystem>();

        // Panels and the pages of the play scene.
        PlayManager pm = Make("PlayManager", scene).AddComponent<PlayManager>();
        // Seventeen panels. PlayPanel is the same object as Panels[1], not a separate one.
        pm.Panels = Enumerable.Range(0, 17).Select(i => Make("Panel" + i, scene)).ToArray();
        pm.PlayPanel = pm.Panels[1];
        pm.CompletePanel = Make("CompletePanel", scene, false);
        pm.CityMapPanel = Make("CityMapPanel", scene, false);
        pm.JobPanel = Make("JobPanel", scene, false);
        pm.TimeOutPanel = Make("TimeOutPanel", scene, false);
        pm.SettingPanel = Make("SettingPanel", scene, false);
        pm.PausePanel = Make("PausePanel", scene, false);
        pm.StorePanel = Make("StorePanel", scene, false);
        pm.InfoPanel = Make("InfoPanel", scene, false);
        pm.ExitPanel = Make("ExitPanel", scene, false);
        pm.PassangerBoardPanel = Make("PassangerBoardPanel", scene, false);
        pm.MiniMap = Make("MiniMap", scene);
        pm.MiniButton = Make("MiniButton", scene);
        pm.MinMapObj = Make("MinMapObj", scene);
        pm.FuelSlider = Make("FuelSlider", scene).AddComponent<Slider>();
        // One object per city and mission: 4 cities times 6 missions.
        pm.Mission = Enumerable.Range(0, 24).Select(i => Make("Mission" + i, scene, false)).ToArray();
        pm.PlayerTrailer = Enumerable.Range(0, 4).Select(i => Make("Trailer" + i, scene, false)).ToArray();
        pm.PickPoints = new Transform[4];
        Transform[][] tours = new Transform[4][];
        for (int c = 0; c < 4; c++)
        {
            pm.PickPoints[c] = Make("PickPoints" + c, scene).transform;
            // Each city sits 1000 units further along x, so city 2's pick point is at (2000, 0,
            // 0).
            Make("PickPoint" + c, pm.PickPoints[c], false, new Vector3(1000f * c, 0f, 0f));
            Transform tour = Make("T" + (c + 1), scene).transform;
            // Three tour points per city, 30 apart along x and turned 20 degrees more each: T2_2
            // is at (1060, 20, -40) with yaw 40. Their parents sit at the origin, so local equals
            // world.
            tours[c] = Enumerable.Range(0, 3).Select(i => Make("T" + (c + 1) + "_" + i, tour, true, new Vector3(1000f * c + 30f * i, 20f, -40f), 20f * i).transform).ToArray();
        }
        pm.T1 = tours[0];
        pm.T2 = tours[1];
        pm.T3 = tours[2];
        pm.T4 = tours[3];
        pm.playUIs = new[] { Make("PlayUI", scene) };
        pm.xp = 0.2f;

        // The results page and its counters.
        Transform complete = pm.CompletePanel.transform;
        // Labels and counters go under the inactive CompletePanel, so they stay asleep after the
        // root is activated, until the panel itself is shown.
        Text Label(string name) { return Make(name, complete).AddComponent<Text>(); }
        // The counter component goes beside a Text on the same new object.
        T Counter<T>(string name) where T : Component { return Label(name).gameObject.AddComponent<T>(); }
        pm.MissionRoadText = Label("RoadText");
        pm.TravelPassangerText = Label("PassengerText");

        // The mission data, with its drop points, and the drop point that accepting spawns.
        NewGameManager gm = Make("GameManager", scene).AddComponent<NewGameManager>();
        for (int c = 0; c < 4; c++)
        {
            GameLevels city = new GameLevels();
            for (int m = 0; m < 6; m++)
                city._missions.Add(new Missions
                {
                    _dropPoint = Make("Drop" + c + m, scene, true, new Vector3(1000f * c + 120f + 40f * m, 0f, 90f)).transform,
                    _timers = 120 + 30 * m,
                    CityName = CityNames[c],
                    CouriorCity = CityNames[(c + 1) % 4],
                    CouriorType = Cargo[m],
                    _expPoints = 100 * (c + 1) + 50 * m,
                    _keyIndex = (c + 1) * 10 + m + 1,
                    _jobMoney = 200 + 100 * m,
                });
            gm._gmMissionsLevels.Add(city);
        }
        NewUIManager ui = Make("UIManager", scene).AddComponent<NewUIManager>();
        GameObject timer = Make("Timer", scene);
        timer.AddComponent<Text>();
        TImerScript tm = timer.AddComponent<TImerScript>();
        // The template sits under the inactive Prefabs, so it never wakes. Its own activeSelf
        // stays true, so a copy made by Instantiate, which has no parent, starts active.
        GameObject dropPoint = Make("DropPoint", Make("Prefabs", scene, false).transform);
        dropPoint.AddComponent<Collider>();
        NewDropPoint dp = dropPoint.AddComponent<NewDropPoint>();
        gm._dropPoint = dropPoint;
        dp._uimng = ui;
        dp._gmngInst = gm;
        dp._tmInst = tm;
        dp._toytymBonus = Counter<TotalTImeBonus>("TimeBonus");
        dp._dstb = Counter<DistanceBonus>("DistanceBonus");
        dp._jbInst = Counter<JobMoneyBonus>("JobMoney");
        dp._gdch = Counter<GoodDamageCharges>("DamageCharges");
        dp._traffcVic = Counter<TrafficViolationCharges>("TrafficCharges");
        // One TotalRevenueBonus fills both fields.
        dp._totalrvnInst = dp._toRb = Counter<TotalRevenueBonus>("TotalRevenue");
        dp._experInts = Counter<ExperiencePts>("Experience");
        dp._levelText = Label("LevelText");
        dp._exPointsTextRty = Label("XpText");
        dp._timetakentextminutes = Label("TimeText");
        dp._distancetakentext = Label("DistanceText");

        // The mission cards of the city map, each holding its accept button.
        List<Button> accepts = new List<Button>();
        for (int c = 0; c < 4; c++)
            for (int m = 0; m < 6; m++)
            {
                // Cards sit under the inactive CityMapPanel. Accept buttons are added city by
                // city, then mission by mission, so StartButtons[6 * c + m] belongs to card c, m.
                GameObject card = Make("Card" + c + m, pm.CityMapPanel.transform);
                MissionButtonScript mission = card.AddComponent<MissionButtonScript>();
                mission._cityNo = c;
                mission._missionIndex = m;
                card.AddComponent<Button>().onClick.AddListener(mission.OnClickFunction);
                GameObject accept = Make("Accept" + c + m, card.transform);
                accepts.Add(accept.AddComponent<Button>());
                // ThisButton is the Button on the same object, the one just added to accepts.
                accept.AddComponent<NewAcceptButtonScript>().ThisButton = accepts[accepts.Count - 1];
            }
        ui.StartButtons = accepts.ToArray();

        // The page animations.
        UIAnimation anim = Make("UIAnimation", scene).AddComponent<UIAnimation>();
        DOTweenAnimation Tween(string name) { return Make(name, anim.transform).AddComponent<DOTweenAnimation>(); }
        anim.FadePanel = Tween("FadePanel");
        anim.FadePanelReverce = Tween("FadePanelReverce");
        anim.FadeSettingPanel = Tween("FadeSettingPanel");
        // Only this tween and SettingsPage[0] have hasOnComplete set.
        anim.FadeSettingPanel.hasOnComplete = true;
        // With the DOTween stub, rewinding fires this only when the timeline had moved from its
        // start.
        anim.FadeSettingPanel.onRewind.AddListener(anim.OnStoreToGarage);
        anim.InfoPanel = Tween("InfoPanelAnim");
        anim.Store = new[] { Tween("StoreAnim") };
        anim.HomePage = new[] { Tween("HomePageAnim") };
        anim.SettingsPage = new[] { Tween("SettingsPageAnim") };
        anim.SettingsPage[0].hasOnComplete = true;
        anim.CityMap = new[] { Tween("CityMapAnim") };
        anim.CityMap[0].onRewind.AddListener(anim.OnMapToGarage);
        anim.JobPage = new[] { Tween("JobPageAnim") };
        anim.JobCompletePage = new[] { Tween("JobCompletePageAnim") };
        anim.ExitMenu = new[] { Tween("ExitMenuAnim") };
        anim.BgImg1 = Make("BgImg1", scene);
        anim.BgImg2 = Make("BgImg2", scene);
        anim.BgImg3 = Make("BgImg3", scene);

        // The camera, before the trucks, so that their camera configs find it.
        GameObject cam = Make("Main Camera", scene);
        // Camera.main looks for this tag on an active object.
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        RCCCarCamera carCamera = cam.AddComponent<RCCCarCamera>();
        RCCCamManager camManager = cam.AddComponent<RCCCamManager>();
        camManager.useOrbitCamera = true;
        camManager.ThisObject = Make("CameraUI", scene);
        cam.AddComponent<RCCCarChange>();

        pm.Trucks = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            // Only Truck0 starts active. Truck1 waits inactive, 10 units along x.
            GameObject truck = pm.Trucks[i] = Make("Truck" + i, scene, i == 0, new Vector3(10f * i, 0f, 0f));
            truck.tag = "Player";
            truck.AddComponent<Rigidbody>();
            ManagerOnTruck onTruck = truck.AddComponent<ManagerOnTruck>();
            onTruck.MirrorObject = Make("Mirror" + i, truck.transform);
            onTruck.InView = Make("InView" + i, truck.transform, true, new Vector3(0f, 2f, 1f)).transform;
            onTruck.PassangerView = Make("PassengerView" + i, truck.transform, true, new Vector3(0f, 2f, -3f)).transform;
            RCCCarCameraConfig config = truck.AddComponent<RCCCarCameraConfig>();
            // Truck 0 gets distance 12 and height 4; truck 1 gets 16 and 5.
            config.distance = 12f + 4f * i;
            config.height = 4f + i;
            truck.AddComponent<RCCCarControllerV2>();
            Make("Cockpit" + i, truck.transform, true, new Vector3(0f, 3f, 2f)).AddComponent<RCCCockpitCamera>();
            Make("Wheel" + i, truck.transform, true, new Vector3(1f, 1f, 3f)).AddComponent<RCCWheelCamera>();
        }
        // Truck0 is both the camera's target and playerIns, the object the enter command sends
        // OnTriggerEnter to.
        carCamera.playerCar = pm.Trucks[0].transform;
        pm.playerIns = pm.Trucks[0];

        // The start offer, the link label and the panning background.
        StartPromp offer = Make("StartPopup", scene).AddComponent<StartPromp>();
        // The popup is placed where its tween starts, at y -800.
        offer.start_popup = Make("Popup", offer.transform, true, new Vector3(0f, -800f, 0f)).AddComponent<TweenPosition>();
        offer.start_popup.from = new Vector3(0f, -800f, 0f);
        offer.splashScreen = Make("Splash", offer.transform);
        UILabel link = Make("Link", scene).AddComponent<UILabel>();
        link.text = "Visit [url=https://example.com/trucks]our site[/url] for more";
        link.gameObject.AddComponent<OpenURLOnClick>();
        Make("Background", scene).AddComponent<PanWithMouse>();

        // The buttons, each calling what the scene's button would.
        var buttons = new Dictionary<string, UnityEngine.Events.UnityAction>
        {
            { "StoreButton", anim.GarageToStore }, { "StoreBack", anim.StoreToGarage },
            { "SettingsButton", anim.GarageToSettings }, { "SettingsBack", anim.SettingsToGarage },
            { "ExitButton", anim.ExitOnButton }, { "MapButton", anim.GarageToCityMap },
            { "MapBack", anim.CityMapToGarage }, { "MapToGarageButton", anim.MapToGarage },
            { "JobButton", anim.GameToJobPage }, { "JobStart", anim.JobPageToGame },
            { "ContinueButton", anim.CompleteToGame }, { "InfoButton", anim.InfoActive },
            { "ResetButton", anim.DoReset }, { "HomeButton", anim.PageToHome },
            { "CameraButton", camManager.ChangeCamera }, { "TourButton", camManager.StartShow },
            { "PassengerButton", camManager.PassangerCamera }, { "NoThanks", offer.Nothanks },
            { "YesSure", offer.Yes_sure },
        };
        // Dictionary keys are unique, so each button name is made once, and its click calls the
        // paired action.
        foreach (var button in buttons)
            Make(button.Key, scene).AddComponent<Button>().onClick.AddListener(button.Value);

        // This must stay last: activating the root wakes everything built above, with its fields
        // already set. Children left inactive, such as the panels, stay asleep.
        root.SetActive(true);
    }

    /// <summary>
    /// Position is local to the parent and yaw is degrees about y. The active flag is set last.
    /// </summary>
    static GameObject Make(string name, Transform parent, bool active = true, Vector3 position = default(Vector3), float yaw = 0f)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        // This is set after the parent because the parent setter keeps the world pose. Set before,
        // it would act as a world position.
        go.transform.localPosition = position;
        go.transform.localRotation = Quaternion.Euler(0f, yaw, 0f);
        // Under the inactive root this wakes nothing; only a change to active in the hierarchy
        // does.
        go.SetActive(active);
        return go;
    }
}
