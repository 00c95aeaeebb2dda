/*
 * Each scene builder makes a main camera, one manager script and the objects its public fields
 * point to. Arrays of prefabs, sprites and textures are set by hand, Fill gives every other empty
 * field a named object, and Under parents widgets into panels so that hiding a panel hides them.
 * FrameLoop runs a builder when its scene loads and only afterwards calls Awake on the active root
 * objects, so scripts wake with their fields already set. Prefab cars and balls sit under a hidden
 * holder and come to life only as clones.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The three scenes, built in code in build order: Menu 0, Game 1, Practice 2.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The tuple order is the build index, so Host's LoadScene(0) opens Menu; loading by name goes
    /// through FrameLoop.IndexOf.
    /// </summary>
    public static void Register() => FrameLoop.SetScenes(("Menu", Menu), ("Game", Game), ("Practice", Practice));

    public static void Menu()
    {
        MainCamera(false);
        var menu = new GameObject("MenuManager", typeof(MenuManager), typeof(PlatformDefines));
        var platform = menu.GetComponent<PlatformDefines>();
        platform.packageName = "com.example.carfootball";
        platform.publisherName = "ExamplePublisher";
        var m = menu.GetComponent<MenuManager>();
        // Arrays are set by hand because Fill never creates them; it fills only GameObject,
        // Transform, component, Material and nested-class fields.
        m.flags = Enumerable.Range(0, 24).Select(i => new Sprite { name = "flag" + i }).ToArray();
        m.flagPos = Enumerable.Range(0, 15).Select(i => Hidden(new GameObject("flagPos" + i, typeof(Image)))).ToArray();
        // Under returns the Map object, not its Panel child, so Hidden hides the map, and the
        // panel is hidden too.
        m.maps = Enumerable.Range(0, 4).Select(i => Hidden(Under(new GameObject("Map" + i), Hidden(new GameObject("Panel"))))).ToArray();
        m.carButtons = Enumerable.Range(0, 9).Select(i => Under(new GameObject("CarButton" + i, typeof(Button)),
            new GameObject("Lock"), new GameObject("Simple"), new GameObject("Select")).GetComponent<Button>()).ToArray();
        Fill(m);
        // Fill left every GameObject field inactive, so the main panel is switched on here and the
        // other panels stay hidden.
        m.mainPanel.SetActive(true);
        foreach (var flag in new[] { m.homeFriendlyFlag, m.awayFriendlyFlag, m.homeFlag, m.awayFlag })
            Shown(flag).AddComponent<Image>();
        Shown(m.playButtonAtMapSelect).AddComponent<Button>();
        m.opponentsText.text = "1v1";
        m.modeText.text = "3 goals";
        Under(m.mainPanel, m.winsText, m.tournamentWinsText, m.newCarInstr);
        Under(m.friendlyPanel, m.friendlyPanelMiddle, m.selectHomeTeamPanel, m.selectAwayTeamPanel);
        Under(m.friendlyPanelMiddle, m.homeFriendlyFlag, m.awayFriendlyFlag, m.opponentsText, m.modeText);
        Under(m.mapSelectPanel, m.maps.Append(m.playButtonAtMapSelect).ToArray());
        Under(m.euro2016Panel, m.flagPos.Concat(new[] { m.firstLinks, m.firstLinksRight, m.secondLinks, m.secondLinksRight,
            m.championsImage, Shown(m.forfeitButton), Shown(m.tournamentGoButton) }).ToArray());
        Under(m.loadingPanel, m.homeFlag, m.awayFlag);
        Under(m.carSelectPanel, m.carButtons.Append<Object>(m.carSelectUnlockText).ToArray());
        Nest(m.settingsPanel);
    }

    public static void Game()
    {
        MainCamera(true);
        // The hidden holder keeps the prefabs inactive in the hierarchy, so their scripts get no
        // Awake, Start or Update.
        var prefabs = Hidden(new GameObject("Prefabs"));
        var c = new GameObject("CanvasController").AddComponent<CanvasController>();
        c.playerCarsPrefab = Cars(prefabs, "Car", false);
        c.enemyCarsPrefab = Cars(prefabs, "Rival", true);
        // Names follow Instantiate's naming, so Car0 becomes Car0(Clone), the name its clone gets.
        c.playerNames = c.playerCarsPrefab.Select(car => car.name + "(Clone)").ToArray();
        c.ballPrefab = Ball(prefabs, typeof(Shooting));
        c.maps = Enumerable.Range(0, 4).Select(i => new GameObject("Map" + i)).ToArray();
        c.flags = Enumerable.Range(0, 24).Select(i => new Sprite { name = "flag" + i }).ToArray();
        c.flagsAtlatszo = Enumerable.Range(0, 24).Select(i => new Texture { name = "groundFlag" + i }).ToArray();
        c.flagsStadium = Enumerable.Range(0, 24).Select(i => new Texture { name = "stadiumFlag" + i }).ToArray();
        Fill(c, "mePrefab", "enemy1Prefab", "enemy2Prefab", "enemy3Prefab", "teamMate1Prefab", "teamMate2Prefab");
        // Fill named each spawn Transform's object after its field, such as myTeam1, and Place
        // reads that name to pick the side.
        Place(c.myTeam1, c.myTeam2, c.myTeam3);
        Place(c.enemyTeam1, c.enemyTeam2, c.enemyTeam3);
        Under(c.dynamicsPanel, c.homeScoreText, c.awayScoreText, c.homeFlag, c.awayFlag);
        Under(c.tapToStart, c.hintText);
        Under(c.controlPanel, c.arrowcontrolPanel, c.tiltcontrolPanel);
        Under(c.pausePanel, c.pauseMatchTypeText, c.homePauseScoreText, c.awayPauseScoreText, Settings());
        Under(c.WinPanel, c.winMatchTypeText, c.homeWinScoreText, c.awayWinScoreText, c.roundWonText, c.WinButton);
        Under(c.losePanel, c.loseMatchTypeText, c.homeLoseScoreText, c.awayLoseScoreText, c.roundLostText, c.LoseButton);
        new GameObject("HomeGoal", typeof(HomeGoalScoredTrigger), typeof(AudioSource));
        new GameObject("AwayGoal", typeof(AwayGoalScoredTrigger), typeof(AudioSource));
    }

    public static void Practice()
    {
        MainCamera(true);
        var prefabs = Hidden(new GameObject("Prefabs"));
        var p = new GameObject("PracticeManager").AddComponent<PracticeManager>();
        p.playerCarsPrefab = Cars(prefabs, "Car", false);
        p.playerNames = p.playerCarsPrefab.Select(car => car.name + "(Clone)").ToArray();
        // A new shot zone comes with each ball: a ShotScript counts one shot in its life.
        p.ballPrefab = Under(Ball(prefabs, typeof(ShootingPractice)), new GameObject("ShotZone", typeof(ShotScript)));
        Fill(p, "ball");
        p.shotsRemainingText.text = "10";
        p.scoreText.text = "0";
        Under(p.practicePanel, p.shotsText, p.shotsRemainingText, p.scoreText);
        Under(p.endPanel, p.finalScoreText, p.bestScoreText, p.newBest);
        Under(p.pausePanel, p.pausePanelTypeText, p.pausePanelScoreText, Settings());
        Under(p.goalPanel, p.goalPanelText);
        new GameObject("GoalCenter").AddComponent<GoalTrigger>().odds = 0.35f;
        new GameObject("GoalSide").AddComponent<GoalTrigger>().odds = 1f;
        new GameObject("GoalTopCorner").AddComponent<GoalTrigger>().odds = 2f;
        new GameObject("NoobZone", typeof(NoobTrigger));
        new GameObject("Wall", typeof(WallCollider));
    }

    static void MainCamera(bool follow)
    {
        // The MainCamera tag is what Camera.main searches for; with follow the camera becomes the
        // child of an object carrying VehicleCamera.
        var camera = new GameObject("MainCamera", typeof(Camera), typeof(AudioSource)) { tag = "MainCamera" };
        if (follow)
            camera.transform.parent = new GameObject("VehicleCamera", typeof(VehicleCamera)).transform;
    }

    // Index 8 is the tank; rivals carry the AI role.
    static GameObject[] Cars(GameObject holder, string name, bool rival) => Enumerable.Range(0, 9).Select(i =>
    {
        var car = new GameObject(name + i, typeof(Rigidbody), i == 8 ? typeof(RTCTankController) : typeof(RCCCarControllerV2)) { tag = "Car" };
        // AddForce adds force times 0.02 divided by mass, so a force of 1500 raises a car's speed
        // by 0.02 per call and the tank's by 0.01.
        car.GetComponent<Rigidbody>().mass = i == 8 ? 3000 : 1500;
        if (rival)
            car.AddComponent<ForwardAi>();
        // The car's own active flag stays on; Instantiate copies that flag and gives the clone no
        // parent, so the clone is active though the prefab is not.
        car.transform.parent = holder.transform;
        return car;
    }).ToArray();

    static GameObject Ball(GameObject holder, Type script)
    {
        // Host's hit finds the ball by this tag among active objects only, so it skips this prefab
        // and finds a clone in play.
        var ball = new GameObject("Ball", typeof(Rigidbody), typeof(Collider), script) { tag = "Ball" };
        ball.transform.parent = holder.transform;
        return ball;
    }

    // The in-game settings panel, shown inside the pause panel.
    static GameObject Settings()
    {
        var settings = new GameObject("SettingsManager").AddComponent<SettingsManager>();
        // Fill also creates the nested settings panel and fills its fields, giving Nest a panel
        // and widgets to parent.
        Fill(settings);
        settings.settingsPanel.controlText.text = "ARROW";
        return Shown(Nest(settings.settingsPanel));
    }

    // The first field of a settings panel is the panel, the others are its widgets.
    static GameObject Nest(object panel)
    {
        // Each field is cast to UnityEngine.Object, so it must hold a GameObject or a component
        // for Under to resolve.
        var fields = panel.GetType().GetFields().Select(f => (Object)f.GetValue(panel)).ToArray();
        return Under(fields[0], fields.Skip(1).ToArray());
    }

    // The spawn points of one team side by side, the away side facing the other way.
    static void Place(params Transform[] spots)
    {
        for (int i = 0; i < spots.Length; i++)
        {
            // For myTeam1 to myTeam3 at i = 0, 1, 2 this gives x = -30 and z = -10, 0, 10; a yaw
            // of 90 turns forward (0, 0, 1) into (1, 0, 0), so that side faces +x and the other
            // side, at x = 30 with -90, faces -x.
            spots[i].position = new Vector3(spots[i].name.StartsWith("my") ? -30 : 30, 1, 10 * i - 10);
            spots[i].rotation = Quaternion.Euler(0, spots[i].name.StartsWith("my") ? 90 : -90, 0);
        }
    }

    static GameObject Hidden(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    static GameObject Shown(GameObject go)
    {
        go.SetActive(true);
        return go;
    }

    static GameObject Under(Object parent, params Object[] children)
    {
        // Either argument may be a GameObject or a component; returning the parent's GameObject
        // lets the result feed Hidden or an assignment, as with Menu's maps and Practice's
        // ballPrefab.
        var p = Of(parent);
        foreach (var child in children)
            Of(child).transform.parent = p.transform;
        return p;
    }

    static GameObject Of(Object o) => o as GameObject ?? ((Component)o).gameObject;

    // Each public field left empty gets an object named after it: a GameObject starts inactive, a
    // component sits on an active object of its own, and a nested settings panel is filled too.
    static void Fill(object target, params string[] skip)
    {
        // Only fields that are null and not named in skip are filled, so values set beforehand and
        // value types stay as they are.
        foreach (var field in target.GetType().GetFields().Where(f => f.GetValue(target) == null && !skip.Contains(f.Name)))
        {
            var type = field.FieldType;
            if (type == typeof(GameObject))
                field.SetValue(target, Hidden(new GameObject(field.Name)));
            else if (type == typeof(Transform))
                field.SetValue(target, new GameObject(field.Name).transform);
            else if (typeof(Component).IsAssignableFrom(type))
                field.SetValue(target, new GameObject(field.Name).AddComponent(type));
            else if (type == typeof(Material))
                field.SetValue(target, new Material { name = field.Name });
            else if (type.IsNested)
            {
                // The nested type needs a public parameterless constructor; the instance is filled
                // before it is stored, so it arrives with its widgets made.
                var nested = Activator.CreateInstance(type);
                Fill(nested);
                field.SetValue(target, nested);
            }
        }
    }
}
