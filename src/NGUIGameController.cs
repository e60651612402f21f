/*
 * Runs one round of play. Start places the start scene and the character differently depending on
 * MainUIController.IsHomeMenu, may stack three bonanza gems, and leaves the gameplay components
 * disabled. Outside the home menu the front character's die animation starts at once. From the
 * home menu, GoToWaitForTap first slides the start object down through dropBGDown. In both cases
 * the end of that animation calls ActivatePlayer, which shows the flying character and allows the
 * tap. The first tap in StartGame then enables the player, the spawner, the background and the
 * gems, and Update turns IsGameOver into a single end screen.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

public class NGUIGameController : MonoBehaviour
{
    public static NGUIGameController Instance;
    [SerializeField]
    private NGUIPlatformSpawner platformSpawnerCont;
    [SerializeField]
    private FloorTestController startBG;
    [SerializeField]
    private UILabel scoreText;
    [SerializeField]
    private UILabel gemText;
    [SerializeField]
    private GameObject endScreen;
    [SerializeField]
    private GameObject gameScreen;
    [SerializeField]
    private GameObject startObj;

    public bool IsGameOver;
    public float DropDownSpeed;
    public bool GameStarted;
    public bool FirstObstacleHit;
    /// <summary>
    /// GoToWaitForTap sets this on the home menu. While it is true, Update calls dropBGDown each
    /// frame until the start object falls below local y 0.
    /// </summary>
    private bool needToDropDown;
    private bool isPaused;
    private int score;
    private int averageScore;
    /// <summary>
    /// StartGame ignores taps until this is true. Start sets it at once outside the home menu, and
    /// ActivatePlayer sets it on the home menu.
    /// </summary>
    private bool waitForTap;
    private bool inPosition;
    public bool reachedAverageScore;
    public bool reachedHighScore;
    private bool isGemBonanza;
    private GameObject gemObj1;
    private GameObject gemObj2;
    private GameObject gemObj3;
    private GemController gemScript1;
    private GemController gemScript2;
    private GemController gemScript3;
    private int gems;
    /// <summary>
    /// This guards ActivatePlayer, so the character setup runs once even though the animation End
    /// event and an early tap can both call it.
    /// </summary>
    private bool isActivateCharacter;

    public bool IsPaused
    {
        get { return isPaused; }
    }

    public int Gems
    {
        get { return gems; }
        // Every assignment posts each achievement whose threshold the new count reaches. For
        // example, setting Gems to 5 posts the 1-, 3- and 5-gem achievements. The Gems = 0 in
        // Start posts none.
        set
        {
            gems = value;
            if (gems >= 1)
            {
                GPGSController.Instance.PostAchievement("YOUR_ACHIEVEMENT_ID_GEMS_1", 100);
            }
            if (gems >= 3)
            {
                GPGSController.Instance.PostAchievement("YOUR_ACHIEVEMENT_ID_GEMS_3", 100);

            }
            if (gems >= 5)
            {
                GPGSController.Instance.PostAchievement("YOUR_ACHIEVEMENT_ID_GEMS_5", 100);
            }
            if (gems >= 10)
            {
                GPGSController.Instance.PostAchievement("YOUR_ACHIEVEMENT_ID_GEMS_10", 100);
            }
        }
    }

    public int Score
    {
        get { return score; }
        // Going through this setter keeps scoreText in step, which assigning the field directly
        // would not do.
        set
        {
            score = value;
            scoreText.text = score.ToString();
        }
    }


    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // The flag is copied before GoToWaitForTap, which is called below on the non-home path,
        // clears Timer.IsGemBonanza. That way the bonanza block further down still sees it.
        isGemBonanza = Timer.IsGemBonanza;
        GameStarted = false;
        IsGameOver = false;
        Enabling (false);
        // This is the shared downward speed: dropBGDown uses it, and MultiSpringController copies
        // it into its vertical speed in its own Start.
        DropDownSpeed = -0.6f;
        gemText.text = GameSave.GemCount.ToString();
        FirstObstacleHit = false;

        if (MainUIController.IsHomeMenu)
        {
            CharacterController.Instance.CharacterAnimation.gameObject.SetActive(false);
            startObj.transform.localPosition = new Vector2(0, 168);
            CharacterController.Instance.StartFrontAnimation.gameObject.transform.localPosition = ThemeController.Instance.GetFrontPosition(GameSave.SkinNum, true);
            Vector2 moveToFront = CharacterController.Instance.StartFrontAnimation.transform.localPosition;
            moveToFront.x -= 0.17f;
            moveToFront.y -= 0.34f;
            CharacterController.Instance.CharacterAnimation.transform.localPosition = moveToFront;
            // The character first takes an offset from the front animation's local position. Its
            // world x is then forced to 0 while its world y is kept.
            CharacterController.Instance.CharacterAnimation.transform.position = new Vector2(0,
                CharacterController.Instance.CharacterAnimation.gameObject.transform.position.y);
            waitForTap = false;
        }

        if (!MainUIController.IsHomeMenu)
        {
            startObj.transform.localPosition = new Vector2(0, 0);
            CharacterController.Instance.StartFrontAnimation.gameObject.transform.localPosition = ThemeController.Instance.GetFrontPosition(GameSave.SkinNum, false);
            Vector2 moveToFront = CharacterController.Instance.StartFrontAnimation.transform.localPosition;
            moveToFront.x -= 0.135f;
            CharacterController.Instance.CharacterAnimation.transform.localPosition = moveToFront;
            CharacterController.Instance.CharacterAnimation.transform.position = new Vector2(0,
                CharacterController.Instance.CharacterAnimation.transform.position.y);
            waitForTap = true;
            GoToWaitForTap();
        }

        //GEM BONANZA ----------------------------------------
        if (isGemBonanza)
        {
            // Three gems are stacked at local y -300, -150 and 0 with their GemController
            // disabled, and Enabling(true) switches them on at the first tap.
            gemObj1 = NGUIGemSpawner.Instance.spawnPointGem(new Vector2(0, -300));
            gemScript1 = gemObj1.GetComponent<GemController>();
            gemScript1.type = 0;
            gemScript1.enabled = false;

            gemObj2 = NGUIGemSpawner.Instance.spawnPointGem(new Vector2(0, -150));
            gemScript2 = gemObj2.GetComponent<GemController>();
            gemScript2.type = 0;
            gemScript2.enabled = false;

            isGemBonanza = false;

            gemObj3 = NGUIGemSpawner.Instance.spawnPointGem(new Vector2(0, 0));
            gemScript3 = gemObj3.GetComponent<GemController>();
            gemScript3.type = 0;
            gemScript3.enabled = false;

        }
        //GEM BONANZA ----------------------------------------
        Gems = 0;
    }

    void Update()
    {

        // The label shows the saved GameSave.GemCount every frame, not the per-round Gems
        // property.
        if (gemText)
        {
            gemText.text = GameSave.GemCount.ToString();
        }

        if (!GameStarted)
        {
            StartGame();
        }

        if (needToDropDown)
        {
            dropBGDown();
        }

        // IsGameOver is cleared after one pass and FirstObstacleHit stays true. So the sound, the
        // end screen and playerGameOver happen once per round, even if IsGameOver is set again.
        if (IsGameOver)
        {
            if (!FirstObstacleHit)
            {
                SoundManager.Instance.Play("PlayerDie", false, false);
                ShowEndScreen();
                PlayerController.Instance.playerGameOver = true;
                IsGameOver = false;
                FirstObstacleHit = true;
            }
        }
    }

    void StartGame()
    {

        if (Input.GetMouseButtonDown(0) && waitForTap)
        {
            // A tap that comes before the front animation ends runs ActivatePlayer directly. The
            // isActivateCharacter guard then keeps the later End event from repeating it.
            if (!isActivateCharacter)
            {
                ActivatePlayer();
            }   
            GameStarted = true;
            Enabling (true);

            InGameUIController.Instance.ShowGameInfo();           
            InGameUIController.Instance.SetStartLabel(false);

            NGUIPlatformSpawner.Instance.TimeToSpawn = true;
        }
    }

   

    void Enabling(bool enableThings)
    {
        // The disabling branch also hides endScreen. The enabling branch leaves endScreen alone
        // and, in addition, turns on any bonanza gem scripts, which stay null outside a bonanza.
        if (!enableThings)
        {
            CharacterController.Instance.PlayerControl.enabled = false;
            endScreen.SetActive(false);
            platformSpawnerCont.enabled = false;
            startBG.enabled = false;
            CharacterController.Instance.FrontControl.enabled = false;
        }
        else if (enableThings)
        {

            CharacterController.Instance.PlayerControl.enabled = true;
            platformSpawnerCont.enabled = true;
            startBG.enabled = true;
            CharacterController.Instance.FrontControl.enabled = true;

            //GEM BONANZA ----------------------------------------
            if (gemScript1 != null)
            {
                gemScript1.enabled = true;
            }
            if (gemScript2 != null)
            {
                gemScript2.enabled = true;
            }
            if (gemScript3 != null)
            {
                gemScript3.enabled = true;
            }
            //----------------------------------------------------
        }

    }

    public void GoToWaitForTap()
    {
        // Clearing the global flag means the next Start does not place bonanza gems again.
        if (Timer.IsGemBonanza)
        {
            Timer.IsGemBonanza = false;
        }

        if (MainUIController.IsHomeMenu)
        {
            needToDropDown = true;
        }

        else
        {
            // The animation name is built from the skin, e.g. SkinNum 2 gives "theme2_dieanm".
            // When it ends, the End handler calls ActivatePlayer.
            CharacterController.Instance.StartFrontAnimation.state.SetAnimation(0, string.Format("theme{0}_dieanm", GameSave.SkinNum), false);
            CharacterController.Instance.StartFrontAnimation.state.End += new Spine.AnimationState.StartEndDelegate(ActivatePlayer);
        }
    }

    public void ActivatePlayer()
    {
        if (!isActivateCharacter)
        {
            isActivateCharacter = true;
            CharacterController.Instance.CharacterAnimation.gameObject.SetActive(true);
            waitForTap = true;
            // Removing a new delegate for the same method and target drops the earlier
            // subscription, because C# delegate equality compares the target and the method.
            CharacterController.Instance.StartFrontAnimation.state.End -= new Spine.AnimationState.StartEndDelegate(ActivatePlayer);
            CharacterController.Instance.FadeIn.Play();
            CharacterController.Instance.SetTweenPosition(-1.9f);
            CharacterController.Instance.TweenPosition.enabled = true;
            InGameUIController.Instance.SetStartLabel(true);
            CharacterController.Instance.CharacterAnimation.state.SetAnimation(0, "fly_anm", true);
        }

    }

    void dropBGDown()
    {
        CharacterController.Instance.StartFrontAnimation.transform.Translate(new Vector2(0, DropDownSpeed) * Time.deltaTime);
        startObj.transform.Translate(new Vector2(0, DropDownSpeed * Time.deltaTime));

        // Once the start object passes below local y 0, the die animation and its End subscription
        // are set up. needToDropDown is then cleared, so this happens only once.
        if (startObj.transform.localPosition.y < 0)
        {
            CharacterController.Instance.StartFrontAnimation.state.SetAnimation(0, string.Format("theme{0}_dieanm", GameSave.SkinNum), false);
            CharacterController.Instance.StartFrontAnimation.state.End += new Spine.AnimationState.StartEndDelegate(ActivatePlayer);
            needToDropDown = false;
        }
    }

    /// <summary>
    /// This overload matches Spine's StartEndDelegate signature, so the End event can reach the
    /// parameterless ActivatePlayer.
    /// </summary>
    public void ActivatePlayer(Spine.AnimationState state, int trackIndex)
    {
        ActivatePlayer();
    }

    void ShowEndScreen()
    {
        // When IsRate is set, every tenth flight (FlightNum 10, 20, …) shows the rate menu instead
        // of the end UI. FlightNum 0 is excluded.
        if (GameSave.IsRate && GameSave.FlightNum % 10 == 0 && GameSave.FlightNum > 0)
        {
            InGameUIController.Instance.ShowRateMenu();
        }
        else InGameUIController.Instance.ShowEndGameUI();
    }

    public void UpdateEndScreen()
    {
       
        // Tapjoy actions fire only when the score also beats the stored high score.
        if (score >= 5&&score> GameSave.HighScore)
        {
            TapjoyPlugin.ActionComplete("YOUR_TAPJOY_ACTION_ID_SCORE_5");
        }
        if (score >= 10 && score > GameSave.HighScore)
        {
            TapjoyPlugin.ActionComplete("YOUR_TAPJOY_ACTION_ID_SCORE_10");
        }

        // The thresholds are strict: a score of 8 posts the 3 and 5 achievements but not the 8
        // one.
        if (score > 30)
        {
            GPGSController.Instance.PostAchievement("YOUR_ACHIEVEMENT_ID_SCORE_30", 100);
        }
        if (score > 15)
        {
            GPGSController.Instance.PostAchievement("YOUR_ACHIEVEMENT_ID_SCORE_15", 100);
        }
        if (score > 8)
        {
            GPGSController.Instance.PostAchievement("YOUR_ACHIEVEMENT_ID_SCORE_8", 100);
        }
        if (score > 5)
        {
            GPGSController.Instance.PostAchievement("YOUR_ACHIEVEMENT_ID_SCORE_5", 100);
        }
        if (score > 3)
        {
            GPGSController.Instance.PostAchievement("YOUR_ACHIEVEMENT_ID_SCORE_3", 100);
        }


        GameSave.FlightNum += 1;
        // The record flag must be taken before HighScore is assigned. After that, HighScore already
        // holds a new best, so the comparison would fail.
        bool isRecordHighScore = score > GameSave.HighScore;
        // TotalScore adds every round's score, whether or not it is a record.
        GameSave.TotalScore += score;
        GameSave.HighScore = score;
        GPGSController.Instance.PostLeaderBoard("YOUR_LEADERBOARD_ID_HIGH_SCORES", GameSave.HighScore);
        ResultScreenController.Instance.UpdateInformation(score, isRecordHighScore);
    }

    public void PauseGame(bool isPause)
    {
        if (isPause)
        {
            // Pausing is refused once IsGameOver is set, while unpausing always restores timeScale
            // 1. Tweens driven by WaitForSeconds stall while timeScale is 0, but those timed with
            // realtimeSinceStartup keep running.
            if (!IsGameOver)
            {
                Time.timeScale = 0;
                isPaused = true;
            }
        }
        else
        {
            Time.timeScale = 1;
            isPaused = false;
        }
    }
}
