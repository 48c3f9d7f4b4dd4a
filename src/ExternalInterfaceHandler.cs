/*
 * Passes each game request to NativePlatform.Request and hands the answer to the callback stored
 * under the request type's name followed by its data. Awake publishes the component as Instance.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Hands the game's requests to the native platform and each answer to the callback that was
/// given with its request.
/// </summary>
public class ExternalInterfaceHandler : MonoBehaviour
{
    public delegate void ReceivedCallBack(eEXTERNAL_REQ_TYPE requestType, string requestedID, string result);

    public static ExternalInterfaceHandler Instance;
    public eEXTERNAL_Build_Type BuildType;
    public eEXTERNAL_BackGround_FullAds ExternalBackGroundAds;

    Dictionary<string, ReceivedCallBack> mCallBacks = new Dictionary<string, ReceivedCallBack>();

    void Awake()
    {
        Instance = this;
    }

    public void SendRequest(eEXTERNAL_REQ_TYPE requestType, string data, ReceivedCallBack callBack = null)
    {
        // For example, InAppConsumable with data "coins" is stored as "InAppConsumablecoins". A
        // later request with the same type and data replaces the earlier callback.
        if (callBack != null)
            mCallBacks[requestType + data] = callBack;
        NativePlatform.Request(requestType.ToString(), data, receiveAnswer);
    }

    void receiveAnswer(string requestType, string requestedID, string result)
    {
        ReceivedCallBack callBack;
        if (mCallBacks.TryGetValue(requestType + requestedID, out callBack))
        {
            // The entry is removed before the call, so the callback can send the same request
            // again. An answer with no stored callback is dropped.
            mCallBacks.Remove(requestType + requestedID);
            callBack((eEXTERNAL_REQ_TYPE)System.Enum.Parse(typeof(eEXTERNAL_REQ_TYPE), requestType), requestedID, result);
        }
    }
}
