// Stand-in for the Everyplay recording SDK: there is no screen recorder here, so stopping only reports it.
public static class Everyplay
{
    public static void StopRecording() => UnityEngine.Debug.Log("Everyplay: recording stopped");
}
