/*
 * Builds both teams of cars for a match and steers them through the match's events. LoadCars reads
 * difficulty and opponent data, spawns the prefabs and attaches a joystick controller to the first
 * blue car and AI controllers to every other car. It also fills the parallel Transform and CarBase
 * arrays that every other method indexes by slot. Handlers registered in Awake start, stop, reset
 * and respawn cars as the EventManager fires game events. The remaining public methods answer
 * distance, direction and team-state queries for AI, camera and UI code.
 */
using UnityEngine;
using System.Collections;

public class CarManager : Singleton<CarManager>
{
    /// <summary>
    /// Set only by InitPlayerCar during LoadCars; the boost, prop, line-bar and tutorial methods
    /// dereference it, so they need LoadCars to have run first.
    /// </summary>
    internal CarBase playerController;
    /// <summary>
    /// The Transform and CarBase arrays for each team are parallel: slot i of redTeam belongs to
    /// slot i of redTeamC.
    /// </summary>
    internal Transform[] redTeam;
    internal Transform[] blueTeam;
    internal CarBase[] redTeamC;
    internal CarBase[] blueTeamC;
    internal int opTeamIdx;
    /// <summary>
    /// Rows into CSVData.teamMemberData for the three red cars, filled by SetNpcIdx before LoadCars
    /// spawns the red team.
    /// </summary>
    internal int[] redPlayerIdx = new int[3];
    /// <summary>
    /// Offsets into teamMemberData for blue slots 1 and 2; slot 0 is the player, whose entry is
    /// never read, and LoadCars adds myTeamIdx * 2 to the others.
    /// </summary>
    internal int[] bluePlayerIdx = new int[] { -1, 30, 31 };
    /// <summary>
    /// Car id of the player's car, saved in LoadCars so ChangeCar can step to the next one.
    /// </summary>
    private int playerIdx;
    string[] redName = new string[] { "Red01", "Red02", "Red03" };
    string[] blueName = new string[] { "Blue01_Player", "Blue02", "Blue03" };
    
    /// <summary>
    /// Red cars face yaw 180 and blue cars yaw 0, so the two teams spawn facing each other.
    /// </summary>
    Vector3 redEuler = new Vector3(0f, 180f, 0f);
    Vector3 blueEuler = new Vector3(0f, 0f, 0f);
    
    GameObject lineBar;
    GameObject propCircle;
    /// <summary>
    /// Set once per match in CarDieSeq, the first time every car of that team is dead at the same
    /// moment.
    /// </summary>
    internal bool blueAce;
    internal bool redAce;

    internal int redTeamIdx;
    internal PlayerLevelData playerLevelData;
    /// <summary>
    /// Speed and hit points applied to each red AI car; LoadAIData must run before the red spawn
    /// loop reads them.
    /// </summary>
    internal int aiSpeed;
    internal int aiBlood;
    /// <summary>
    /// Story mode takes both values from the current level's CSV row; other modes use a fixed table
    /// per difficulty, e.g. Mid gives 1500 hit points and speed 80. An AIDifficult value outside
    /// the four cases leaves both fields as they were.
    /// </summary>
    private void LoadAIData()
    {
        if (GlobalData.gameMode == GameMode.Story)
        {
            LevelData ld = CSVData.instance.levelData[GlobalData.level];
            aiSpeed = ld.levelspeed;
            aiBlood = ld.levelhp;
        }
        else
        {
            switch (GlobalData.AIDifficult)
            {
                case AIType.Easy:
                    aiBlood = 500;
                    aiSpeed = 60;
                    break;
                case AIType.Mid:
                    aiBlood = 1500;
                    aiSpeed = 80;
                    break;
                case AIType.Hard:
                    aiBlood = 2800;
                    aiSpeed = 100;
                    break;
                case AIType.Hell:
                    aiBlood = 3500;
                    aiSpeed = 120;
                    break;
            }
        }
    }

    /// <summary>
    /// Half time and game over share StopCar; a new half reuses StartCar through StartSecondHalf.
    /// </summary>
    private void Awake()
    {
        Singleton<EventManager>.Instance.RegisterListener(GameEvent.Game_Start, StartCar);
        Singleton<EventManager>.Instance.RegisterListener(GameEvent.Game_Restart, GameRestart);
        Singleton<EventManager>.Instance.RegisterListener(GameEvent.Game_HalfTime, StopCar);
        Singleton<EventManager>.Instance.RegisterListener(GameEvent.Game_StartSecondHalf, StartSecondHalf);
        Singleton<EventManager>.Instance.RegisterListener(GameEvent.Game_Over, StopCar);
        Singleton<EventManager>.Instance.RegisterListener(GameEvent.UI_BT_Boost, OnBoost);
        
        Singleton<EventManager>.Instance.RegisterListener(GameEvent.Match_CarDie, CarDie);
    }

    /// <summary>
    /// 获取对手的队伍
    /// </summary>
    private void GetOpTeam()
    {
        // Picks the opponent team index from cup progress in Champion mode, or from the chapter in
        // every other mode, and stores it in redTeamIdx.
        PlayerData playerData = Singleton<GameDataManager>.Instance.playerData;
        //如果是锦标赛模式下
        if (GlobalData.gameMode == GameMode.Champion)
        {
            //联赛一
            if (GlobalData.gameType == GameType.Normal)
            {
                int playerState = playerData.cup1State;

                MatchInfo[] playData = playerData.normalMatchCup;

                // Cup state 0–2 reads match entry 0, 3–5 reads entry 4, and 6 or more reads entry
                // 6.
                if (playerState < 3)
                {
                    //小组第一
                    redTeamIdx = playData[0].teamIdx2;
                }
                else if (playerState < 6)
                {
                    //半决赛
                    redTeamIdx = playData[4].teamIdx2;
                }
                else
                {
                    //决赛
                    redTeamIdx = playData[6].teamIdx2;
                }
            }
            //联赛二
            else
            {
                int playerState = playerData.cup2State;

                MatchInfo[] playData = playerData.deathCup;

                if (playerState < 3)
                {
                    //小组第一
                    redTeamIdx = playData[0].teamIdx2;
                }
                else if (playerState < 6)
                {
                    //半决赛
                    redTeamIdx = playData[4].teamIdx2;
                }
                else
                {
                    //决赛
                    redTeamIdx = playData[6].teamIdx2;
                }
            }
        }
        //如果是剧情模式
        else
        {
            redTeamIdx = GlobalData.GetChapterFromLevel();
        }
    }

    /// <summary>
    /// 设置NPC索引
    /// </summary>
    private void SetNpcIdx()
    {
        // Exhibition picks one of ten teams at random; each team owns three consecutive rows, so
        // team 4 uses rows 12, 13 and 14.
        if (GlobalData.gameMode == GameMode.Exhition)
        {
            opTeamIdx = Random.Range(0, 10);
            redPlayerIdx[0] = opTeamIdx * 3;
            redPlayerIdx[1] = opTeamIdx * 3 + 1;
            redPlayerIdx[2] = opTeamIdx * 3 + 2;          
        }
        else if (GlobalData.gameMode == GameMode.Champion)
        {
            opTeamIdx = GetChampionTeam();
            redPlayerIdx[0] = opTeamIdx * 3;
            redPlayerIdx[1] = opTeamIdx * 3 + 1;
            redPlayerIdx[2] = opTeamIdx * 3 + 2; 
        }
        else
        {
            // Story levels list their three NPC ids counting from 1, hence the minus one for the
            // zero-based table.
            LevelData ldata = CSVData.instance.levelData[GlobalData.level];
            opTeamIdx = GlobalData.GetChapterFromLevel();
            redPlayerIdx[0] = ldata.npc1 - 1;
            redPlayerIdx[1] = ldata.npc2 - 1;
            redPlayerIdx[2] = ldata.npc3 - 1;
        }
    }

    /// <summary>
    /// Returns the opponent team for the current cup, choosing a bracket entry from the cup's
    /// progress state. For example, state 4 in the Normal cup reads normalMatchCup[4].teamIdx2.
    /// </summary>
    public int GetChampionTeam()
    {
        PlayerData playerData = Singleton<GameDataManager>.Instance.playerData;
        int playerState;
        MatchInfo[] playData;
        //联赛一
        if (GlobalData.gameType == GameType.Normal)
        {
            playerState = playerData.cup1State;

            playData = playerData.normalMatchCup;
        }
        //联赛二
        else
        {
            playerState = playerData.cup2State;

            playData = playerData.deathCup;
        }

        int idx = 0;
        if (playerState < 3)
        {
            //小组第一
            idx = playData[0].teamIdx2;
        }
        else if (playerState < 6)
        {
            //半决赛
            idx = playData[4].teamIdx2;
        }
        else
        {
            //决赛
            idx = playData[6].teamIdx2;
        }
        return idx;
    }

    /// <summary>
    /// Spawns, equips and configures every car for a match. The order matters: AI data and NPC rows
    /// must exist before the red loop reads them, and blue slot 0 must be set up before slots 1 and
    /// 2 copy its hit points and speed limit. The player controller must also exist before the line
    /// bar is created.
    /// </summary>
    public void LoadCars(GameType gameType)
    {
        LoadAIData();
        SetNpcIdx();
        if (gameType == GameType.p1 || gameType == GameType.Normal)
        {
            // Goal explosions are only wired for these two game types. EventManager rejects a
            // delegate that is already registered, so it is not added twice.
            Singleton<EventManager>.Instance.RegisterListener(GameEvent.Game_Goal, Goal);
        }
        PitchInfo pitchinfo = Singleton<PitchManager>.Instance.pitchInfo;
        int blueCount = GlobalData.BlueTeamMember;
        int redCount = GlobalData.RedTeamMember;
        blueTeam = new Transform[blueCount];
        redTeam = new Transform[redCount];
        blueTeamC = new CarBase[blueCount];
        redTeamC = new CarBase[redCount];
        TeamMemberData[] teamData = CSVData.instance.teamMemberData;
        PlayerData playerData = Singleton<GameDataManager>.Instance.playerData;
        for (int i = 0; i < blueCount; i++)
        {
            TeamMemberData tmd = null;
            Vector3 pos = pitchinfo.GetRespawnPos(TeamColor.Blue, i);
            string name = string.Empty;
            int carIdx;
            if (i == 0)
            {
                carIdx = playerIdx = Singleton<GameDataManager>.Instance.playerData.carID;
                name = UINameDefine.GetMyName(playerData.myTeamIdx);
            }
            else
            {
                // For example, with myTeamIdx 1, blue slot 1 reads row 30 + 2 = 32.
                tmd = teamData[bluePlayerIdx[i] + Singleton<GameDataManager>.Instance.playerData.myTeamIdx * 2];
                carIdx = tmd.equip_car - 1;
                name = tmd.name;
            }
            //如果是随机奴隶 则设置全部东西
            if (name.Contains("Slave_"))
            {
                // Replaces a placeholder name with a fixed prefix plus a random capital letter;
                // Random.Range with int bounds excludes 26, so the letter is A to Z.
                name = "奴隶_" + ((char)(65 + Random.Range(0, 26))).ToString();
            }
            blueTeam[i] = LoadCarAsset(carIdx, name, pos, blueEuler);
            if (i == 0)
            {
                RGKCar_Setup rs = blueTeam[0].GetComponent<RGKCar_Setup>();
                // The player's wheels, vents and ornament come from saved player data; the final
                // true marks it as the player car.
                rs.SetUpCar(playerData.wheelID, playerData.ventID, playerData.orID, true);
                rs.LoadSkidMarks();
                blueTeamC[0] = InitPlayerCar(blueTeam[0]);
            }
            else
            {
                RGKCar_Setup rs = blueTeam[i].GetComponent<RGKCar_Setup>();
                rs.SetUpCar(tmd.equip_tyre, tmd.equip_rocket, playerData.orID, false);
                blueTeamC[i] = InitAICar(blueTeam[i], TeamColor.Blue);
                // Blue teammates copy the player's hit points and speed limit rather than the
                // difficulty values used for red.
                rs.SetAIData(blueTeamC[0].carSetup.carBlood, blueTeamC[0].carSetup.EngineData.LimitSpeedTo);
                // Floating name flags are skipped on low quality, so carHealth.uiRef stays unset
                // there.
                if (QualityManager.CurrentQuality != Quality.Low)
                    blueTeamC[i].carHealth.uiRef = Singleton<UIManager>.Instance.info.carUIFlag.UseFlag(blueTeam[i], TeamColor.Blue, blueTeamC[i].carSetup.MiscFX.flagOffsetY, name);
            }
            // Init runs after controller, setup and flag are attached; npcIdx then records the
            // slot.
            blueTeamC[i].Init();
            blueTeamC[i].npcIdx = i;
        }

        for (int i = 0; i < redCount; i++)
        {
            TeamMemberData tmdr = teamData[redPlayerIdx[i]];
            Vector3 pos = pitchinfo.GetRespawnPos(TeamColor.Red, i);
            int carIdx = tmdr.equip_car - 1;
            string name = tmdr.name;
            if (name.Contains("Slave_"))
            {
                name = "奴隶_" + ((char)(65 + Random.Range(0, 26))).ToString();
            }
            redTeam[i] = LoadCarAsset(carIdx, name, pos, redEuler);
            //如果是剧情模式 且是Boss 改掉颜色
            if (GlobalData.gameMode == GameMode.Story && carIdx >= 6)
            {
                int chapterIdx = GlobalData.GetChapterFromLevel();
                ChapterData ldata = CSVData.instance.chapterData[chapterIdx];
                redTeam[i].GetComponentInChildren<SetCarColor>().SetColor(ldata.color_r, ldata.color_g, ldata.color_b);
            }
            RGKCar_Setup rs = redTeam[i].GetComponent<RGKCar_Setup>();
            rs.SetUpCar(tmdr.equip_tyre, tmdr.equip_rocket, tmdr.equip_decor, false);
            redTeamC[i] = InitAICar(redTeam[i], TeamColor.Red);
            // Red cars use aiBlood and aiSpeed from LoadAIData, unlike blue teammates.
            rs.SetAIData(aiBlood, aiSpeed);
            if (QualityManager.CurrentQuality != Quality.Low)
                redTeamC[i].carHealth.uiRef = Singleton<UIManager>.Instance.info.carUIFlag.UseFlag(redTeam[i], TeamColor.Red, redTeamC[i].carSetup.MiscFX.flagOffsetY, name);
            redTeamC[i].Init();
            redTeamC[i].npcIdx = i;
        }

        // Blue loops start at 1 because slot 0 holds the JoysticCarController, which the
        // AICarController cast does not accept. In Normal games slot 2 keeps goal and the rest
        // attack. In p2 and Deathmatch every AI attacks. Other game types leave aiType and
        // aiStatus as the controller set them.
        switch (gameType)
        {
            case GameType.Normal:
                for (int i = 1; i < blueCount; i++)
                {
                    AICarController ai = ((AICarController)blueTeamC[i]);
                    ai.aiType = GlobalData.AIDifficult;
                    if (i == 2)
                        ai.aiStatus = AIStatus.GoalKeeper;
                    else
                        ai.aiStatus = AIStatus.Attack;
                }
                for (int i = 0; i < redCount; i++)
                {
                    AICarController ai = ((AICarController)redTeamC[i]);
                    ai.aiType = GlobalData.AIDifficult;
                    if (i == 2)
                        ai.aiStatus = AIStatus.GoalKeeper;
                    else
                        ai.aiStatus = AIStatus.Attack;
                }
                break;
            case GameType.p2:
            case GameType.Deathmatch:
                for (int i = 1; i < blueCount; i++)
                {
                    AICarController ai = ((AICarController)blueTeamC[i]);
                    ai.aiType = GlobalData.AIDifficult;
                    ai.aiStatus = AIStatus.Attack;
                }
                for (int i = 0; i < redCount; i++)
                {
                    AICarController ai = ((AICarController)redTeamC[i]);
                    ai.aiType = GlobalData.AIDifficult;
                    ai.aiStatus = AIStatus.Attack;
                }
                break;
        }
        // The line bar is created only once and keeps the first player's car head position. The
        // prop circle is instantiated again on each LoadCars call.
        if (lineBar == null)
        {
            lineBar = Instantiate(Resources.Load("PropEffect/PropLine")) as GameObject;
            lineBar.GetComponent<PropLine>().Init(playerController.carSetup.carHeadPos);
            lineBar.SetActiveRecursively(false);

        }
        propCircle = Instantiate(Resources.Load("PropEffect/PropCircle")) as GameObject;
        propCircle.SetActiveRecursively(false);
    }

    /// <summary>
    /// Flags every living car whose horizontal distance from the world origin exceeds maxL,
    /// comparing squared values so no square root is needed. For example, with maxL 50 the limit is
    /// 2500, and a car at (30, 5, 45) becomes 900 + 2025 = 2925 once y is dropped, so OnLight
    /// fires. For the player's car the damage overlay follows the same test and is stopped when the
    /// car is inside or dead.
    /// </summary>
    public void CheckCarPos(float maxL)
    {
        float mDis2 = maxL * maxL;
        Vector3 kk;
        for (int i = 0; i < GlobalData.RedTeamMember; i++)
        {
            if (redTeamC[i].isDead)
                continue;
            kk = redTeam[i].position;
            kk.y = 0;
            if (kk.sqrMagnitude > mDis2)
            {
                redTeamC[i].carHealth.OnLight();
            }
        }
        for (int i = 0; i < GlobalData.BlueTeamMember; i++)
        {
            if (blueTeamC[i].isDead)
            {
                if (i == 0)
                {
                    GameManager.instance.gameWin.gameView.broken.StopShowBleeding();
                }
                continue;
            }
            kk = blueTeam[i].position;
            kk.y = 0;
            if (kk.sqrMagnitude > mDis2)
            {
                blueTeamC[i].carHealth.OnLight();
                if (i == 0)
                {
                    GameManager.instance.gameWin.gameView.broken.ShowConstantDamage();
                }
            }
            else if (i == 0)
            {
                GameManager.instance.gameWin.gameView.broken.StopShowBleeding();
            }
        }
    }

    /// <summary>
    /// Attaches the joystick controller to the player's car, records it as playerController and
    /// loads the level data that CarDieSeq later uses for revive time.
    /// </summary>
    private CarBase InitPlayerCar(Transform playerCarTrans)
    {
        GameObject playerCarObj = playerCarTrans.gameObject;
        playerLevelData = CSVData.instance.GetPlayerLevelData(Singleton<GameDataManager>.Instance.playerData.playerLevel);
        JoysticCarController joysticController = playerCarObj.AddComponent<JoysticCarController>();
        playerController = joysticController;
        joysticController.joystic = ((GameWin)Singleton<UIManager>.Instance.GetWindowByName(WindowName.GameWin)).joystic;
        playerController.teamColor = TeamColor.Blue;
        playerController.isPlayerCar = true;

        //处理Boost带来的效果
        switch (Singleton<GameDataManager>.Instance.playerData.boostID)
        {
            case 1:
                // Boost 1 doubles hit points up to a cap of 5000, so 2000 becomes 4000 but 3000
                // becomes 5000.
                playerController.carSetup.carBlood = Mathf.Min(playerController.carSetup.carBlood * 2, 5000);
                break;
            // Boosts 2 to 5 only set flags on the controller; CarDieSeq reads lifeBless to shorten
            // the respawn wait.
            case 2:
                playerController.getPower = true;
                break;
            case 3:
                playerController.lifeBless = true;
                break;
            case 4:
                playerController.weapnEffectTime = true;
                break;
            case 5:
                playerController.weapnCDTime = true;
                break;
        }
        return playerController;
    }

    /// <summary>
    /// Adds an AI controller and sets its team; aiType and aiStatus are assigned later in LoadCars.
    /// </summary>
    private CarBase InitAICar(Transform trans, TeamColor color)
    {
        GameObject carObj = trans.gameObject;
        CarBase carController = carObj.AddComponent<AICarController>();
        carController.teamColor = color;
        return carController;
    }

    /// <summary>
    /// Prefabs are numbered from 1 with a fixed "Car0" prefix, so idx 0 loads "Cars/Car01" and idx
    /// 9 loads "Cars/Car010". When the prefab is missing the method logs the index and returns
    /// null.
    /// </summary>
    public static Transform LoadCarAsset(int idx, string name, Vector3 pos, Vector3 eulerAngles)
    {


        Object fab = Resources.Load("Cars/Car0" + (idx + 1).ToString());

        if (fab == null)
        {
            Debug.LogError("Load Car Error!" + idx);
            return null;
        }

        GameObject go = Instantiate(fab) as GameObject;
        Transform trans = go.transform;
        go.name = name;
        trans.position = pos;
        trans.eulerAngles = eulerAngles;
        return trans;
    }

    /// <summary>
    /// Spawns a car at the origin named "UICar" with display-only setup, for use outside a match.
    /// </summary>
    public static Transform LoadShowingCar(int carIdx, int wheelID, int ventID, int orID, bool showEffect = true)
    {
        Transform carTransform = LoadCarAsset(carIdx, "UICar", Vector3.zero, Vector3.zero);
        carTransform.GetComponent<RGKCar_Setup>().SetUpShowingCar(wheelID, ventID, orID, showEffect);
        return carTransform;
    }

    #region GameEvent
    public void StartCar()
    {
        for (int i = 0; i < redTeamC.Length; i++)
        {
            // Unity's bool conversion on the component skips empty slots and destroyed cars.
            if (redTeamC[i])
            {
                redTeamC[i].OnGameStateChange(GameState.Playing);
            }
        }

        for (int i = 0; i < blueTeamC.Length; i++)
        {
            if (blueTeamC[i])
            {
                blueTeamC[i].OnGameStateChange(GameState.Playing);
            }
        }
    }

    public void StopCar()
    {
        for (int i = 0; i < redTeamC.Length; i++)
        {
            if (redTeamC[i])
            {
                redTeamC[i].OnGameStateChange(GameState.Stop);
            }
        }
        for (int i = 0; i < blueTeamC.Length; i++)
        {
            if (blueTeamC[i])
            {
                blueTeamC[i].OnGameStateChange(GameState.Stop);
            }
        }
        // Only Deathmatch clears the player's bleeding overlay when play stops.
        if (GameManager.instance.gameType == GameType.Deathmatch)
        {
            GameManager.instance.gameWin.gameView.broken.StopShowBleeding();
        }
    }

    public void StartSecondHalf()
    {
        StartCar();
    }

    /// <summary>
    /// Calls ResetInitPos before any GetRespawnPos, then returns every car to its slot's spawn
    /// point. Living cars are reset in place and dead ones respawned. The fixed 3 with Length
    /// checks covers teams of up to three cars.
    /// </summary>
    public void GameRestart()
    {
        PitchInfo pitchInfo = Singleton<PitchManager>.Instance.pitchInfo;
        pitchInfo.ResetInitPos();
        Vector3 respawnPos;
        for (int i = 0; i < 3; i++)
        {
            if (i < blueTeamC.Length)
            {
                respawnPos = pitchInfo.GetRespawnPos(TeamColor.Blue, i);
                if (!blueTeamC[i].isDead)
                {
                    blueTeamC[i].Reset(respawnPos, blueEuler);
                }
                else
                {
                    blueTeamC[i].Respawn(respawnPos, blueEuler);
                }
            }
            if (i < redTeamC.Length)
            {
                respawnPos = pitchInfo.GetRespawnPos(TeamColor.Red, i);
                if (!redTeamC[i].isDead)
                {
                    redTeamC[i].Reset(respawnPos, redEuler);
                }
                else
                {
                    redTeamC[i].Respawn(respawnPos, redEuler);
                }
            }
        }
    }

    /// <summary>
    /// Only cars whose team equals the goal event's door_team get pushed by an explosion from the
    /// ball position; the other team is untouched.
    /// </summary>
    public void Goal()
    {
        Goal_Data gd = Singleton<EventManager>.Instance.eventData.goalData;
        if (gd.door_team == TeamColor.Blue)
        {
            for (int i = 0; i < blueTeamC.Length; i++)
            {
                if (blueTeamC[i])
                {
                    blueTeamC[i].Explosion(gd.ballPos);
                }
            }
        }
        else
        {
            for (int i = 0; i < redTeamC.Length; i++)
            {
                if (redTeamC[i])
                {
                    redTeamC[i].Explosion(gd.ballPos);
                }
            }
        }
    }

    /// <summary>
    /// Every car on both teams receives the missile position and reacts through its own
    /// EffectByMissile.
    /// </summary>
    public void MissileExplosion(Vector3 pos)
    {
        for (int i = 0; i < blueTeamC.Length; i++)
        {
            if (blueTeamC[i])
            {
                blueTeamC[i].EffectByMissile(pos);
            }
        }
        for (int i = 0; i < redTeamC.Length; i++)
        {
            if (redTeamC[i])
            {
                redTeamC[i].EffectByMissile(pos);
            }
        }
    }

    /// <summary>
    /// Death handling runs as a coroutine because the respawn path waits several seconds.
    /// </summary>
    public void CarDie()
    {
        StartCoroutine(CarDieSeq());
    }

    IEnumerator CarDieSeq()
    {
        // The dead car is read from shared event data before the first yield, so a later death
        // event overwriting dieData cannot change which car this run handles.
        CarBase player = Singleton<EventManager>.Instance.eventData.dieData.deadCar;
        player.Die();

        CarExplosion(player);
        Transform target;
        // Outside normal play or during the tutorial a car only dies and explodes here; no ace,
        // score or respawn logic runs.
        if (GameManager.instance.gameState == GameState.Playing && !TutorialManager.isInTut)
        {
            if (player.teamColor == TeamColor.Red && !redAce)
            {
                if (isAllDead(TeamColor.Red))
                    redAce = true;
            }
            if (player.teamColor == TeamColor.Blue && !blueAce)
            {
                if (isAllDead(TeamColor.Blue))
                    blueAce = true;
            }


            // Deathmatch has no respawn: the death scores for its team, the camera moves off the
            // dead car to the nearest enemy of the player, and the game ends once either side is
            // wiped out.
            if (GameManager.instance.gameType == GameType.Deathmatch)
            {
                GameManager.instance.gameSession.AddScores(player.teamColor);
                if (Singleton<CameraManager>.Instance.lookTarget == player.mTransform)
                {
                    target = GetNearestEnemyCar(playerController);
                    if (target)
                        Singleton<CameraManager>.Instance.ChangeLookTarget(target);
                }
                if (isAllDead(TeamColor.Red) || isAllDead(TeamColor.Blue))
                {
                    GameManager.instance.GameOver();
                }
            }
            else
            {
                // The base wait is 10 seconds; AI cars always wait exactly that. The player
                // subtracts 5 for lifeBless and 5 for ornament 8, adds the level's revive time and
                // is floored at 1. For example, both bonuses with a revive time of 2 give 10 - 5 -
                // 5 + 2 = 2 seconds.
                float waitTime = 10;
                if (player.isPlayerCar)
                {
                    if(player.lifeBless)
                        waitTime -= 5;
                    if (Singleton<GameDataManager>.Instance.playerData.orID == 8)
                        waitTime -= 5;
                    waitTime += playerLevelData.GetReviveTime();
                    if(waitTime < 1)
                        waitTime = 1;
                    GameManager.instance.gameWin.ShowCarDie(waitTime);
                }
                yield return Yielder.GetWaitForSeconds(waitTime);
                //等时间到
                if (player.isDead)
                {
                    if (player.isPlayerCar)
                        GameManager.instance.gameWin.EndCarDie();
                    //随机选个出生点
                    PitchInfo pitchInfo = Singleton<PitchManager>.Instance.pitchInfo;
                    // Picks a random spawn point for the team; any team other than blue gets the
                    // red facing.
                    player.Respawn(pitchInfo.GetRandomPos(player.teamColor), player.teamColor != TeamColor.Blue ? redEuler : blueEuler);
                }
            }
        }
    }

    public void OnBoost()
    {
        // Copies the boost button state from shared event data on every press and release event.
        playerController.isBoost = Singleton<EventManager>.Instance.eventData.IsBoostBtPressed;
    }

    private void CarExplosion(CarBase car)
    {
        // Spawns the pooled explosion effect and makes it follow the car before the car runs its
        // own explosion.
        Transform ex = PoolManager.Pools["Particle"].Spawn("baoza");
        ex.GetComponent<FollowTarget>().target = car.mTransform;
        car.SelfExplosion();
    }

    /// <summary>
    /// Cycles through eight car ids, so playerIdx 7 becomes 0, then reloads the current scene so
    /// LoadCars builds the new car.
    /// </summary>
    public void ChangeCar()
    {
        Singleton<GameDataManager>.Instance.playerData.carID = (playerIdx + 1) % 8;
        Application.LoadLevel(Application.loadedLevel);
    }

    /// <summary>
    /// Returns true when any living car is within 4 units of pos, i.e. squared distance under 16.
    /// It walks both teams using the red count, so it expects the blue arrays to be at least as
    /// long.
    /// </summary>
    public bool IsCarNearPos(Vector3 pos)
    {
        for (int i = 0; i < redTeam.Length; i++)
        {
            if (redTeamC[i] && !redTeamC[i].isDead)
            {
                Vector3 disV = redTeam[i].position - pos;
                if (disV.sqrMagnitude < 16)
                {
                    return true;
                }
            }
            if (blueTeamC[i] && !blueTeamC[i].isDead)
            {
                Vector3 disV = blueTeam[i].position - pos;
                if (disV.sqrMagnitude < 16)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public bool ClickPropBt()
    {
        return playerController.carProps.UseCurrentProp();
    }
    #endregion

    /// <summary>
    /// Rivals are simply the other team's CarBase array, with no filtering of dead cars.
    /// </summary>
    public CarBase[] GetRivalCars(TeamColor myColor)
    {
        return myColor == TeamColor.Blue ? redTeamC : blueTeamC;
    }

    //隐藏或显示所有车
    public void SetCarsVisible(bool isVisble)
    {
        for (int i = 0; i < redTeam.Length; i++)
        {
            redTeam[i].gameObject.SetActiveRecursively(isVisble);
        }
        for (int i = 0; i < blueTeam.Length; i++)
        {
            blueTeam[i].gameObject.SetActiveRecursively(isVisble);
        }
    }

    /// <summary>
    /// Ids below 10 address red slots and ids from 10 up address blue slots, so id 11 returns
    /// blueTeam[1].
    /// </summary>
    public Transform GetCar(int id)
    {
        return id < 10 ? redTeam[id] : blueTeam[id - 10];
    }

    public void ShowLineBar(bool isShow)
    {
        if (!isShow)
        {
            if (lineBar && lineBar.active)
                lineBar.SetActiveRecursively(false);
            return;
        }
        if (lineBar)
            lineBar.SetActiveRecursively(true);
    }

    /// <summary>
    /// The circle is reinitialised around the player's car every time it is shown, with isSmall
    /// choosing its size.
    /// </summary>
    public void ShowPropCircle(bool isSmall, bool isShow)
    {
        if (!isShow)
        {
            if (propCircle && propCircle.active)
                propCircle.SetActiveRecursively(false);
            return;
        }
        if (propCircle)
            propCircle.SetActiveRecursively(true);
        propCircle.GetComponent<PropCircle>().Init(playerController.mTransform, isSmall);
    }

    /// <summary>
    /// The starting limit of 40000 is a squared distance, so only rivals within 200 units count. It
    /// returns null when no living rival is that close.
    /// </summary>
    public Transform GetNearestEnemyCar(CarBase car)
    {
        CarBase[] rivalCars = GetRivalCars(car.teamColor);
        Vector3 pos1 = car.mTransform.position;
        Transform nearestCar = null;
        float disL = 40000;
        for (int i = 0; i < rivalCars.Length; i++)
        {
            if (rivalCars[i] == null || rivalCars[i].isDead)
                continue;
            Vector3 pos2 = rivalCars[i].mTransform.position;
            float vD = (pos2 - pos1).sqrMagnitude;
            if (vD < disL)
            {
                nearestCar = rivalCars[i].mTransform;
                disL = vD;
            }
        }
        return nearestCar;
    }

    /// <summary>
    /// A team with no cars counts as all dead, since the loop has nothing to reject.
    /// </summary>
    public bool isAllDead(TeamColor color)
    {
        if (color == TeamColor.Red)
        {
            for (int i = 0; i < redTeamC.Length; i++)
            {
                if (!redTeamC[i].isDead)
                    return false;
            }
        }
        else
        {
            for (int i = 0; i < blueTeamC.Length; i++)
            {
                if (!blueTeamC[i].isDead)
                    return false;
            }
        }
        return true;
    }
    /// <summary>
    /// 判断当前车辆的前方是否有敌人
    /// </summary>
    public bool IsCarInFront(CarBase car)
    {
        // A rival counts as in front when the unit direction to it is within about 8 degrees of
        // the car's forward vector (dot above 0.99); the test uses full 3D direction, so height
        // differences count too.
        CarBase[] rivalCars = GetRivalCars(car.teamColor);
        Vector3 ownPos = car.mTransform.position;

        Vector3 carForward = car.mTransform.forward;
        for (int i = 0; i < rivalCars.Length; i++)
        {
            if (rivalCars[i] != null && !rivalCars[i].isDead)
            {
                Vector3 opPos = rivalCars[i].mTransform.position;
                Vector3 temp1 = (opPos - ownPos).normalized;
                float pp = Vector3.Dot(carForward, temp1);
                if (pp > 0.99f)
                {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// 在多少距离范围内
    /// </summary>
    public bool IsCarNear(CarBase car, float maxDist)
    {
        // Compares squared distances against maxDist squared, so maxDist 5 accepts any living
        // rival closer than 25 squared units.
        CarBase[] rivalCars = GetRivalCars(car.teamColor);
        Vector3 ownPos = car.mTransform.position;

        Vector3 carForward = car.mTransform.forward;
        for (int i = 0; i < rivalCars.Length; i++)
        {
            if (rivalCars[i] != null && !rivalCars[i].isDead)
            {
                Vector3 opPos = rivalCars[i].mTransform.position;
                float kk = (opPos - ownPos).sqrMagnitude;
                if (kk < maxDist * maxDist)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public void TutResetPlayerCar()
    {
        // Puts the player back at the pitch origin, lifted 0.3 units, with zero rotation.
        playerController.Reset(new Vector3(0, 0.3f, 0), Vector3.zero);
    }

    /// <summary>
    /// Every car on both teams is told which ball was scored so each can react through OnGoaled.
    /// </summary>
    public void ShootBall_OnGoaled(Transform ball)
    {
        for (int i = 0; i < blueTeamC.Length; i++)
        {
            if (blueTeamC[i])
            {
                blueTeamC[i].OnGoaled(ball);
            }
        }
        for (int i = 0; i < redTeamC.Length; i++)
        {
            if (redTeamC[i])
            {
                redTeamC[i].OnGoaled(ball);
            }
        }
    }
}
