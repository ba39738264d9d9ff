/*
 * Writes and reads each kind of game state as a BinaryFormatter file under
 * Application.persistentDataPath, with one Save/Load pair per kind. Each path starts with a folder
 * name that has the newGame number appended. Map, seed and player-look files also end in "." plus
 * saveName, and map, seed and camera files all use _mapPath as their file name. Each Save wraps
 * its source object in a data class and overwrites the file. Each Load logs and returns null when
 * the file is missing; otherwise it deserializes through SaveBinder. A Load finds its file only
 * when given the same saveName and newGame as the matching Save.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public static class SaveSystem
{
    /// <summary>
    /// Shared file name for the map, seed and camera-position files; it is static and public, so
    /// changing it redirects all three Save/Load pairs at once.
    /// </summary>
    public static string _mapPath = "000001";

    /// <summary>
    /// Example: with newGame 2 and saveName "a", the chunk is written to persistentDataPath +
    /// "/mapData2/000001.a", so saveName acts as the file extension.
    /// </summary>
    public static void SaveMap(Chunk chunk, string saveName, int newGame)
    {
        BinaryFormatter formatter = new BinaryFormatter();

        string path = Application.persistentDataPath + "/mapData"+ newGame + "/" + _mapPath + "." + saveName;
        // Creates the slot folder if it is missing and does nothing if it exists; without it the
        // FileStream below throws on the first save to a new slot.
        Directory.CreateDirectory(Path.GetDirectoryName(path));

        // FileMode.Create truncates an existing file, so a shorter save leaves no stale bytes from
        // an older, longer one.
        FileStream stream = new FileStream(path, FileMode.Create);

        MapData data = new MapData(chunk);

        formatter.Serialize(stream, data);
        stream.Close();
    }

    /// <summary>
    /// Rebuilds exactly the path SaveMap writes to; a different saveName or newGame lands on
    /// another file and returns null.
    /// </summary>
    public static MapData LoadMap(string saveName, int newGame)
    {
        string path = Application.persistentDataPath + "/mapData"+ newGame + "/" + _mapPath + "." + saveName;
        if (File.Exists(path))
        {
            // The binder limits the types in the stream to the six data classes listed in
            // SaveBinder; any other type name makes Deserialize throw.
            BinaryFormatter formatter = new BinaryFormatter { Binder = new SaveBinder() };
            using FileStream stream = new FileStream(path, FileMode.Open);

            // The as cast yields null if the file holds a different allowed class, for example a
            // PlayerData written to this path.
            MapData data = formatter.Deserialize(stream) as MapData;
            stream.Close();
            return data;
        }
        else
        {
            // A missing file is not an error here, and callers must check for null before using
            // the result.
            Debug.Log("Save file not found" + path);
            return null;
        }
    }

    /// <summary>
    /// Seed data uses the same MapData class as map data, built here from a Generation, but is
    /// stored under a "seedData" folder.
    /// </summary>
    public static void SaveSeed(Generation generation, string saveName, int newGame)
    {
        BinaryFormatter formatter = new BinaryFormatter();

        // Example: newGame 1 and saveName "a" give persistentDataPath + "/seedData1/000001.a".
        string path = Application.persistentDataPath + "/seedData"+ newGame + "/" + _mapPath + "." + saveName;
        Directory.CreateDirectory(Path.GetDirectoryName(path));

        FileStream stream = new FileStream(path, FileMode.Create);

        MapData data = new MapData(generation);

        formatter.Serialize(stream, data);
        stream.Close();
    }

    public static MapData LoadSeed(string saveName, int newGame)
    {
        string path = Application.persistentDataPath + "/seedData"+ newGame + "/" + _mapPath + "." + saveName;
        if (File.Exists(path))
        {
            BinaryFormatter formatter = new BinaryFormatter { Binder = new SaveBinder() };
            using FileStream stream = new FileStream(path, FileMode.Open);

            MapData data = formatter.Deserialize(stream) as MapData;
            stream.Close();
            return data;
        }
        else
        {
            Debug.Log("Save file not found" + path);
            return null;
        }
    }

    /// <summary>
    /// Camera data takes no saveName, so each newGame slot has one file, "/CameraPosData" + newGame
    /// + "/000001".
    /// </summary>
    public static void SaveCameraStartPos(LoadManager loadManager, int newGame)
    {
        BinaryFormatter formatter = new BinaryFormatter();

        string path = Application.persistentDataPath + "/CameraPosData"+ newGame +  "/" + _mapPath;
        Directory.CreateDirectory(Path.GetDirectoryName(path));

        FileStream stream = new FileStream(path, FileMode.Create);

        MapData data = new MapData(loadManager);

        formatter.Serialize(stream, data);
        stream.Close();
    }

    public static MapData LoadCameraStartPos(int newGame)
    {
        string path = Application.persistentDataPath + "/CameraPosData" + newGame + "/" + _mapPath;
        if (File.Exists(path))
        {
            BinaryFormatter formatter = new BinaryFormatter { Binder = new SaveBinder() };
            using FileStream stream = new FileStream(path, FileMode.Open);

            MapData data = formatter.Deserialize(stream) as MapData;
            stream.Close();
            return data;
        }
        else
        {
            Debug.Log("Save file not found" + path);
            return null;
        }
    }

    /// <summary>
    /// Player data is one file per slot, for example "/Player3/data" for newGame 3, so each save
    /// replaces the last.
    /// </summary>
    public static void SavePlayer(PlayerMovement player, int newGame)
    {
        BinaryFormatter formatter = new BinaryFormatter();

        string path = Application.persistentDataPath + "/Player" + newGame + "/" + "data";
        Directory.CreateDirectory(Path.GetDirectoryName(path));

        FileStream stream = new FileStream(path, FileMode.Create);

        PlayerData data = new PlayerData(player);

        formatter.Serialize(stream, data);
        stream.Close();
    }

    public static PlayerData LoadPlayer(int newGame)
    {
        string path = Application.persistentDataPath + "/Player" + newGame + "/" + "data";
        if (File.Exists(path))
        {
            BinaryFormatter formatter = new BinaryFormatter { Binder = new SaveBinder() };
            using FileStream stream = new FileStream(path, FileMode.Open);

            PlayerData data = formatter.Deserialize(stream) as PlayerData;
            stream.Close();
            return data;
        }
        else
        {
            Debug.Log("Save file not found" + path);
            return null;
        }
    }

    /// <summary>
    /// Game-selection data uses a separate "/GameSelection" + newGame + "/data" file for each slot,
    /// built from the Load component.
    /// </summary>
    public static void SaveGameSelection(Load load, int newGame)
    {
        BinaryFormatter formatter = new BinaryFormatter();

        string path = Application.persistentDataPath + "/GameSelection" + newGame + "/data";
        Directory.CreateDirectory(Path.GetDirectoryName(path));

        FileStream stream = new FileStream(path, FileMode.Create);

        GameSelectionData data = new GameSelectionData(load);

        formatter.Serialize(stream, data);
        stream.Close();
    }

    public static GameSelectionData LoadGameSelection(int newGame)
    {
        string path = Application.persistentDataPath + "/GameSelection" + newGame + "/data";
        if (File.Exists(path))
        {
            BinaryFormatter formatter = new BinaryFormatter { Binder = new SaveBinder() };
            using FileStream stream = new FileStream(path, FileMode.Open);

            GameSelectionData data = formatter.Deserialize(stream) as GameSelectionData;
            stream.Close();
            return data;
        }
        else
        {
            Debug.Log("Save file not found" + path);
            return null;
        }
    }

    /// <summary>
    /// SunMovement checks this same "/Sun" + newGame + "/sundata" path before calling LoadSunData.
    /// </summary>
    public static void SaveSunData(SunMovement sunMovement, int newGame)
    {
        BinaryFormatter formatter = new BinaryFormatter();

        string path = Application.persistentDataPath + "/Sun" + newGame + "/" + "sundata";
        Directory.CreateDirectory(Path.GetDirectoryName(path));

        FileStream stream = new FileStream(path, FileMode.Create);

        SunData data = new SunData(sunMovement);

        formatter.Serialize(stream, data);
        stream.Close();
    }

    public static SunData LoadSunData(int newGame)
    {
        string path = Application.persistentDataPath + "/Sun" +  newGame +  "/" + "sundata";
        if (File.Exists(path))
        {
            BinaryFormatter formatter = new BinaryFormatter { Binder = new SaveBinder() };
            using FileStream stream = new FileStream(path, FileMode.Open);

            SunData data = formatter.Deserialize(stream) as SunData;
            stream.Close();
            return data;
        }
        else
        {
            Debug.Log("Save file not found" + path);
            return null;
        }
    }

    /// <summary>
    /// Inventory data is stored in the file "hudData" inside the "/Inventory" + newGame folder.
    /// </summary>
    public static void SaveInventory(Inventory inventory, int newGame)
    {
        BinaryFormatter formatter = new BinaryFormatter();

        string path = Application.persistentDataPath + "/Inventory" + newGame + "/" + "hudData";
        Directory.CreateDirectory(Path.GetDirectoryName(path));

        FileStream stream = new FileStream(path, FileMode.Create);

        InventoryData data = new InventoryData(inventory);

        formatter.Serialize(stream, data);
        stream.Close();
    }

    public static InventoryData LoadInventory(int newGame)
    {
        string path = Application.persistentDataPath + "/Inventory" +  newGame +  "/" + "hudData";
        if (File.Exists(path))
        {
            BinaryFormatter formatter = new BinaryFormatter { Binder = new SaveBinder() };
            using FileStream stream = new FileStream(path, FileMode.Open);

            InventoryData data = formatter.Deserialize(stream) as InventoryData;
            stream.Close();
            return data;
        }
        else
        {
            Debug.Log("Save file not found" + path);
            return null;
        }
    }

    /// <summary>
    /// Player-look files are named "playerLookData." plus saveName, so one slot folder can hold
    /// several looks.
    /// </summary>
    public static void SavePlayerLook(PlayerEditor playerEditor, string saveName, int newGame)
    {
        BinaryFormatter formatter = new BinaryFormatter();

        string path = Application.persistentDataPath + "/PlayerLook"+ newGame + "/" + "playerLookData." + saveName;
        Directory.CreateDirectory(Path.GetDirectoryName(path));

        FileStream stream = new FileStream(path, FileMode.Create);

        PlayerLookData data = new PlayerLookData(playerEditor);

        formatter.Serialize(stream, data);
        stream.Close();
    }

    public static PlayerLookData LoadPlayerLook(string saveName, int newGame)
    {
        string path = Application.persistentDataPath + "/PlayerLook"+ newGame + "/" + "playerLookData." + saveName;
        if (File.Exists(path))
        {
            BinaryFormatter formatter = new BinaryFormatter { Binder = new SaveBinder() };
            using FileStream stream = new FileStream(path, FileMode.Open);

            PlayerLookData data = formatter.Deserialize(stream) as PlayerLookData;
            stream.Close();
            return data;
        }
        else
        {
            Debug.Log("Save file not found" + path);
            return null;
        }
    }

    // Save files may hold only the game's own data classes.
    class SaveBinder : SerializationBinder
    {
        /// <summary>
        /// Matches only on the full type name and ignores assemblyName.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            foreach (Type type in new[] { typeof(MapData), typeof(PlayerData), typeof(GameSelectionData), typeof(SunData), typeof(InventoryData), typeof(PlayerLookData) })
            {
                // Example: a stream naming "SunData" matches typeof(SunData).FullName and binds to
                // that class.
                if (type.FullName == typeName)
                {
                    return type;
                }
            }
            // Any name that is not one of the six listed classes throws; the Load methods do not
            // catch this, so it reaches their callers.
            throw new SerializationException("Not a save data type: " + typeName);
        }
    }
}
