using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Display the build date of the application. (Date Format: <see cref="format"/>)
/// </summary>
[RequireComponent(typeof(Text))]
public class BuildDate : MonoBehaviour
{


    /// <summary>
    /// A standard .NET date format string. "g" is the short date with the short time.
    /// </summary>
    [Tooltip("Date/time format.")]
    public string format = "g";


    public static BuildDate instance { get; private set; }


    private void Awake()
    {
        instance = this;
    }

    public void OnShow()
    {
        // Needs the Text component this class requires on its object.
        GetComponent<Text>().text = ToString(format);
    }

    public void NotShow()
    {
        GetComponent<Text>().text = string.Empty;
    }

    /// <summary>
    /// Get the application version of the entry assembly.
    /// </summary>
    /// <returns>Version</returns>
    public static Version Version()
    {
        // Reads the assembly that contains this class.
        return Assembly.GetExecutingAssembly().GetName().Version;
    }

    /// <summary>
    /// Calculate the build date using the version of the entry assembly. 
    /// </summary>
    /// <seealso cref="Assembly.GetExecutingAssembly"/>.
    /// <seealso cref="AssemblyName"/>
    /// <returns></returns>
    public static DateTime Date()
    {
        var version = Version();
        DateTime start = new DateTime(2000, 1, 1, 0, 0, 0); // Build 0.
        // TimeSpan(days, hours, minutes, seconds): Build counts days and Revision counts
        // two-second steps. Build 100 with Revision 3600 gives 100 days plus 7200 seconds (2
        // hours).
        var elapsed = new TimeSpan(version.Build, 0, 0, version.Revision * 2); // Build and revision are the number of days/number of seconds since start.
        return start.Add(elapsed);
    }

    /// <summary>
    /// Calculate a string that contains the build date and time of the entry assembly.
    /// </summary>
    /// <seealso cref="Date"/>
    /// <returns>Build date</returns>
    public static string ToString(string format = null)
    {
        return Date().ToString(format);
        
    }
}
