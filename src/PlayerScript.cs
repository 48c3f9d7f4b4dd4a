/*
 * Holds player profile data: the coin total, the avatar choice and the racket statuses. On a first
 * launch Start saves the inspector values to device storage; on later launches it loads them back,
 * and on both paths it then applies the avatar. CoinValueCalulation changes the coin total and
 * saves it at once, and GameManager calls it to credit purchases.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour
{
    #region public Variables
    [System.Serializable]
    public class PlayerRacket
    {
        /// <summary>
        /// Statuses are saved as their int values (locked 0, purchased 1, active 2) under
        /// "PaddleStatus" plus the racket index.
        /// </summary>
        public enum eStatus { locked, purchased, active };
        public string PlayerRacketName;
        public float Speed;
        public float Power;
        public int CostPrice;
        public eStatus eStatusType;
    }

    public enum eMatematicalOperation { Addition, Substraction };

    private int PlayerProfilePicIndex;
    private int miselectedPaddleIndex;

    private float mfSpeedPercentage;
    private float mfPowerPercentage;

    public int TotalCoin;

    private Texture mtPlayerImage;
    public eMatematicalOperation eMatematicalOperationType;

    public Texture[] PlayerAvatar;
    public DataSaveDevice scrDataSaveDevice;
    public PlayerRacket[] PlayerRacketProperties;
    public static PlayerScript instance;

    #endregion

    #region MonoBehaviours
    void Start()
    {
        // instance is set in Start rather than Awake, so other components can reach it only after
        // this Start has run.
        instance = this;
        if (scrDataSaveDevice.firstTime == 0)
        {
            scrDataSaveDevice.saveIntDataInDevice("TotalCoin", TotalCoin);
            scrDataSaveDevice.saveIntDataInDevice("PlayerImageIndex", PlayerProfilePicIndex);
            // Ads start not removed; the Remove Ads purchase sets "isADSRemoved" to 1.
            scrDataSaveDevice.saveIntDataInDevice("isADSRemoved", 0);
            SavePaddleStatus();
        }
        else if (scrDataSaveDevice.firstTime == 1)
        {
            TotalCoin = scrDataSaveDevice.getIntDataFromDevice("TotalCoin");
            PlayerProfilePicIndex = scrDataSaveDevice.getIntDataFromDevice("PlayerImageIndex");
            for (int i = 0; i < PlayerRacketProperties.Length; i++)
            {
                // Example: a stored 2 for index 1 makes racket 1 active. A missing key reads as 0,
                // which is locked.
                PlayerRacketProperties[i].eStatusType = (PlayerRacket.eStatus)scrDataSaveDevice.getIntDataFromDevice("PaddleStatus" + i);
            }
        }
        // Runs on both paths, so the index must be valid for PlayerAvatar; the index is also saved
        // again.
        setPlayerImage(PlayerProfilePicIndex);
    }
    #endregion

    #region Public Functions

    public float PowerFactor
    {
        get
        {
            return mfPowerPercentage;
        }
        set
        {
            mfPowerPercentage = value;
        }
    }
    
    public float SpeedFactor
    {
        get
        {
            return mfSpeedPercentage;
        }
        set
        {
            mfSpeedPercentage = value;
        }
    }
    
    public void setPlayerImage(int currentImageIndex)
    {
        // Saving the chosen index lets the next launch reload the same avatar.
        mtPlayerImage = PlayerAvatar[currentImageIndex];
        scrDataSaveDevice.saveIntDataInDevice("PlayerImageIndex", currentImageIndex);
    }
    
    public void SavePaddleStatus()
    {
        for (int i = 0; i < PlayerRacketProperties.Length; i++)
        {
            scrDataSaveDevice.saveIntDataInDevice("PaddleStatus" + i, (int)PlayerRacketProperties[i].eStatusType);
        }
    }

    public Texture GetPlayerImage()
    {
        return mtPlayerImage;
    }
    
    /// <summary>
    /// The chosen operation is also kept in eMatematicalOperationType. Example: 3000 coins with
    /// Substraction of 1200 gives 1800, which is saved at once exactly as computed.
    /// </summary>
    public void CoinValueCalulation(int coinValue, eMatematicalOperation eMatematicalOperationvar)
    {
        eMatematicalOperationType = eMatematicalOperationvar;
        if (eMatematicalOperationType == eMatematicalOperation.Addition)
        {
            TotalCoin = TotalCoin + coinValue;
        }
        else if (eMatematicalOperationType == eMatematicalOperation.Substraction)
        {
            TotalCoin = TotalCoin - coinValue;
        }
        scrDataSaveDevice.saveIntDataInDevice("TotalCoin", TotalCoin);
    }
    #endregion
}
