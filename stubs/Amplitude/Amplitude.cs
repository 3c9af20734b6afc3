// Stand-in for the Amplitude analytics SDK: each event and user property is written as one console line; nothing is sent.
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The analytics client. Every call writes one line such as "Amplitude: event SplashScreen {k=v}".
/// </summary>
public class Amplitude
{
    private static readonly Amplitude TheInstance = new Amplitude();

    private Amplitude()
    {
    }

    /// <summary>The one client.</summary>
    public static Amplitude Instance
    {
        get { return TheInstance; }
    }

    /// <summary>Whether the SDK writes its own debug output (this stand-in writes its event lines either way).</summary>
    public bool logging { get; set; }

    /// <summary>Starts the client with the project's API key.</summary>
    public void init(string apiKey)
    {
        Console.WriteLine("Amplitude: init");
    }

    /// <summary>Records an event.</summary>
    public void logEvent(string eventName)
    {
        Console.WriteLine("Amplitude: event " + eventName);
    }

    /// <summary>Records an event with its properties.</summary>
    public void logEvent(string eventName, IDictionary<string, object> eventProperties)
    {
        string properties = eventProperties == null ? "" : string.Join(", ", eventProperties.Select(p => p.Key + "=" + p.Value));
        Console.WriteLine("Amplitude: event " + eventName + " {" + properties + "}");
    }

    /// <summary>Records a property of the player.</summary>
    public void setUserProperty(string property, string value)
    {
        Console.WriteLine("Amplitude: user property " + property + "=" + value);
    }
}
