/*
 * Generic save and load front for SaveData types that hands file work to SerializationManager.
 * Save stamps the date and time before writing, and Load builds a default instance when no file
 * exists instead of failing.
 */
using System.IO;
using UnityEngine;

namespace DalbeNix.Core.Save
{
    public static class SaveManager<T> where T:SaveData<T>
    {
        public static void Save(SaveData<T> data, string filePath, SerializationManager.ExistingFileResolveMode fileResolveMode= SerializationManager.ExistingFileResolveMode.Replace)
        {
            // The timestamp is updated before the write, so the stored file carries this save's
            // time.
            data.UpdateDateTime();
            SerializationManager.SaveFile(data, filePath, fileResolveMode);
        }

        public static SaveData<T> Load(string filePath)
        {
            SaveData<T> data;

            if (SerializationManager.FileExists(filePath))
            {
                data = SerializationManager.LoadFile<SaveData<T>>(filePath);
                Debug.Log("[SaveManager] Saved Data Found! Game loaded!");
            }
            else
            {
                // GetConstructor with an empty type array finds only a public parameterless
                // constructor. Without one, Invoke throws on null; the new instance then fills
                // itself through CreateDefault.
                data = ((T)typeof(T).GetConstructor(new System.Type[] { }).Invoke(null)).CreateDefault();
                Debug.Log("[SaveManager] Saved Data Not Found! Game created!");
            }

            return data;
        }

        public static bool LoadTo(SaveData<T> data, string filePath)
        {
            return SerializationManager.LoadFileTo(data, filePath);
        }

        public static void DeleteSaveFile(string filePath)
        {
            File.Delete(SerializationManager.FilePath(filePath));
        }
    }
}
