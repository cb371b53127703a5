// Stand-in for the Flurry analytics agent (FlurryAgent), written from AnalyticsManager's calls:
// it prints sessions, page views and events instead of sending them.
using System;
using System.Collections.Generic;
using System.Linq;

public class FlurryAgent
{
    /// <summary>What the agent would have sent, in order (the host or a test may read it).</summary>
    public static readonly List<string> sent = new List<string>();

    static void Send(string line)
    {
        sent.Add(line);
        Console.Error.WriteLine("analytics: " + line);
    }

    public void onStartSession(string apiKey) { Send("session start " + apiKey); }
    public void onEndSession() { Send("session end"); }
    public void onPageView() { Send("page view"); }
    public void logEvent(string eventId, Dictionary<string, string> parameters)
    {
        Send("event " + eventId + " " + string.Join(",", parameters.Select(p => p.Key + "=" + p.Value)));
    }
}
