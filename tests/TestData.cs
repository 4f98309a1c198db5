using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Points the game's data folder (save, PlayerPrefs, the backend stand-in's state) at a new temp folder,
// and runs the start (host) as a player would, with its own data folder.
public static class TestData
{
    public static string NewFolder()
    {
        // Format "N" gives 32 hex digits with no hyphens, so every call gets a fresh folder.
        string dir = Path.Combine(Path.GetTempPath(), "sc-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    public static string UseNewFolder()
    {
        string dir = NewFolder();
        // Tests share one process, so the engine and the static match flags are reset here.
        // Otherwise an earlier test's scene or unfinished match would carry over.
        Engine.Reset();
        // no match played yet in this folder's game (the program itself stays signed in, as it would)
        SCMatchTracker.currentStaticMatch = null;
        SCQuickmatch.isPlaying = false;
        SCTrophiesProgressData.isPlaying = false;
        TournamentLogic.isPlaying = false;
        Application.SetPersistentDataPath(dir);
        // The save path is set separately from the data path, so both must point at the new
        // folder.
        SCMainData.filePath = Path.Combine(dir, "save2.scu");
        return dir;
    }

    // A new data folder holding a save whose tutorial is done, as the game leaves it after the first-run flows.
    public static string FolderAfterTutorial()
    {
        string dir = UseNewFolder();
        // The save file must exist in memory before its tutorial progress can be set.
        SCMainData.Setup();
        SCMainData.file.progressData.tutorialProgress = SCProgressData.TutorialProgress.Complete;
        SCMainData.SaveFile();
        return dir;
    }

    // Changes the save a host run left in dir, as a test needs.
    public static void ChangeSave(string dir, Action<Newtonsoft.Json.Linq.JObject> change)
    {
        string save = Path.Combine(dir, "save2.scu");
        Newtonsoft.Json.Linq.JObject file = Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(save));
        change(file);
        File.WriteAllText(save, file.ToString());
    }

    // The cricketer list, loaded as the intro menu loads it.
    public static void LoadCricketers()
    {
        // The list is loaded at most once per process.
        if (!MasterCricketerList.IsLoaded)
        {
            new GameObject("MasterCricketerList").AddComponent<MasterCricketerList>().PopulateList();
        }
    }

    // Runs `dotnet Host.dll` on the commands, in the data folder given; returns all it printed.
    public static string RunHost(string dataDir, string commands, string refuseLogin = null)
    {
        ProcessStartInfo psi = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Host.dll"));
        psi.RedirectStandardInput = true;
        psi.RedirectStandardOutput = true;
        psi.RedirectStandardError = true;
        // The host reads its data folder from this variable.
        psi.Environment["UNITY_PERSISTENT_DATA_PATH"] = dataDir;
        if (refuseLogin != null)
        {
            psi.Environment["PLAYFAB_STANDIN_REFUSE_LOGIN"] = refuseLogin;
        }
        using (Process p = Process.Start(psi))
        {
            // Stderr is drained asynchronously while stdout is read. If either pipe filled, the
            // child would block and the test would hang.
            System.Threading.Tasks.Task<string> err = p.StandardError.ReadToEndAsync();
            p.StandardInput.Write(commands);
            // Closing input marks the end of the commands.
            p.StandardInput.Close();
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            // Stderr is appended after all of stdout, so the two streams' interleaving is lost.
            return output + err.Result;
        }
    }
}
