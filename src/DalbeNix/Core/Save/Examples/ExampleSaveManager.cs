using UnityEngine;

namespace DalbeNix.Core.Save.Examples
{
    /// <summary>
    /// Example of the save system: loads the example data at start (or creates it), changes it and
    /// saves it again.
    /// </summary>
    public class ExampleSaveManager : MonoBehaviour
    {
        public const string placeholderPlayerName = "New Player";
        public const string examplePlayerName = "Example Player";

        [SerializeField]
        private string fileName = "ExampleSave.json";

        private ExampleSaveData data;

        private void Start()
        {
            Load();
        }

        public void Load()
        {
            data = (ExampleSaveData)SaveManager<ExampleSaveData>.Load(fileName);
            Debug.Log("[ExampleSaveManager]" + data.ToText());
        }

        public void ChangeAndSave()
        {
            data.ChangeData();
            SaveManager<ExampleSaveData>.Save(data, fileName);
            Debug.Log("[ExampleSaveManager]" + data.ToText());
        }

        public void DeleteSave()
        {
            SaveManager<ExampleSaveData>.DeleteSaveFile(fileName);
        }
    }
}
