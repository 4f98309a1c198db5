/*
 * Holds the game's single save file in a static field, loaded from JSON under the persistent data
 * path. LoadFile creates a fresh save when the file is missing, unreadable or parses to null,
 * backing up an unreadable file first. The Has… properties and GetNewness guard against reading
 * before a load. Setup loads the file and then renews squad contracts, so it must run before other
 * code uses file.
 */
using System.IO;
using UnityEngine;
using Newtonsoft.Json;
using System;

public static class SCMainData
{
	public static SaveFile file;

	/// <summary>
	/// Computed once, at class initialization, from Application.persistentDataPath.
	/// </summary>
	public static string filePath = Path.Combine(Application.persistentDataPath, "save2.scu");

	public static bool isLoaded = false;

	public static bool HasActiveSquadData
	{
		// isLoaded is checked first so file is never touched before LoadFile has run.
		get { return isLoaded && file.HasASquad(); }
	}

	public static bool HasSetCity
	{
		get { return isLoaded && file.HasASquad() && file.mySquad.hasSetCity; }
	}

	public static bool HasSetTeamName
	{
		get { return isLoaded && file.HasASquad() && file.mySquad.hasSetTeamName; }
	}

	public static void Setup()
	{
		Debug.Log("Setup");
        
		LoadFile();


		if (file.mySquad != null)
		{
			file.mySquad.CheckAndRenewContracts();
		}
	}
		
	public static void LoadFile()
	{
		Debug.Log("LoadFile from " + filePath);
		bool setupSaveFile = false;
		
		if (File.Exists(filePath))
		{
			Debug.Log("Try find file at: " + filePath);
			try
			{
                    
				file = JsonSerializeClass.ReadFromJsonFile<SaveFile>(filePath);

				Debug.Log("File exists at: " + filePath);

				if (file == null)
				{
					Debug.LogError("File invalid, so creating new " + (file == null));
					setupSaveFile = true;
				}
				else
				{
					Debug.Log("Success, file exists and is legit!");
				}
			}
			catch (Exception e)
			{
				Debug.LogError("Exception when trying to find file");
				if (e != null)
				{
					Debug.LogError(e.Message);
					if (e.StackTrace != null)
						Debug.LogError(e.StackTrace);
				}

				// The unreadable file is copied to a .bak path, replacing any older backup, before
				// SetupSaveFile writes a new save over the original.
				File.Copy(filePath, filePath + ".bak", true);
				setupSaveFile = true;
			}

		}
		else
		{
			Debug.LogWarning("File no exist: " + filePath);
			setupSaveFile = true;
		}

		Debug.Log("reading file process completed, need to setup file? : " + setupSaveFile);


		if (setupSaveFile)
		{
			SetupSaveFile();
		}
		Debug.LogWarning("File loaded");
		// Set whether the file was read or recreated, so file is non-null from here on.
		isLoaded = true;
	}

	public static void SaveFile()
	{
		Debug.Log("SaveFile to " + filePath);

		JsonSerializeClass.WriteToJsonFile<SaveFile>(filePath, file, false);
	}

	public static void SetupSaveFile()
	{
		Debug.Log("SetupSaveFile");

		// A new save starts with an empty squad and version 1 and is written to disk immediately.
		file = new SaveFile();
		file.mySquad = new SCSquad();
		file.version = 1;

		SaveFile();
	}

	internal static float GetNewness()
	{
		if(file != null && file.userData != null)
			return file.userData.GetNewnessRating();

		// Without user data, the rating defaults to 1.
		return 1f;
	}
}
