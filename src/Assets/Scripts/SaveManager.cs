/*
 * Saves and loads the game as one JSON file under persistentDataPath. Start gathers every
 * MonoBehaviour, active or not, that implements ISaveManager. It then loads the file's GameData,
 * or new-game values when there is no file, and hands that to each one in turn. SaveGame runs the
 * other way: each one writes into the shared GameData by ref, and then the whole object is written
 * out, indented. Only objects present at Start are in the list, and SaveGame relies on that list.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

public class SaveManager : MonoBehaviour
{
    public static SaveManager instance;

    [SerializeField] private string fileName = "data.json";

    private GameData gameData;
    private List<ISaveManager> saveManagers;

    /// <summary>
    /// Built on every access, so a changed persistentDataPath takes effect on the next load or
    /// save.
    /// </summary>
    private string FilePath => Path.Combine(Application.persistentDataPath, fileName);

    private void Awake()
    {
        // A newer SaveManager replaces the older one and destroys the older one's GameObject.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(instance.gameObject);
            instance = this;
        }
    }

    private void Start()
    {
        saveManagers = FindObjectsOfType<MonoBehaviour>(true).OfType<ISaveManager>().ToList();

        LoadGame();
    }

    private void LoadGame()
    {
        // A new game when there is no save file
        gameData = File.Exists(FilePath) ? JsonConvert.DeserializeObject<GameData>(File.ReadAllText(FilePath)) : new GameData();

        foreach (ISaveManager saveManager in saveManagers)
        {
            saveManager.LoadData(gameData);
        }
    }

    public void SaveGame()
    {
        foreach (ISaveManager saveManager in saveManagers)
        {
            saveManager.SaveData(ref gameData);
        }

        // Creates the folder when it is missing and does nothing when it exists, so a first save
        // finds its folder.
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(FilePath, JsonConvert.SerializeObject(gameData, Formatting.Indented));
    }
}
