// Stand-in for the platform's analytics service (not rebuilt here): each tracked session is written
// to the console.
using System;
using PelbeLor.Library;

public class PlatformManager : TMonoSingleton<PlatformManager>
{
    public void IgaworksTrackingSession(string session)
    {
        Console.WriteLine("[analytics] " + session);
    }
}
