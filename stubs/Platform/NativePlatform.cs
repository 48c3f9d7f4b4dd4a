// Stand-in for the game's native platform side (ads, store, achievements, rating, analytics,
// quit): it prints each request, answers purchases, and ends the application on ApplicationQuit.
using System;
using UnityEngine;

public static class NativePlatform
{
    /// <summary>
    /// Purchases are answered "false" (unpaid) unless a test's own call sets this.
    /// </summary>
    public static bool PayPurchases;

    public static void Request(string requestType, string data, Action<string, string, string> answer)
    {
        Engine.Print("platform: " + requestType + (data == string.Empty ? string.Empty : " " + data));
        if (requestType == "InAppConsumable" || requestType == "InAppNonConsumable")
        {
            string result = PayPurchases ? "true" : "false";
            Engine.Print("platform answers " + requestType + " " + data + ": " + result);
            answer(requestType, data, result);
        }
        else if (requestType == "ApplicationQuit")
        {
            Application.Quit();
        }
    }
}
