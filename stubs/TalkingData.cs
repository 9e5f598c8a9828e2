// Stand-in for the TalkingData analytics SDK, which cannot be had here: nothing is sent anywhere.
using System;
using UnityEngine;

public static class TalkingDataGA
{
    public static void OnStart(string appID, string channelID)
    {
        Debug.Log("TalkingData: started for channel " + channelID);
    }

    public static string GetDeviceId()
    {
        // Gives the host's machine name here, not an SDK device ID.
        return Environment.MachineName;
    }
}

public enum AccountType
{
    ANONYMOUS
}

public class TDGAAccount
{
    public static TDGAAccount SetAccount(string accountId)
    {
        return new TDGAAccount();
    }

    public void SetAccountType(AccountType type)
    {
    }
}
