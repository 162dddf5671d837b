// Stand-in for Unity Ads (UnityEngine.Advertisements): every ad is ready once initialised and is watched to the end at once, printed to the console.
using System;

namespace UnityEngine.Advertisements;

public enum ShowResult
{
    Failed,
    Skipped,
    Finished
}

public class ShowOptions
{
    public Action<ShowResult> resultCallback;
}

public static class Advertisement
{
    static bool isInitialized;

    public static void Initialize(string gameId, bool testMode = false) => isInitialized = true;

    public static bool IsReady() => isInitialized;

    public static void Show(string placementId, ShowOptions options)
    {
        Console.WriteLine("ad: " + placementId + " watched");
        options?.resultCallback?.Invoke(ShowResult.Finished);
    }
}
