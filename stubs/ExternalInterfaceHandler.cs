// Stand-in for the platform bridge (ads, billing, sign-in, leaderboards, analytics): every request
// prints "external: <type> <id>" and a request with a callback is answered at once with TestAnswer
// ("false": unpaid, unwatched, not signed in).
using System;

public enum eEXTERNAL_Build_Type
{
    Free,
    FreeWithAlphonso,
    Premium,
    Custom,
    CustomWithQuit
}

public enum eEXTERNAL_BackGround_FullAds
{
    NonActivate,
    Activate,
    Deactivate
}

public enum eEXTERNAL_REQ_TYPE
{
    InitExternalSDK,
    Initialize,
    ApplicationQuit,
    RateApplication,
    ShareScore,
    StartLoadingScreen,
    StopLoadingScreen,
    SignIn,
    SignOut,
    MicStatus,
    Show_Score,
    Send_Score,
    Show_Achievement,
    Send_Achievement,
    Show_Banner_Top_Ads,
    Show_Banner_Bottom_Ads,
    Hide_Banner_Ads,
    Show_FullScreen_Ads,
    Show_Video_Ads,
    GetInAppData,
    InAppConsumable,
    InAppNonConsumable,
    InAppNonConsumableRestore,
    GoogleAnalyticsEvent,
    GoogleAnalyticsScreen
}

public class ExternalInterfaceHandler
{
    static ExternalInterfaceHandler sInstance;
    public static ExternalInterfaceHandler Instance
    {
        get
        {
            if (sInstance == null) sInstance = new ExternalInterfaceHandler();
            return sInstance;
        }
    }

    // The reply given to every callback; a test may set another and must set it back.
    public static string TestAnswer = "false";

    public eEXTERNAL_Build_Type BuildType = eEXTERNAL_Build_Type.Free;
    public eEXTERNAL_BackGround_FullAds ExternalBackGroundAds;
    public bool IsUserSignedIn;
    public bool IsMicOn;

    public void SendRequest(eEXTERNAL_REQ_TYPE type, string id = "", Action<eEXTERNAL_REQ_TYPE, string, string> callback = null)
    {
        Console.WriteLine("external: " + type + " " + id);
        if (type == eEXTERNAL_REQ_TYPE.MicStatus) IsMicOn = id == "1";
        if (type == eEXTERNAL_REQ_TYPE.ApplicationQuit) UnityEngine.Application.Quit();
        if (callback != null) callback(type, id, TestAnswer);
    }
}
