/*
 * Tracks which challengers the player has beaten, unlocked or still faces, and keeps each status
 * in device storage under "challengerData.challengerstat" plus the array index. Start reads the
 * DataSaveDevice firstTime flag, which is set in that component's Awake. On a first launch Start
 * writes the inspector statuses out; on later launches it reads the saved ones back. After a
 * challenge win, setChallengerStatus marks the selected challenger beaten, opens the next one and
 * sends achievement requests. UnlockAllChallenge and DisableUnlockAllChallengeButton serve the
 * unlock-all purchase: the first opens every locked slot and the second reports whether any locked
 * slot remains.
 */
using UnityEngine;

public class ChallengerStatus : MonoBehaviour
{
    #region Public Variables
    [System.Serializable]
    public class challengerStatusData
    {
        /// <summary>
        /// Statuses are saved as strings: invincible is "0", defeated is "1" and firstTimeWin is
        /// "2". Start, setChallengerStatus and UnlockAllChallenge all rely on this mapping, so
        /// changing one code means changing it everywhere.
        /// </summary>
        public enum challengerStat { invincible, defeated, firstTimeWin };
        public string AIName;
        public int _iSetValue = 0;
        public challengerStat challengerstat;
    }
    public challengerStatusData[] challengerData;
    public static ChallengerStatus instance;
    public DataSaveDevice _dataSavedevice;
    /// <summary>
    /// Zero-based index of the challenger being played; GameManager.challengeMode sets it to its
    /// one-based challengerIndex minus 1.
    /// </summary>
    public int _iselectedChallengerIndex;
    #endregion
    #region Private Variables
    private int michampionvalue = 0;
    int challengerdefedCount = 0;
    #endregion
    #region MonoBehaviour Functions
    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // firstTime is 0 only on the launch where DataSaveDevice found no stored flag. Unity runs
        // the Awake calls of the scene's objects before any Start, so the flag is already decided
        // here.
        if (_dataSavedevice.firstTime == 0)
        {
            for (int i = 0; i < challengerData.Length; i++)
            {
                if (challengerData[i].challengerstat == challengerStatusData.challengerStat.defeated)
                {
                    challengerData[i].challengerstat = challengerStatusData.challengerStat.defeated;
                    _dataSavedevice.saveDataInDevice("challengerData.challengerstat" + i + "", 1 + "");
                }
                else if (challengerData[i].challengerstat == challengerStatusData.challengerStat.invincible)
                {
                    challengerData[i].challengerstat = challengerStatusData.challengerStat.invincible;
                    _dataSavedevice.saveDataInDevice("challengerData.challengerstat" + i + "", 0 + "");
                }
                else if (challengerData[i].challengerstat == challengerStatusData.challengerStat.firstTimeWin)
                {
                    challengerData[i].challengerstat = challengerStatusData.challengerStat.firstTimeWin;
                    _dataSavedevice.saveDataInDevice("challengerData.challengerstat" + i + "", 2 + "");
                }
            }
            // Stores 0 so the ten-defeat achievement checked in setChallengerStatus starts out
            // unearned.
            _dataSavedevice.saveIntDataInDevice("michampionvalue", michampionvalue);
        }
        else if (_dataSavedevice.firstTime == 1)
        {
            for (int i = 0; i < challengerData.Length; i++)
            {
                // A stored value other than "0", "1" or "2" matches no branch and leaves that slot
                // with its inspector status.
                if (_dataSavedevice.getStringDataFromDevice("challengerData.challengerstat" + i + "") == 1 + "")
                {
                    challengerData[i].challengerstat = challengerStatusData.challengerStat.defeated;
                }
                else if (_dataSavedevice.getStringDataFromDevice("challengerData.challengerstat" + i + "") == 0 + "")
                {
                    challengerData[i].challengerstat = challengerStatusData.challengerStat.invincible;
                }
                else if (_dataSavedevice.getStringDataFromDevice("challengerData.challengerstat" + i + "") == 2 + "")
                {
                    challengerData[i].challengerstat = challengerStatusData.challengerStat.firstTimeWin;
                }
            }
        }
    }
    #endregion
    #region public Functions
    public void setChallengerStatus()
    {
        challengerdefedCount = 0;
        // Only a challenger in the firstTimeWin state advances progress. Winning again against a
        // defeated one changes no status but still reaches the achievement checks below. Example:
        // index 2 in firstTimeWin becomes defeated and is saved as "1", and index 3 becomes
        // firstTimeWin and is saved as "2".
        if (challengerData[_iselectedChallengerIndex].challengerstat == challengerStatusData.challengerStat.firstTimeWin)
        {
            int nextIndex = _iselectedChallengerIndex;
            nextIndex += 1;
            challengerData[_iselectedChallengerIndex].challengerstat = challengerStatusData.challengerStat.defeated;
            _dataSavedevice.saveDataInDevice("challengerData.challengerstat" + _iselectedChallengerIndex + "", 1 + "");
            // The last challenger has no following slot to unlock.
            if (nextIndex < challengerData.Length)
            {
                challengerData[nextIndex].challengerstat = challengerStatusData.challengerStat.firstTimeWin;
                _dataSavedevice.saveDataInDevice("challengerData.challengerstat" + nextIndex + "", 2 + "");
            }
        }

        #region Achievement Related Codes
        // The else-if chain sends at most one achievement per call, "1" to "10" for indices 0 to
        // 9. Each stored flag stops the same achievement from being sent twice, and an index of 10
        // or more matches no branch.
        if (_dataSavedevice.getIntDataFromDevice("mifirstchallengewin") != 1 && _iselectedChallengerIndex == 0)
        {
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement, "1", null);
            _dataSavedevice.saveIntDataInDevice("mifirstchallengewin", 1);
        }
        else if (_dataSavedevice.getIntDataFromDevice("secondchallengewin") != 1 && _iselectedChallengerIndex == 1)
        {
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement, "2", null);
            _dataSavedevice.saveIntDataInDevice("secondchallengewin", 1);
        }
        else if (_dataSavedevice.getIntDataFromDevice("thirdchallengewin") != 1 && _iselectedChallengerIndex == 2)
        {
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement, "3", null);
            _dataSavedevice.saveIntDataInDevice("thirdchallengewin", 1);
        }
        else if (_dataSavedevice.getIntDataFromDevice("fourthchallengewin") != 1 && _iselectedChallengerIndex == 3)
        {
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement, "4", null);
            _dataSavedevice.saveIntDataInDevice("fourthchallengewin", 1);
        }
        else if (_dataSavedevice.getIntDataFromDevice("fifthchallengewin") != 1 && _iselectedChallengerIndex == 4)
        {
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement, "5", null);
            _dataSavedevice.saveIntDataInDevice("fifthchallengewin", 1);
        }
        else if (_dataSavedevice.getIntDataFromDevice("sixchallengewin") != 1 && _iselectedChallengerIndex == 5)
        {
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement, "6", null);
            _dataSavedevice.saveIntDataInDevice("sixchallengewin", 1);
        }
        else if (_dataSavedevice.getIntDataFromDevice("sevenchallengewin") != 1 && _iselectedChallengerIndex == 6)
        {
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement, "7", null);
            _dataSavedevice.saveIntDataInDevice("sevenchallengewin", 1);
        }
        else if (_dataSavedevice.getIntDataFromDevice("eightchallengewin") != 1 && _iselectedChallengerIndex == 7)
        {
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement, "8", null);
            _dataSavedevice.saveIntDataInDevice("eightchallengewin", 1);
        }
        else if (_dataSavedevice.getIntDataFromDevice("ninechallengewin") != 1 && _iselectedChallengerIndex == 8)
        {
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement, "9", null);
            _dataSavedevice.saveIntDataInDevice("ninechallengewin", 1);
        }
        else if (_dataSavedevice.getIntDataFromDevice("tenthchallengewin") != 1 && _iselectedChallengerIndex == 9)
        {
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement, "10", null);
            _dataSavedevice.saveIntDataInDevice("tenthchallengewin", 1);
        }

        // Counts defeated challengers only while the stored "michampionvalue" is 0. When the count
        // reaches 10, achievement "11" is sent and the flag is set to 1, so the remaining
        // iterations stop counting. With fewer than ten defeated, nothing is sent, and the count
        // restarts from 0 at the next call.
        for (int i = 0; i < challengerData.Length; i++)
        {
            if (challengerData[i].challengerstat == challengerStatusData.challengerStat.defeated && _dataSavedevice.getIntDataFromDevice("michampionvalue") == 0)
            {
                challengerdefedCount++;
                if (challengerdefedCount == 10)
                {
                    ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement, "11", null);
                    _dataSavedevice.saveIntDataInDevice("michampionvalue", 1);
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Opens every still-locked challenger as firstTimeWin and saves code "2". Defeated and already
    /// open challengers are left as they are, so earned progress survives the purchase.
    /// </summary>
    public void UnlockAllChallenge()
    {
        for (int i = 0; i < challengerData.Length; i++)
        {
            if (challengerData[i].challengerstat == challengerStatusData.challengerStat.invincible)
            {
                challengerData[i].challengerstat = challengerStatusData.challengerStat.firstTimeWin;
                _dataSavedevice.saveDataInDevice("challengerData.challengerstat" + i + "", 2 + "");
            }
        }
    }

    /// <summary>
    /// Returns false as soon as any challenger is still invincible and true otherwise, including
    /// for an empty array; true means nothing is left to unlock.
    /// </summary>
    public bool DisableUnlockAllChallengeButton()
    {
        bool isAllChallengeUnlocked = true;
        for (int i = 0; i < challengerData.Length; i++)
        {
            if (challengerData[i].challengerstat == challengerStatusData.challengerStat.invincible)
            {
                return false;
            }
        }
        return isAllChallengeUnlocked;
    }
    #endregion
}
