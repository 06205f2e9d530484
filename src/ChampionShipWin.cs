/*
 * Runs a knockout cup for the player in two variants picked by the static type. Progress is saved
 * in PlayerData as a game counter and a MatchInfo array: entries 0 to 3 are quarterfinals, 4 and 5
 * semifinals and 6 the final, each won by the first side to reach 2. FinishedMatch records the
 * player's game, fakes the other results and advances winners. Show redraws the bracket from that
 * state, detects the end of the run and pays out once. Next sets up the next game and ResetData
 * starts a new draw.
 */
using System;
using UnityEngine;

public class ChampionShipWin : WindowBase
{
    /// <summary>
    /// 0 是normal, 1是deathmatch类型
    /// </summary>
    public static int type = 0;

    string[] titleName = new string[] { "冠军奖杯", "大逃杀奖杯" };

    internal ChampionShipView gameView;

    /// <summary>
    /// rank is set only when Show finds the run over: 1 champion, 2 lost final, 3 lost semifinal, 4
    /// lost quarterfinal.
    /// </summary>
    bool isFinished = false;
    int rank = -1;
    public ChampionShipWin()
    {
    }

    public override void Show()
    {
        base.Show();

        PlayerData playerData = GameDataManager.Instance.playerData;
        gameView.title.text = titleName[type];

        MatchInfo[] matchInfo = null;
        int position;

        if (type == 0)
        {
            position = playerData.cup1State;
            matchInfo = playerData.normalMatchCup;
        }
        else
        {
            position = playerData.cup2State;
            matchInfo = playerData.deathCup;
        }
        

        // A position of -1, as set by ResetData, means no draw yet; saving 0 stops a reopened
        // window from drawing again.
        if (position == -1)
        {
            ResetMatchInfo(matchInfo);
            position = 0;

            if (type == 0)
                playerData.cup1State = 0;
            else
                playerData.cup2State = 0;
        }

        // Match i fills slots 2i and 2i+1 (match 3 goes to 6 and 7), so the semifinals use slots 8
        // to 11 and the final uses 12 and 13.
        for (int i = 0; i < 4; i++)
        {
            gameView.teams[i * 2].ShowTeam(matchInfo[i].teamIdx1);
            gameView.teams[i * 2 + 1].ShowTeam(matchInfo[i].teamIdx2);
            gameView.scoresLable[i * 2].text = matchInfo[i].score1.ToString();
            gameView.scoresLable[i * 2 + 1].text = matchInfo[i].score2.ToString();
        }

        // What an earlier Show hid comes back first: the same window shows both cups.
        foreach (UILabel score in gameView.scoresLable)
            score.enabled = true;
        gameView.lineSprites[1].enabled = gameView.lineSprites[0].enabled = true;

        // Position counts games: 0 to 2 quarterfinal, 3 to 5 semifinal, 6 to 8 final, 9 after the
        // final; before 3 the later rounds and both lines are hidden.
        if (position < 3)
        {
            for (int i = 8; i < 14; i++)
            {
                gameView.HideIdx(i);
            }
            gameView.lineSprites[1].enabled = gameView.lineSprites[0].enabled = false;
            
        }
        else
        {
            for (int i = 4; i < 6; i++)
            {
                gameView.teams[i * 2].ShowTeam(matchInfo[i].teamIdx1);
                gameView.teams[i * 2 + 1].ShowTeam(matchInfo[i].teamIdx2);
                gameView.scoresLable[i * 2].text = matchInfo[i].score1.ToString();
                gameView.scoresLable[i * 2 + 1].text = matchInfo[i].score2.ToString();
            }

            if (position < 6)
            {
                for (int i = 12; i < 14; i++)
                {
                    gameView.HideIdx(i);
                }
                if (matchInfo[0].score1 < matchInfo[0].score2)
                    gameView.lineSprites[0].enabled = false;

                gameView.lineSprites[1].enabled = false;
            }
            else
            {
                if (matchInfo[4].score1 < matchInfo[4].score2)
                    gameView.lineSprites[1].enabled = false;

                gameView.teams[12].ShowTeam(matchInfo[6].teamIdx1);
                gameView.teams[13].ShowTeam(matchInfo[6].teamIdx2);
                gameView.scoresLable[12].text = matchInfo[6].score1.ToString();
                gameView.scoresLable[13].text = matchInfo[6].score2.ToString();
            }
        }
		
        isFinished = false;
        // Rounds are checked from the earliest, so the one the player lost is found first:
        // position 3 with match 0 at 1-2 gives rank 4, and position 9 with match 6 at 2-0 gives
        // rank 1. A run still in progress leaves isFinished false.
        if ((position <= 3) && matchInfo[0].score2 == 2) 
        { 
            rank = 4; 
            isFinished = true; 
        }
        else if ((position <= 6) && matchInfo[4].score2 == 2) 
        { 
            rank = 3; 
            isFinished = true; 
        }
        else if ((position <= 9) && matchInfo[6].score2 == 2) 
        { 
            rank = 2; 
            isFinished = true; 
        }
        else if ((position <= 9) && matchInfo[6].score1 == 2) 
        { 
            rank = 1; 
            isFinished = true; 
        }

        // No next game exists once the run is over; otherwise the button is reactivated only if it
        // is inactive.
        if (isFinished)
            gameView.nextBt.SetActiveRecursively(false);
        else
            if (!gameView.nextBt.active)
                gameView.nextBt.SetActiveRecursively(true);

        bool alreadyGetReward;
        if (type == 0)
            alreadyGetReward = playerData.hasGetReward1;
        else
            alreadyGetReward = playerData.hasGetReward2;
        // The per-cup flag limits the payout to once per run, although Show runs on every visit;
        // only ResetData clears it.
        if (isFinished && !alreadyGetReward)
        {
            int expAdd = 0, coinAdd = 0;
            // Rank 4 has no case: it pays 0 exp and 0 coins, yet the panel still opens and the
            // flag is still set.
            switch (rank)
            {
                case 1:
                    expAdd = 10;
                    coinAdd = 2000;   
                    Singleton<GameDataManager>.Instance.CheckQuest(type == 0 ? QuestType.FinishNormalCup : QuestType.FinishDeathCup, 1);
                    if (type == 0)
                        Singleton<GameDataManager>.Instance.playerData.cup1++;
                    else
                        Singleton<GameDataManager>.Instance.playerData.cup2++;
                    break;
                case 2:
                    expAdd = 8;
                    coinAdd = 1000;
                    break;
                case 3:
                    expAdd = 5;
                    coinAdd = 500;
                    break;
            }
            Singleton<GameDataManager>.Instance.AddExp(expAdd);
            Singleton<GameDataManager>.Instance.CoinNum += coinAdd;
            gameView.reward.ShowRankReward(rank, expAdd, coinAdd);
            
            if (type == 0)
                playerData.hasGetReward1 = true;
            else
                playerData.hasGetReward2 = true;
        }
    }
   
    protected override void Register()
    {
        gameView = (ChampionShipView)view;
        UIEventListener.Get(gameView.backBt).onClick += Back;
        UIEventListener.Get(gameView.nextBt).onClick += Next;
        UIEventListener.Get(gameView.resetBt).onClick += Reset;
    }
    
    public override void OnEscape()
    {
        UIManager.Instance.ChangeToNextWin(WindowName.LeagueMenuWin);
    }

    /// <summary>
    /// Draws a new bracket with a Fisher–Yates shuffle of ids 0 to 9. Random.Range(i, 10) excludes
    /// 10, so any remaining element can reach slot i. It then deals the first seven ids: one to
    /// match 0 opposite the -1 slot and two each to matches 1 to 3, so no id repeats. Later rounds
    /// get their teams from FinishedMatch.
    /// </summary>
    public void ResetMatchInfo(MatchInfo[] matchInfo)
    {
        int[] arr = new int[10];
        for (int i = 0; i < 10; i++)
            arr[i] = i;
        for (int i = 0; i < 9; i++)
        {
            int temp = arr[i];
            int randIndex = UnityEngine.Random.Range(i, 10);

            arr[i] = arr[randIndex];
            arr[randIndex] = temp;
        }

        int matchCount = 0;
        for (int i = 0; i < 4; i++)
        {
            matchInfo[i].score1 = matchInfo[i].score2 = 0;

            if (i == 0)
            {
                matchInfo[0].teamIdx1 = -1;
                matchInfo[0].teamIdx2 = arr[matchCount++];
            }
            else
            {
                matchInfo[i].teamIdx1 = arr[matchCount++];
                matchInfo[i].teamIdx2 = arr[matchCount++];
            }
        }

        // Later-round scores are cleared too; otherwise Show's finish checks would see the
        // previous run's scores of 2.
        for (int i = 4; i < 7; i++)
        {
            matchInfo[i].score1 = matchInfo[i].score2 = 0;
        }
    }

    /// <summary>
    /// Example: at position 0 a win makes match 0 1-0, each unfinished quarterfinal gets one random
    /// point, and position becomes 1. A second win makes it 2-0, the other quarterfinals are
    /// decided, winners move to matches 4 and 5, and position jumps to 3. A best of three ends
    /// within three games, so position never passes a round's end before the jump.
    /// </summary>
    public static void FinishedMatch(bool isWin)
    {
        var playerData = Singleton<GameDataManager>.Instance.playerData;
        int position;
        MatchInfo[] matchInfo = null;
        if (type == 0)
        {
            position = playerData.cup1State;
            matchInfo = playerData.normalMatchCup;
        }
        else
        {
            position = playerData.cup2State;
            matchInfo = playerData.deathCup;
        }
        
        bool isMatchFinished = false;
        if(position < 3)
        {
            if (isWin)
            {
                if ((++matchInfo[0].score1) == 2)
                    isMatchFinished = true;
            }
            else
            {
                if ((++matchInfo[0].score2) == 2)
                    isMatchFinished = true;
            }
            if (isMatchFinished)
            {
                // The other quarterfinals are settled at once so both semifinals have their teams
                // before Show draws them.
                FakeResult_8to4_full(matchInfo);
                position = 3;
            }
            else
            {
                FakeResult_8to4_1(matchInfo);
                position++;
            }
        }
        else if(position < 6)
        {
            if (isWin)
            {
                if ((++matchInfo[4].score1) == 2)
                    isMatchFinished = true;
            }
            else
            {
                if ((++matchInfo[4].score2) == 2)
                    isMatchFinished = true;
            }
            if (isMatchFinished)
            {
                TeamUp2(matchInfo);
                position = 6;
            }
            else
            {
                TeamResult2(matchInfo);
                position++;
            }
        }
        else
        {
            if (isWin)
            {
                if ((++matchInfo[6].score1) == 2)
                    isMatchFinished = true;
            }
            else
            {
                if ((++matchInfo[6].score2) == 2)
                    isMatchFinished = true;
            }
            if (isMatchFinished)
                position = 9;
            else
                position++;
        }
        

        if (type == 0)
            playerData.cup1State = position;
        else
            playerData.cup2State = position;
    }


    #region match result
    /// <summary>
    /// Adds one random game to every other quarterfinal still below 2 wins, keeping them in step
    /// with match 0.
    /// </summary>
    static void FakeResult_8to4_1(MatchInfo[] info)
    {
        for(int i = 1; i < 4; i++)
        {
            if (info[i].score1 == 2 || info[i].score2 == 2)
                continue;
            //random
            int ran = UnityEngine.Random.Range(0, 2);
            if (ran == 0)
                info[i].score1++;
            else
                info[i].score2++;
        }
    }

    /// <summary>
    /// Gives a random side 2 wins in each unfinished other quarterfinal, then moves the winners of
    /// matches 0 and 1 into match 4 and of matches 2 and 3 into match 5; score1 == 2 picks
    /// teamIdx1, anything else picks teamIdx2.
    /// </summary>
    static void FakeResult_8to4_full(MatchInfo[] info)
    {
        for (int i = 1; i < 4; i++)
        {
            if (info[i].score1 == 2 || info[i].score2 == 2)
                continue;
            //random
            int ran = UnityEngine.Random.Range(0, 2);
            if (ran == 0)
                info[i].score1 = 2;
            else
                info[i].score2 = 2;
        }

        if (info[0].score1 == 2)
            info[4].teamIdx1 = info[0].teamIdx1;
        else
            info[4].teamIdx1 = info[0].teamIdx2;

        if (info[1].score1 == 2)
            info[4].teamIdx2 = info[1].teamIdx1;
        else
            info[4].teamIdx2 = info[1].teamIdx2;

        if (info[2].score1 == 2)
            info[5].teamIdx1 = info[2].teamIdx1;
        else
            info[5].teamIdx1 = info[2].teamIdx2;

        if (info[3].score1 == 2)
            info[5].teamIdx2 = info[3].teamIdx1;
        else
            info[5].teamIdx2 = info[3].teamIdx2;
    }

    /// <summary>
    /// Only match 5 is simulated; match 4 is the player's and moves on through FinishedMatch.
    /// </summary>
    static void TeamResult2(MatchInfo[] info)
    {
        for (int i = 5; i < 6; i++)
        {
            if (info[i].score1 == 2 || info[i].score2 == 2)
                continue;
            //random
            int ran = UnityEngine.Random.Range(0, 2);
            if (ran == 0)
                info[i].score1++;
            else
                info[i].score2++;
        }
    }

    /// <summary>
    /// Settles match 5 the same way; match 6 then takes the winner of match 4 as teamIdx1 and the
    /// winner of match 5 as teamIdx2.
    /// </summary>
    static void TeamUp2(MatchInfo[] info)
    {
        for (int i = 5; i < 6; i++)
        {
            if (info[i].score1 == 2 || info[i].score2 == 2)
                continue;
            //random
            int ran = UnityEngine.Random.Range(0, 2);
            if (ran == 0)
                info[i].score1 = 2;
            else
                info[i].score2 = 2;
        }

        if (info[4].score1 == 2)
            info[6].teamIdx1 = info[4].teamIdx1;
        else
            info[6].teamIdx1 = info[4].teamIdx2;

        if (info[5].score1 == 2)
            info[6].teamIdx2 = info[5].teamIdx1;
        else
            info[6].teamIdx2 = info[5].teamIdx2;
    }
    #endregion

    void Back(GameObject go)
    {
        UIManager.Instance.ChangeToNextWin(WindowName.LeagueMenuWin);
    }

    void Next(GameObject go)
    {
        // Sets the global setup for the next cup game, with 3 players a side, then opens the info
        // window.
        GlobalData.gameMode = GameMode.Champion;

        if (type == 0)
            GlobalData.gameType = GameType.NormalMatch;
        else
            GlobalData.gameType = GameType.Deathmatch;

        // The integer Random.Range excludes 3, so the normal cup uses pitch 1 or 2, while the
        // deathmatch cup always uses pitch 4.
        if (type == 0)
            GlobalData.PitchIdx = UnityEngine.Random.Range(1, 3);
        else
            GlobalData.PitchIdx = 4;

        //AIType:  0 - 3,   3 - 6, 6 - 9
        int position;
        if (type == 0)
            position = GameDataManager.Instance.playerData.cup1State;
        else
            position = GameDataManager.Instance.playerData.cup2State;
        if (position < 3)
            GlobalData.AIDifficult = AIType.Mid;
        else if (position < 6)
            GlobalData.AIDifficult = AIType.Hard;
        else
            GlobalData.AIDifficult = AIType.Hell;
        
        GlobalData.BlueTeamMember = GlobalData.RedTeamMember = 3;
        UIManager.Instance.ChangeToNextWin(WindowName.ChampionShipInfoWin);
    }

    void Reset(GameObject go)
    {
        gameView.reset.gameObject.SetActiveRecursively(true);
    }

    /// <summary>
    /// Position -1 and a cleared reward flag make the following Show draw a new bracket and allow a
    /// new payout.
    /// </summary>
    public void ResetData()
    {
        if (type == 0)
        {
            GameDataManager.Instance.playerData.cup1State = -1;
            GameDataManager.Instance.playerData.hasGetReward1 = false;
        }
        else
        {
            GameDataManager.Instance.playerData.cup2State = -1;
            GameDataManager.Instance.playerData.hasGetReward2 = false;
        }

        Show();
    }
    
}
