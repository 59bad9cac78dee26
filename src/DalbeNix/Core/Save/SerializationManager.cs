using System;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace DalbeNix.Core.Save
{
    /// <summary>
    /// Writes objects as JSON files under the persistent data path. Each file records the type it
    /// was written from, so it is read back as that type whatever type the caller asks for.
    /// </summary>
    public static class SerializationManager
    {
        public enum ExistingFileResolveMode
        {
            Replace
        }

        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };

        private class Envelope
        {
            public string type { get; set; }
            public JsonElement data { get; set; }
        }

        public static string FilePath(string _fileName)
        {
            return Path.Combine(Application.persistentDataPath, _fileName);
        }

        public static bool FileExists(string _fileName)
        {
            return File.Exists(FilePath(_fileName));
        }

        public static void SaveFile(object _data, string _fileName, ExistingFileResolveMode _fileResolveMode = ExistingFileResolveMode.Replace)
        {
            var path = FilePath(_fileName);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            var envelope = new Envelope
            {
                type = _data.GetType().AssemblyQualifiedName,
                data = JsonSerializer.SerializeToElement(_data, _data.GetType(), options)
            };
            File.WriteAllText(path, JsonSerializer.Serialize(envelope, options));
        }

        public static T LoadFile<T>(string _fileName)
        {
            var envelope = JsonSerializer.Deserialize<Envelope>(File.ReadAllText(FilePath(_fileName)), options);
            var type = Type.GetType(envelope.type) ?? typeof(T);
            return (T)envelope.data.Deserialize(type, options);
        }

        /// <summary>
        /// Copies the saved fields into <paramref name="_target"/>; false when there is no file.
        /// </summary>
        public static bool LoadFileTo(object _target, string _fileName)
        {
            if (!FileExists(_fileName))
                return false;

            var loaded = LoadFile<object>(_fileName);
            foreach (var field in _target.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
            {
                field.SetValue(_target, field.GetValue(loaded));
            }

            return true;
        }
    }
}
