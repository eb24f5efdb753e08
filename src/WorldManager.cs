/*
 * Runs one combat level. Awake registers the static instance and resets player, time and ad state.
 * Start verifies or creates the camera, UI, terrain, mission area and drone, then builds the
 * projectile managers, the mission controller and the enemy lists before it sets isReady. A
 * coroutine polls the mission controller once a second and routes to MissionComplete or
 * MissionFail, which show delayed result screens and log analytics. Callers reach the level
 * through instance to fire weapons, report damage or destroyed objects and read the enemy lists,
 * and static flags carry restart and tutorial state from one load of the level to the next.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;
using Dordevel;
using Dordevel.Advertisement;
using Random = UnityEngine.Random;

/// <summary>
/// An execution order of -1 runs this component's Awake and Start before scripts left at the
/// default order of 0, so instance is already assigned when they read it.
/// </summary>
[DefaultExecutionOrder(-1)]
public class WorldManager : BaseManager
{
    /// <summary>
    /// Assigned in Awake; whichever WorldManager wakes last overwrites it.
    /// </summary>
    public static WorldManager instance { get; private set; }

    /// <summary>
    /// Set in Start from whether an ITutorialContoller component sits on this object; ObjectDied
    /// spawns no card pickups while it is true.
    /// </summary>
    public static bool isTutorial;
    /// <summary>
    /// Set to true only by the rewarded-ad restart callback and cleared by GoHangar; being static,
    /// it keeps its value when the level is loaded again.
    /// </summary>
    public static bool restartHealthBonus;

    /// <summary>
    /// Assigned by CheckMissionDrone from drone.gameObject and hidden by DroneCrashed.
    /// </summary>
    public GameObject droneObject { get; private set; }
    public GameObject cameraObject { get; private set; }
    public GameObject uiObject { get; private set; }
    public GameObject cardObject { get; private set; }

    public Transform startPosition;
    public MeshCollider terrainCollider;
    public GameAreaColliderController gameAreaColliderController;

    public IDrone drone;
    public IDroneCamera droneCamera;
    public IFightUI fightUI;
    public bool needTargetHint = false;

    public Mission mission;

    public IMissionController missionController { get; private set; }
    public ITutorialContoller tutorial { get; private set; }

    public float healthBonus = 100;
    /// <summary>
    /// IsTarget compares against these by reference; when the list is empty, SetTargetsLabels marks
    /// every enemy as a target instead.
    /// </summary>
    public List<GameObject> targets;
    public List<GameObject> friends;

    /// <summary>
    /// Card pickups spawned by ObjectDied; entries become null once a pickup is destroyed, and the
    /// label loops skip those.
    /// </summary>
    public List<GameObject> cards;
    /// <summary>
    /// objectives, objectivesCount and objectivesCompletedCount are read by the same index, so the
    /// count lists need an entry for every objective name.
    /// </summary>
    public List<string> objectives;
    public List<int> objectivesCount;
    public List<int> objectivesCompletedCount;

    /// <summary>
    /// Filled in Start with the EnemyController of every enemy vehicle and building; entries
    /// compare equal to null after their object is destroyed.
    /// </summary>
    List<EnemyController> enemies = new List<EnemyController>();
    /// <summary>
    /// The same enemies as GameObjects, sorted nearest-first in Start.
    /// </summary>
    List<GameObject> enemiesGO = new List<GameObject>();

    public MissionAreaCollider missionZoneCollider;

    /// <summary>
    /// Start sets this to true; only the rewarded-ad restart sets it to false, and it does so just
    /// before the level restarts.
    /// </summary>
    public static bool resetAmmo = true;

    static public bool pauseGameAtPopups = true;

    /// <summary>
    /// Incremented for each destroyed target and reported as "Destroyed" in the completion and
    /// failure analytics events.
    /// </summary>
    int targetsDestroyedAtLevel;

    /// <summary>
    /// Guards MissionComplete so the completion work runs once.
    /// </summary>
    public bool isMissionComplete { get; private set; }

    bool isReady;

    /// <summary>
    /// Returns false when no instance exists, and also when Start has not finished or returned
    /// early from a failed scene check.
    /// </summary>
    static public bool IsReady()
    {
        if (instance == null)
        {
            return false;
        }

        return instance.isReady;
    }

    ExplosionManager explosions;
    BulletsManager bullets;
    RocketManager  rockets;
    BombManager    bombs;
    EMPManager     emps;
    MarkerManager  markers;
    VechicleController[] vechicles;
    BuildingController[] buildings;

    public BonusesManager bonuses { get; private set; }

    public UnityAdvertisments uads { get; private set; }

    private void Awake()
    {
        instance = this;

        PlayerInfo.SetDefaults();
        pauseGameAtPopups = true;
        // timeScale is global and keeps its value across scenes, so it is reset here so the level
        // does not start paused or slowed.
        Time.timeScale = 1;

        uads = transform.GetOrAddComponent<UnityAdvertisments>();
        uads.GameId = Constants.UNITY_ADS;

        // Only scenes numbered above 5 cost fuel. The charge is capped at the fuel held: with
        // fuelToStart 10 and 4 fuel left, Min gives 4 and the balance drops to 0.
        if (Constants.currentScene > 5)
        {
            float fuel = Mathf.Min(Constants.fuelToStart, PlayerInfo.Get(PlayerInfo.Param.CurrentFuel));
            PlayerInfo.Add(PlayerInfo.Param.CurrentFuel, -fuel);
        }

        Analytics.Init();
    }

    /// <summary>
    /// Maps each ammo slot index to its Constants.Weapons name, so index i becomes key "Ammo_" plus
    /// that enum value's name. The keys are merged into every TrackEvent payload.
    /// </summary>
    public Dictionary<string, object> GetAmmos()
    {
       int[] ammos = fightUI.GetAmmo();
       Dictionary<string, object> parameters = new Dictionary<string, object>();
        for (int i = 0; i < ammos.Length; i++)
        {
            parameters.Add("Ammo_" + ((Constants.Weapons)i).ToString(), ammos[i]);
        }

       return parameters;
    }
    /// <summary>
    /// Requires the Inspector references or their fallbacks below. Any failure returns to the main
    /// window before isReady is set.
    /// </summary>
    void Start()
    {
        resetAmmo = true;

        Dordevel.SoundManager.Play("fight_music", true, true);
        Dordevel.SoundManager.Play("drone", true, true);

        // The checks short-circuit left to right, so a failing camera check stops the UI, terrain,
        // area and drone checks. The drone check also assigns droneObject, which the layer
        // assignment below relies on.
        if (!CheckCamera() || !CheckUI() || !CheckTerrain() || !CheckMissionArea() || !CheckMissionDrone())
        {
            GoToScene(Constants.Window.Main, Constants.Stage.Mission);
            return;
        }

        bullets = transform.GetOrAddComponent<BulletsManager>();
        explosions = transform.GetOrAddComponent<ExplosionManager>();
        rockets = transform.GetOrAddComponent<RocketManager>();
        bombs = transform.GetOrAddComponent<BombManager>();
        emps = transform.GetOrAddComponent<EMPManager>();
        markers = transform.GetOrAddComponent<MarkerManager>();
        bonuses = new BonusesManager();

        // The drone and the enemies go onto layers of their own so physics and shots can tell them
        // apart; the area collider has its own layer too.
        droneObject.layer = Constants.DRONE_LAYER;

        // Loaded once here and instantiated by ObjectDied for every card drop.
        cardObject = Resources.Load("UI/Card") as GameObject;

        tutorial = GetComponent<ITutorialContoller>();
        // The presence of a tutorial controller is passed so PlayerInfo can pick the drone setup
        // for tutorial levels.
        drone.InitDrone(PlayerInfo.GetDroneInfo(tutorial != null));
        droneCamera.SetDrone(drone);
        droneCamera.SetFollowing(true);

        // With no start position, the drone and camera both begin at the world origin with zero
        // rotation.
        if (startPosition == null)
        {
            drone.SetPosition(Vector3.zero);
            drone.SetRotation(Vector3.zero);

            droneCamera.SetPosition(Vector3.zero);
            droneCamera.SetRotation(Vector3.zero);
        }
        else
        {
            drone.SetPosition(startPosition.position);
            drone.SetRotation(startPosition.eulerAngles);

            droneCamera.SetPosition(startPosition.position);
            droneCamera.SetRotation(startPosition.eulerAngles);
        }

        missionController = IMissionController.createInstance(MissionInfo.Create(mission, targets, friends, objectives, missionZoneCollider));

        // Leaving the play area hands control back from the camera, fails the level and starts the
        // failure screen. The lambda reads missionController when it runs, so it uses the
        // controller created above.
        gameAreaColliderController.SetOnMissionAreaLeaved(() => {
            drone.OnMissionAreaLeaved();
            SetFollowing(false);
            missionController.LevelFail();
            MissionFail();
        });

        if (missionController != null)
        {
            missionController.LevelStarted();

            // Started by name so it runs as the polling loop below.
            StartCoroutine("CheckMission");
        }
        else
        {
            GoToScene(Constants.Window.Main, Constants.Stage.Mission);
            return;
        }

        // If the mission already reports Complete here, later MissionComplete calls return at
        // once.
        isMissionComplete = missionController.CheckMission() == MissionResult.Complete;

        vechicles = FindObjectsOfType<VechicleController>();
        // Only vehicles and buildings flagged isEnemy join the enemy lists and get an
        // EnemyController and the enemy layer.
        foreach (VechicleController v in vechicles)
        {
            if (v.isEnemy)
            {
                enemies.Add(v.GetOrAddComponent<EnemyController>());
                v.gameObject.layer = Constants.ENEMY_LAYER;
                enemiesGO.Add(v.gameObject);
            }
        }
        buildings = FindObjectsOfType<BuildingController>();
        foreach (BuildingController b in buildings)
        {
            if (b.isEnemy)
            {
                enemies.Add(b.GetOrAddComponent<EnemyController>());
                b.gameObject.layer = Constants.ENEMY_LAYER;
                enemiesGO.Add(b.gameObject);
            }
        }

        // Sorts by distance from this manager's transform: enemies at 40 and 15 units end up as
        // [15, 40].
        enemiesGO.Sort((c1, c2) => { return Vector3.Distance(transform.position, c1.transform.position).CompareTo(Vector3.Distance(transform.position, c2.transform.position)); });

        SetTargetsLabels();

        fightUI.SetDrone(drone);

        TrackEvent("LevelStarted_"+SceneManager.GetActiveScene().name, true);

        if (tutorial != null)
        {
            tutorial.Init();
            isTutorial = true;
        }
        else
        {
            isTutorial = false;
        }

        // Highlights the radar with the targets hint, and HideHint removes it after five seconds.
        if (needTargetHint)
        {
            fightUI.GetTutorial().Show(fightUI.GetComponent<FightUIController>().radar.gameObject, Vector2.one * 1.5f, Localizator.s("tutorial_targets"), TutorialHighlight.Direction.FromRight);
            StartCoroutine(HideHint());
        }

        SetControl();

        // Set last, so IsReady turns true only after every step above has run.
        isReady = true;
    }

    /// <summary>
    /// Reads the "accel" preference, defaulting to 1, and shows either the accelerometer control or
    /// the joystick but never both. It is public so it can be called again after the setting
    /// changes.
    /// </summary>
    public void SetControl()
    {
        bool accel = PlayerPrefs.GetInt("accel", 1) != 0;
        fightUI.GetJoystick().gameObject.SetActive(!accel);
        fightUI.GetAccel().gameObject.SetActive(accel);
    }

    IEnumerator HideHint()
    {
        yield return new WaitForSeconds(5);
        fightUI.GetTutorial().Hide();
    }

    private void OnDestroy()
    {
    }

    /// <summary>
    /// Clears the restart health bonus so the next level starts without it.
    /// </summary>
    public void GoHangar()
    {
        restartHealthBonus = false;
        GoToScene(Constants.Window.Main, Constants.Stage.Hangar);
    }

    /// <summary>
    /// Plays a rewarded video only when the ad service reports ready. Its callback sets the static
    /// flags that survive into the restarted level: health bonus on, ammo kept.
    /// </summary>
    public void RestoreRestart()
    {
        if(uads.isReady())
        {
            uads.PlayVideoAd("restart_level", (string item) => {
                restartHealthBonus = true;
                resetAmmo = false;
                RestartScene();
            });
        }
        else
        {
            VideoAdNotReady.Show();
            Debug.Log("Not ready");
        }
    }

    /// <summary>
    /// Polls once a second until a Complete or Fail result ends the loop. Complete removes leftover
    /// card pickups before MissionComplete runs.
    /// </summary>
    IEnumerator CheckMission()
    {
        bool isMissionEnds = false;
        while (!isMissionEnds)
        {
            if (missionController != null)
            {
                if (missionController.CheckMission() == MissionResult.Complete)
                {
                    AddCard[] pickups = FindObjectsOfType<AddCard>();
                    foreach (AddCard pickup in pickups)
                    {
                        Destroy(pickup.gameObject);
                    }

                    MissionComplete();
                    isMissionEnds = true;
                }

                if (missionController.CheckMission() == MissionResult.Fail)
                {
                    // The controller is told of the failure before the delayed failure screen
                    // starts.
                    missionController.LevelFail();

                    isMissionEnds = true;

                    MissionFail();
                }
            }

            yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// Every event carries the scene id, money, premium money, fuel and ammo counts. destroyedTotal
    /// picks the lifetime destroyed count (used at level start) instead of this level's
    /// targetsDestroyedAtLevel.
    /// </summary>
    void TrackEvent(string name, bool destroyedTotal=false)
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("Id", Constants.currentScene);
        parameters.Add("Money", PlayerInfo.Get(PlayerInfo.Param.Money));
        parameters.Add("Premium", PlayerInfo.Get(PlayerInfo.Param.PremiumMoney));
        parameters.Add("Fuel", PlayerInfo.Get(PlayerInfo.Param.CurrentFuel));
        if (destroyedTotal)
        {
            parameters.Add("DestroyedTotal", PlayerInfo.Get(PlayerInfo.Param.DestroyedTotal));
        }
        else
        {
            parameters.Add("Destroyed", targetsDestroyedAtLevel);
        }

        foreach (var par in GetAmmos())
            parameters.Add(par.Key, par.Value);

        Analytics.LogEvent(name, parameters);
    }
    /// <summary>
    /// After the delay, shows the result, marks the mission complete and marks each objective whose
    /// completed count equals its required count.
    /// </summary>
    IEnumerator ShowMissionComplete(float time=1)
    {
        yield return new WaitForSeconds(time);

        fightUI.ShowMissionComplete();

        MissionList.SetComplete(Constants.currentScene);

        for (int i = 0; i < objectivesCount.Count; i++)
        {
            if (objectivesCompletedCount[i] == objectivesCount[i])
                MissionList.SetObjectiveComplete(Constants.currentScene, i);
        }

        TrackEvent("MissionComplete_"+SceneManager.GetActiveScene().name);

    }

    /// <summary>
    /// Waits one second so the failure screen appears after the crash or exit effects.
    /// </summary>
    IEnumerator ShowMissionFail()
    {
        yield return new WaitForSeconds(1);

        fightUI.ShowMissionFail();

        TrackEvent("MissionFail_" + SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Stopping the coroutine by name before starting it again means repeated failures within the
    /// second restart the wait instead of showing the screen twice.
    /// </summary>
    public void MissionFail()
    {
        StopCoroutine("ShowMissionFail");
        StartCoroutine("ShowMissionFail");
    }

    /// <summary>
    /// Returns at once when the mission is already marked complete. Otherwise it sets the flag and
    /// notifies the controller, then totals the bonuses before the result screen. forceImmediately
    /// shortens the wait from 1 to 0.1 seconds.
    /// </summary>
    public void MissionComplete(bool forceImmediately=false)
    {
        if (isMissionComplete)
            return;
        isMissionComplete = true;
        missionController.LevelComplete();

        bonuses.Calculate();
        if (forceImmediately)
        {
            StopCoroutine(ShowMissionComplete());
            StartCoroutine(ShowMissionComplete(0.1f));
        }
        else
        {
            StopCoroutine(ShowMissionComplete());
            StartCoroutine(ShowMissionComplete(1f));
        }
    }

    public IDrone GetDrone()
    {
        return drone;
    }

    public List<EnemyController> GetEnemies()
    {
        return enemies;
    }

    public List<GameObject> GetEnemiesGO()
    {
        return enemiesGO;
    }

    public VechicleController[] GetVechicles()
    {
        return vechicles;
    }

    public BuildingController[] GetBuildings()
    {
        return buildings;
    }

    /// <summary>
    /// Reference comparison against the targets list; a null go matches only a null entry.
    /// </summary>
    public bool IsTarget(GameObject go)
    {
        foreach (GameObject target in targets)
        {
            if (go == target)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the index of the first objective name contained in the object's name, or -1. For
    /// objectives ["Truck", "Tank"], an object named "Tank_3" gives 1, and "Truck_Tank" gives 0
    /// because the first match wins.
    /// </summary>
    public int IsObjective(GameObject go)
    {
        for (int i = 0; i < objectives.Count; i++)
        {
            if (go.name.Contains(objectives[i]))
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Destroyed enemies compare equal to null and are skipped, so only live enemies match.
    /// </summary>
    public bool IsEnemy(GameObject go)
    {
        foreach (EnemyController enemy in enemies)
        {
            if (null != enemy && go == enemy.gameObject)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Targets count toward the lifetime and level totals and the target bonus. Non-targets are
    /// checked as objectives and then separately as enemies, so one object can advance an objective
    /// and also pay the enemy bonus.
    /// </summary>
    public void ObjectDied(IDestroyableEnemy v)
    {
        if (IsTarget(v.GetGameObject()))
        {
            if (!isTutorial)
            {
                Vector3 pos = v.GetGameObject().transform.position;
                // Cards dropped by vehicles are raised 10 units above the wreck.
                if (v.GetGameObject().GetComponent<VechicleController>())
                    pos.y += 10;
                KeyValuePair<int, int> idCard = CardsWindow.CreateCard(false, false);
                // CreateCard signals no card by returning -1 in either part; then nothing is
                // spawned.
                if (idCard.Key != -1 && idCard.Value != -1)
                {
                    GameObject go = Instantiate(cardObject, pos, Quaternion.identity);
                    go.GetComponent<AddCard>().Init(idCard);
                    cards.Add(go);
                    // Every spawn calls AddLabel again for every surviving card in the list, not
                    // only the new one.
                    if (cards.Count > 0)
                    {
                        foreach (GameObject item in cards)
                        {
                            if (item != null)
                            {
                                fightUI.AddLabel(item, false, true, false);
                            }
                        }
                    }
                }
            }

            PlayerInfo.Add(PlayerInfo.Param.DestroyedTotal, 1f);

            targetsDestroyedAtLevel++;

            bonuses.AddBonus(BonusesManager.MissionBonus.TARGETDESTROYED, v.GetPrice());

            SoundManager.Play("target_destroyed");

            fightUI.SetMessage(Localizator.s("target_destroyed"));
            // Clears the message after two seconds.
            Invoke("HideUIMessage", 2f);
        }
        else
        {
            int objectiveIndex = IsObjective(v.GetGameObject());
            if (objectiveIndex >= 0)
            {
                // Progress is kept per level in the parallel counts list.
                objectivesCompletedCount[objectiveIndex]++;
                // The bonus and completion message come only when this objective was never
                // completed before in MissionList and the count has just reached the exact total.
                // Otherwise progress shows as, for example, "name 2/5" for one second.
                if (MissionList.GetObjectiveComplete(Constants.currentScene, objectiveIndex) <= 0 && objectivesCompletedCount[objectiveIndex] == objectivesCount[objectiveIndex])
                {
                    bonuses.AddBonus(BonusesManager.MissionBonus.GOLDENWINGS, 50);

                    fightUI.SetMessage(Localizator.s("objective_complete"));
                    Invoke("HideUIMessage", 2f);
                }
                else
                {
                    fightUI.SetMessage(MissionList.GetObjective(Constants.currentScene, objectiveIndex) + " " + instance.objectivesCompletedCount[objectiveIndex] + "/" + instance.objectivesCount[objectiveIndex]);
                    Invoke("HideUIMessage", 1f);
                }
                fightUI.UpdateUI();
            }

            if (v.IsEnemy())
            {
                if (!isTutorial)
                {
                    Vector3 pos = v.GetGameObject().transform.position;
                    // Vehicles and machine-gun towers raise the card drop 10 units, as in the
                    // target branch.
                    if (v.GetGameObject().GetComponent<VechicleController>() || v.GetGameObject().GetComponent<MachineGunTower>())
                        pos.y += 10;
                    KeyValuePair<int, int> idCard = CardsWindow.CreateCard(false, false);
                    if (idCard.Key != -1 && idCard.Value != -1)
                    {
                        GameObject go = Instantiate(cardObject, pos, Quaternion.identity);
                        go.GetComponent<AddCard>().Init(idCard);
                        cards.Add(go);
                        if (cards.Count > 0)
                        {
                            foreach (GameObject item in cards)
                            {
                                if (item != null)
                                {
                                    fightUI.AddLabel(item, false, true, false);
                                }
                            }
                        }
                    }
                }

                // The enemy bonus uses the destroyed object's own price.
                bonuses.AddBonus(BonusesManager.MissionBonus.ENEMY, v.GetPrice());
            }

        }
    }

    void HideUIMessage()
    {
        fightUI.SetMessage(null);
    }

    /// <summary>
    /// Counts only entries not yet destroyed, because Unity's null comparison treats destroyed
    /// components as null.
    /// </summary>
    public int GetLiveEnemiesCount()
    {
        int liveEnemiesCount = 0;
        foreach (EnemyController enemy in enemies)
        {
            if (enemy != null)
            {
                liveEnemiesCount++;
            }
        }
        return liveEnemiesCount;
    }

    /// <summary>
    /// Called once from Start.
    /// </summary>
    public void SetTargetsLabels()
    {
        if (targets.Count > 0)
        {
            foreach (GameObject target in targets)
            {
                fightUI.AddLabel(target, true, false, false);
            }
        }
        else
        {
            foreach (EnemyController enemy in enemies)
            {
                fightUI.AddLabel(enemy.gameObject, true, false, false);
            }
        }

        // Friends are labelled with the first flag off, unlike targets.
        if (friends.Count > 0)
        {
            foreach (GameObject friend in friends)
            {
                fightUI.AddLabel(friend, false, false, false);
            }
        }
    }

    /// <summary>
    /// Fails when no terrain collider is assigned.
    /// </summary>
    private bool CheckTerrain()
    {
        bool ready = true;

        if (terrainCollider == null)
        {
            Debug.LogError("There are no terrain!");
            ready = false;
        }

        return ready;
    }

    /// <summary>
    /// Besides checking the area exists, it moves the area onto the mission layer.
    /// </summary>
    private bool CheckMissionArea()
    {
        bool ready = true;

        if (gameAreaColliderController == null)
        {
            Debug.LogError("There are no level area in scene!");
            ready = false;
        }
        else
        {
            gameAreaColliderController.gameObject.layer = Constants.MISSION_LAYER;
        }

        return ready;
    }

    /// <summary>
    /// Uses the assigned drone, then any IDrone in the scene, and only then instantiates the Drone2
    /// prefab. A stored "currentdrone" of 7 gets RedColor, 8 gets GoldColor and any other value
    /// gets NormalColor.
    /// </summary>
    private bool CheckMissionDrone()
    {
        bool ready = true;

        if (drone == null)
        {
            drone = FindObjectOfType<IDrone>();
            if (drone == null)
            {
                droneObject = Instantiate(Resources.Load("Drone/Drone2")) as GameObject;
                drone = droneObject.transform.GetOrAddComponent<IDrone>();

                DroneController droneScript = droneObject.GetComponent<DroneController>();
                if (PlayerInfo.Get("currentdrone").Equals(7f))
                {
                    droneScript.DroneMaterial.color = droneScript.RedColor;
                }
                else if(PlayerInfo.Get("currentdrone").Equals(8f))
                {
                    droneScript.DroneMaterial.color = droneScript.GoldColor;
                }
                else
                {
                    droneScript.DroneMaterial.color = droneScript.NormalColor;
                }

                if (droneObject == null)
                {
                    Debug.LogError("There are no dron in scene!");
                    ready = false;
                }
            }
        }

        // droneObject always ends up as the drone's GameObject, whichever source supplied the
        // drone.
        droneObject = drone.gameObject;

        return ready;
    }

    /// <summary>
    /// With no assigned camera, every camera in the scene is destroyed before the prefab camera is
    /// created, so the new camera does not sit alongside the scene's cameras.
    /// </summary>
    private bool CheckCamera()
    {
        bool ready = true;

        if (droneCamera == null)
        {
            Camera[] cams = FindObjectsOfType<Camera>();
            foreach (Camera cam in cams)
            {
                Destroy(cam.gameObject);
            }

            cameraObject = Instantiate(Resources.Load("Drone/DroneCamera")) as GameObject;
            droneCamera = cameraObject.transform.GetOrAddComponent<IDroneCamera>();

            if (cameraObject == null)
            {
                Debug.LogError("There are no camera in scene!");
                ready = false;
            }
        }

        cameraObject = droneCamera.gameObject;

        return ready;
    }

    /// <summary>
    /// Same fallback order as the drone: the assigned UI, then any IFightUI in the scene, then the
    /// FightUI prefab.
    /// </summary>
    private bool CheckUI()
    {
        bool ready = true;

        if (fightUI == null)
        {
            fightUI = FindObjectOfType<IFightUI>();
            if (fightUI == null)
            {
                uiObject = Instantiate(Resources.Load("Drone/FightUI")) as GameObject;
                fightUI = uiObject.transform.GetOrAddComponent<IFightUI>();

                if (uiObject == null)
                {
                    Debug.LogError("There are no UI in scene!");
                    ready = false;
                }
            }
        }

        uiObject = fightUI.gameObject;

        return ready;
    }

    /***************************************************************************** PUBLIC METHODS*********************************************************************************/
    public void MakeExplosion(ExplosionManager.Explosion explosion, Vector3 pos, Vector3 scale)
    {
        explosions.Explode(explosion, pos, scale);
    }

    /// <summary>
    /// Ignored once the drone has crashed. The crash triggers only when MakeDamage returns exactly
    /// 0.
    /// </summary>
    public void DroneHit(float value)
    {
        if (drone != null)
        {
            float health = drone.MakeDamage(value);
            if (health == 0)
            {
                DroneCrashed(drone.GetPosition());
            }
            fightUI.UpdateUI();
        }
    }

    /// <summary>
    /// In-target clouds spawn within 1 unit sideways and 2 units ahead. Others scatter up to 5
    /// units sideways, 2 vertically and 5 ahead.
    /// </summary>
    public void DroneCloudExplosion(bool inTarget=false)
    {
        if (GetDrone() != null)
        {
            if (inTarget)
            {
                MakeExplosion(ExplosionManager.Explosion.Cloud, GetDrone().GetPosition() + new Vector3(Random.Range(-1f, 1f), 0f, Random.Range(-1f, 1f)) + GetDrone().transform.forward * 2, Vector3.one);
            }
            else
            {
                MakeExplosion(ExplosionManager.Explosion.Cloud, GetDrone().GetPosition() + new Vector3(Random.Range(-5f, 5f), Random.Range(-2f, 2f), Random.Range(-5f, 5f)) + GetDrone().transform.forward * 5, Vector3.one);
            }
        }
    }

    /// <summary>
    /// Nulls drone after hiding it, so later calls and DroneHit do nothing. If the controller does
    /// not report a failure, remaining card pickups are destroyed instead.
    /// </summary>
    public void DroneCrashed(Vector3 pos)
    {
        if (drone != null)
        {
            SetFollowing(false);

            droneObject.SetActive(false);
            drone = null;

            MakeExplosion(ExplosionManager.Explosion.Big, pos, Vector3.one);

            if ((missionController != null) && (missionController.CheckMission() == MissionResult.Fail))
            {
                missionController.LevelFail();

                MissionFail();
            }
            else
            {
                AddCard[] pickups = FindObjectsOfType<AddCard>();
                foreach (AddCard pickup in pickups)
                {
                    Destroy(pickup.gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Besides camera following, it turns player controls on or off.
    /// </summary>
    public void SetFollowing(bool follow)
    {
        if (!follow)
        {
            droneCamera.SetFollowing(false);
            fightUI.SetControlEnabled(false);
        }
        else
        {
            droneCamera.SetFollowing(true);
            fightUI.SetControlEnabled(true);
        }
    }

    /// <summary>
    /// Returns when the bullets manager is missing, as happens before Start finishes or after Start
    /// returns early. A current auto-target makes the bullet home on it unless the shot comes from
    /// a tower; only that homing path passes shotGun on.
    /// </summary>
    public void ShotBullet(Vector3 from, Vector3 direction, float damage, int layer = Constants.BULLET_LAYER, bool isExplosive = false, bool isTower = false, bool shotGun=false)
    {
        if (bullets == null)
        {
            return;
        }
        if ((droneCamera.GetAutoTarget() != null) && (!isTower))
        {
            bullets.Shot(from, droneCamera.GetAutoTarget().transform, damage, layer, isExplosive, shotGun);
        }
        else
        {
            bullets.Shot(from, direction, damage, layer, isExplosive);
        }
    }

    /// <summary>
    /// Homes on the camera's auto-target when there is one, otherwise flies along direction.
    /// </summary>
    public void ShotRocket(Vector3 from, Vector3 direction, float damage, int layer = Constants.BULLET_LAYER)
    {
        if (rockets == null)
        {
            return;
        }
        if (droneCamera.GetAutoTarget() != null)
        {
            rockets.Shot(from, droneCamera.GetAutoTarget().transform, direction, damage, layer);
        }
        else
        {
            rockets.Shot(from, direction, damage, layer);
        }
    }

    /// <summary>
    /// Takes an explicit target and ignores the camera's auto-target.
    /// </summary>
    public void ShotRocket(Vector3 from, Transform target, Vector3 direction, float damage, int layer = Constants.BULLET_LAYER)
    {
        if (rockets == null)
        {
            return;
        }
        rockets.Shot(from, target, direction, damage, layer);
    }

    /// <summary>
    /// Like the other weapon methods, this does nothing until Start has created its manager.
    /// </summary>
    public void MakeBomb(Vector3 from)
    {
        if (bombs == null)
        {
            return;
        }

        bombs.Shot(from);
    }

    public void MakeEMP(Vector3 from)
    {
        if (emps == null)
        {
            return;
        }

        emps.Shot(from);
    }

    public void ShotMarker(Vector3 from, Vector3 direction)
    {
        if (markers == null)
        {
            return;
        }

        markers.Shot(from, direction);
    }

    public void StartPlane(Vector3 to, GameObject marker)
    {
        if (markers == null)
        {
            return;
        }

        markers.StartPlane(to, marker);
    }

    /// <summary>
    /// Shows the message and clears it after timeout seconds, 2 by default.
    /// </summary>
    public void SetMessage(string message, int timeout=2)
    {
        fightUI.SetMessage(message);
        Invoke("HideUIMessage", timeout);
    }
}
