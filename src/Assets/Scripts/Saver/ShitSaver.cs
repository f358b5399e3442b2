/*
 * Keeps a list of saved records in a JSON file. The constructor reads and deserializes the file if
 * it exists. Record appends the position, Z rotation and scale taken from a transform, and Save
 * rewrites the whole file from the list. A missing or empty file, or a null deserialize result,
 * leaves an empty list, so shits is never null after construction.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UniShare.Json;

class ShitSaver
{
    public List<ShitData> shits { get; private set; }
    string file;
    int max = 50;

    public ShitSaver(string file, int max)
    {
        this.file = file;
        this.max = max;

        string json = string.Empty;
        if (File.Exists(file))
        {
            using (StreamReader sr = new StreamReader(file))
            {
                json = sr.ReadToEnd();
            }
        }
        if (!string.IsNullOrEmpty(json))
        {
            shits = JsonReader.Deserialize<List<ShitData>>(json);
        }
        if (shits == null)
        {
            shits = new List<ShitData>();
        }
    }

    public void Record(Transform shit, float scale)
    {
        // Records are refused only once Count exceeds max, so with max 50 the list can still reach
        // 51 entries.
        if (shits.Count > max)
        {
            return;
        }
        ShitData data = new ShitData();
        Vector3 pos = shit.position;
        // Only x and y are kept, as a two-element array; z is not saved.
        data.pos = new float[] { pos.x, pos.y };
        data.eulerZ = shit.localEulerAngles.z;
        data.scale = scale;
        shits.Add(data);
    }

    public void Save()
    {
        string json = JsonWriter.Serialize(shits);
        File.WriteAllText(file, json);
    }
}
