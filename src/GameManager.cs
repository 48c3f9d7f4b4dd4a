/*
 * Acts as the central game controller, holding the score, AI, input, camera, challenger and
 * storage components and routing player actions to them. Pause, resume, rematch and give-up
 * requests go through gameModeState, which records the state and fires the matching EventManager
 * event. challengeMode prepares a challenge match. Purchase and rate-app requests go out through
 * ExternalInterfaceHandler, and ItemPurchase is the callback that applies a purchase result.
 * Screens load through the two ScreenManagers, while pop-up prefabs are instantiated by name in
 * Screenloader.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    #region Public Variables

    public GameObject _pfFault;
    public GameObject _pfScorepopup;
    public GameObject _pfAdvantage;
    public GameObject _pfDeuce;
    public GameObject _pfwinset;

    public ScoreManager _sScoreManager;
    public AIManager _saimanager;
    public GUICamRot _sguicamRot;
    public userInput _suserInput;
    public ChallengerStatus _sChallengerStatus;
    public DataSaveDevice scrDataSaveDevice;
    private string AIName;
    public GameObject scrollCam;
    /// <summary>
    /// Current flow state, written by setGameState and gameModeState.
    /// </summary>
    public gameState gameStateType;
    public gameMode gameModeType;
    public static GameManager instance;
    public ScreenManager MainScreenManager;
    public ScreenManager PopUpScreenManager;
    public string _sCallingPopUpScreen;
    /// <summary>
    /// Number of CallRateApp calls after which the rate request is sent.
    /// </summary>
    public int RequiredNoForRateApp;

    #endregion

    #region Private Variables
    /// <summary>
    /// Starts at 0 in memory on each run; CallRateApp mirrors it to storage.
    /// </summary>
    int noofplayedMatch = 0;
    private GameObject mgNetReference;

    #endregion

    #region Activities
    public enum gameMode
    {
        ChallengeMode,
        ExhibitionMode,
        TournamentMode,
    }

    public enum gameState
    {
        None,
        Resume,
        Pause,
        Reamatch,
        GiveUp,
        Start,
        TournamentNextMatch,
        TournamentLostMatch,
    }
    #endregion

    #region MonoBehaviour Functions

    void Awake()
    {
        instance = this;
    }
    // Use this for initialization
    void Start()
    {
        gameStateType = gameState.None;
        Application.targetFrameRate = 60;
        // 0.008333334 seconds is 1/120, giving 120 physics steps per second against the 60 frame
        // render target.
        Time.fixedDeltaTime = 0.008333334f;
        // Starts the background camera orbit for the menus. selectedgameMode stops it when a match
        // begins, and giveup starts it again.
        _sguicamRot.CamBGMovement(true);
    }
    #endregion

    #region PUBLIC Functions

    public void setGameState(gameState gameStateVar)
    {
        gameStateType = gameStateVar;
    }

    /// <summary>
    /// Stores the state first and then fires the event only in Exhibition and Challenge modes. In
    /// Tournament mode, or for any state other than Pause, Resume, Reamatch and GiveUp, only the
    /// stored state changes.
    /// </summary>
    public void gameModeState(gameState gameStateVar)
    {
        gameStateType = gameStateVar;

        switch (gameStateType)
        {
            case gameState.Pause:
                {
                    switch (gameModeType)
                    {
                        case gameMode.ExhibitionMode:
                            {
                                pause();
                                break;
                            }
                        case gameMode.ChallengeMode:
                            {
                                pause();
                                break;
                            }
                    }
                    break;
                }

            case gameState.Resume:
                {
                    switch (gameModeType)
                    {
                        case gameMode.ExhibitionMode:
                            {
                                resume();
                                break;
                            }
                        case gameMode.ChallengeMode:
                            {
                                resume();
                                break;
                            }
                    }
                    break;
                }

            case gameState.Reamatch:
                {
                    switch (gameModeType)
                    {
                        case gameMode.ExhibitionMode:
                            {
                                rematch();
                                break;
                            }
                        case gameMode.ChallengeMode:
                            {
                                rematch();
                                break;
                            }
                    }
                    break;
                }

            case gameState.GiveUp:
                {
                    switch (gameModeType)
                    {
                        case gameMode.ExhibitionMode:
                            {
                                giveup();
                                break;
                            }
                        case gameMode.ChallengeMode:
                            {
                                giveup();
                                break;
                            }
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// Sets the match count on ScoreManager, builds the AI opponent by name and switches input to
    /// AI play. challengerIndex is one-based: passing 3 stores index 2, which setChallengerStatus
    /// later reads.
    /// </summary>
    public void challengeMode(string ContestantName, int totalmatch, int challengerIndex)
    {
        AIName = ContestantName;
        _sScoreManager.settingTotalMatchValue = totalmatch;
        _saimanager.generateAI(AIName);
        selectedgameMode(gameMode.ChallengeMode);
        _sChallengerStatus._iselectedChallengerIndex = challengerIndex - 1;
    }

    #endregion

    #region Private Functions

    /// <summary>
    /// Stopping the orbit puts the camera back in the pose saved in GUICamRot.Awake, ready for
    /// play.
    /// </summary>
    void selectedgameMode(gameMode currentGameMode)
    {
        _suserInput.setInputModevalue(userInput.eInputMode.aiMode);
        gameModeType = currentGameMode;
        _sguicamRot.CamBGMovement(false);
    }

    void pause()
    {
        EventManager.GamePauseTrigger();
    }

    void resume()
    {
        EventManager.GameResumeTrigger();
    }

    void rematch()
    {
        EventManager.GameRematchTrigger();
    }

    void giveup()
    {
        EventManager.GameGiveUpTrigger();
        // Restarts the menu camera orbit once the match is abandoned.
        _sguicamRot.CamBGMovement(true);
    }

    #endregion

    #region Accessors
    public GameObject NetObj
    {
        get
        {
            return mgNetReference;
        }
        set
        {
            mgNetReference = value;
        }
    }
    #endregion


    #region SCREEN MANAGER
    public void loadScreenMainScreenManager(string msScreenName, string msNextScreenNameMainManager)//first screen change
    {
        MainScreenManager.userdata = msNextScreenNameMainManager;
        MainScreenManager.LoadScreen(msScreenName);
    }

    /// <summary>
    /// _sCallingPopUpScreen must be set before this call, because it names the screen that gets
    /// loaded.
    /// </summary>
    public void loadScreenPopUpScreenManager() //second Screenload
    {
        PopUpScreenManager.LoadScreen(_sCallingPopUpScreen);
    }
    #endregion

    #region InAPP

    //Purchase calling
    public void ItemPurchase(eEXTERNAL_REQ_TYPE requestType, string requestedID, string result)
    {
        // A result of "false" grants nothing.
        if (result == "false")
        {
            return;
        }
        if (requestType == eEXTERNAL_REQ_TYPE.InAppConsumable)
        {
            // Consumable IDs map to coin amounts added through PlayerScript: "1" 2000, "2" 5000,
            // "3" 12000, "4" 25000, "5" 75000 and "6" 60000; other IDs are ignored. Example: 500
            // coins plus ID "2" gives 5500, which is saved at once.
            switch (requestedID)
            {
                case "1":
                    PlayerScript.instance.CoinValueCalulation(2000, PlayerScript.eMatematicalOperation.Addition);
                    break;
                case "2":
                    PlayerScript.instance.CoinValueCalulation(5000, PlayerScript.eMatematicalOperation.Addition);
                    break;
                case "3":
                    PlayerScript.instance.CoinValueCalulation(12000, PlayerScript.eMatematicalOperation.Addition);
                    break;
                case "4":
                    PlayerScript.instance.CoinValueCalulation(25000, PlayerScript.eMatematicalOperation.Addition);
                    break;
                case "5":
                    PlayerScript.instance.CoinValueCalulation(75000, PlayerScript.eMatematicalOperation.Addition);
                    break;
                case "6":
                    PlayerScript.instance.CoinValueCalulation(60000, PlayerScript.eMatematicalOperation.Addition);
                    break;
            }
        }
        else if (requestType == eEXTERNAL_REQ_TYPE.InAppNonConsumable)
        {
            switch (requestedID)
            {
                case "1":
                    scrDataSaveDevice.saveIntDataInDevice("isADSRemoved", 1);
                    // GameObject.Find only returns active objects, so the button is hidden only
                    // while the home screen clone is showing. Otherwise the stored flag alone
                    // records the purchase.
                    if (GameObject.Find("HomeScreenButton(Clone)") != null)
                        GameObject.Find("RemoveAdsButton").SetActive(false);
                    break;
                case "2":
                    // Unlocking updates both the in-memory challenger array and the saved
                    // statuses; the "IsAllChallengeUnlocked" flag is stored separately.
                    _sChallengerStatus.UnlockAllChallenge();
                    scrDataSaveDevice.saveIntDataInDevice("IsAllChallengeUnlocked", 1);
                    if (GameObject.Find("HomeScreenButton(Clone)") != null)
                        GameObject.Find("UnlockAllChallengeButton").SetActive(false);
                    break;
                // ID "3" is accepted but has no effect here.
                case "3":
                    break;
            }
        }
    }

    // Inapp purchase calling
    public void InAppCalling(int ID)
    {
        // IDs 1 to 6 request the matching consumable and pass ItemPurchase as the callback; any
        // other ID sends nothing.
        switch (ID)
        {
            case 1:
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, "1", ItemPurchase);
                break;
            case 2:
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, "2", ItemPurchase);
                break;
            case 3:
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, "3", ItemPurchase);
                break;
            case 4:
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, "4", ItemPurchase);
                break;
            case 5:
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, "5", ItemPurchase);
                break;
            case 6:
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, "6", ItemPurchase);
                break;
            default:
                break;
        }
    }
    #endregion
    #region Rate App
    public void CallRateApp()
    {
        // Increments the count, saves it, then reads it back. Example with RequiredNoForRateApp at
        // 3: the third call matches, sends the rate request and stores 0 again. The counter is at
        // least 1 when compared, so a setting of 0 or less never matches.
        noofplayedMatch++;
        scrDataSaveDevice.saveIntDataInDevice("noofplayedMatch", noofplayedMatch);
        if (scrDataSaveDevice.getIntDataFromDevice("noofplayedMatch") == RequiredNoForRateApp)
        {
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.RateApplication, string.Empty, null);
            noofplayedMatch = 0;
            scrDataSaveDevice.saveIntDataInDevice("noofplayedMatch", noofplayedMatch);
        }
    }
    #endregion
    #region Instantiation zee Screens

    /// <summary>
    /// Instantiates the pop-up prefab for a known name; an unknown name creates nothing.
    /// </summary>
    public void Screenloader(string pobjname)
    {
        switch (pobjname)
        {
            case "FaultScreenPopUp":
                {
                    Instantiate(_pfFault);
                    break;
                }
            case "DeucePopUp":
                {
                    Instantiate(_pfDeuce);
                    break;
                }

            case "scoreprefabScreenPopUp":
                {
                    Instantiate(_pfScorepopup);
                    break;
                }
            case "AdvantagePopUp":
                {
                    Instantiate(_pfAdvantage);
                    break;
                }

            case "SetWinnerPopUp":
                {
                    Instantiate(_pfwinset);
                    break;
                }
        }
    }
    #endregion
}
