using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test starts on a fresh player prefs file, as a new install would.
/// </summary>
public abstract class Prefs
{
    protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), "syrevia-" + Guid.NewGuid() + ".json");

    protected Prefs()
    {
        PlayerPrefs.FilePath = prefsFile;
    }

    /// <summary>
    /// Writes the prefs as quitting does and reads them back as the next run would.
    /// </summary>
    protected void Restart()
    {
        Engine.Quit();
        PlayerPrefs.FilePath = prefsFile;
    }
}
